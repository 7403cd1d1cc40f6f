using System.ComponentModel;
using System.Windows.Data;

namespace SL.MVVMS.RIA
{
    /// <summary>
    /// Custom group for collectionview that is RIA enabled.
    /// </summary>
    public class RIACollectionViewGroup : CollectionViewGroup, INotifyPropertyChanged
    {
        /// <summary>
        /// Count changes travel up this link, so every ancestor's ItemCount includes the leaf items
        /// below it.
        /// </summary>
        private RIACollectionViewGroup parentGroup;
        private bool isBottom;

        /// <summary>
        /// Returns true if the group is a basic item holder, false if it has other groups
        /// </summary>
        public override bool IsBottomLevel
        {
            get { return isBottom; }
        }

        /// <summary>
        /// Returns the level of the group.
        /// </summary>
        public int Level
        {
            // Computed by walking up on each call. A root group is level 0, and a group with two
            // ancestors is level 2.
            get { return parentGroup == null ? 0 : parentGroup.Level + 1; }
        }

        /// <summary>
        /// Creates a new instance of RIACollectionViewGroup.
        /// </summary>
        /// <param name="parent">Parent of the group</param>
        /// <param name="groupName">Name of the group</param>
        public RIACollectionViewGroup(RIACollectionViewGroup parent, object groupName)
            : base(groupName)
        {
            isBottom = true; // new items are considered added to the bottom so we change the parent
            // Nothing in this class sets isBottom back to true, so a parent that gains a child
            // stays a non-bottom group.
            if (parent != null) parent.isBottom = false;

            parentGroup = parent;
        }

        internal int IndexOf(object item)
        {
            return ProtectedItems.IndexOf(item);
        }

        internal void Add(object item)
        {
            ProtectedItems.Add(item);

            // A child group contributes its current ItemCount. A group holding 3 items raises this
            // group and every ancestor by 3, while an empty one adds nothing. Child groups must be
            // RIACollectionViewGroup or the cast throws.
            if (item is CollectionViewGroup)
                IncrementCount(((RIACollectionViewGroup)item).ItemCount);
            else
                IncrementCount(1);
        }

        internal void AddAt(int index, object item)
        {
            ProtectedItems.Insert(index, item);

            if (item is CollectionViewGroup)
                IncrementCount(((RIACollectionViewGroup)item).ItemCount);
            else
                IncrementCount(1);
        }

        internal void Remove(object item)
        {
            ProtectedItems.Remove(item);

            if (item is CollectionViewGroup)
                DecrementCount(((RIACollectionViewGroup)item).ItemCount);
            else
                DecrementCount(1);
        }

        private void IncrementCount(int amount = 1)
        {
            // A zero amount returns early, so ancestors are not visited.
            if (amount == 0) return;
            ProtectedItemCount += amount;

            if (parentGroup != null)
                parentGroup.IncrementCount(amount);
        }

        private void DecrementCount(int amount = 1)
        {
            if (amount == 0) return;
            ProtectedItemCount -= amount;

            if (parentGroup != null)
                parentGroup.DecrementCount(amount);
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.ServiceModel.DomainServices.Client;

namespace SL.MVVMS.RIA {


	/// <summary>
	/// A collection view over an EntitySet
	/// to represent operations on a collection of Entities.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public partial class RIACollectionView<T> : ICollection<T>, INotifyPropertyChanged, ICollectionView, IEditableCollectionView where T : Entity, new() {

		#region Fields
		DomainContext domainContext;
		EntitySet<T> entitySet;
		#endregion Fields


		#region Properties
		/// <summary>
		/// Gets a value that indicates whether edits need to be committed.
		/// </summary>
		/// <value></value>
		public bool NeedsCommit {
			get {
				// True while the set holds unsaved changes or an add or edit is still open.
				return entitySet.HasChanges || IsAddingNew || IsEditingItem;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether edits can be committed.
		/// </summary>
		/// <value></value>
		public bool CanCommit {
			get {
				// Committing is allowed only after any open add or edit has been committed or
				// cancelled. A record being edited in a changed set gives NeedsCommit true but
				// CanCommit false.
				return entitySet.HasChanges && !IsAddingNew && !IsEditingItem;
			}
		}
		#endregion Properties

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RIACollectionView{T}"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <remarks></remarks>
		public RIACollectionView(DomainContext context) {
			domainContext = context;
			if (context == null) {
				// Without a context the view owns a detached set of its own.
				entitySet = new EntitySet<T>();
			} else {
				entitySet = context.EntityContainer.GetEntitySet<T>();
			}
			entitySet.CollectionChanged += EntitySet_CollectionChanged;

			sortDescriptions = new SortDescriptionCollection();
			((INotifyCollectionChanged)sortDescriptions).CollectionChanged += SortDescriptions_CollectionChanged;
			GroupDescriptions = new ObservableCollection<GroupDescription>();
			GroupDescriptions.CollectionChanged += GroupDescriptions_CollectionChanged;

			orderedList = new List<T>();
			// Nothing is ordered yet. The first enumeration builds the view.
			isReady = false;
			deferCount = 0;
		}
		#endregion Constructor    


		#region EventHandlers

		void EntitySet_CollectionChanged(object sender,
										NotifyCollectionChangedEventArgs e) {
			// While any DeferRefresh hold is open, source changes are not mirrored one by one.
			// EndDeferral rebuilds the whole view once the last hold is released.
			if (deferCount > 0)
				return; // ignore

			int index;


			if (e.Action == NotifyCollectionChangedAction.Add) {
				foreach (T item in e.NewItems.Cast<T>()) {
					if (orderedList.Contains(item))
						continue;  // Add, Insert and AddNew place and report their own item
					index = 0;

					if (item.EntityState == EntityState.New
						&& this.NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd) {
						orderedList.Add(item);
						index = orderedList.Count - 1;
					} else if (Filter != null && !Filter(item))
						continue;  // not in this view
					else if (SortDescriptions == null || SortDescriptions.Count == 0) {
						orderedList.Add(item);
						index = orderedList.Count - 1;
					} else {
						{
							// Each sort description in turn moves the insertion point forward past
							// records that order before the new one. The point carries over from
							// one description to the next, so a later description can only push it
							// further. For example, sorting ascending by Name over [A, C, D], a
							// new B passes A (A before B gives index 1) and stops at C, so it is
							// inserted at index 1.
							foreach (var sd in SortDescriptions) {
								// The PropertyName of each sort description must name a public
								// property of T. Otherwise getProp returns null and the GetValue
								// call throws.
								object sortPropValue = getProp(sd.PropertyName).GetValue(item, null);
								while (index < orderedList.Count) {
									object orderedPropValue = getProp(sd.PropertyName).GetValue(orderedList[index], null);
									// The sorted property must hold a non-null value that
									// implements IComparable on every record in the list. A null
									// value makes the cast call fail with a
									// NullReferenceException.
									int comp = ((IComparable)orderedPropValue).CompareTo(sortPropValue);

									if (sd.Direction == ListSortDirection.Ascending) {
										if (comp >= 0)
											break;
										index++;
									} else {
										if (comp <= 0)
											break;
										index++;
									}
								}
							}
						}

						orderedList.Insert(index, item);
					}
					RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
																item, index));
				}
			} else if (e.Action == NotifyCollectionChangedAction.Remove) {
				foreach (T item in e.OldItems.Cast<T>()) {
					// Records that were removed from the set but never held by this view, such as
					// ones kept out by the filter, raise no event here.
					if (orderedList.Contains(item)) {
						index = orderedList.IndexOf(item);
						orderedList.Remove(item);
						RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
																	item, index));

					}
				}
			} else { // Reset event
				// Any other action of the set, such as a reset, rebuilds the view from scratch and
				// tells listeners to re-read everything.
				FilterSortAndGroup();
				RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
		}

		/// <summary>
		/// Handles the CollectionChanged event of the SortDescriptions control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
		void SortDescriptions_CollectionChanged(object sender,
												NotifyCollectionChangedEventArgs e) {
			// Any change to the sort descriptions re-sorts from scratch and reports a reset rather
			// than single moves.
			FilterSortAndGroup();
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}


		#endregion




		#region Collection Members
		#region ICollection<T> Members
		/// <summary>
		/// Gets the number of elements contained in the
		/// <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The number of elements contained in the 
		/// <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </returns>
		public int Count {
			get {
				if (orderedList != null)
					return orderedList.Count;
				return entitySet.Count;
			}
		}


		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<T> GetEnumerator() {
			// The first enumeration builds the view before handing out records.
			if (!isReady)
				FilterSortAndGroup();  // Should only happen once
			if (Filter == null && orderedList.Count != entitySet.Count)
				return entitySet.GetEnumerator();
			return orderedList.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator() {
			if (!isReady)
				FilterSortAndGroup();  // Should only happen once
			if (Filter == null && orderedList.Count != entitySet.Count)
				return entitySet.GetEnumerator();
			return orderedList.GetEnumerator();
		}
		#endregion

		#region IList members
		/// <summary>
		/// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
		/// <returns>
		/// The index of item if found in the list; otherwise, -1.
		/// </returns>
		public int IndexOf(T item) {
			return orderedList.IndexOf(item);
		}

		/// <summary>
		/// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"></see> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// index is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </exception>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.IList`1"></see> is read-only.
		/// </exception>
		public void Insert(int index, T item) {
			orderedList.Insert(index, item);	
			entitySet.Add((T)item);
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
			MoveCurrentTo(item);
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <value></value>
		public T this[int index] {
			get { return this.orderedList[index]; }
			set {
				this.orderedList[index] = value;
			}
		}
		#endregion IList members




		/// <summary>
		/// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </exception>
		public void Add(T item) {
			orderedList.Add((T)item);
			entitySet.Add((T)item);
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
														 item, orderedList.IndexOf(item)));
		}

		/// <summary>
		/// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </exception>
		/// ONLY USE FOR REMOTELY PRELOADED DOMAINDATASOURCES.
		/// WOULD BLOW AWAY THE CONTENTS OF A REMOTELy LOADED ONE.
		public void Clear() {
			// Empties the set as well as the view, not just what is shown.
			orderedList.Clear();
			entitySet.Clear();
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// True if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
		/// </returns>
		public bool Contains(T item) {
			return orderedList.Contains(item);
		}

		/// <summary>
		/// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see>
		/// to an <see cref="T:System.Array"></see>, starting at a particular
		/// <see cref="T:System.Array"></see> index.
		/// </summary>
		/// <param name="array">
		/// The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements
		/// copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// The <see cref="T:System.Array"></see> must have zero-based indexing.
		/// </param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"></paramref> at which copying begins.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// array is null.
		/// </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// arrayIndex is less than 0.
		/// </exception>
		/// <exception cref="T:System.ArgumentException">
		/// arrayIndex is equal to or greater than the length of array.
		/// -or-
		/// The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"></see> is
		/// greater than the available space from arrayIndex to the end of the destination array.
		/// -or-
		/// Type <paramref name="array"/> cannot be cast automatically to the type of the destination array.
		/// </exception>
		public void CopyTo(T[] array, int arrayIndex) {
			orderedList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </summary>
		/// <value></value>
		/// <returns>True if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.</returns>
		public bool IsReadOnly {
			get { return false; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// True if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. 
		/// This method also returns false if item is not found in the original <see
		/// cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </exception>
		public bool Remove(T item) {
			// A record not held by this view returns false and leaves the set untouched. The index
			// is taken before removal so the event reports where the record stood.
			int index = orderedList.IndexOf(item);
			if (index == -1)
				return false;

			orderedList.Remove(item);
			entitySet.Remove(item);
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
			return true;
		}

		#endregion Collection Members

		#region INotifyCollectionChanged Members

		/// <summary>
		/// Occurs when a change to the collection has occurred.
		/// </summary>
		/// <value></value>
		/// <returns>One of the
		/// <see cref="T:System.Collections.Specialized.NotifyCollectionChangedAction">NotifyCollectionChangedAction</see>
		/// Values.</returns>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// Reentrancy protection
		/// </summary>
		private bool isRaisingCollectionChanged;

		/// <summary>
		/// The private implementation that can be controlled for reentrancy.
		/// </summary>
		/// <param name="args"></param>
		private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args) {
			// A change made by a handler while this event is being raised produces no second
			// event. Listeners hear only the outer change.
			if (null != CollectionChanged && false == isRaisingCollectionChanged) {
				isRaisingCollectionChanged = true;
				CollectionChanged(this, args);
				isRaisingCollectionChanged = false;
			}
		}

		#endregion

		#region INotifyPropertyChanged Members
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Forward the event
		/// </summary>
		/// <param name="PropertyName"></param>
		private void RaisePropertyChanged(String PropertyName) {
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
		}
		#endregion INotifyPropertyChanged Members

		#region Internals

		/// <summary>
		/// A value that indicates whether deferral is in effect.
		/// </summary>
		private int deferCount;

		/// <summary>
		/// Holds can nest, and only the release that brings the count back to zero rebuilds. With
		/// two holds open, the first dispose leaves the count at 1 with no rebuild, and the second
		/// brings it to 0 and rebuilds.
		/// </summary>
		void EndDeferral() {
			deferCount--;
			if (deferCount == 0)
				FilterSortAndGroup();
		}

		private bool isReady;
		private List<T> orderedList;


		private void addItemsToTopGroups() {
			if (GroupDescriptions.Count == 0) {
				if (internalGroups != null)
					internalGroups.Clear();  // no groups stay shown once the last description goes
				return;
			}

			// The collection is cleared and refilled rather than replaced, so the read-only
			// wrapper handed out by Groups stays attached to it.
			if (internalGroups == null)
				internalGroups = new ObservableCollection<Object>();
			else
				internalGroups.Clear();

			foreach (T item in orderedList) {
				addToTopGroup(item);
			}
			RaisePropertyChanged("Groups");
		}

		private void addToTopGroup(T item) {
			// The top level always uses the first description at level 0. Deeper levels use the
			// description whose index matches the level.
			object topGroupName = GroupDescriptions[0].GroupNameFromItem(item, 0, Culture);
			RIACollectionViewGroup grp = internalGroups.Cast<RIACollectionViewGroup>()
									.Where(g => GroupDescriptions[0].NamesMatch(g.Name, topGroupName))
									.FirstOrDefault();
			if (grp == null) {
				GroupDescriptions[0].GroupNames.Add(topGroupName);
				grp = new RIACollectionViewGroup(null, topGroupName);
				internalGroups.Add(grp);
			}
			addToSubGroups(grp, item, 1);

		}

		/// <summary>
		/// Walks the group descriptions from descrIndex to the last one, one level per call, and
		/// puts the record itself only in the deepest group. With descriptions [Country, City], a
		/// record lands in its City group inside its Country group.
		/// </summary>
		private void addToSubGroups(RIACollectionViewGroup parent, T item, int descrIndex) {
			if (descrIndex >= GroupDescriptions.Count) {
				parent.Add(item);
				return;
			}

			object groupName = GroupDescriptions[descrIndex].GroupNameFromItem(item, descrIndex, Culture);
			// Below the last level only records are added, so every entry of a non-leaf group is a
			// RIACollectionViewGroup and this cast holds.
			RIACollectionViewGroup grp = parent.Items.Cast<RIACollectionViewGroup>()
									.Where(g => GroupDescriptions[descrIndex].NamesMatch(g.Name, groupName))
									.FirstOrDefault();
			if (grp == null) {
				GroupDescriptions[descrIndex].GroupNames.Add(groupName);
				grp = new RIACollectionViewGroup(parent, groupName);
				parent.Add(grp);
			}
			addToSubGroups(grp, item, descrIndex + 1);
		}





		/// <summary>
		/// Nested class providing IDisposable support
		/// for deferral request.
		/// </summary>
		class DeferHold : IDisposable {
			RIACollectionView<T> _collection;

			public DeferHold(RIACollectionView<T> collection) {
				_collection = collection;
			}

			public void Dispose() {
				// Each hold lowers the deferral count by one when disposed.
				_collection.EndDeferral();
				_collection = null;
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Cache of item property accessors.
		/// </summary>
		private Dictionary<String, PropertyInfo> piCache;

		/// <summary>
		/// Memoized accessor for item properties.
		/// </summary>
		/// <param name="propName"></param>
		/// <returns></returns>
		private PropertyInfo getProp(String propName) {
			// A name that T does not have is cached as well, with a null accessor.
			if (null == piCache)
				piCache = new Dictionary<String, PropertyInfo>();
			if (!piCache.ContainsKey(propName))
				piCache.Add(propName, typeof(T).GetProperty(propName));
			return piCache[propName];
		}

		#endregion internals


		#region ICollectionView Members

		/// <summary>
		/// Gets a value that indicates whether this view supports filtering.
		/// </summary>
		/// <value></value>
		public bool CanFilter {
			get { return true; }
		}

		/// <summary>
		/// Gets a value that indicates whether this view supports grouping.
		/// </summary>
		/// <value></value>
		public bool CanGroup {
			get { return true; }
		}

		/// <summary>
		/// Gets a value that indicates whether this view supports sorting.
		/// </summary>
		/// <value></value>
		public bool CanSort {
			get { return true; }
		}

		/// <summary>
		/// Gets or sets a culture to use during filtering and comparison of strings.
		/// </summary>
		/// <value></value>
		/// <returns>A <see cref="T:System.Globalization.CultureInfo"></see> that specifies the culture to use when filtering, grouping and sorting. This is typically the UI culture. A null value tells the culture comparer to use <see cref="P:System.Globalization.CultureInfo.CurrentCulture"></see>.</returns>
		public CultureInfo Culture {
			get; set;
		}

		/// <summary>
		/// Occurs after the current item has changed.
		/// </summary>
		/// <value></value>
		public event EventHandler CurrentChanged;

		/// <summary>
		/// Reentrancy protection
		/// </summary>
		bool isRaisingCurrentChanged = false;

		/// <summary>
		/// Forward the event.
		/// </summary>
		private void RaiseCurrentChanged() {
			if (null != CurrentChanged &&
				false == isRaisingCurrentChanged) {
				isRaisingCurrentChanged = true;
				CurrentChanged(this, EventArgs.Empty);
				isRaisingCurrentChanged = false;
			}
		}

		/// <summary>
		/// Occurs when the current item is changing.
		/// </summary>
		/// <value></value>
		public event CurrentChangingEventHandler CurrentChanging;

		/// <summary>
		/// Reentrancy protection
		/// </summary>
		bool isRaisingCurrentChangingWithCancel = false;

		/// <summary>
		/// Forward the CurrentChanging event.
		/// </summary>
		private bool RaiseCurrentChangingWithCancel() {
			if (null != CurrentChanging &&
				false == isRaisingCurrentChangingWithCancel) {

				isRaisingCurrentChangingWithCancel = true;
				// The event args are created cancelable. Any handler that sets Cancel stops the
				// move, and the caller then changes nothing.
				CurrentChangingEventArgs e = new CurrentChangingEventArgs(true);
				CurrentChanging(this, e);
				isRaisingCurrentChangingWithCancel = false;
				// A nested raise from inside a handler skips the event and reports "not
				// cancelled".
				return e.Cancel;
			}
			return false;
		}

		/// <summary>
		/// The ordinal position of the current item.
		/// </summary>
		private int currentIndex;

		/// <summary>
		/// Gets the current item in the view.
		/// </summary>
		/// <value></value>
		public object CurrentItem {
			// Any position outside the ordered list, before the first record or after the last,
			// yields null.
			get { return currentIndex < 0 || orderedList.Count <= currentIndex ? default(T) : orderedList[currentIndex]; }
		}

		/// <summary>
		/// Gets the ordinal position of the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see> within the
		///  ICollectionView.
		/// </summary>
		/// <value></value>
		public int CurrentPosition {
			get { return currentIndex; }
		}

		/// <summary>
		/// Returns a reference to a limited implementation of the <see cref="T:System.IDisposable"></see>
		/// object. Useful in a using statement to suppress refreshes during a batch of operations.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.IDisposable"></see> object that you can use to dispose of the calling object.
		/// </returns>
		public IDisposable DeferRefresh() {
			deferCount++;
			return new DeferHold(this);
		}

		/// <summary>
		/// Gets or sets a callback used to determine if an item is suitable for inclusion in the view.
		/// </summary>
		/// <value></value>
		public Predicate<object> Filter {
			get {
				return filter;
			}
			set {
				// Setting a filter rebuilds the view at once.
				filter = value;
				RaisePropertyChanged("Filter");
				FilterSortAndGroup();
			}
		}
		private Predicate<Object> filter;

		/// <summary>
		/// Gets a collection of <see cref="T:System.ComponentModel.GroupDescription"></see> objects that describe
		/// how the items in the collection are grouped in the view.
		/// </summary>
		/// <value></value>
		/// <returns>An <see cref="T:System.Collections.ObjectModel.ObservableCollection`1"></see> of
		/// <see cref="T:System.ComponentModel.GroupDescription"></see> objects that describe how the items
		/// in the collection are grouped in the View. The default is an empty collection.</returns>
		public ObservableCollection<GroupDescription> GroupDescriptions { get; private set; }

		/// <summary>
		/// Raised when the collection of GroupDescriptions is modified.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void GroupDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Any change to the group descriptions rebuilds the whole group tree.
			addItemsToTopGroups();
			RaisePropertyChanged("Groups");
		}

		private ObservableCollection<Object> internalGroups;
		private ReadOnlyObservableCollection<object> roGroups;

		/// <summary>
		/// Gets a collection of System.ComponentModel.CollectionViewGroup objects that are the top-level
		/// groups, constructed according to the descriptions given in GroupDescriptions.
		/// </summary>
		/// <value></value>
		public ReadOnlyObservableCollection<object> Groups {
			get {
				// The wrapper is made once, over internalGroups at the first read after grouping
				// starts, and is null before that. Later rebuilds change that same collection, and
				// the wrapper reflects them.
				if (roGroups == null && internalGroups != null)
					roGroups = new ReadOnlyObservableCollection<object>(internalGroups);
				return roGroups;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see>
		/// of the view is beyond the end of the collection.
		/// </summary>
		/// <value></value>
		/// <returns>true if the CurrentItem is beyond the end of the collection (End-of-File indicator);
		/// otherwise, false.</returns>
		public bool IsCurrentAfterLast {
			get { return currentIndex > Count - 1; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see>
		/// of the view is before the beginning of the collection.
		/// </summary>
		/// <value></value>
		/// <returns>true if the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see> of the view is
		/// before the start of the collection (Beginning-Of-File indicator); otherwise, false.</returns>
		public bool IsCurrentBeforeFirst {
			get { return currentIndex < 0; }
		}

		/// <summary>
		/// Gets a value indicating whether the resulting (filtered) view is empty.
		/// </summary>
		/// <value></value>
		/// <returns>true if the resulting view is empty or if the underlying source collection is null;
		/// otherwise, false.</returns>
		public bool IsEmpty {
			get { return Count == 0; }
		}

		/// <summary>
		/// Sets the first item in the view as the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see>.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see> is an item
		/// within the view; otherwise, false.
		/// </returns>
		public bool MoveCurrentToFirst() {
			// On an empty view the position still becomes 0 and CurrentChanged is raised, but the
			// call returns false and CurrentItem stays null.
			if (!RaiseCurrentChangingWithCancel()) {
				currentIndex = 0;
				RaiseCurrentChanged();
				if (Count > 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the last item in the view as the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see>.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see> is an item
		/// within the view; otherwise, false.
		/// </returns>
		public bool MoveCurrentToLast() {
			if (!RaiseCurrentChangingWithCancel() && currentIndex >= 0) {
				currentIndex = Count - 1;
				RaiseCurrentChanged();
				return currentIndex >= 0;
			}
			return false;
		}

		/// <summary>
		/// Sets the next item in the view as the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see>.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see> is an item
		/// within the view; otherwise, false.
		/// </returns>
		public bool MoveCurrentToNext() {
			// The position may step to the view's count, one past the last record. There
			// IsCurrentAfterLast is true and CurrentItem is null. With 3 records, moving from 2
			// gives 3 and returns false.
			if (!RaiseCurrentChangingWithCancel() && currentIndex < Count) {
				++currentIndex;
				RaiseCurrentChanged();
				return currentIndex < Count;
			}
			return false;
		}

		/// <summary>
		/// Sets the specified item to be the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see>
		/// in the view.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see> is an item
		/// within the view; otherwise, false.
		/// </returns>
		/// <param name="position">The ordinal position of the item in the collection that should be
		/// treated as the current item.</param>
		public bool MoveCurrentToPosition(int position) {
			// The changing event is raised before the position is checked, so handlers see
			// CurrentChanging even for a position that is then rejected. Accepted positions run
			// from 0 to one less than the view's count.
			if (!RaiseCurrentChangingWithCancel() && 0 <= position && position < Count) {
				currentIndex = position;
				RaiseCurrentChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the previous item in the view as the <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see>.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="P:System.ComponentModel.ICollectionView.CurrentItem">CurrentItem</see> is an item
		/// within the view; otherwise, false.
		/// </returns>
		public bool MoveCurrentToPrevious() {
			if (!RaiseCurrentChangingWithCancel() && currentIndex > 0) {
				--currentIndex;
				RaiseCurrentChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Re-create the view, using any SortDescriptions.
		/// </summary>
		public void Refresh() {
			FilterSortAndGroup();
		}

		/// <summary>
		/// Gets a collection of <see cref="T:System.ComponentModel.SortDescription"></see>
		/// structures that describe how the items in the collection are sorted in the view.
		/// </summary>
		/// <value></value>
		/// <returns>A collection of <see cref="T:System.ComponentModel.SortDescription"></see> 
		/// structures that describe how the items in the collection are sorted in the view.
		/// The default is an empty collection.</returns>
		public SortDescriptionCollection SortDescriptions {
			get { return sortDescriptions; }
		}
		private SortDescriptionCollection sortDescriptions;

		/// <summary>
		/// Gets the collection before any view operations are applied.
		/// </summary>
		/// <value></value>
		/// <returns>The collection (<see cref="T:System.Collections.IEnumerable"></see>)
		/// before any view operations (sorting, filtering, and so on) are applied.</returns>
		public System.Collections.IEnumerable SourceCollection {
			get { return entitySet; }
		}

		#endregion

		#region IEditableCollectionView Members

		/// <summary>
		/// Adds a new item to the collection and starts an add transaction.
		/// </summary>
		/// <returns></returns>
		public object AddNew() {
			currentNewItem = new T();
			// Adding to the set starts the add transaction, and IsAddingNew stays true until
			// CommitNew or CancelNew clears currentNewItem.
			orderedList.Add(currentNewItem);
			entitySet.Add(currentNewItem);
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
																		currentNewItem, orderedList.IndexOf(currentNewItem)));
			MoveCurrentTo(currentNewItem);
			RaisePropertyChanged("CurrentAddItem");
			RaisePropertyChanged("IsAddingNew");
			return currentNewItem;
		}

		/// <summary>
		/// Gets a value that indicates whether a new item can be added to the collection.
		/// </summary>
		/// <value></value>
		public bool CanAddNew {
			get { return entitySet.CanAdd; }
		}

		/// <summary>
		/// Gets a value that indicates whether the <see cref="M:System.Collections.IEditableCollectionView.CancelEdit"></see> method can be called.
		/// </summary>
		/// <value></value>
		public bool CanCancelEdit {
			get { return IsEditingItem; }
		}

		/// <summary>
		/// Gets a value that indicates whether RemoveAt and Remove can be called
		/// to remove items from the collection.
		/// </summary>
		/// <value></value>
		public bool CanRemove {
			get { return entitySet.CanRemove; }
		}

		/// <summary>
		/// Ends the edit transaction and, if possible, restores the previous
		/// state of the object being edited.
		/// </summary>
		public void CancelEdit() {
			((IEditableObject)currentEditItem).CancelEdit();
			// Clearing the field is what ends the edit, because IsEditingItem and CanCancelEdit
			// are read from it.
			currentEditItem = null;
			RaisePropertyChanged("CurrentEditItem");
			RaisePropertyChanged("IsEditingItem");
		}

		/// <summary>
		/// Ends the add transaction and discards the pending new item.
		/// </summary>
		public void CancelNew() {
			((IEditableObject)currentNewItem).CancelEdit();
			// The cancelled record is dropped from the set, so it no longer counts toward
			// HasChanges.
			entitySet.Remove(currentNewItem);
			currentNewItem = null;
			// AddNew made the new record current, so stepping back leaves the current position
			// next to where it stood.
			MoveCurrentToPrevious();
			FilterSortAndGroup();
			RaisePropertyChanged("CurrentAddItem");
			RaisePropertyChanged("IsAddingNew");
		}

		/// <summary>
		/// Ends the edit transaction and saves the pending changes.
		/// </summary>
		public void CommitEdit() {
			// The item is kept aside because the field is cleared before re-sorting and moving the
			// current position, which both still need it.
			T thisItem = currentEditItem;
			((IEditableObject)currentEditItem).EndEdit();
			currentEditItem = null;
			RaisePropertyChanged("CurrentEditItem");
			RaisePropertyChanged("IsEditingItem");
			// Re-sorting runs after EndEdit, so the comparison uses the committed values.
			reSortThisItem(thisItem);
			MoveCurrentTo(thisItem);
		}

		/// <summary>
		/// Ends the add transaction and saves the pending new item.
		/// </summary>
		public void CommitNew() {
			// The item is kept aside because the field is cleared before re-sorting and moving the
			// current position.
			T thisItem = currentNewItem;
			((IEditableObject)currentNewItem).EndEdit();
			currentNewItem = null;
			RaisePropertyChanged("CurrentAddItem");
			RaisePropertyChanged("IsAddingNew");
			reSortThisItem(thisItem);
			MoveCurrentTo(thisItem);
		}

		/// <summary>
		/// Gets the item that is being added during the current add transaction.
		/// </summary>
		/// <returns>
		/// The new item or null if
		/// <see cref="M:System.ComponentModel.IEditableCollectionView.IsAddingNew">IsAddingNew</see> is false.
		/// </returns>
		public object CurrentAddItem {
			get {
				return currentNewItem;
			}
		}

		/// <summary>
		/// Gets the item in the collection that is being edited.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The item in the collection that is being edited.
		/// Returns null if <see cref="M:System.ComponentModel.IEditableCollectionView.IsEditingItem">IsEditingItem</see> is false.
		/// </returns>
		public object CurrentEditItem {
			get {
				return currentEditItem;
			}
		}

		T currentNewItem;
		T currentEditItem;

		/// <summary>
		/// Finds out where the item is in the ordered list,
		/// then determines where it should be placed,
		/// then moves it.
		/// </summary>
		/// <param name="item"></param>
		void reSortThisItem(T item) {
			// find out where this item is
			int n = orderedList.IndexOf(item);
			int ix = 0;
			// When the item sits first, the scan starts just past it.
			if (n == ix) {
				++ix;
			}

			foreach (SortDescription sd in SortDescriptions) {
				object sortPropValue = getProp(sd.PropertyName).GetValue(item, null);
				while (ix < orderedList.Count) {
					// The item's own slot is stepped over, so the item is never compared with
					// itself.
					if (n == ix) {
						++ix;
						continue;
					}
					object orderedPropValue = getProp(sd.PropertyName).GetValue(orderedList[ix], null);
					int comp = ((IComparable)orderedPropValue).CompareTo(sortPropValue);
					if (sd.Direction == ListSortDirection.Ascending) {
						if (comp >= 0)
							break;
						++ix;
					} else {
						if (comp <= 0)
							break;
						++ix;
					}
				}
			}
			// The count steps past the item's own slot only when it moves later. Unsorted, it stays.
			if (ix > n)
				--ix;
			if (ix == n || SortDescriptions.Count == 0)
				return;	// no move needed

			// Removal is reported before insertion, so listeners first see the item leave index n.
			// They then see it reappear at ix, counted in the list without it.
			orderedList.RemoveAt(n);
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(
									NotifyCollectionChangedAction.Remove, item, n));
			orderedList.Insert(ix, item);
			RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(
									NotifyCollectionChangedAction.Add, item, ix));
		}

		/// <summary>
		/// Gets a value that indicates whether a new item is in the process
		/// of being added to the collection.
		/// </summary>
		/// <value></value>
		public bool IsAddingNew {
			// An add is in progress exactly while currentNewItem is set. CommitNew and CancelNew
			// end it by clearing that field.
			get { return currentNewItem != null; }
		}

		/// <summary>
		/// Gets a value that indicates whether an item in the collection
		/// is being edited.
		/// </summary>
		/// <value></value>
		public bool IsEditingItem {
			get { return currentEditItem != null; }
		}

		/// <summary>
		/// Gets or sets a value that indicates where the placeholder for a new
		/// item appears in the view.
		/// </summary>
		/// <value></value>
		public NewItemPlaceholderPosition NewItemPlaceholderPosition { get; set; }

		/// <summary>
		/// Removes the item at the specified index from the collection.
		/// </summary>
		/// <param name="index">The index of the item to remove.</param>
		public void RemoveAt(int index) {
			T item = orderedList[index];
			// The record is removed only from the set. The ordered list and listeners are updated
			// through EntitySet_CollectionChanged. While a deferral is open, the view keeps the
			// record until the last hold is disposed and EndDeferral rebuilds.
			entitySet.Remove(item);
		}

		#endregion

	}


}

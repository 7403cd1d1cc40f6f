// Stand-in for WCF RIA Services (client): entity sets, containers and associations.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace System.ServiceModel.DomainServices.Client
{
    [Flags]
    public enum EntitySetOperations { None = 0, Add = 1, Edit = 2, Remove = 4, All = Add | Edit | Remove }

    /// <summary>
    /// Implements only IEnumerable and INotifyCollectionChanged, whereas the library's EntitySet
    /// also implements ICollection and IRevertibleChangeTracking.
    /// </summary>
    public abstract class EntitySet : IEnumerable, INotifyCollectionChanged
    {
        internal readonly List<Entity> list = new List<Entity>();
        internal readonly List<Entity> removed = new List<Entity>();
        readonly EntitySetOperations operations;

        internal EntitySet(EntityContainer container, Type entityType, EntitySetOperations operations)
        {
            EntityContainer = container;
            EntityType = entityType;
            this.operations = operations;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public EntityContainer EntityContainer { get; }
        public Type EntityType { get; }
        public int Count { get { return list.Count; } }
        public bool CanAdd { get { return (operations & EntitySetOperations.Add) != 0; } }
        public bool CanRemove { get { return (operations & EntitySetOperations.Remove) != 0; } }
        internal bool CanEdit { get { return (operations & EntitySetOperations.Edit) != 0; } }
        public bool HasChanges { get { return removed.Count > 0 || list.Any(e => e.EntityState != EntityState.Unmodified); } }

        public void Add(Entity entity)
        {
            if (!CanAdd)
                throw new InvalidOperationException("This EntitySet of type '" + EntityType + "' does not support the 'Add' operation.");
            if (list.Contains(entity))
                return;
            Insert(entity, EntityState.New);
        }

        public void Attach(Entity entity)
        {
            if (entity.set != null)
                throw new InvalidOperationException("The entity is already attached to an EntitySet.");
            Insert(entity, EntityState.Unmodified);
        }

        public void Remove(Entity entity)
        {
            if (!CanRemove)
                throw new InvalidOperationException("This EntitySet of type '" + EntityType + "' does not support the 'Remove' operation.");
            int index = list.IndexOf(entity);
            if (index < 0)
                throw new InvalidOperationException("The specified entity is not contained in this EntitySet.");
            list.RemoveAt(index);
            if (entity.EntityState == EntityState.New)
                Drop(entity);
            else
            {
                entity.EntityState = EntityState.Deleted;
                removed.Add(entity);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, entity, index));
        }

        public void Detach(Entity entity)
        {
            if (!list.Remove(entity) && !removed.Remove(entity))
                throw new InvalidOperationException("The specified entity is not contained in this EntitySet.");
            Drop(entity);
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Clear()
        {
            foreach (var entity in list.Concat(removed).ToList())
                Drop(entity);
            list.Clear();
            removed.Clear();
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator GetEnumerator() { return list.ToArray().GetEnumerator(); }

        internal void Insert(Entity entity, EntityState state)
        {
            entity.set = this;
            entity.EntityState = state;
            list.Add(entity);
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, entity, list.Count - 1));
        }

        internal void Restore(Entity entity)
        {
            removed.Remove(entity);
            Insert(entity, EntityState.Unmodified);
        }

        internal void Drop(Entity entity)
        {
            entity.set = null;
            entity.EntityState = EntityState.Detached;
        }

        internal void Raise(NotifyCollectionChangedEventArgs args) { CollectionChanged?.Invoke(this, args); }
    }

    /// <summary>
    /// Adds only typed enumeration, whereas the library's EntitySet&lt;TEntity&gt; also has typed
    /// Add, Remove, Attach and Detach and events such as EntityAdded and EntityRemoved, so typed
    /// calls here reach the untyped base methods.
    /// </summary>
    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : Entity
    {
        internal EntitySet(EntityContainer container, EntitySetOperations operations) : base(container, typeof(TEntity), operations) { }

        IEnumerator<TEntity> IEnumerable<TEntity>.GetEnumerator() { return list.Cast<TEntity>().ToList().GetEnumerator(); }
    }

    public abstract class EntityContainer
    {
        readonly Dictionary<Type, EntitySet> sets = new Dictionary<Type, EntitySet>();

        public IEnumerable<EntitySet> EntitySets { get { return sets.Values; } }

        protected void CreateEntitySet<TEntity>(EntitySetOperations setOperations) where TEntity : Entity
        {
            sets[typeof(TEntity)] = new EntitySet<TEntity>(this, setOperations);
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            return (EntitySet<TEntity>)GetEntitySet(typeof(TEntity));
        }

        public EntitySet GetEntitySet(Type entityType)
        {
            EntitySet set;
            if (!TryGetEntitySet(entityType, out set))
                throw new InvalidOperationException("There is no EntitySet of type '" + entityType + "' in this container.");
            return set;
        }

        public bool TryGetEntitySet(Type entityType, out EntitySet entitySet)
        {
            return sets.TryGetValue(entityType, out entitySet);
        }
    }

    /// <summary>Shared lookup of an association's entities in the parent's container.</summary>
    static class Related
    {
        internal static IEnumerable<T> Find<T>(Entity parent, Func<T, bool> filter) where T : Entity
        {
            EntitySet set;
            if (parent.set == null || !parent.set.EntityContainer.TryGetEntitySet(typeof(T), out set))
                return Enumerable.Empty<T>();
            return set.list.Cast<T>().Where(filter);
        }
    }

    public sealed class EntityRef<TEntity> where TEntity : Entity
    {
        readonly Entity parent;
        readonly Func<TEntity, bool> filter;
        TEntity entity;
        bool resolved;

        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
        {
            this.parent = parent;
            filter = entityPredicate;
            var keys = ((AssociationAttribute)Attribute.GetCustomAttribute(parent.GetType().GetProperty(memberName), typeof(AssociationAttribute))).ThisKeyMembers;
            parent.PropertyChanged += (s, e) => { if (keys.Contains(e.PropertyName)) resolved = false; };
        }

        public TEntity Entity
        {
            get
            {
                if (!resolved)
                {
                    entity = Related.Find(parent, filter).FirstOrDefault();
                    resolved = entity != null;
                }
                return entity;
            }
            set
            {
                entity = value;
                resolved = true;
            }
        }
    }

    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity>, INotifyCollectionChanged where TEntity : Entity
    {
        readonly Entity parent;
        readonly Func<TEntity, bool> filter;
        readonly Action<TEntity> attach, detach;
        readonly List<TEntity> added = new List<TEntity>();

        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate, Action<TEntity> attachAction, Action<TEntity> detachAction)
        {
            this.parent = parent;
            filter = entityPredicate;
            attach = attachAction;
            detach = detachAction;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Only records the entity and runs the attach action, whereas the library's
        /// EntityCollection also adds a detached entity to the parent's EntitySet as New when the
        /// parent is attached, which this stub never does.
        /// </summary>
        public void Add(TEntity entity)
        {
            if (added.Contains(entity))
                return;
            added.Add(entity);
            attach(entity);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Remove(TEntity entity)
        {
            added.Remove(entity);
            detach(entity);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return added.Union(Related.Find(parent, filter)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

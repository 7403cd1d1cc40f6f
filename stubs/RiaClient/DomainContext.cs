// Stand-in for WCF RIA Services (client): the domain context, its queries and operations.
extern alias WindowsBase;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using WindowsBase::System.Windows.Threading;

namespace System.ServiceModel.DomainServices.Client
{
    public enum LoadBehavior { KeepCurrent, MergeIntoCurrent, RefreshCurrent }

    public abstract class DomainContext
    {
        readonly DomainClient domainClient;
        EntityContainer container;

        protected DomainContext(DomainClient domainClient) { this.domainClient = domainClient; }

        public EntityContainer EntityContainer { get { return container ?? (container = CreateEntityContainer()); } }

        protected abstract EntityContainer CreateEntityContainer();

        /// <summary>
        /// Only the method's existence is checked and the parameters are ignored. RIA Services also
        /// validates the argument values against their validation attributes.
        /// </summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            if (GetType().GetMethod(methodName) == null)
                throw new MissingMethodException(GetType().Name, methodName);
        }

        /// <summary>
        /// The parameters, side-effect and composability flags are dropped, so the query carries
        /// only its name. RIA Services keeps them on the EntityQuery it returns.
        /// </summary>
        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity
        {
            return new EntityQuery<TEntity>(queryName, null);
        }

        public LoadOperation Load(EntityQuery query, LoadBehavior loadBehavior, Action<LoadOperation> callback, object userState)
        {
            var op = new LoadOperation(query, callback, userState);
            OperationBase.Run(op, () =>
            {
                var result = domainClient.Query(query);
                return () => op.Entities = Merge(result.Item1, loadBehavior, result.Item2);
            });
            return op;
        }

        IList<Entity> Merge(IList<KeyValuePair<string, Dictionary<string, object>>> results, LoadBehavior behavior, IList<KeyValuePair<string, Dictionary<string, object>>> included)
        {
            foreach (var item in included)
                MergeOne(item, behavior);
            return results.Select(item => MergeOne(item, behavior)).Where(e => e != null).ToList();
        }

        Entity MergeOne(KeyValuePair<string, Dictionary<string, object>> item, LoadBehavior behavior)
        {
            var set = EntityContainer.EntitySets.FirstOrDefault(s => s.EntityType.Name == item.Key);
            if (set == null)
                return null;
            var entity = (Entity)Activator.CreateInstance(set.EntityType);
            entity.Apply(DomainClient.Convert(set.EntityType, item.Value));
            var cached = set.list.FirstOrDefault(e => e.EntityState != EntityState.New && Equals(e.GetIdentity(), entity.GetIdentity()));
            if (cached == null)
            {
                set.Insert(entity, EntityState.Unmodified);
                return entity;
            }
            if (behavior == LoadBehavior.RefreshCurrent || (behavior == LoadBehavior.MergeIntoCurrent && cached.EntityState == EntityState.Unmodified))
            {
                cached.Apply(entity.Values());
                cached.AcceptChanges();
            }
            return cached;
        }

        /// <summary>
        /// No check stops a second submit from starting while one is still running. RIA Services
        /// throws InvalidOperationException if a submit is already in progress.
        /// </summary>
        public SubmitOperation SubmitChanges(Action<SubmitOperation> callback, object userState)
        {
            var op = new SubmitOperation(callback, userState);
            var entries = new List<ChangeSetEntry>();
            foreach (var set in EntityContainer.EntitySets)
            {
                foreach (var e in set.list.Where(e => e.EntityState == EntityState.New || e.EntityState == EntityState.Modified))
                    entries.Add(new ChangeSetEntry(entries.Count, e, e.EntityState == EntityState.New ? "Insert" : "Update"));
                foreach (var e in set.removed)
                    entries.Add(new ChangeSetEntry(entries.Count, e, "Delete"));
            }
            OperationBase.Run(op, () =>
            {
                var errors = new List<ValidationResult>();
                foreach (var entry in entries.Where(x => x.Operation != "Delete"))
                    Validator.TryValidateObject(entry.Entity, new ValidationContext(entry.Entity, null, null), errors, true);
                if (errors.Count > 0)
                    throw new ValidationException("Submit operation failed validation: " + string.Join("; ", errors.Select(r => r.ErrorMessage)));
                foreach (var entry in entries)
                    entry.Associate(entries);
                var returned = domainClient.Submit(entries);
                return () =>
                {
                    foreach (var entry in entries)
                    {
                        if (entry.Operation == "Delete")
                        {
                            entry.Entity.set?.Detach(entry.Entity);
                            continue;
                        }
                        Dictionary<string, object> values;
                        if (returned.TryGetValue(entry.Id, out values))
                            entry.Entity.Apply(DomainClient.Convert(entry.Entity.GetType(), values));
                        entry.Entity.AcceptChanges();
                    }
                };
            });
            return op;
        }

        /// <summary>Restores original values, drops new entities and brings back removed ones.</summary>
        public void RejectChanges()
        {
            foreach (var set in EntityContainer.EntitySets)
            {
                foreach (var e in set.list.Where(e => e.EntityState == EntityState.New).ToList())
                {
                    set.list.Remove(e);
                    set.Drop(e);
                }
                foreach (var e in set.removed.ToList())
                    set.Restore(e);
                foreach (var e in set.list.Where(e => e.EntityState == EntityState.Modified))
                {
                    if (e.original != null)
                        e.Apply(e.original);
                    e.AcceptChanges();
                }
                set.Raise(new Collections.Specialized.NotifyCollectionChangedEventArgs(Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }
    }

    public abstract class EntityQuery
    {
        internal EntityQuery(string queryName, Type entityType, LambdaExpression filter)
        {
            QueryName = queryName;
            EntityType = entityType;
            Filter = filter;
        }

        public string QueryName { get; }
        public Type EntityType { get; }
        internal LambdaExpression Filter { get; }
    }

    public sealed class EntityQuery<TEntity> : EntityQuery where TEntity : Entity
    {
        internal EntityQuery(string queryName, LambdaExpression filter) : base(queryName, typeof(TEntity), filter) { }
    }

    public static class EntityQueryable
    {
        public static EntityQuery<TEntity> Where<TEntity>(this EntityQuery<TEntity> source, Expression<Func<TEntity, bool>> predicate) where TEntity : Entity
        {
            LambdaExpression filter = predicate;
            if (source.Filter != null)
                filter = Expression.Lambda<Func<TEntity, bool>>(Expression.AndAlso(source.Filter.Body, Expression.Invoke(predicate, source.Filter.Parameters)), source.Filter.Parameters);
            return new EntityQuery<TEntity>(source.QueryName, filter);
        }
    }

    public abstract class OperationBase
    {
        internal static int Pending;

        protected OperationBase(object userState) { UserState = userState; }

        public event EventHandler Completed;
        public object UserState { get; }
        public Exception Error { get; private set; }
        public bool HasError { get { return Error != null; } }
        public bool IsComplete { get; private set; }
        public bool IsErrorHandled { get; private set; }

        public void MarkErrorAsHandled() { IsErrorHandled = true; }

        protected abstract void InvokeCallback();

        /// <summary>Does the work off the UI thread, then completes on the thread that started it.</summary>
        internal static void Run(OperationBase op, Func<Action> work)
        {
            var dispatcher = WindowsBase::System.Windows.Threading.Dispatcher.CurrentDispatcher;
            Interlocked.Increment(ref Pending);
            Task.Run(() =>
            {
                Action apply = null;
                Exception error = null;
                try { apply = work(); } catch (Exception ex) { error = ex; }
                dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    Interlocked.Decrement(ref Pending);
                    if (error == null)
                        try { apply(); } catch (Exception ex) { error = ex; }
                    op.Complete(error);
                }));
            });
        }

        internal void Complete(Exception error)
        {
            Error = error;
            IsComplete = true;
            InvokeCallback();
            Completed?.Invoke(this, EventArgs.Empty);
            if (HasError && !IsErrorHandled)
                throw new DomainOperationException(Error.Message, Error);
        }
    }

    public class DomainOperationException : Exception
    {
        public DomainOperationException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class LoadOperation : OperationBase
    {
        readonly Action<LoadOperation> callback;

        internal LoadOperation(EntityQuery query, Action<LoadOperation> callback, object userState) : base(userState)
        {
            EntityQuery = query;
            this.callback = callback;
            Entities = new List<Entity>();
        }

        public EntityQuery EntityQuery { get; }
        public IEnumerable<Entity> Entities { get; internal set; }

        protected override void InvokeCallback() { callback?.Invoke(this); }
    }

    public sealed class SubmitOperation : OperationBase
    {
        readonly Action<SubmitOperation> callback;

        internal SubmitOperation(Action<SubmitOperation> callback, object userState) : base(userState) { this.callback = callback; }

        protected override void InvokeCallback() { callback?.Invoke(this); }
    }

    /// <summary>
    /// This operation holds no return value. RIA Services' InvokeOperation exposes the invoked
    /// method's result through Value.
    /// </summary>
    public class InvokeOperation : OperationBase
    {
        readonly Action<InvokeOperation> callback;

        internal InvokeOperation(Action<InvokeOperation> callback, object userState) : base(userState) { this.callback = callback; }

        protected override void InvokeCallback() { callback?.Invoke(this); }
    }
}

// Stand-in for WCF RIA Services (server): domain services over Entity Framework 4.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;

namespace System.ServiceModel.DomainServices.Server
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnableClientAccessAttribute : Attribute { }

    /// <summary>On an association of an entity's metadata class: its entities travel with query results.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncludeAttribute : Attribute { }

    public abstract class DomainService : IDisposable
    {
        public ChangeSet ChangeSet { get; internal set; }

        protected internal virtual bool PersistChangeSet() { return true; }

        public virtual void Dispose() { }
    }

    public sealed class ChangeSet
    {
        internal readonly Dictionary<object, object> Originals = new Dictionary<object, object>();

        /// <summary>The entity as the client first had it, from its round-tripped members; null when none came.</summary>
        public T GetOriginal<T>(T clientEntity) where T : class
        {
            object original;
            return Originals.TryGetValue(clientEntity, out original) ? (T)original : null;
        }
    }
}

namespace System.ServiceModel.DomainServices.EntityFramework
{
    using System.ServiceModel.DomainServices.Server;

    public abstract class LinqToEntitiesDomainService<TContext> : DomainService where TContext : ObjectContext, new()
    {
        TContext context;

        protected TContext ObjectContext { get { return context ?? (context = new TContext()); } }

        protected internal override bool PersistChangeSet()
        {
            ObjectContext.SaveChanges();
            return true;
        }

        public override void Dispose() { context?.Dispose(); }
    }

    public static class ObjectContextExtensions
    {
        /// <summary>Attaches the client's entity and marks it modified, so all its members are saved.</summary>
        public static void AttachAsModified<T>(this ObjectSet<T> objectSet, T current, T original) where T : class
        {
            objectSet.Attach(current);
            objectSet.Context.ObjectStateManager.ChangeObjectState(current, EntityState.Modified);
        }
    }
}

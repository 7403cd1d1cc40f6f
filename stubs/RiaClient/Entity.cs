// Stand-in for WCF RIA Services (client): entities with change tracking and validation.
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SilverlightHost")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("HelpDesk.Tests")]

namespace System.ComponentModel.DataAnnotations
{
    /// <summary>Marks a member whose original value travels with an update.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class RoundtripOriginalAttribute : Attribute { }
}

namespace System.ServiceModel.DomainServices.Client
{
    public enum EntityState { Detached, Unmodified, Modified, New, Deleted }

    /// <summary>
    /// Implements only INotifyPropertyChanged, whereas the library's Entity also implements
    /// IEditableObject, IChangeTracking, IRevertibleChangeTracking and, in Silverlight,
    /// INotifyDataErrorInfo, with members such as RejectChanges and ValidationErrors that this stub
    /// does not have.
    /// </summary>
    public abstract class Entity : INotifyPropertyChanged
    {
        internal Dictionary<string, object> original;
        internal bool loading;
        internal EntitySet set;

        public EntityState EntityState { get; internal set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual object GetIdentity() { return null; }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (!loading && set != null && !set.CanEdit)
                throw new InvalidOperationException("This EntitySet of type '" + set.EntityType + "' does not support the 'Edit' operation.");
            if (!loading && EntityState == EntityState.Unmodified && original == null)
                original = Values();
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            if (!loading && EntityState == EntityState.Unmodified)
                EntityState = EntityState.Modified;
            RaisePropertyChanged(propertyName);
        }

        /// <summary>Throws a ValidationException when the value breaks the member's attributes.</summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            if (!loading)
                Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }

        internal static IEnumerable<PropertyInfo> DataMembers(Type type)
        {
            return type.GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true));
        }

        internal Dictionary<string, object> Values()
        {
            return DataMembers(GetType()).ToDictionary(p => p.Name, p => p.GetValue(this, null));
        }

        /// <summary>Sets members without tracking or validation, as loads and rejects do.</summary>
        internal void Apply(IDictionary<string, object> values)
        {
            loading = true;
            try
            {
                foreach (var p in DataMembers(GetType()))
                    if (values.TryGetValue(p.Name, out object v) && p.CanWrite)
                        p.SetValue(this, v, null);
            }
            finally { loading = false; }
        }

        internal void AcceptChanges()
        {
            original = null;
            EntityState = EntityState.Unmodified;
        }
    }
}


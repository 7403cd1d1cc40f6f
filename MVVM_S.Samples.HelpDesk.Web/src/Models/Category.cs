/*
 * Maps the HelpdeskModel Category entity onto an Entity Framework EntityObject, with a string key,
 * a name, an active flag and the Tickets linked through FK_Ticket_Category. Each scalar setter
 * passes its value through StructuralObject.SetValidValue and wraps the write in
 * ReportPropertyChanging and ReportPropertyChanged, so the change tracker sees every edit. Tickets
 * are not held in a field but read from the relationship manager. The nested CategoryMetadata is
 * the buddy type named by MetadataType.
 */
namespace MVVM_S.Samples.HelpDesk.Web.Models
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="HelpdeskModel", Name="Category")]
    [MetadataType(typeof(Category.CategoryMetadata))]
    public class Category : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Category object.
        /// </summary>
        /// <param name="active">Initial value of the Active property.</param>
        public static Category CreateCategory(global::System.String categoryID, global::System.String categoryName, global::System.Boolean active)
        {
            // Values go through the property setters, so a null categoryID or categoryName is
            // rejected by SetValidValue here just as it would be on a later assignment.
            Category category = new Category();
            category.CategoryID = categoryID;
            category.CategoryName = categoryName;
            category.Active = active;
            return category;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.String CategoryID
        {
            get
            {
                return _CategoryID;
            }
            set
            {
                // Assigning the current key again raises no change events; Entity Framework
                // refuses a reported change to the key of an entity it tracks, so this guard lets
                // that no-op pass.
                if (_CategoryID != value)
                {
                    ReportPropertyChanging("CategoryID");
                    _CategoryID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("CategoryID");
                }
            }
        }
        private global::System.String _CategoryID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String CategoryName
        {
            get
            {
                return _CategoryName;
            }
            set
            {
                // No equality check here, so assigning the same name still raises both change
                // events.
                ReportPropertyChanging("CategoryName");
                _CategoryName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CategoryName");
            }
        }
        private global::System.String _CategoryName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean Active
        {
            get
            {
                return _Active;
            }
            set
            {
                ReportPropertyChanging("Active");
                _Active = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Active");
            }
        }
        private global::System.Boolean _Active;

        #endregion


        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("HelpdeskModel", "FK_Ticket_Category", "Ticket")]
        public EntityCollection<Ticket> Tickets
        {
            get
            {
                // The collection is looked up by relationship name and the Ticket end role, so
                // every read returns the collection the relationship manager tracks.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Category", "Ticket");
            }
            set
            {
                // A null assignment is ignored and keeps the current collection; a non-null one is
                // installed as this end's related collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Category", "Ticket", value);
                }
            }
        }

        #endregion

    /// <summary>
    /// Its property names match the entity's so any DataAnnotations placed on them apply there; the
    /// private constructor prevents instances.
    /// </summary>
    internal sealed class CategoryMetadata
    {
        // Metadata classes are not meant to be instantiated.
        private CategoryMetadata()
        {
        }
    
        public bool Active { get; set; }
    
        public string CategoryID { get; set; }
    
        public string CategoryName { get; set; }

        public EntityCollection<Ticket> Tickets { get; set; }
            }
    }
}

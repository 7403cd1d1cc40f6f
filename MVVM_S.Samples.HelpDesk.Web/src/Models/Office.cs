/*
 * Maps the HelpdeskModel Office entity onto an Entity Framework EntityObject, with a string key, a
 * name, an active flag and two related sets: Tickets over FK_Ticket_Office and Users over
 * FK_User_Office. Scalar setters validate through StructuralObject.SetValidValue and report the
 * change before and after writing, which is how the change tracker learns of edits. Both
 * collections are fetched from the relationship manager on each read rather than stored in fields.
 * XmlIgnore and SoapIgnore keep them out of XML and SOAP output, while DataMember still includes
 * them in data contract serialization. OfficeMetadata mirrors the entity's properties by name.
 */
namespace MVVM_S.Samples.HelpDesk.Web.Models
{
    using System;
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
    [EdmEntityType(NamespaceName="HelpdeskModel", Name="Office")]
    [MetadataType(typeof(Office.OfficeMetadata))]
    public class Office : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Office object.
        /// </summary>
        /// <param name="active">Initial value of the Active property.</param>
        public static Office CreateOffice(global::System.String officeID, global::System.String officeName, global::System.Boolean active)
        {
            // Assignments go through the setters, so a null officeID or officeName is rejected by
            // SetValidValue.
            Office office = new Office();
            office.OfficeID = officeID;
            office.OfficeName = officeName;
            office.Active = active;
            return office;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.String OfficeID
        {
            get
            {
                return _OfficeID;
            }
            set
            {
                // Assigning the current key again raises no events; Entity Framework refuses a
                // reported change to the key of an entity it tracks, so the guard lets that no-op
                // pass.
                if (_OfficeID != value)
                {
                    ReportPropertyChanging("OfficeID");
                    _OfficeID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("OfficeID");
                }
            }
        }
        private global::System.String _OfficeID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String OfficeName
        {
            get
            {
                return _OfficeName;
            }
            set
            {
                // No equality check, so even an unchanged name raises both change events.
                ReportPropertyChanging("OfficeName");
                _OfficeName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("OfficeName");
            }
        }
        private global::System.String _OfficeName;
    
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
        [SoapIgnore]
        [XmlIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("HelpdeskModel", "FK_Ticket_Office", "Ticket")]
        public EntityCollection<Ticket> Tickets
        {
            get
            {
                // The same relationship manager lookup by relationship name and end role returns
                // the tracked ticket collection on every read.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Office", "Ticket");
            }
            set
            {
                // A null assignment is ignored; a non-null collection is installed as this end's
                // related collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Office", "Ticket", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("HelpdeskModel", "FK_User_Office", "User")]
        public EntityCollection<User> Users
        {
            get
            {
                // Users come from a separate relationship, FK_User_Office, so this collection is
                // independent of Tickets.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<User>("HelpdeskModel.FK_User_Office", "User");
            }
            set
            {
                // As with Tickets, null leaves the current collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<User>("HelpdeskModel.FK_User_Office", "User", value);
                }
            }
        }

        #endregion

    /// <summary>
    /// Buddy type named by MetadataType; its property names must match Office's for attributes
    /// placed on them to apply, and the private constructor prevents instances.
    /// </summary>
    internal sealed class OfficeMetadata
    {
        // Metadata classes are not meant to be instantiated.
        private OfficeMetadata()
        {
        }
    
        public bool Active { get; set; }
    
        public string OfficeID { get; set; }
    
        public string OfficeName { get; set; }

        public EntityCollection<Ticket> Tickets { get; set; }

        public EntityCollection<User> Users { get; set; }
            }
    }
}

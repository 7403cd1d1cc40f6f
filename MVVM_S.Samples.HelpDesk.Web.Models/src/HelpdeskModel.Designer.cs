using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace MVVM_S.Samples.HelpDesk.Web.Models {

    
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="HelpdeskModel", Name="Category")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Category : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new Category object.
        /// </summary>
        /// <param name="categoryID">Initial value of the CategoryID property.</param>
        /// <param name="categoryName">Initial value of the CategoryName property.</param>
        /// <param name="active">Initial value of the Active property.</param>
        public static Category CreateCategory(global::System.String categoryID, global::System.String categoryName, global::System.Boolean active) {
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CategoryID {
            get {
                return this._CategoryID;
            }
            set {
                if ((this._CategoryID != value)) {
                    this.OnCategoryIDChanging(value);
                    this.ReportPropertyChanging("CategoryID");
                    this._CategoryID = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("CategoryID");
                    this.OnCategoryIDChanged();
                }
            }
        }
        private global::System.String _CategoryID;
        partial void OnCategoryIDChanging(global::System.String value);
        partial void OnCategoryIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CategoryName {
            get {
                return this._CategoryName;
            }
            set {
                this.OnCategoryNameChanging(value);
                this.ReportPropertyChanging("CategoryName");
                this._CategoryName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CategoryName");
                this.OnCategoryNameChanged();
            }
        }
        private global::System.String _CategoryName;
        partial void OnCategoryNameChanging(global::System.String value);
        partial void OnCategoryNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean Active {
            get {
                return this._Active;
            }
            set {
                this.OnActiveChanging(value);
                this.ReportPropertyChanging("Active");
                this._Active = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Active");
                this.OnActiveChanged();
            }
        }
        private global::System.Boolean _Active;
        partial void OnActiveChanging(global::System.Boolean value);
        partial void OnActiveChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Ticket_Category", "Ticket")]
        public EntityCollection<Ticket> Tickets {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Category", "Ticket");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Category", "Ticket", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="HelpdeskModel", Name="Note")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Note : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new Note object.
        /// </summary>
        /// <param name="notesID">Initial value of the NotesID property.</param>
        /// <param name="ticketID">Initial value of the TicketID property.</param>
        /// <param name="enteredBy">Initial value of the EnteredBy property.</param>
        /// <param name="entered">Initial value of the Entered property.</param>
        /// <param name="text">Initial value of the Text property.</param>
        public static Note CreateNote(global::System.Int32 notesID, global::System.Int32 ticketID, global::System.String enteredBy, global::System.DateTime entered, global::System.String text) {
            Note note = new Note();
            note.NotesID = notesID;
            note.TicketID = ticketID;
            note.EnteredBy = enteredBy;
            note.Entered = entered;
            note.Text = text;
            return note;
        }
        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 NotesID {
            get {
                return this._NotesID;
            }
            set {
                if ((this._NotesID != value)) {
                    this.OnNotesIDChanging(value);
                    this.ReportPropertyChanging("NotesID");
                    this._NotesID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NotesID");
                    this.OnNotesIDChanged();
                }
            }
        }
        private global::System.Int32 _NotesID;
        partial void OnNotesIDChanging(global::System.Int32 value);
        partial void OnNotesIDChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TicketID {
            get {
                return this._TicketID;
            }
            set {
                this.OnTicketIDChanging(value);
                this.ReportPropertyChanging("TicketID");
                this._TicketID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TicketID");
                this.OnTicketIDChanged();
            }
        }
        private global::System.Int32 _TicketID;
        partial void OnTicketIDChanging(global::System.Int32 value);
        partial void OnTicketIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String EnteredBy {
            get {
                return this._EnteredBy;
            }
            set {
                this.OnEnteredByChanging(value);
                this.ReportPropertyChanging("EnteredBy");
                this._EnteredBy = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("EnteredBy");
                this.OnEnteredByChanged();
            }
        }
        private global::System.String _EnteredBy;
        partial void OnEnteredByChanging(global::System.String value);
        partial void OnEnteredByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Entered {
            get {
                return this._Entered;
            }
            set {
                this.OnEnteredChanging(value);
                this.ReportPropertyChanging("Entered");
                this._Entered = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Entered");
                this.OnEnteredChanged();
            }
        }
        private global::System.DateTime _Entered;
        partial void OnEnteredChanging(global::System.DateTime value);
        partial void OnEnteredChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Text {
            get {
                return this._Text;
            }
            set {
                this.OnTextChanging(value);
                this.ReportPropertyChanging("Text");
                this._Text = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Text");
                this.OnTextChanged();
            }
        }
        private global::System.String _Text;
        partial void OnTextChanging(global::System.String value);
        partial void OnTextChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Note_Ticket", "Ticket")]
        public Ticket Ticket {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Ticket> TicketReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="HelpdeskModel", Name="Office")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Office : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new Office object.
        /// </summary>
        /// <param name="officeID">Initial value of the OfficeID property.</param>
        /// <param name="officeName">Initial value of the OfficeName property.</param>
        /// <param name="active">Initial value of the Active property.</param>
        public static Office CreateOffice(global::System.String officeID, global::System.String officeName, global::System.Boolean active) {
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String OfficeID {
            get {
                return this._OfficeID;
            }
            set {
                if ((this._OfficeID != value)) {
                    this.OnOfficeIDChanging(value);
                    this.ReportPropertyChanging("OfficeID");
                    this._OfficeID = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("OfficeID");
                    this.OnOfficeIDChanged();
                }
            }
        }
        private global::System.String _OfficeID;
        partial void OnOfficeIDChanging(global::System.String value);
        partial void OnOfficeIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String OfficeName {
            get {
                return this._OfficeName;
            }
            set {
                this.OnOfficeNameChanging(value);
                this.ReportPropertyChanging("OfficeName");
                this._OfficeName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("OfficeName");
                this.OnOfficeNameChanged();
            }
        }
        private global::System.String _OfficeName;
        partial void OnOfficeNameChanging(global::System.String value);
        partial void OnOfficeNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean Active {
            get {
                return this._Active;
            }
            set {
                this.OnActiveChanging(value);
                this.ReportPropertyChanging("Active");
                this._Active = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Active");
                this.OnActiveChanged();
            }
        }
        private global::System.Boolean _Active;
        partial void OnActiveChanging(global::System.Boolean value);
        partial void OnActiveChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Ticket_Office", "Ticket")]
        public EntityCollection<Ticket> Tickets {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Office", "Ticket");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Ticket>("HelpdeskModel.FK_Ticket_Office", "Ticket", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_User_Office", "User")]
        public EntityCollection<User> Users {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<User>("HelpdeskModel.FK_User_Office", "User");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<User>("HelpdeskModel.FK_User_Office", "User", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="HelpdeskModel", Name="Ticket")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Ticket : EntityObject {
        #region Factory Method
    
        /// <summary>
        /// Create a new Ticket object.
        /// </summary>
        /// <param name="ticketID">Initial value of the TicketID property.</param>
        /// <param name="categoryID">Initial value of the CategoryID property.</param>
        /// <param name="opened">Initial value of the Opened property.</param>
        /// <param name="escalationLevel">Initial value of the EscalationLevel property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        public static Ticket CreateTicket(global::System.Int32 ticketID, global::System.String categoryID, global::System.DateTime opened, global::System.Int16 escalationLevel, global::System.String title) {
            Ticket ticket = new Ticket();
            ticket.TicketID = ticketID;
            ticket.CategoryID = categoryID;
            ticket.Opened = opened;
            ticket.EscalationLevel = escalationLevel;
            ticket.Title = title;
            return ticket;
        }
        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TicketID {
            get {
                return this._TicketID;
            }
            set {
                if ((this._TicketID != value)) {
                    this.OnTicketIDChanging(value);
                    this.ReportPropertyChanging("TicketID");
                    this._TicketID = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("TicketID");
                    this.OnTicketIDChanged();
                }
            }
        }
        private global::System.Int32 _TicketID;
        partial void OnTicketIDChanging(global::System.Int32 value);
        partial void OnTicketIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OfficeID {
            get {
                return this._OfficeID;
            }
            set {
                this.OnOfficeIDChanging(value);
                this.ReportPropertyChanging("OfficeID");
                this._OfficeID = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("OfficeID");
                this.OnOfficeIDChanged();
            }
        }
        private global::System.String _OfficeID;
        partial void OnOfficeIDChanging(global::System.String value);
        partial void OnOfficeIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> UserID {
            get {
                return this._UserID;
            }
            set {
                this.OnUserIDChanging(value);
                this.ReportPropertyChanging("UserID");
                this._UserID = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UserID");
                this.OnUserIDChanged();
            }
        }
        private Nullable<global::System.Int32> _UserID;
        partial void OnUserIDChanging(Nullable<global::System.Int32> value);
        partial void OnUserIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String CategoryID {
            get {
                return this._CategoryID;
            }
            set {
                this.OnCategoryIDChanging(value);
                this.ReportPropertyChanging("CategoryID");
                this._CategoryID = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CategoryID");
                this.OnCategoryIDChanged();
            }
        }
        private global::System.String _CategoryID;
        partial void OnCategoryIDChanging(global::System.String value);
        partial void OnCategoryIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Opened {
            get {
                return this._Opened;
            }
            set {
                this.OnOpenedChanging(value);
                this.ReportPropertyChanging("Opened");
                this._Opened = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Opened");
                this.OnOpenedChanged();
            }
        }
        private global::System.DateTime _Opened;
        partial void OnOpenedChanging(global::System.DateTime value);
        partial void OnOpenedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int16 EscalationLevel {
            get {
                return this._EscalationLevel;
            }
            set {
                this.OnEscalationLevelChanging(value);
                this.ReportPropertyChanging("EscalationLevel");
                this._EscalationLevel = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EscalationLevel");
                this.OnEscalationLevelChanged();
            }
        }
        private global::System.Int16 _EscalationLevel;
        partial void OnEscalationLevelChanging(global::System.Int16 value);
        partial void OnEscalationLevelChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Title {
            get {
                return this._Title;
            }
            set {
                this.OnTitleChanging(value);
                this.ReportPropertyChanging("Title");
                this._Title = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Title");
                this.OnTitleChanged();
            }
        }
        private global::System.String _Title;
        partial void OnTitleChanging(global::System.String value);
        partial void OnTitleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Details {
            get {
                return this._Details;
            }
            set {
                this.OnDetailsChanging(value);
                this.ReportPropertyChanging("Details");
                this._Details = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Details");
                this.OnDetailsChanged();
            }
        }
        private global::System.String _Details;
        partial void OnDetailsChanging(global::System.String value);
        partial void OnDetailsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> Resolved {
            get {
                return this._Resolved;
            }
            set {
                this.OnResolvedChanging(value);
                this.ReportPropertyChanging("Resolved");
                this._Resolved = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Resolved");
                this.OnResolvedChanged();
            }
        }
        private Nullable<global::System.DateTime> _Resolved;
        partial void OnResolvedChanging(Nullable<global::System.DateTime> value);
        partial void OnResolvedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> ResolvedBy {
            get {
                return this._ResolvedBy;
            }
            set {
                this.OnResolvedByChanging(value);
                this.ReportPropertyChanging("ResolvedBy");
                this._ResolvedBy = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ResolvedBy");
                this.OnResolvedByChanged();
            }
        }
        private Nullable<global::System.Int32> _ResolvedBy;
        partial void OnResolvedByChanging(Nullable<global::System.Int32> value);
        partial void OnResolvedByChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> Updated {
            get {
                return this._Updated;
            }
            set {
                this.OnUpdatedChanging(value);
                this.ReportPropertyChanging("Updated");
                this._Updated = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Updated");
                this.OnUpdatedChanged();
            }
        }
        private Nullable<global::System.DateTime> _Updated;
        partial void OnUpdatedChanging(Nullable<global::System.DateTime> value);
        partial void OnUpdatedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> UpdatedBy {
            get {
                return this._UpdatedBy;
            }
            set {
                this.OnUpdatedByChanging(value);
                this.ReportPropertyChanging("UpdatedBy");
                this._UpdatedBy = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UpdatedBy");
                this.OnUpdatedByChanged();
            }
        }
        private Nullable<global::System.Int32> _UpdatedBy;
        partial void OnUpdatedByChanging(Nullable<global::System.Int32> value);
        partial void OnUpdatedByChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Ticket_Category", "Category")]
        public Category Category {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("HelpdeskModel.FK_Ticket_Category", "Category").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("HelpdeskModel.FK_Ticket_Category", "Category").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Category> CategoryReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("HelpdeskModel.FK_Ticket_Category", "Category");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("HelpdeskModel.FK_Ticket_Category", "Category", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Note_Ticket", "Note")]
        public EntityCollection<Note> Notes {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Note>("HelpdeskModel.FK_Note_Ticket", "Note");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Note>("HelpdeskModel.FK_Note_Ticket", "Note", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Ticket_Office", "Office")]
        public Office Office {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("HelpdeskModel.FK_Ticket_Office", "Office").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("HelpdeskModel.FK_Ticket_Office", "Office").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Office> OfficeReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Office>("HelpdeskModel.FK_Ticket_Office", "Office");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Office>("HelpdeskModel.FK_Ticket_Office", "Office", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Ticket_ResolvedBy", "User")]
        public User ResolvedByUser {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_ResolvedBy", "User").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_ResolvedBy", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<User> ResolvedByUserReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_ResolvedBy", "User");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("HelpdeskModel.FK_Ticket_ResolvedBy", "User", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Ticket_UpdatedBy", "User")]
        public User UpdatedByUser {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_UpdatedBy", "User").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_UpdatedBy", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<User> UpdatedByUserReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_UpdatedBy", "User");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("HelpdeskModel.FK_Ticket_UpdatedBy", "User", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("HelpdeskModel", "FK_Ticket_User", "User")]
        public User TicketFor {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_User", "User").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_User", "User").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<User> TicketForReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<User>("HelpdeskModel.FK_Ticket_User", "User");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<User>("HelpdeskModel.FK_Ticket_User", "User", value);
                }
            }
        }

        #endregion

    }

    #endregion

}

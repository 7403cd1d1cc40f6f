/*
 * Maps the HelpdeskModel Note entity onto an Entity Framework EntityObject: an integer key, the
 * ticket's ID, who entered it, when, and its text. Scalar setters validate through
 * StructuralObject.SetValidValue and report the change before and after the write so the change
 * tracker records it. The owning ticket is reachable two ways over the FK_Note_Ticket
 * relationship: Ticket gives the related object itself, while TicketReference gives the
 * EntityReference that holds it. DataContract with IsReference keeps shared objects as references
 * when serialized, so a note and its ticket can point at each other. NoteMetadata mirrors the
 * properties by name.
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
    [EdmEntityType(NamespaceName="HelpdeskModel", Name="Note")]
    [MetadataType(typeof(Note.NoteMetadata))]
    public class Note : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Note object.
        /// </summary>
        /// <param name="notesID">Initial value of the NotesID property.</param>
        /// <param name="ticketID">Initial value of the TicketID property.</param>
        /// <param name="enteredBy">Initial value of the EnteredBy property.</param>
        /// <param name="entered">Initial value of the Entered property.</param>
        /// <param name="text">Initial value of the Text property.</param>
        public static Note CreateNote(global::System.Int32 notesID, global::System.Int32 ticketID, global::System.String enteredBy, global::System.DateTime entered, global::System.String text)
        {
            // Each value runs through its setter, so a null enteredBy or text fails in
            // SetValidValue; the integers and the DateTime have no null case to reject.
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
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 NotesID
        {
            get
            {
                return _NotesID;
            }
            set
            {
                // Reassigning the same key is skipped without raising events, since Entity
                // Framework refuses a reported change to the key of an entity it tracks.
                if (_NotesID != value)
                {
                    ReportPropertyChanging("NotesID");
                    _NotesID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NotesID");
                }
            }
        }
        private global::System.Int32 _NotesID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 TicketID
        {
            get
            {
                return _TicketID;
            }
            set
            {
                // TicketID is a plain scalar here; this setter does not touch the Ticket
                // navigation property, which is kept by the relationship manager.
                ReportPropertyChanging("TicketID");
                _TicketID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TicketID");
            }
        }
        private global::System.Int32 _TicketID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String EnteredBy
        {
            get
            {
                return _EnteredBy;
            }
            set
            {
                ReportPropertyChanging("EnteredBy");
                _EnteredBy = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EnteredBy");
            }
        }
        private global::System.String _EnteredBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime Entered
        {
            get
            {
                return _Entered;
            }
            set
            {
                ReportPropertyChanging("Entered");
                // DateTime is a value type, so SetValidValue has no null to reject and passes the
                // value through.
                _Entered = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Entered");
            }
        }
        private global::System.DateTime _Entered;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String Text
        {
            get
            {
                return _Text;
            }
            set
            {
                ReportPropertyChanging("Text");
                // A null text fails here, because the column is declared not nullable.
                _Text = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Text");
            }
        }
        private global::System.String _Text;

        #endregion


        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("HelpdeskModel", "FK_Note_Ticket", "Ticket")]
        public Ticket Ticket
        {
            get
            {
                // Reads go through the EntityReference on each call; Value is whatever that
                // reference currently holds, which may be null if the ticket was never set or
                // loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket").Value;
            }
            // Writing Value changes which ticket the reference points to, so assigning null clears
            // the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<Ticket> TicketReference
        {
            get
            {
                // Returns the reference object itself, giving callers access to members such as
                // Load and EntityKey that the Ticket property hides.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket");
            }
            set
            {
                // Null is ignored, so the existing reference stays; a non-null one is installed in
                // place of this end of FK_Note_Ticket.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Ticket>("HelpdeskModel.FK_Note_Ticket", "Ticket", value);
                }
            }
        }

        #endregion

    /// <summary>
    /// Its property names must match the Note properties for any DataAnnotations placed on them to
    /// apply; the private constructor prevents instances.
    /// </summary>
    internal sealed class NoteMetadata
    {
        // Metadata classes are not meant to be instantiated.
        private NoteMetadata()
        {
        }
    
        public System.DateTime Entered { get; set; }
    
        public string EnteredBy { get; set; }
    
        public int NotesID { get; set; }
    
        public string Text { get; set; }

        public Ticket Ticket { get; set; }

        public int TicketID { get; set; }
            }
    }
}

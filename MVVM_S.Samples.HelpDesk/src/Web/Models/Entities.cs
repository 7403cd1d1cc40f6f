/*
 * Defines three client-side WCF RIA Services entities (notes, offices and tickets) that bindings
 * can edit and that track their own changes. Each tracked scalar setter does nothing when the
 * value is unchanged; otherwise it raises the data-member changing notice, validates the value
 * against the property's attributes, stores it and raises the changed notice. Foreign-key
 * reference setters keep the ID, the reference and the other side's collection in step. The
 * collections' attach and detach callbacks call back into those setters, so a link can be edited
 * from either side. Ticket also keeps a display status that follows Resolved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;
using System.Xml.Serialization;


namespace MVVM_S.Samples.HelpDesk.Web.Models
{
    #region Entities

    /// <summary>
    /// The 'Note' entity class which provides the data model for a Note.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/MVVM_S.Samples.HelpDesk.Web.Models")]
    public sealed class Note : Entity
    {        
        private System.DateTime _entered;
        private string _enteredBy;
        private int _notesID;
        private string _text;
        /// <summary>
        /// Created on the first read of Ticket and null until then; the Ticket setter reads Ticket
        /// first, which guarantees this field exists before its Entity is assigned.
        /// </summary>
        private EntityRef<Ticket> _ticket;
        private int _ticketID;

        /// <summary>
        /// Initializes a new instance of the <see cref="Note"/> class.
        /// </summary>
        public Note()
        {
        }

        /// <summary>
        /// Gets or sets the 'Entered' value.
        /// </summary>
        [DataMember()]
        public System.DateTime Entered
        {
            get
            {
                return this._entered;
            }
            set
            {
                // Equal values return early, so reassigning the same value records no change and
                // raises no events; the changing and changed notices bracket the store so change
                // tracking sees both the old and new value.
                if ((this._entered != value))
                {
                    this.RaiseDataMemberChanging("Entered");
                    this.ValidateProperty("Entered", value);
                    this._entered = value;
                    this.RaiseDataMemberChanged("Entered");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'EnteredBy' value.
        /// </summary>
        [DataMember()]
        [StringLength(50)]
        [Required()]
        public string EnteredBy
        {
            get
            {
                return this._enteredBy;
            }
            set
            {
                // String inequality compares by value, so assigning an equal but separate string
                // instance counts as no change.
                if ((this._enteredBy != value))
                {
                    this.RaiseDataMemberChanging("EnteredBy");
                    // Validation applies Required and StringLength(50) here: null, an empty string
                    // or a 51-character value fails.
                    this.ValidateProperty("EnteredBy", value);
                    this._enteredBy = value;
                    this.RaiseDataMemberChanged("EnteredBy");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'NotesID' value.
        /// </summary>
        [DataMember()]
        [Key()]
        [Editable(false, AllowInitialValue=true)]
        [RoundtripOriginal()]
        public int NotesID
        {
            get
            {
                return this._notesID;
            }
            set
            {
                // Key setters skip the data-member changing/changed pair and only raise
                // PropertyChanged; the Editable(false, AllowInitialValue=true) attribute allows
                // the key to receive its first value but marks it read-only after that.
                if ((this._notesID != value))
                {
                    this.ValidateProperty("NotesID", value);
                    this._notesID = value;
                    this.RaisePropertyChanged("NotesID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Text' value.
        /// </summary>
        [DataMember()]
        [Required()]
        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                if ((this._text != value))
                {
                    this.RaiseDataMemberChanging("Text");
                    this.ValidateProperty("Text", value);
                    this._text = value;
                    this.RaiseDataMemberChanged("Text");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Ticket' value.
        /// </summary>
        [Association("Ticket_Note", "TicketID", "TicketID", IsForeignKey=true)]
        [XmlIgnore()]
        public Ticket Ticket
        {
            get
            {
                // The reference is found by FilterTicket, which picks the ticket whose TicketID
                // equals this note's TicketID.
                if ((this._ticket == null))
                {
                    this._ticket = new EntityRef<Ticket>(this, "Ticket", this.FilterTicket);
                }
                return this._ticket.Entity;
            }
            set
            {
                // Reading through the property rather than the field makes sure _ticket has been
                // created before the assignments below.
                Ticket previous = this.Ticket;
                if ((previous != value))
                {
                    this.ValidateProperty("Ticket", value);
                    if ((previous != null))
                    {
                        // The reference is cleared before Remove, so the old ticket's detach
                        // callback, which sets this property to null, finds nothing to change and
                        // returns without recursing.
                        this._ticket.Entity = null;
                        previous.Notes.Remove(this);
                    }
                    if ((value != null))
                    {
                        // The foreign key is copied first, so the change is recorded on TicketID;
                        // for example, linking to a ticket whose TicketID is 42 sets TicketID to
                        // 42 with its change notices.
                        this.TicketID = value.TicketID;
                    }
                    else
                    {
                        // Clearing the ticket resets TicketID to 0, the default for int, rather
                        // than to a null value.
                        this.TicketID = default(int);
                    }
                    // The reference is set before Add; the new ticket's attach callback then
                    // assigns this same ticket back, so that re-entry sees no change.
                    this._ticket.Entity = value;
                    if ((value != null))
                    {
                        value.Notes.Add(this);
                    }
                    // Only PropertyChanged is raised, because the association is not a data
                    // member; the persisted change is the TicketID update above.
                    this.RaisePropertyChanged("Ticket");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'TicketID' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        public int TicketID
        {
            get
            {
                return this._ticketID;
            }
            set
            {
                if ((this._ticketID != value))
                {
                    this.RaiseDataMemberChanging("TicketID");
                    this.ValidateProperty("TicketID", value);
                    this._ticketID = value;
                    this.RaiseDataMemberChanged("TicketID");
                }
            }
        }
        
        /// <summary>
        /// This is the EntityRef lookup predicate. It compares the candidate's key with this note's
        /// current TicketID at the time of the lookup.
        /// </summary>
        private bool FilterTicket(Ticket entity)
        {
            return (entity.TicketID == this.TicketID);
        }
        
        /// <summary>
        /// Returns the boxed NotesID as the identity the entity container uses to tell instances
        /// apart; two notes with the same NotesID share an identity.
        /// </summary>
        public override object GetIdentity()
        {
            return this._notesID;
        }
    }

    /// <summary>
    /// The 'Office' entity class which provides the data model for an Office.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/MVVM_S.Samples.HelpDesk.Web.Models")]
    public sealed class Office : Entity
    {        
        private bool _active;
        private string _officeID;
        private string _officeName;
        /// <summary>
        /// Both collections are created on first access and are tied to this office by the filter
        /// and callbacks passed in their getters.
        /// </summary>
        private EntityCollection<Ticket> _tickets;
        private EntityCollection<User> _users;

        /// <summary>
        /// Initializes a new instance of the <see cref="Office"/> class.
        /// </summary>
        public Office()
        {
        }

        /// <summary>
        /// Gets or sets the 'Active' value.
        /// </summary>
        [DataMember()]
        public bool Active
        {
            get
            {
                return this._active;
            }
            set
            {
                if ((this._active != value))
                {
                    this.RaiseDataMemberChanging("Active");
                    this.ValidateProperty("Active", value);
                    this._active = value;
                    this.RaiseDataMemberChanged("Active");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'OfficeID' value.
        /// </summary>
        [DataMember()]
        [Key()]
        [Editable(false, AllowInitialValue=true)]        
        [RoundtripOriginal()]
        [StringLength(8)]
        [Required()]
        public string OfficeID
        {
            get
            {
                return this._officeID;
            }
            set
            {
                // Same key-setter pattern as the other keys: only validation and PropertyChanged,
                // no data-member change pair.
                if ((this._officeID != value))
                {
                    this.ValidateProperty("OfficeID", value);
                    this._officeID = value;
                    this.RaisePropertyChanged("OfficeID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'OfficeName' value.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(50)]
        public string OfficeName
        {
            get
            {
                return this._officeName;
            }
            set
            {
                if ((this._officeName != value))
                {
                    this.RaiseDataMemberChanging("OfficeName");
                    this.ValidateProperty("OfficeName", value);
                    this._officeName = value;
                    this.RaiseDataMemberChanged("OfficeName");
                }
            }
        }

        /// <summary>
        /// Gets the 'Tickets' value.
        /// </summary>
        [Association("Office_Ticket", "OfficeID", "OfficeID")]
        [XmlIgnore()]
        public EntityCollection<Ticket> Tickets
        {
            get
            {
                if ((this._tickets == null))
                {
                    // The collection holds tickets selected by FilterTickets. It calls
                    // AttachTickets when a ticket is added and DetachTickets when one is removed.
                    this._tickets = new EntityCollection<Ticket>(this, "Tickets", this.FilterTickets, this.AttachTickets, this.DetachTickets);
                }
                return this._tickets;
            }
        }
        
        /// <summary>
        /// Gets the 'Users' value.
        /// </summary>
        [Association("Office_User", "OfficeID", "OfficeID")]
        [XmlIgnore()]
        public EntityCollection<User> Users
        {
            get
            {
                if ((this._users == null))
                {
                    this._users = new EntityCollection<User>(this, "Users", this.FilterUsers, this.AttachUsers, this.DetachUsers);
                }
                return this._users;
            }
        }
        
        private void AttachTickets(Ticket entity)
        {
            // Assigning the ticket's Office goes through that setter, which copies this office's
            // OfficeID onto the ticket and sets its reference.
            entity.Office = this;
        }
        
        private void DetachTickets(Ticket entity)
        {
            // Setting the ticket's Office to null also resets its OfficeID to null through the
            // ticket's setter.
            entity.Office = null;
        }
        
        private bool FilterTickets(Ticket entity)
        {
            // String equality is ordinal and case-sensitive, so an office keyed "A1" includes a
            // ticket with OfficeID "A1" but not one with "a1".
            return (entity.OfficeID == this.OfficeID);
        }
        
        private void AttachUsers(User entity)
        {
            // Works like AttachTickets: the user's Office setter fills in that user's office link.
            entity.Office = this;
        }
        
        private void DetachUsers(User entity)
        {
            entity.Office = null;
        }
        
        private bool FilterUsers(User entity)
        {
            // Selects users by the same OfficeID comparison used for tickets.
            return (entity.OfficeID == this.OfficeID);
        }
        
        public override object GetIdentity()
        {
            // The identity is the OfficeID string, so it is null until a key is given.
            return this._officeID;
        }
    }

    /// <summary>
    /// The 'Ticket' entity class which provides the data model for a ticket.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/MVVM_S.Samples.HelpDesk.Web.Models")]
    public sealed class Ticket : Entity
    {        
        private EntityRef<Category> _category;
        private string _categoryID;
        private string _details;
        private short _escalationLevel;
        private EntityCollection<Note> _notes;
        private EntityRef<Office> _office;
        private string _officeID;
        private System.DateTime _opened;
        private System.Nullable<System.DateTime> _resolved;
        private System.Nullable<int> _resolvedBy;
        private EntityRef<User> _resolvedByUser;
        private EntityRef<User> _ticketFor;
        private int _ticketID;
        private string _title;
        private System.Nullable<System.DateTime> _updated;
        private System.Nullable<int> _updatedBy;
        private EntityRef<User> _updatedByUser;
        private System.Nullable<int> _userID;
        /// <summary>
        /// Backing field for the derived status. It has no DataMember, so it is not part of the
        /// data contract.
        /// </summary>
        private string _TicketStatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="Ticket"/> class.
        /// </summary>
        public Ticket()
        {
            // At construction Resolved is still null, so this always starts the status as "Not
            // Resolved".
            this.OnCreated();
        }

        /// <summary>
        /// Gets or sets the 'Category' value.
        /// </summary>
        [Association("Category_Ticket", "CategoryID", "CategoryID", IsForeignKey=true)]
        [XmlIgnore()]
        public Category Category
        {
            get
            {
                if ((this._category == null))
                {
                    // FilterCategory matches the category whose CategoryID equals this ticket's
                    // CategoryID.
                    this._category = new EntityRef<Category>(this, "Category", this.FilterCategory);
                }
                return this._category.Entity;
            }
            set
            {
                // Follows the same order as Note.Ticket: read to create the reference, clear it,
                // remove from the old category's Tickets, copy the key, set the reference, then
                // add to the new category.
                Category previous = this.Category;
                if ((previous != value))
                {
                    this.ValidateProperty("Category", value);
                    if ((previous != null))
                    {
                        this._category.Entity = null;
                        previous.Tickets.Remove(this);
                    }
                    if ((value != null))
                    {
                        this.CategoryID = value.CategoryID;
                    }
                    else
                    {
                        // Clearing the category sets CategoryID to null, the default for string.
                        this.CategoryID = default(string);
                    }
                    this._category.Entity = value;
                    if ((value != null))
                    {
                        value.Tickets.Add(this);
                    }
                    this.RaisePropertyChanged("Category");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'CategoryID' value.
        /// </summary>
        [DataMember()]
        [Required()]
        [RoundtripOriginal()]
        [StringLength(8)]
        public string CategoryID
        {
            get
            {
                return this._categoryID;
            }
            set
            {
                if ((this._categoryID != value))
                {
                    this.RaiseDataMemberChanging("CategoryID");
                    this.ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    this.RaiseDataMemberChanged("CategoryID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Details' value.
        /// </summary>
        [DataMember()]
        public string Details
        {
            get
            {
                return this._details;
            }
            set
            {
                if ((this._details != value))
                {
                    this.RaiseDataMemberChanging("Details");
                    this.ValidateProperty("Details", value);
                    this._details = value;
                    this.RaiseDataMemberChanged("Details");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'EscalationLevel' value.
        /// </summary>
        [DataMember()]
        public short EscalationLevel
        {
            get
            {
                return this._escalationLevel;
            }
            set
            {
                if ((this._escalationLevel != value))
                {
                    this.RaiseDataMemberChanging("EscalationLevel");
                    this.ValidateProperty("EscalationLevel", value);
                    this._escalationLevel = value;
                    this.RaiseDataMemberChanged("EscalationLevel");
                }
            }
        }

        /// <summary>
        /// Gets the 'Notes' value.
        /// </summary>
        [Association("Ticket_Note", "TicketID", "TicketID")]
        [XmlIgnore()]
        public EntityCollection<Note> Notes
        {
            get
            {
                if ((this._notes == null))
                {
                    // Notes whose TicketID equals this ticket's TicketID belong to this
                    // collection; adding or removing a note runs AttachNotes or DetachNotes, which
                    // set the note's Ticket.
                    this._notes = new EntityCollection<Note>(this, "Notes", this.FilterNotes, this.AttachNotes, this.DetachNotes);
                }
                return this._notes;
            }
        }

        /// <summary>
        /// Gets or sets the 'Office' value.
        /// </summary>
        [Association("Office_Ticket", "OfficeID", "OfficeID", IsForeignKey=true)]
        [XmlIgnore()]
        public Office Office
        {
            get
            {
                if ((this._office == null))
                {
                    this._office = new EntityRef<Office>(this, "Office", this.FilterOffice);
                }
                return this._office.Entity;
            }
            set
            {
                // OfficeID has no Required attribute, so a ticket may be left with no office and a
                // null OfficeID.
                Office previous = this.Office;
                if ((previous != value))
                {
                    this.ValidateProperty("Office", value);
                    if ((previous != null))
                    {
                        this._office.Entity = null;
                        previous.Tickets.Remove(this);
                    }
                    if ((value != null))
                    {
                        // Copying the key records the change on OfficeID, which is checked against
                        // StringLength(8).
                        this.OfficeID = value.OfficeID;
                    }
                    else
                    {
                        this.OfficeID = default(string);
                    }
                    this._office.Entity = value;
                    if ((value != null))
                    {
                        value.Tickets.Add(this);
                    }
                    this.RaisePropertyChanged("Office");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'OfficeID' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        [StringLength(8)]
        public string OfficeID
        {
            get
            {
                return this._officeID;
            }
            set
            {
                if ((this._officeID != value))
                {
                    this.RaiseDataMemberChanging("OfficeID");
                    this.ValidateProperty("OfficeID", value);
                    this._officeID = value;
                    this.RaiseDataMemberChanged("OfficeID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Opened' value.
        /// </summary>
        [DataMember()]
        public System.DateTime Opened
        {
            get
            {
                return this._opened;
            }
            set
            {
                if ((this._opened != value))
                {
                    this.RaiseDataMemberChanging("Opened");
                    this.ValidateProperty("Opened", value);
                    this._opened = value;
                    this.RaiseDataMemberChanged("Opened");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Resolved' value.
        /// </summary>
        [DataMember()]
        public System.Nullable<System.DateTime> Resolved
        {
            get
            {
                return this._resolved;
            }
            set
            {
                if ((this._resolved != value))
                {
                    this.RaiseDataMemberChanging("Resolved");
                    this.ValidateProperty("Resolved", value);
                    this._resolved = value;
                    this.RaiseDataMemberChanged("Resolved");
                    // Runs only after a real change has been stored and announced, so TicketStatus
                    // always reflects the new Resolved value.
                    this.OnResolvedChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'ResolvedBy' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        public System.Nullable<int> ResolvedBy
        {
            get
            {
                return this._resolvedBy;
            }
            set
            {
                if ((this._resolvedBy != value))
                {
                    this.RaiseDataMemberChanging("ResolvedBy");
                    this.ValidateProperty("ResolvedBy", value);
                    this._resolvedBy = value;
                    this.RaiseDataMemberChanged("ResolvedBy");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'ResolvedByUser' value.
        /// </summary>
        [Association("User_Ticket", "ResolvedBy", "UserID", IsForeignKey=true)]
        [XmlIgnore()]
        public User ResolvedByUser
        {
            get
            {
                if ((this._resolvedByUser == null))
                {
                    // FilterResolvedByUser matches the user whose UserID equals ResolvedBy.
                    this._resolvedByUser = new EntityRef<User>(this, "ResolvedByUser", this.FilterResolvedByUser);
                }
                return this._resolvedByUser.Entity;
            }
            set
            {
                // User is linked to Ticket three times, each through its own key and collection:
                // ResolvedBy with ResolvedTickets, UserID with MyTickets, and UpdatedBy with
                // UpdatedTickets.
                User previous = this.ResolvedByUser;
                if ((previous != value))
                {
                    this.ValidateProperty("ResolvedByUser", value);
                    if ((previous != null))
                    {
                        this._resolvedByUser.Entity = null;
                        previous.ResolvedTickets.Remove(this);
                    }
                    if ((value != null))
                    {
                        // Example: linking a user whose UserID is 7 sets ResolvedBy to 7 with its
                        // change notices.
                        this.ResolvedBy = value.UserID;
                    }
                    else
                    {
                        // The default for Nullable<int> is null, so clearing the user leaves
                        // ResolvedBy empty rather than 0.
                        this.ResolvedBy = default(Nullable<int>);
                    }
                    this._resolvedByUser.Entity = value;
                    if ((value != null))
                    {
                        value.ResolvedTickets.Add(this);
                    }
                    this.RaisePropertyChanged("ResolvedByUser");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'TicketFor' value.
        /// </summary>
        [Association("User_Ticket2", "UserID", "UserID", IsForeignKey=true)]
        [XmlIgnore()]
        public User TicketFor
        {
            get
            {
                if ((this._ticketFor == null))
                {
                    this._ticketFor = new EntityRef<User>(this, "TicketFor", this.FilterTicketFor);
                }
                return this._ticketFor.Entity;
            }
            set
            {
                User previous = this.TicketFor;
                if ((previous != value))
                {
                    this.ValidateProperty("TicketFor", value);
                    if ((previous != null))
                    {
                        this._ticketFor.Entity = null;
                        // TicketFor uses the UserID key and the user's MyTickets collection, and
                        // otherwise follows the same steps as ResolvedByUser.
                        previous.MyTickets.Remove(this);
                    }
                    if ((value != null))
                    {
                        this.UserID = value.UserID;
                    }
                    else
                    {
                        // Clearing the user sets UserID to null.
                        this.UserID = default(Nullable<int>);
                    }
                    this._ticketFor.Entity = value;
                    if ((value != null))
                    {
                        value.MyTickets.Add(this);
                    }
                    this.RaisePropertyChanged("TicketFor");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'TicketID' value.
        /// </summary>
        [DataMember()]
        [Key()]
        [Editable(false, AllowInitialValue=true)]        
        [RoundtripOriginal()]
        public int TicketID
        {
            get
            {
                return this._ticketID;
            }
            set
            {
                if ((this._ticketID != value))
                {
                    // Key setter: validation and PropertyChanged only, with the first value
                    // allowed by the Editable attribute.
                    this.ValidateProperty("TicketID", value);
                    this._ticketID = value;
                    this.RaisePropertyChanged("TicketID");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Title' value.
        /// </summary>
        [DataMember()]
        [Required()]
        [StringLength(100)]
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                if ((this._title != value))
                {
                    this.RaiseDataMemberChanging("Title");
                    // Validation applies Required and StringLength(100): null, empty or over-long
                    // titles fail.
                    this.ValidateProperty("Title", value);
                    this._title = value;
                    this.RaiseDataMemberChanged("Title");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'Updated' value.
        /// </summary>
        [DataMember()]
        public System.Nullable<System.DateTime> Updated
        {
            get
            {
                return this._updated;
            }
            set
            {
                if ((this._updated != value))
                {
                    this.RaiseDataMemberChanging("Updated");
                    this.ValidateProperty("Updated", value);
                    this._updated = value;
                    this.RaiseDataMemberChanged("Updated");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'UpdatedBy' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        public System.Nullable<int> UpdatedBy
        {
            get
            {
                return this._updatedBy;
            }
            set
            {
                if ((this._updatedBy != value))
                {
                    this.RaiseDataMemberChanging("UpdatedBy");
                    this.ValidateProperty("UpdatedBy", value);
                    this._updatedBy = value;
                    this.RaiseDataMemberChanged("UpdatedBy");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'UpdatedByUser' value.
        /// </summary>
        [Association("User_Ticket1", "UpdatedBy", "UserID", IsForeignKey=true)]
        [XmlIgnore()]
        public User UpdatedByUser
        {
            get
            {
                if ((this._updatedByUser == null))
                {
                    this._updatedByUser = new EntityRef<User>(this, "UpdatedByUser", this.FilterUpdatedByUser);
                }
                return this._updatedByUser.Entity;
            }
            set
            {
                User previous = this.UpdatedByUser;
                if ((previous != value))
                {
                    this.ValidateProperty("UpdatedByUser", value);
                    if ((previous != null))
                    {
                        // Clearing the reference before removing from UpdatedTickets means the
                        // removal's re-entry into this setter finds no change.
                        this._updatedByUser.Entity = null;
                        previous.UpdatedTickets.Remove(this);
                    }
                    if ((value != null))
                    {
                        // UpdatedBy receives the user's key, so the change is recorded on that
                        // data member.
                        this.UpdatedBy = value.UserID;
                    }
                    else
                    {
                        this.UpdatedBy = default(Nullable<int>);
                    }
                    this._updatedByUser.Entity = value;
                    if ((value != null))
                    {
                        value.UpdatedTickets.Add(this);
                    }
                    this.RaisePropertyChanged("UpdatedByUser");
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the 'UserID' value.
        /// </summary>
        [DataMember()]
        [RoundtripOriginal()]
        public System.Nullable<int> UserID
        {
            get
            {
                return this._userID;
            }
            set
            {
                if ((this._userID != value))
                {
                    this.RaiseDataMemberChanging("UserID");
                    this.ValidateProperty("UserID", value);
                    this._userID = value;
                    this.RaiseDataMemberChanged("UserID");
                }
            }
        }
        
        private bool FilterCategory(Category entity)
        {
            // Ordinal string comparison of the category keys.
            return (entity.CategoryID == this.CategoryID);
        }
        
        private void AttachNotes(Note entity)
        {
            // Adding a note to Notes assigns this ticket as the note's Ticket, which copies this
            // TicketID onto the note.
            entity.Ticket = this;
        }
        
        private void DetachNotes(Note entity)
        {
            // Removing a note clears its Ticket, which resets the note's TicketID to 0.
            entity.Ticket = null;
        }
        
        private bool FilterNotes(Note entity)
        {
            // A note belongs to this collection while its TicketID equals this ticket's key.
            return (entity.TicketID == this.TicketID);
        }
        
        private bool FilterOffice(Office entity)
        {
            // A ticket with a null OfficeID matches only an office whose OfficeID is also null.
            return (entity.OfficeID == this.OfficeID);
        }
        
        private bool FilterResolvedByUser(User entity)
        {
            // Nullable equality is used, so a null ResolvedBy matches no user with a non-null
            // UserID.
            return (entity.UserID == this.ResolvedBy);
        }
        
        private bool FilterTicketFor(User entity)
        {
            // Matches the user whose UserID equals this ticket's UserID, under the same nullable
            // rules.
            return (entity.UserID == this.UserID);
        }
        
        private bool FilterUpdatedByUser(User entity)
        {
            // Matches the user whose UserID equals UpdatedBy.
            return (entity.UserID == this.UpdatedBy);
        }
        
        public override object GetIdentity()
        {
            // The identity is the boxed TicketID.
            return this._ticketID;
        }

        /// <summary>
        /// Derived, read-only status. It is set only by OnCreated and OnResolvedChanged through the
        /// private setter.
        /// </summary>
        public string TicketStatus
        {
            get
            {
                return _TicketStatus;
            }
            private set
            {
                if (_TicketStatus != value)
                {
                    _TicketStatus = value;
                    // Only PropertyChanged is raised, so bindings see the new status but no
                    // data-member edit is recorded.
                    RaisePropertyChanged("TicketStatus");
                }
            }
        }
        /// <summary>
        /// Called only from the constructor.
        /// </summary>
        private void OnCreated()
        {
            if (Resolved.HasValue)
                TicketStatus = "Resolved";
            else
                TicketStatus = "Not Resolved";
        }
        /// <summary>
        /// Example: setting Resolved to a date gives "Resolved", and setting it back to null gives
        /// "Not Resolved"; an unchanged value never reaches this method.
        /// </summary>
        private void OnResolvedChanged()
        {
            if (Resolved.HasValue)
                TicketStatus = "Resolved";
            else
                TicketStatus = "Not Resolved";
        }
    }
    #endregion
}

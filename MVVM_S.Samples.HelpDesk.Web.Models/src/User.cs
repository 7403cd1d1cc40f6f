/*
 * Client-side RIA Services entity for a help desk user: validated scalar fields, a foreign-key
 * link to an Office, and three Ticket collections keyed by different ticket columns. Most scalar
 * setters do nothing when the value is unchanged; otherwise they raise a changing notice, validate
 * the incoming value, store it and raise a changed notice. The collections and the office
 * reference are built lazily on first read, with filter delegates choosing which loaded entities
 * belong and attach/detach delegates setting the ticket's back-reference. The Office setter keeps
 * OfficeID and the office's Users list in step, and GetIdentity returns UserID as the key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.DomainServices.Client;
using System.Runtime.Serialization;

namespace MVVM_S.Samples.HelpDesk.Web.Models
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/MVVM_S.Samples.HelpDesk.Web.Models")]
    public sealed class User : Entity
    {

        private bool _active;

        private string _displayName;

        private EntityCollection<Ticket> _myTickets;

        private EntityRef<Office> _office;

        private string _officeID;

        private string _phone;

        private EntityCollection<Ticket> _resolvedTickets;

        private EntityCollection<Ticket> _updatedTickets;

        private int _userID;

        private string _userName;

        [DataMember()]
        public bool Active
        {
            get
            {
                return this._active;
            }
            set
            {
                // The equality guard skips notification and validation entirely when the same
                // value is assigned again.
                if ((this._active != value))
                {
                    this.RaiseDataMemberChanging("Active");
                    // Validation runs against the incoming value before the field is overwritten,
                    // so the stored value is not replaced ahead of the check.
                    this.ValidateProperty("Active", value);
                    this._active = value;
                    this.RaiseDataMemberChanged("Active");
                }
            }
        }

        [DataMember()]
        [StringLength(100)]
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                if ((this._displayName != value))
                {
                    this.RaiseDataMemberChanging("DisplayName");
                    this.ValidateProperty("DisplayName", value);
                    this._displayName = value;
                    this.RaiseDataMemberChanged("DisplayName");
                }
            }
        }

        [Association("User_Ticket2", "UserID", "UserID")]
        [System.Xml.Serialization.XmlIgnore()]
        public EntityCollection<Ticket> MyTickets
        {
            get
            {
                if ((this._myTickets == null))
                {
                    // Created only on first access; FilterMyTickets decides which loaded tickets
                    // appear here, and Attach/DetachMyTickets set or clear each ticket's TicketFor
                    // when it is added or removed.
                    this._myTickets = new EntityCollection<Ticket>(this, "MyTickets", this.FilterMyTickets, this.AttachMyTickets, this.DetachMyTickets);
                }
                return this._myTickets;
            }
        }

        [Association("Office_User", "OfficeID", "OfficeID", IsForeignKey=true)]
        [System.Xml.Serialization.XmlIgnore()]
        public Office Office
        {
            get
            {
                if ((this._office == null))
                {
                    // The reference resolves its target through FilterOffice, so Entity yields the
                    // loaded Office whose OfficeID matches this user's.
                    this._office = new EntityRef<Office>(this, "Office", this.FilterOffice);
                }
                return this._office.Entity;
            }
            set
            {
                // Reading through the getter rather than the field guarantees _office exists
                // before it is assigned below, even on the first set.
                Office previousValue = this.Office;
                if (!object.ReferenceEquals(previousValue, value))
                {
                    this.ValidateProperty("Office", value);
                    // The old office loses this user from its Users collection so that side of the
                    // relation no longer lists it.
                    if ((previousValue != null))
                    {
                        this._office.Entity = null;
                        previousValue.Users.Remove(this);
                    }
                    if ((value != null))
                    {
                        // The foreign key is copied from the new office, so assigning an office
                        // with OfficeID "A1" also sets this user's OfficeID to "A1".
                        this.OfficeID = value.OfficeID;
                    }
                    else
                    {
                        this.OfficeID = null;
                    }
                    this._office.Entity = value;
                    if ((value != null))
                    {
                        // Adding to the new office's Users keeps the reverse side of the relation
                        // consistent with the reference just set.
                        value.Users.Add(this);
                    }
                    // Only a plain property change is raised here, because the persisted change is
                    // carried by OfficeID, which raised its own data-member notices.
                    this.RaisePropertyChanged("Office");
                }
            }
        }

        /// <summary>
        /// RoundtripOriginal sends the original value back with updates; the key is required and
        /// limited to 8 characters.
        /// </summary>
        [RoundtripOriginal()]
        [Required()]
        [StringLength(8)]
        [DataMember()]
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

        [StringLength(16)]
        [DataMember()]
        public string Phone
        {
            get
            {
                return this._phone;
            }
            set
            {
                if ((this._phone != value))
                {
                    this.RaiseDataMemberChanging("Phone");
                    this.ValidateProperty("Phone", value);
                    this._phone = value;
                    this.RaiseDataMemberChanged("Phone");
                }
            }
        }

        [Association("User_Ticket", "UserID", "ResolvedBy")]
        [System.Xml.Serialization.XmlIgnore()]
        public EntityCollection<Ticket> ResolvedTickets
        {
            get
            {
                if ((this._resolvedTickets == null))
                {
                    // Tickets whose ResolvedBy matches this UserID are listed here, and attaching
                    // one sets its ResolvedByUser to this user.
                    this._resolvedTickets = new EntityCollection<Ticket>(this, "ResolvedTickets", this.FilterResolvedTickets, this.AttachResolvedTickets, this.DetachResolvedTickets);
                }
                return this._resolvedTickets;
            }
        }

        [Association("User_Ticket1", "UserID", "UpdatedBy")]
        [System.Xml.Serialization.XmlIgnore()]
        public EntityCollection<Ticket> UpdatedTickets
        {
            get
            {
                if ((this._updatedTickets == null))
                {
                    // Tickets whose UpdatedBy matches this UserID are listed here, and attaching
                    // one sets its UpdatedByUser to this user.
                    this._updatedTickets = new EntityCollection<Ticket>(this, "UpdatedTickets", this.FilterUpdatedTickets, this.AttachUpdatedTickets, this.DetachUpdatedTickets);
                }
                return this._updatedTickets;
            }
        }

        /// <summary>
        /// As the entity key it is editable only for its initial value, and its setter raises a
        /// plain property change with no changing notice.
        /// </summary>
        [RoundtripOriginal()]
        [Key()]
        [Editable(false, AllowInitialValue=true)]
        [DataMember()]
        public int UserID
        {
            get
            {
                return this._userID;
            }
            set
            {
                if ((this._userID != value))
                {
                    this.ValidateProperty("UserID", value);
                    this._userID = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }

        [StringLength(50)]
        [Required()]
        [DataMember()]
        public string UserName
        {
            get
            {
                return this._userName;
            }
            set
            {
                if ((this._userName != value))
                {
                    this.RaiseDataMemberChanging("UserName");
                    this.ValidateProperty("UserName", value);
                    this._userName = value;
                    this.RaiseDataMemberChanged("UserName");
                }
            }
        }

        private void AttachMyTickets(Ticket entity)
        {
            entity.TicketFor = this;
        }

        private void DetachMyTickets(Ticket entity)
        {
            entity.TicketFor = null;
        }

        private bool FilterMyTickets(Ticket entity)
        {
            // A ticket with UserID 5 belongs to user 5; a ticket whose UserID is null never
            // matches.
            return ((entity.UserID == this.UserID) 
                        && (entity.UserID != null));
        }

        private bool FilterOffice(Office entity)
        {
            // Plain string equality, so the match is case-sensitive.
            return (entity.OfficeID == this.OfficeID);
        }

        private void AttachResolvedTickets(Ticket entity)
        {
            entity.ResolvedByUser = this;
        }

        private void DetachResolvedTickets(Ticket entity)
        {
            entity.ResolvedByUser = null;
        }

        private bool FilterResolvedTickets(Ticket entity)
        {
            // Same rule as FilterMyTickets but on ResolvedBy: a ticket never resolved (null)
            // belongs to no user.
            return ((entity.ResolvedBy == this.UserID) 
                        && (entity.ResolvedBy != null));
        }

        private void AttachUpdatedTickets(Ticket entity)
        {
            entity.UpdatedByUser = this;
        }

        private void DetachUpdatedTickets(Ticket entity)
        {
            entity.UpdatedByUser = null;
        }

        private bool FilterUpdatedTickets(Ticket entity)
        {
            // Same rule on UpdatedBy: a null UpdatedBy excludes the ticket from every user's
            // UpdatedTickets.
            return ((entity.UpdatedBy == this.UserID) 
                        && (entity.UpdatedBy != null));
        }

        public override object GetIdentity()
        {
            // The boxed UserID is the identity, so two User instances with the same UserID are
            // treated as the same entity.
            return this._userID;
        }
    }
}

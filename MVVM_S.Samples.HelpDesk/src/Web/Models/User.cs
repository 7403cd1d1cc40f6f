/*
 * Client-side User entity. Each scalar property keeps its own field; when a new value differs, the
 * setter announces the change, checks the value against the declared attributes, stores it and
 * announces it again. Related data is reached through lazily built wrappers: three ticket
 * collections and an Office reference. Each collection picks tickets whose foreign key (UserID,
 * ResolvedBy or UpdatedBy) equals this user's UserID, and the Office reference matches by
 * OfficeID. Attaching or detaching a ticket sets or clears the ticket's back-reference to this
 * user, and setting Office keeps OfficeID and both offices' Users collections in step.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Client;
using System.Xml.Serialization;

namespace MVVM_S.Samples.HelpDesk.Web.Models
{
    /// <summary>
    /// The 'User' entity class.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/MVVM_S.Samples.HelpDesk.Web.Models")]
    public sealed class User : Entity
    {
        
        private bool _active;
        
        private string _displayName;
        
        /// <summary>
        /// Null until MyTickets is first read; the office reference and the other two ticket
        /// collections work the same way.
        /// </summary>
        private EntityCollection<Ticket> _myTickets;
        
        private EntityRef<Office> _office;
        
        private string _officeID;
        
        private string _phone;
        
        private EntityCollection<Ticket> _resolvedTickets;
        
        private EntityCollection<Ticket> _updatedTickets;
        
        private int _userID;
        
        private string _userName;

        public User()
        {
        }
        
        [DataMember()]
        public bool Active
        {
            get
            {
                return this._active;
            }
            set
            {
                // The inequality check skips notifications and validation when the value is
                // unchanged; every scalar setter below follows the same pattern.
                if ((this._active != value))
                {
                    this.RaiseDataMemberChanging("Active");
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
        [XmlIgnore()]
        public EntityCollection<Ticket> MyTickets
        {
            get
            {
                if ((this._myTickets == null))
                {
                    // The filter decides which loaded tickets belong here. Attach and Detach run
                    // when a ticket enters or leaves the collection, keeping its TicketFor in
                    // step.
                    this._myTickets = new EntityCollection<Ticket>(this, "MyTickets", this.FilterMyTickets, this.AttachMyTickets, this.DetachMyTickets);
                }
                return this._myTickets;
            }
        }
        
        [Association("Office_User", "OfficeID", "OfficeID", IsForeignKey=true)]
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
                // Reading through the getter first also creates _office, so the writes to
                // _office.Entity below never meet a null field.
                Office previousValue = this.Office;
                if ((previousValue != value))
                {
                    this.ValidateProperty("Office", value);
                    // The old office drops this user before the new one gains it. For example, a
                    // move from office A to office B removes the user from A's Users, sets
                    // OfficeID to B's, then adds the user to B's Users.
                    if ((previousValue != null))
                    {
                        this._office.Entity = null;
                        previousValue.Users.Remove(this);
                    }
                    if ((value != null))
                    {
                        this.OfficeID = value.OfficeID;
                    }
                    else
                    {
                        // Clearing the office also clears OfficeID, which that setter validates
                        // against its Required rule.
                        this.OfficeID = null;
                    }
                    this._office.Entity = value;
                    if ((value != null))
                    {
                        value.Users.Add(this);
                    }
                    // Only a property change is raised here; the data-member change events come
                    // from the OfficeID setter called above.
                    this.RaisePropertyChanged("Office");
                }
            }
        }
        
        [DataMember()]
        [Required()]
        [StringLength(8)]
        [RoundtripOriginal()]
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
        
        [DataMember()]
        [StringLength(16)]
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
        [XmlIgnore()]
        public EntityCollection<Ticket> ResolvedTickets
        {
            get
            {
                if ((this._resolvedTickets == null))
                {
                    this._resolvedTickets = new EntityCollection<Ticket>(this, "ResolvedTickets", this.FilterResolvedTickets, this.AttachResolvedTickets, this.DetachResolvedTickets);
                }
                return this._resolvedTickets;
            }
        }
        
        [Association("User_Ticket1", "UserID", "UpdatedBy")]
        [XmlIgnore()]
        public EntityCollection<Ticket> UpdatedTickets
        {
            get
            {
                if ((this._updatedTickets == null))
                {
                    this._updatedTickets = new EntityCollection<Ticket>(this, "UpdatedTickets", this.FilterUpdatedTickets, this.AttachUpdatedTickets, this.DetachUpdatedTickets);
                }
                return this._updatedTickets;
            }
        }
        
        /// <summary>
        /// Editable only as an initial value, so the key is meant to stay fixed once set.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [DataMember()]
        [RoundtripOriginal()]
        public int UserID
        {
            get
            {
                return this._userID;
            }
            set
            {
                // Unlike the other scalar setters, this one raises a plain property change without
                // the data-member changing and changed pair.
                if ((this._userID != value))
                {
                    this.ValidateProperty("UserID", value);
                    this._userID = value;
                    this.RaisePropertyChanged("UserID");
                }
            }
        }
        
        [DataMember()]
        [Required()]
        [StringLength(50)]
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

        /// <summary>
        /// Runs for a ticket entering MyTickets; pointing its TicketFor here ties the ticket to
        /// this user.
        /// </summary>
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
            // GetValueOrDefault turns a null UserID into 0, so the HasValue check keeps a user
            // with UserID 0 from claiming tickets that have no user. A null UserID never matches,
            // while UserID 5 matches user 5.
            return (entity.UserID.GetValueOrDefault() == this.UserID && entity.UserID.HasValue);
        }

        private bool FilterOffice(Office entity)
        {
            // Plain string equality, so a null OfficeID on both sides also counts as a match.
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
            // Same null guard as FilterMyTickets, applied to ResolvedBy.
            return (entity.ResolvedBy.GetValueOrDefault() == this.UserID && entity.ResolvedBy.HasValue);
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
            // Same null guard, applied to UpdatedBy.
            return (entity.UpdatedBy.GetValueOrDefault() == this.UserID && entity.UpdatedBy.HasValue);
        }
        
        public override object GetIdentity()
        {
            // Returning the key as identity lets loaded copies with the same UserID be treated as
            // one entity.
            return this._userID;
        }
    }
}

/*
 * Client-side entity for a ticket category: a string key of up to eight characters, a required
 * name of up to fifty characters, and an active flag. Each setter acts only when the value
 * differs, validating before it stores and then raising change notifications. Tickets is built on
 * first access as an association collection that counts a ticket as a member when its CategoryID
 * matches this key. When a ticket is attached or detached, the collection sets or clears that
 * ticket's Category.
 */
namespace MVVM_S.Samples.HelpDesk.Web.Models {
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;


    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/MVVM_S.Samples.HelpDesk.Web.Models")]
    public sealed class Category : Entity {

        private bool _active;

        private string _categoryID;

        private string _categoryName;

        private EntityCollection<Ticket> _tickets;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public bool Active {
            get {
                return this._active;
            }
            set {
                // Assigning the current value again does nothing, so no change events fire;
                // validation runs before the new value is stored.
                if ((this._active != value)) {
                    this.RaiseDataMemberChanging("Active");
                    this.ValidateProperty("Active", value);
                    this._active = value;
                    this.RaiseDataMemberChanged("Active");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Editable(false, AllowInitialValue=true)]
        [DataMember()]
        [StringLength(8)]
        [RoundtripOriginal()]
        [Key()]
        [Required()]
        public string CategoryID {
            get {
                return this._categoryID;
            }
            set {
                // Unlike the other setters, this one raises only a plain property change, with no
                // data-member changing or changed events; the key may take its initial value but
                // is not editable afterwards.
                if ((this._categoryID != value)) {
                    this.ValidateProperty("CategoryID", value);
                    this._categoryID = value;
                    this.RaisePropertyChanged("CategoryID");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Required()]
        [StringLength(50)]
        [DataMember()]
        public string CategoryName {
            get {
                return this._categoryName;
            }
            set {
                if ((this._categoryName != value)) {
                    this.RaiseDataMemberChanging("CategoryName");
                    this.ValidateProperty("CategoryName", value);
                    this._categoryName = value;
                    this.RaiseDataMemberChanged("CategoryName");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [Association("Category_Ticket", "CategoryID", "CategoryID")]
        public EntityCollection<Ticket> Tickets {
            get {
                // Created once and cached; the filter decides membership, and the attach and
                // detach delegates keep each ticket's Category in step with this collection.
                if ((this._tickets == null)) {
                    this._tickets = new EntityCollection<Ticket>(this, "Tickets", this.FilterTickets, this.AttachTickets, this.DetachTickets);
                }
                return this._tickets;
            }
        }
        
        private void AttachTickets(Ticket entity) {
            entity.Category = this;
        }
        
        private void DetachTickets(Ticket entity) {
            entity.Category = null;
        }
        
        /// <summary>
        /// A ticket belongs to this category exactly when its CategoryID equals this key.
        /// </summary>
        private bool FilterTickets(Ticket entity) {
            return (entity.CategoryID == CategoryID);
        }
        
        /// <summary>
        /// This method returns the primary key values for this instance, and should only be called by the DomainContext.
        /// </summary>
        /// <returns>Primary key values.</returns>
        public override object GetIdentity() {
            // The key string alone forms this entity's identity.
            return _categoryID;
        }
    }
}

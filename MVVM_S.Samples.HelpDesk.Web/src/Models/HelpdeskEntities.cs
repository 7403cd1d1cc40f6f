using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace MVVM_S.Samples.HelpDesk.Web.Models {
#region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class HelpdeskEntities : ObjectContext {
        #region Constructors
    
        /// <summary>
        /// Initializes a new HelpdeskEntities object using the connection string found in the 'HelpdeskEntities' section of the application configuration file.
        /// </summary>
        public HelpdeskEntities() : 
                base("name=HelpdeskEntities", "HelpdeskEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new HelpdeskEntities object.
        /// </summary>
        public HelpdeskEntities(string connectionString) : 
                base(connectionString, "HelpdeskEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new HelpdeskEntities object.
        /// </summary>
        public HelpdeskEntities(EntityConnection connection) : 
                base(connection, "HelpdeskEntities") {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        #endregion


        #region ObjectSet Properties

        private ObjectSet<Category> _Categories;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Category> Categories {
            get {
                if ((this._Categories == null)) {
                    this._Categories = this.CreateObjectSet<Category>("Categories");
                }
                return this._Categories;
            }
        }

        private ObjectSet<Note> _Notes;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Note> Notes {
            get {
                if ((this._Notes == null)) {
                    this._Notes = this.CreateObjectSet<Note>("Notes");
                }
                return this._Notes;
            }
        }

        private ObjectSet<Office> _Offices;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Office> Offices {
            get {
                if ((this._Offices == null)) {
                    this._Offices = this.CreateObjectSet<Office>("Offices");
                }
                return this._Offices;
            }
        }

        private ObjectSet<Ticket> _Tickets;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Ticket> Tickets {
            get {
                if ((this._Tickets == null)) {
                    this._Tickets = this.CreateObjectSet<Ticket>("Tickets");
                }
                return this._Tickets;
            }
        }

        private ObjectSet<User> _Users;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<User> Users {
            get {
                if ((this._Users == null)) {
                    this._Users = this.CreateObjectSet<User>("Users");
                }
                return this._Users;
            }
        }
        #endregion

    
        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Categories EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCategories(Category category) {
            base.AddObject("Categories", category);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Notes EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToNotes(Note note) {
            base.AddObject("Notes", note);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Offices EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToOffices(Office office) {
            base.AddObject("Offices", office);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Tickets EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToTickets(Ticket ticket) {
            base.AddObject("Tickets", ticket);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Users EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUsers(User user) {
            base.AddObject("Users", user);
        }
        #endregion

    }

#endregion
}

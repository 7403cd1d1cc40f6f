using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.Web;
using MVVM_S.Samples.HelpDesk.Web.Models;

namespace MVVM_S.Samples.HelpDesk.Web.Services
{
    /// <summary>
    /// DomainContext (client) for HelpdeskService
    /// </summary>
    public sealed class HelpdeskContext : DomainContext
    {
        #region Internal Domain Service Proxy

        /// <summary>
        /// Represents the client proxy for the HelpdeskService service.
        /// Note that the service methods are wrapped by strongly typed methods in the DomainContext, and most applications will not interact with this type directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [ServiceContractAttribute()]
        public interface IHelpdeskServiceContract
        {
            /// <summary>
            /// AsyncPattern pairs each Begin method with the End method of the same name. The
            /// Action strings must match the operations the service exposes, or the call fails.
            /// WebGet sends the query as an HTTP GET.
            /// </summary>
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HelpdeskService/GetCategories", ReplyAction="http://tempuri.org/HelpdeskService/GetCategoriesResponse")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/HelpdeskService/GetCategoriesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [WebGetAttribute()]
            System.IAsyncResult BeginGetCategories(System.AsyncCallback callback, object asyncState);

            QueryResult<Category> EndGetCategories(System.IAsyncResult result);
            
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HelpdeskService/GetNotes", ReplyAction="http://tempuri.org/HelpdeskService/GetNotesResponse")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/HelpdeskService/GetNotesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [WebGetAttribute()]
            System.IAsyncResult BeginGetNotes(System.AsyncCallback callback, object asyncState);

            QueryResult<Note> EndGetNotes(System.IAsyncResult result);
            
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HelpdeskService/GetOffices", ReplyAction="http://tempuri.org/HelpdeskService/GetOfficesResponse")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/HelpdeskService/GetOfficesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [WebGetAttribute()]
            System.IAsyncResult BeginGetOffices(System.AsyncCallback callback, object asyncState);

            QueryResult<Office> EndGetOffices(System.IAsyncResult result);
            
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HelpdeskService/GetTickets", ReplyAction="http://tempuri.org/HelpdeskService/GetTicketsResponse")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/HelpdeskService/GetTicketsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [WebGetAttribute()]
            System.IAsyncResult BeginGetTickets(System.AsyncCallback callback, object asyncState);

            QueryResult<Ticket> EndGetTickets(System.IAsyncResult result);
            
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HelpdeskService/GetUsers", ReplyAction="http://tempuri.org/HelpdeskService/GetUsersResponse")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/HelpdeskService/GetUsersDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [WebGetAttribute()]
            System.IAsyncResult BeginGetUsers(System.AsyncCallback callback, object asyncState);

            QueryResult<User> EndGetUsers(System.IAsyncResult result);
            
            /// <summary>
            /// This carries no WebGet, so it is sent as a POST. It carries the pending adds and
            /// edits from every entity set in one request.
            /// </summary>
            [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HelpdeskService/SubmitChanges", ReplyAction="http://tempuri.org/HelpdeskService/SubmitChangesResponse")]
            [FaultContractAttribute(typeof(DomainServiceFault), Action="http://tempuri.org/HelpdeskService/SubmitChangesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginSubmitChanges(IEnumerable<ChangeSetEntry> changeSet, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// The returned entries carry the server's outcome for each submitted change, such as
            /// generated keys, validation errors or conflicts.
            /// </summary>
            IEnumerable<ChangeSetEntry> EndSubmitChanges(System.IAsyncResult result);
        }
        #endregion
        #region Query Methods
        #region Query - GetCategories
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="Category"/> entities using the operation 'GetCategories'.
        /// </summary>
        /// <returns>The query instance.</returns>
        public EntityQuery<Category> GetCategoriesQuery()
        {
            // Checks the method name and its parameters against the domain method metadata before
            // the query is built.
            this.ValidateMethod("GetCategoriesQuery", null);
            // Arguments are no parameters, hasSideEffects false and isComposable true. Callers may
            // add Where, OrderBy, Skip or Take on the client, and these are sent to the server
            // with the query.
            return base.CreateQuery<Category>("GetCategories", null, false, true);
        }
        #endregion
        #region Query - GetNotes
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="Note"/> entities using the operation 'GetNotes'.
        /// </summary>
        /// <returns>The query instance.</returns>
        public EntityQuery<Note> GetNotesQuery()
        {
            this.ValidateMethod("GetNotesQuery", null);
            return base.CreateQuery<Note>("GetNotes", null, false, true);
        }
        #endregion
        #region Query - GetOffices
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="Office"/> entities using the operation 'GetOffices'.
        /// </summary>
        /// <returns>The query instance.</returns>
        public EntityQuery<Office> GetOfficesQuery()
        {
            this.ValidateMethod("GetOfficesQuery", null);
            return base.CreateQuery<Office>("GetOffices", null, false, true);
        }
        #endregion
        #region Query - GetTickets
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="Ticket"/> entities using the operation 'GetTickets'.
        /// </summary>
        /// <returns>The query instance.</returns>
        public EntityQuery<Ticket> GetTicketsQuery()
        {
            this.ValidateMethod("GetTicketsQuery", null);
            return base.CreateQuery<Ticket>("GetTickets", null, false, true);
        }
        #endregion
        #region Query - GetUsers
        /// <summary>
        /// Creates a new <see cref="EntityQuery{T}"/> to query <see cref="User"/> entities using the operation 'GetUsers'.
        /// </summary>
        /// <returns>The query instance.</returns>
        public EntityQuery<User> GetUsersQuery()
        {
            this.ValidateMethod("GetUsersQuery", null);
            return base.CreateQuery<User>("GetUsers", null, false, true);
        }
        #endregion
        #endregion
        #region Entity Set Properties
        /// <summary>
        /// Gets the set of <see cref="Category"/> entities that have been loaded into this <see cref="DomainContext"/>.
        /// There were no entity sets for any entity types that have been exposed by domain operations, so a default has been added to provide access to loaded entities.
        /// </summary>
        public EntitySet<Category> Categories
        {
            get
            {
                // Each property returns the set registered by the container below. Asking for a
                // type with no registered set throws.
                return base.EntityContainer.GetEntitySet<Category>();
            }
        }
        
        /// <summary>
        /// Gets the set of <see cref="Note"/> entities that have been loaded into this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Note> Notes
        {
            get
            {
                return base.EntityContainer.GetEntitySet<Note>();
            }
        }
        
        /// <summary>
        /// Gets the set of <see cref="Office"/> entities that have been loaded into this <see cref="DomainContext"/>.
        /// There were no entity sets for any entity types that have been exposed by domain operations, so a default has been added to provide access to loaded entities.
        /// </summary>
        public EntitySet<Office> Offices
        {
            get
            {
                return base.EntityContainer.GetEntitySet<Office>();
            }
        }
        
        /// <summary>
        /// Gets the set of <see cref="Ticket"/> entities that have been loaded into this <see cref="DomainContext"/>.
        /// </summary>
        public EntitySet<Ticket> Tickets
        {
            get
            {
                return base.EntityContainer.GetEntitySet<Ticket>();
            }
        }
        
        /// <summary>
        /// Gets the set of <see cref="User"/> entities that have been loaded into this <see cref="DomainContext"/>.
        /// There were no entity sets for any entity types that have been exposed by domain operations, so a default has been added to provide access to loaded entities.
        /// </summary>
        public EntitySet<User> Users
        {
            get
            {
                return base.EntityContainer.GetEntitySet<User>();
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpdeskContext"/> class using the default relative service address.
        /// </summary>
        public HelpdeskContext() : 
                this(new WebDomainClient<IHelpdeskServiceContract>(new System.Uri("MVVM_S-Samples-HelpDesk-Web-Services-HelpdeskService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpdeskContext"/> class with the specified service URI.
        /// </summary>
        /// <param name="serviceUri">Uri of the service</param>
        public HelpdeskContext(Uri serviceUri) : 
                this(new WebDomainClient<IHelpdeskServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// This constructor can be used to create a <see cref="HelpdeskContext"/> instance using a custom <c>DomainClient</c>.
        /// This is useful when a custom DomainClient instance is required, such as for unit testing a view model.
        /// For instance, a mock version of <c>DomainClient</c> can be provided to help focus and stablize a view model
        /// unit test.
        /// </summary>
        /// <param name="domainClient">The custom domain client to use.</param>
        public HelpdeskContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }
        
        /// <summary>
        /// Creates a new <see cref="EntityContainer"/> to represent this <see cref="DomainContext"/>'s scope.
        /// </summary>
        /// <returns>A new <see cref="EntityContainer"/> to represent this <see cref="DomainContext"/>'s scope.</returns>
        protected override EntityContainer CreateEntityContainer()
        {
            // Called by the DomainContext base to build its entity container, which fixes which
            // entity sets exist and what operations they allow.
            return new HelpdeskContextEntityContainer();
        }

        /// <summary>
        /// Holds the entity set definitions for the DomainContext (client).
        /// </summary>
        internal sealed class HelpdeskContextEntityContainer : EntityContainer
        {
            
            public HelpdeskContextEntityContainer()
            {
                // Category, Office and User are read-only here: adding, editing or removing them
                // on the client throws.
                this.CreateEntitySet<Category>(EntitySetOperations.None);
                // Note allows Add and Edit but not Remove, so removing a note from its set throws;
                // Ticket also allows Remove, so a ticket can be deleted.
                this.CreateEntitySet<Note>(EntitySetOperations.Add | EntitySetOperations.Edit);
                this.CreateEntitySet<Office>(EntitySetOperations.None);
                this.CreateEntitySet<Ticket>(EntitySetOperations.All);
                this.CreateEntitySet<User>(EntitySetOperations.None);
            }
        }
    }
}

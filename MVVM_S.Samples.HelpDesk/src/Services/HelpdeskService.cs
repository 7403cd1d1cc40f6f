using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using SL.MVVMS.RIA;
using MVVM_S.Samples.HelpDesk.Web.Services;
using MVVM_S.Samples.HelpDesk.Web.Models;

namespace MVVM_S.Samples.HelpDesk.Services
{
    /// <summary>
    /// Wraps one generated context and routes every load and save through the ContextManager; at
    /// design time it serves HelpdeskDesign data instead, so every member checks which of the two
    /// exists.
    /// </summary>
    public class HelpdeskService
    {
        /// <summary>
        /// Null at design time, as is domainContext; Add, Delete, Save and Undo dereference them
        /// without a check, so they must not run in the designer.
        /// </summary>
        private ContextManager contextManager;

        //the generated context
        private HelpdeskContext domainContext;

        //design time only data
        private HelpdeskDesign designData;

        public HelpdeskService()
        {
            #region Fake the data
            //check for design time
            if (DesignerProperties.IsInDesignTool)
            {
                // Only designData is set here, which is why the getters below pick it when
                // domainContext is null.
                designData = new HelpdeskDesign();
            }
            else
            {
                //create actual context
                domainContext = new HelpdeskContext();

                //create the contextManager
                //need to locall capture the context, so the same reference is used in the different property of the ContexManger
                contextManager = new ContextManager(domainContext, OnError);

            }
            #endregion
        }

        /// <summary>
        /// This will be called by the ContextManager on failures. Modify as needed during testing, 
        /// switch to a Log class, etc. Method has to match the expected signature in the ContextManager constructor 
        /// </summary>
        /// <param name="ex">Exception thrown by the server call</param>
        private void OnError(Exception ex)
        {
            // Runs for every failed server call the ContextManager reports, so each failure shows
            // a modal box.
            MessageBox.Show(ex.Message, "Helpdesk Sever Error", MessageBoxButton.OK);
        }
        
        //crude example. In reality, probably want the client objects to do their own adding, and only
        //pass references into the model layer.
        public void Add(Entity entity)
        {
            // The set is picked by the entity's runtime type, so the type must be one the
            // HelpdeskContext container holds.
            EntitySet set = domainContext.EntityContainer.GetEntitySet(entity.GetType());
            set.Add(entity);
        }

        /// <summary>
        /// Removing from the set only marks the delete locally; nothing reaches the server until
        /// Save.
        /// </summary>
        public void Delete(Entity entity)
        {
            EntitySet set = domainContext.EntityContainer.GetEntitySet(entity.GetType());
            set.Remove(entity);
        }

        /// <summary>
        /// Need the callback in the VM, so it knows when the save is done. It is not always
        /// desirable to just react to the notification, or when there might be more than one VM that
        /// needs to react. Example here is the new collection view is now correct after the save
        /// </summary>
        /// <param name="done">Delegate created in the VM to be called when the save is done</param>
        public void Save(Action done)
        {
            // The callback fires after the ContextManager finishes the submit, which lets the VM
            // refresh views that depend on saved values.
            contextManager.SaveData(done);
        }

        /// <summary>
        /// This actually throws away any adds/deletes/updates that have not been saved yet to the server
        /// </summary>
        public void Undo()
        {
            // Reverts every pending add, delete and edit in the context, not just those from one
            // view.
            domainContext.RejectChanges();
        }

        /// <summary>
        /// Expose the Users collection. The EntitySet is an observable collection
        /// </summary>
        public EntitySet<User> Users
        {
            // Each lookup getter returns the design set when there is no live context, so views
            // bind to the same shape in both modes.
            get { return (domainContext == null) ? designData.Users : domainContext.Users; }
        }

        /// <summary>
        /// Expose the Categories collection. The EntitySet is an observable collection
        /// </summary>
        public EntitySet<Category> Categories
        {
            get { return (domainContext == null)? designData.Categories : domainContext.Categories; }
        }

        /// <summary>
        /// Expose the Notes collection. The EntitySet is an observable collection
        /// </summary>
        public EntitySet<Note> Notes
        {
            get { return (domainContext == null) ? designData.Notes : domainContext.Notes; }
        }

        /// <summary>
        /// Expose the Offices collection. The EntitySet is an observable collection
        /// </summary>
        public EntitySet<Office> Offices
        {
            get { return (domainContext == null) ? designData.Offices : domainContext.Offices; }
        }

        /// <summary>
        /// Expose the Tickets collection. The EntitySet is an observable collection
        /// </summary>
        public EntitySet<Ticket> Tickets
        {
            get { return (domainContext == null) ? designData.Tickets : domainContext.Tickets; }
        }

        /// <summary>
        /// Load all open tickets
        /// </summary>
        public void LoadOpenTickets(Action callback)
        {
            // exit w/o doing anything at design time
            if (domainContext == null)
            {
                // The callback still runs at design time so callers that refresh views in it
                // behave the same.
                callback();
                return;
            }

            // Open means Resolved is null; the filter is composed onto the query so it is applied
            // by the server.
            var query = domainContext.GetTicketsQuery().Where(a => a.Resolved == null);
            contextManager.LoadData(query, callback, true);
        }


        public void LoadTicketsForUser(int userID, Action callback)
        {
            // exit w/o doing anything at design time
            if (domainContext == null)
            {
                callback();
                return;
            }

            // Only tickets whose UserID matches are requested; tickets already in the shared
            // Tickets set stay there.
            var query = domainContext.GetTicketsQuery().Where(a => a.UserID == userID);
            contextManager.LoadData(query, callback, true);
        }

        /// <summary>
        /// Text search of tickets
        /// </summary>
        public void SearchForTicket(string search, Action callback)
        {
            // Same design-time short-circuit as the other loads.
            if (domainContext == null)
            {
                callback();
                return;
            }

            // Matches on either Title or Details; the search text is captured as is, with no empty
            // or null check.
            var query = domainContext.GetTicketsQuery().Where(a => a.Title.Contains(search) || a.Details.Contains(search));
            contextManager.LoadData(query, callback, true);
        }

        /// <summary>
        /// Get Ticket Details
        /// </summary>
        public void LoadTicketDetails(int ticketID, Action callback)
        {
            // exit w/o doing anything at design time
            if (domainContext == null)
            {
                callback();
                return;
            }

            // The batch groups both loads so the callback runs once, after the notes load marked
            // true finishes.
            contextManager.StartBatch(callback);

            contextManager.LoadData(
                domainContext.GetTicketsQuery().Where(t => t.TicketID == ticketID));

            // The true argument marks this as the load that closes the batch, so it must stay
            // last.
            contextManager.LoadData(
                domainContext.GetNotesQuery().Where(t => t.TicketID == ticketID), true);

            contextManager.EndBatch();
        }

        /// <summary>
        /// Load all lookups as one batch call, the done notification will only get called once
        /// </summary>
        public void LoadLookups(Action callback)
        {
            // exit w/o doing anything at design time
            if (domainContext == null)
            {
                // Design time returns at once with the lookups already in designData.
                callback();
                return;
            }

            //just use Start/End batch to cleanly compose an outstanding query batch (to only issue one
            //async call to the server) - note the last call to load data returns the done notification
            contextManager.StartBatch(callback);
            // Order within the batch does not gate the callback here; EndBatch issues the group as
            // one call.
            contextManager.LoadData(domainContext.GetCategoriesQuery());
            contextManager.LoadData(domainContext.GetOfficesQuery());
            contextManager.LoadData(domainContext.GetUsersQuery());
            contextManager.EndBatch();
        }
    }
}

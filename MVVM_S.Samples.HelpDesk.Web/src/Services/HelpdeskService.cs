/*
 * Exposes the help desk entity model to clients as a domain service. Query methods return the
 * context's entity sets as IQueryable, so client filters and paging are composed into the query
 * before it runs. Insert, update and delete methods only register client-submitted changes with
 * the shared ObjectContext. The framework calls them while processing a submitted change set and
 * saves afterwards.
 */
namespace MVVM_S.Samples.HelpDesk.Web.Services {
    using System.Data;
    using System.Linq;
    using System.ServiceModel.DomainServices.EntityFramework;
    using System.ServiceModel.DomainServices.Hosting;
    using System.ServiceModel.DomainServices.Server;
    using System.ComponentModel.DataAnnotations;
    using MVVM_S.Samples.HelpDesk.Web.Models;


    // Implements application logic using the HelpdeskEntities context.
    [EnableClientAccess()]
    public class HelpdeskService : LinqToEntitiesDomainService<HelpdeskEntities> {


        public IQueryable<Category> GetCategories() {
            return this.ObjectContext.Categories;
        }

        public IQueryable<Note> GetNotes() {
            return this.ObjectContext.Notes;
        }

        public void InsertNote(Note note) {
            // An entity the context already tracks only has its state switched to Added; a
            // detached one is added to the set instead.
            if ((note.EntityState != EntityState.Detached)) {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(note, EntityState.Added);
            }
            else {
                this.ObjectContext.Notes.AddObject(note);
            }
        }

        public void UpdateNote(Note currentNote) {
            // GetOriginal supplies the values the client first loaded, so the entity is attached
            // as modified relative to them.
            this.ObjectContext.Notes.AttachAsModified(currentNote, this.ChangeSet.GetOriginal(currentNote));
        }

        public IQueryable<Office> GetOffices() {
            return this.ObjectContext.Offices;
        }

        public IQueryable<Ticket> GetTickets() {
            // Include loads each ticket's Notes in the same query so they reach the client
            // together.
            return this.ObjectContext.Tickets.Include("Notes");
        }

        public void InsertTicket(Ticket ticket) {
            if ((ticket.EntityState != EntityState.Detached)) {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(ticket, EntityState.Added);
            }
            else {
                this.ObjectContext.Tickets.AddObject(ticket);
            }
        }

        public void UpdateTicket(Ticket currentTicket) {
            this.ObjectContext.Tickets.AttachAsModified(currentTicket, this.ChangeSet.GetOriginal(currentTicket));
        }

        public void DeleteTicket(Ticket ticket) {
            // A tracked entity is only marked Deleted, while a detached one is attached first
            // because DeleteObject needs a tracked entity.
            if ((ticket.EntityState != EntityState.Detached)) {
                this.ObjectContext.ObjectStateManager.ChangeObjectState(ticket, EntityState.Deleted);
            }
            else {
                this.ObjectContext.Tickets.Attach(ticket);
                this.ObjectContext.Tickets.DeleteObject(ticket);
            }
        }

        public IQueryable<User> GetUsers() {
            return this.ObjectContext.Users;
        }
    }
}

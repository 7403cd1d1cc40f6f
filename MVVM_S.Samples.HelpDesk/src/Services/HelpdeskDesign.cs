/*
 * An EntityContainer that supplies sample data, for example at design time. Each entity-set
 * property builds and attaches its sample categories, offices, users, tickets or notes the first
 * time it is read. The sets depend on each other: reading Tickets first also fills Categories,
 * Offices and Users, and reading Notes fills Tickets. All random picks share one generator, so
 * values differ from run to run.
 */
namespace MVVM_S.Samples.HelpDesk.Services {
    using MVVM_S.Samples.HelpDesk.Web.Models;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel.DomainServices.Client;

#pragma warning disable 1591
    // Returns dummy data in place of the real source (i.e. the database or service), for example at design time.
    public class HelpdeskDesign : EntityContainer {
        /// <summary>
        /// The parameterless constructor seeds this from the clock, so each container gets
        /// different sample data.
        /// </summary>
        private Random rng;

        public HelpdeskDesign() {
            this.rng = new Random();
        }

        #region Category

        public EntitySet<Category> Categories {
            get {
                EntitySet result;
                // TryGetEntitySet finds nothing until designCategoryData has created the set, so
                // the data is built once and later reads return the same set.
                if (!this.TryGetEntitySet(typeof(Category), out result))
                    this.designCategoryData();
                return this.GetEntitySet<Category>();
            }
        }

        /// <summary>
        /// Creates fifteen active categories, CAT1 to CAT15, named "Category #1" through "Category
        /// #15".
        /// </summary>
        private void designCategoryData() {
            this.CreateEntitySet<Category>(EntitySetOperations.All);
            EntitySet<Category> categories = this.GetEntitySet<Category>();

            for (int id = 1; id <= 15; id++) {
                categories.Attach(new Category() {
                    CategoryID = "CAT" + id, Active = true, CategoryName = "Category #" + id
                });
            }
        }

        #endregion Category

        #region Office

        public EntitySet<Office> Offices {
            get {
                EntitySet result;
                if (!this.TryGetEntitySet(typeof(Office), out result))
                    this.designOfficeData();
                return this.GetEntitySet<Office>();
            }
        }

        /// <summary>
        /// Three fixed, active offices; every user and ticket picks its office from exactly these.
        /// </summary>
        private void designOfficeData() {
            this.CreateEntitySet<Office>(EntitySetOperations.All);
            EntitySet<Office> offices = this.GetEntitySet<Office>();

            offices.Attach(new Office() { OfficeID = "DEN", OfficeName = "Denver", Active = true });
            offices.Attach(new Office() { OfficeID = "ATL", OfficeName = "Atlanta", Active = true });
            offices.Attach(new Office() { OfficeID = "NYC", OfficeName = "New York", Active = true });
        }

        #endregion Office

        #region User

        public EntitySet<User> Users {
            get {
                EntitySet result;
                if (!this.TryGetEntitySet(typeof(User), out result))
                    this.designUserData();
                return this.GetEntitySet<User>();
            }
        }

        private void designUserData() {
            this.CreateEntitySet<User>(EntitySetOperations.All);
            EntitySet<User> users = this.GetEntitySet<User>();

            // Creates 150 users, each with a random display-name number from 0 to 998. A user is
            // active only when rng.Next(10) % 6 is 0, which happens for draws 0 and 6, about one
            // user in five.
            for (int id = 1; id <= 150; id++) {
                // Skip(rng.Next(Count)).First() picks a random element. With three offices,
                // Next(3) gives 0 to 2, so Skip never passes the end and First always finds an
                // element.
                users.Attach(new User() {
                    UserID = id,
                    UserName = "user" + id,
                    Office = this.Offices.Skip(rng.Next(this.Offices.Count)).First(),
                    Phone = "111-123-0099",
                    DisplayName = "User Known as " + rng.Next(999),
                    Active = ((rng.Next(10) % 6) == 0)
                });
            }
        }

        #endregion User

        #region Ticket

        public EntitySet<Ticket> Tickets {
            get {
                EntitySet result;
                if (!this.TryGetEntitySet(typeof(Ticket), out result))
                    this.designTicketData();
                return this.GetEntitySet<Ticket>();
            }
        }

        private void designTicketData() {
            this.CreateEntitySet<Ticket>(EntitySetOperations.All);
            EntitySet<Ticket> tickets = this.GetEntitySet<Ticket>();

            // 55 tickets, each with a category, office and users picked at random from the whole list.
            for (int id = 1; id <= 55; id++) {
                // EscalationLevel ranges from 0 to 2. Opened is up to 449 hours before now and
                // Updated up to 47 hours. TicketFor and UpdatedByUser are drawn separately and may
                // be the same user.
                tickets.Attach(new Ticket() {
                    TicketID = id,
                    Category = this.Categories.Skip(rng.Next(this.Categories.Count)).First(),
                    Title = "Computer Problems",
                    Details = "I cannot start my computer.  Please help me!",
                    EscalationLevel = (short)(rng.Next(3)),
                    Office = this.Offices.Skip(rng.Next(this.Offices.Count)).First(),
                    Opened = DateTime.Now.AddHours(-rng.Next(450)),
                    TicketFor = this.Users.Skip(rng.Next(this.Users.Count)).First(),
                    Updated = DateTime.Now.AddHours(-rng.Next(48)),
                    UpdatedByUser = this.Users.Skip(rng.Next(this.Users.Count)).First()
                });
            }
        }

        #endregion Ticket

        #region Note

        public EntitySet<Note> Notes {
            get {
                EntitySet result;
                if (!this.TryGetEntitySet(typeof(Note), out result))
                    this.designNoteData();
                return this.GetEntitySet<Note>();
            }
        }

        private void designNoteData() {
            this.CreateEntitySet<Note>(EntitySetOperations.All);
            EntitySet<Note> notes = this.GetEntitySet<Note>();

            int id = 1;
            // Iterating Tickets builds the tickets first if needed. Each ticket gets exactly one
            // note, numbered from 1, dated at the ticket's Updated time and signed with a random
            // user's display name.
            foreach (Ticket ticket in Tickets) {
                notes.Attach(new Note() {
                    NotesID = id,
                    Entered = ticket.Updated.Value,
                    Text = "This are my notes about this issue.  Please update this ticket as needed.",
                    Ticket = ticket,
                    EnteredBy = this.Users.Skip(rng.Next(this.Users.Count)).First().DisplayName
                });
                id++;
            }
        }

        #endregion Note
    }
#pragma warning restore 1591
}

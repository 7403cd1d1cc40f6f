/*
 * Tests the server side without HTTP: DomainServiceEndpoint.Process takes the service type, an
 * operation ("Query" or "Submit") and a JSON body, and returns JSON carrying Error and either
 * Results with Included or Entries. Query builds the query body from a set name, a Where string
 * with @0-style placeholders and typed parameters; Entry builds one changeset entry for Submit.
 * The last test uses the HelpdeskEntities model directly. The tests rely on seeded data such as
 * four categories, four offices and ticket 1 with its notes.
 */
extern alias web;
using System;
using System.Linq;
using System.ServiceModel.DomainServices.Hosting;
using Newtonsoft.Json.Linq;
using Xunit;
using Models = web::MVVM_S.Samples.HelpDesk.Web.Models;
using WebService = web::MVVM_S.Samples.HelpDesk.Web.Services.HelpdeskService;

namespace HelpDesk.Tests
{
    /// <summary>The web side: the domain service through the host's own path, and the EF4 model, against PostgreSQL.</summary>
    public class WebTests
    {
        /// <summary>
        /// Asserts Error is null, so any failing call stops the test right here.
        /// </summary>
        static JObject Call(string operation, JObject body)
        {
            var reply = JObject.Parse(DomainServiceEndpoint.Process(typeof(WebService), operation, body.ToString()));
            Assert.Null((string)reply["Error"]);
            return reply;
        }

        /// <summary>
        /// Each parameter carries its CLR type name, so 1 becomes
        /// {"Type":"System.Int32","Value":1}; Where stays null when no filter is given.
        /// </summary>
        static JObject Query(string name, string where = null, params object[] values)
        {
            return Call("Query", new JObject
            {
                ["Query"] = name,
                ["Where"] = where,
                ["Parameters"] = new JArray(values.Select(v => new JObject { ["Type"] = v.GetType().FullName, ["Value"] = JToken.FromObject(v) }))
            });
        }

        /// <summary>
        /// Associations default to an empty object and OriginalData to null unless the caller
        /// passes them.
        /// </summary>
        static JObject Entry(int id, string operation, string type, JObject data, JObject associations = null, JObject original = null)
        {
            return new JObject { ["Id"] = id, ["Operation"] = operation, ["Type"] = type, ["Data"] = data, ["OriginalData"] = original, ["Associations"] = associations ?? new JObject() };
        }

        [Fact]
        public void QueriesReturnEachSetWithTheirIncludedAssociations()
        {
            Assert.Equal(4, Query("GetCategories")["Results"].Count());
            Assert.Equal(4, Query("GetOffices")["Results"].Count());
            // Querying user 1 returns Jane Smith, and Included carries her associated tickets,
            // among them ticket 4.
            var users = Query("GetUsers", "(UserID == @0)", 1);
            Assert.Equal("Jane Smith", (string)users["Results"][0]["Data"]["DisplayName"]);
            Assert.Contains(users["Included"], e => (string)e["Type"] == "Ticket" && (int)e["Data"]["TicketID"] == 4);
            var ticket = Query("GetTickets", "(TicketID == @0)", 1);
            Assert.Single(ticket["Results"]);
            var notes = ticket["Included"].Where(e => (string)e["Type"] == "Note").ToList();
            // Ticket 1 comes with at least two included notes, all belonging to it and as many as
            // a direct GetNotes query returns.
            Assert.True(notes.Count >= 2);
            Assert.All(notes, n => Assert.Equal(1, (int)n["Data"]["TicketID"]));
            Assert.Equal(notes.Count, Query("GetNotes", "(TicketID == @0)", 1)["Results"].Count());
            Assert.All(Query("GetTickets", "(Resolved == null)")["Results"], t => Assert.Equal(JTokenType.Null, t["Data"]["Resolved"].Type));
        }

        [Fact]
        public void TextSearchReachesSqlAndMatchesTicketsWhoseDetailsAreEmpty()
        {
            // One placeholder is used twice; the OR lets a ticket match on its title even when
            // Details holds no match, and only ticket 2 does for "VPN".
            var found = Query("GetTickets", "(Title.Contains(@0) || Details.Contains(@0))", "VPN")["Results"];
            Assert.Equal(new[] { 2 }, found.Select(t => (int)t["Data"]["TicketID"]));
        }

        [Fact]
        public void SubmitInsertsATicketWithItsNoteThenUpdatesAndDeletesIt()
        {
            var ticket = new JObject { ["TicketID"] = 0, ["CategoryID"] = "NET", ["Title"] = "Wi-Fi slow", ["Opened"] = DateTime.Now, ["EscalationLevel"] = 1, ["UpdatedBy"] = 2 };
            var note = new JObject { ["NotesID"] = 0, ["TicketID"] = 0, ["EnteredBy"] = "Bob Jones", ["Entered"] = DateTime.Now, ["Text"] = "Channel changed" };
            // The note is listed before its ticket and links to it through the association
            // {"Ticket":1}, which names entry Id 1; both carry ID 0, and after saving the note's
            // TicketID equals the ticket's newly generated ID.
            var saved = Call("Submit", new JObject { ["Entries"] = new JArray(Entry(0, "Insert", "Note", note, new JObject { ["Ticket"] = 1 }), Entry(1, "Insert", "Ticket", ticket)) })["Entries"];
            int ticketID = (int)saved.Single(e => (int)e["Id"] == 1)["Entity"]["TicketID"];
            Assert.True(ticketID > 4);
            Assert.Equal(ticketID, (int)saved.Single(e => (int)e["Id"] == 0)["Entity"]["TicketID"]);
            Assert.True((int)saved.Single(e => (int)e["Id"] == 0)["Entity"]["NotesID"] > 0);

            ticket["TicketID"] = ticketID;
            ticket["Title"] = "Wi-Fi slow upstairs";
            var savedNote = (JObject)saved.Single(e => (int)e["Id"] == 0)["Entity"];
            savedNote["Text"] = "Channel 11 now";
            // The update sends only TicketID and CategoryID as the ticket's original values, and
            // the note as returned by the insert with its text changed.
            Call("Submit", new JObject { ["Entries"] = new JArray(Entry(0, "Update", "Ticket", ticket, null, new JObject { ["TicketID"] = ticketID, ["CategoryID"] = "NET" }), Entry(1, "Update", "Note", savedNote)) });
            var updated = Query("GetTickets", "(TicketID == @0)", ticketID);
            Assert.Equal("Wi-Fi slow upstairs", (string)updated["Results"][0]["Data"]["Title"]);
            Assert.Equal("Channel 11 now", (string)updated["Included"].Single()["Data"]["Text"]);

            // Deleting only the ticket also leaves no notes for it, as the second query checks.
            Call("Submit", new JObject { ["Entries"] = new JArray(Entry(0, "Delete", "Ticket", ticket)) });
            Assert.Empty(Query("GetTickets", "(TicketID == @0)", ticketID)["Results"]);
            Assert.Empty(Query("GetNotes", "(TicketID == @0)", ticketID)["Results"]);
        }

        [Fact]
        public void SubmitOfAChangeTheServiceHasNoMethodForFails()
        {
            var body = new JObject { ["Entries"] = new JArray(Entry(0, "Insert", "Category", new JObject { ["CategoryID"] = "X", ["CategoryName"] = "X", ["Active"] = true })) };
            // Calls Process directly because Call would fail on the error; a change with no
            // matching service method comes back as an Error message.
            var reply = JObject.Parse(DomainServiceEndpoint.Process(typeof(WebService), "Submit", body.ToString()));
            Assert.Equal("The domain service has no method InsertCategory.", (string)reply["Error"]);
        }

        [Fact]
        public void TheEntityModelReadsTheSeedAndSavesInsertsUpdatesAndDeletes()
        {
            int notesID;
            // Writes in one context and checks in a fresh one, so the read comes from the database
            // and not from tracked objects.
            using (var context = new Models.HelpdeskEntities())
            {
                Assert.Equal(new[] { "FAX", "HW", "NET", "SW" }, context.Categories.Select(c => c.CategoryID).OrderBy(c => c).ToArray());
                Assert.True(context.Offices.ToList().Count == 4 && context.Users.ToList().Count >= 4 && context.Tickets.ToList().Count >= 4);
                Assert.True(context.Tickets.Include("Notes").Single(t => t.TicketID == 1).Notes.Count >= 2);
                Assert.Equal("Boston", context.Users.Single(u => u.UserName == "cold").Office.OfficeName);
                // Creates a note for ticket 3 with NotesID 0; SaveChanges assigns the real
                // NotesID.
                var note = Models.Note.CreateNote(0, 3, "Jane Smith", DateTime.Now, "Checked again");
                context.Notes.AddObject(note);
                context.SaveChanges();
                notesID = note.NotesID;
                Assert.True(notesID > 0);
                note.Text = "Checked twice";
                context.SaveChanges();
            }
            using (var context = new Models.HelpdeskEntities())
            {
                var note = context.Notes.Single(n => n.NotesID == notesID);
                Assert.Equal("Checked twice", note.Text);
                context.Notes.DeleteObject(note);
                context.SaveChanges();
                // After the delete is saved, the note can no longer be found.
                Assert.Null(context.Notes.FirstOrDefault(n => n.NotesID == notesID));
            }
        }
    }
}

/*
 * Exercises the HelpDesk client end to end, covering navigation, view models, converters, the
 * domain context and design-time mode, and checks against seed data such as ticket 2 ("VPN drops
 * every hour") and Bob Jones as user 2. Most tests reach a page through Ui.Go and read its view
 * model from the page's resources by key. They then act through named controls or commands inside
 * Ui.Run and assert once it returns. Some tests write to the server's data: one creates and then
 * deletes a ticket, and another saves escalation level 3 on ticket 4, so later reads see those
 * stored results.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using System.Windows.Controls;
using MVVM_S.Samples.HelpDesk;
using MVVM_S.Samples.HelpDesk.Converters;
using MVVM_S.Samples.HelpDesk.Services;
using MVVM_S.Samples.HelpDesk.ViewModels;
using MVVM_S.Samples.HelpDesk.Web.Models;
using MVVM_S.Samples.HelpDesk.Web.Services;
using SL.MVVMS.RIA;
using Xunit;

namespace HelpDesk.Tests
{
    /// <summary>The client's features, through the app, its pages and view models as the app joins them.</summary>
    public class ClientTests
    {
        /// <summary>
        /// Navigates to a ticket page URI and returns the view model the page holds under the
        /// resource key TicketVM; tests call it again after a save to read back what the server
        /// stored.
        /// </summary>
        static TicketViewModel TicketPage(string uri)
        {
            return (TicketViewModel)Ui.Go(uri).Resources["TicketVM"];
        }

        [Fact]
        public void StartShowsHomeInTheFrameWithLinksToHomeAboutAndOpenTickets()
        {
            Ui.Go("/Views/Home.xaml");
            Assert.IsType<Home>(Ui.Frame.Content);
            // Links are keyed by element name, so the check below does not depend on their order
            // in the panel: Link1 must lead to Home, Link2 to About and Link3 to OpenTickets.
            var links = ((StackPanel)Ui.Main.FindName("LinksStackPanel")).Children.OfType<HyperlinkButton>().ToDictionary(l => l.Name, l => l.NavigateUri.ToString());
            Assert.Equal(new[] { "/Views/OpenTickets.xaml", "/Views/Home.xaml", "/Views/About.xaml" }, new[] { links["Link3"], links["Link1"], links["Link2"] });
            // Link1 is in the ActiveLink state because Home is the page shown in the frame.
            Assert.Equal("ActiveLink", ((HyperlinkButton)Ui.Main.FindName("Link1")).VisualState);
            Assert.NotNull(WebContext.Current);
        }

        [Fact]
        public void LinksOpenTheirPagesAndAnUnknownPageShowsPageNotFound()
        {
            Ui.Run(() => ((HyperlinkButton)Ui.Main.FindName("Link2")).OnClick());
            Assert.IsType<About>(Ui.Frame.Content);
            // A URI with no matching page opens ErrorWindow as the top window with the URI quoted
            // in its text; clicking OK must close it, leaving no window open.
            Ui.Go("/Views/Missing.xaml");
            var error = Assert.IsType<ErrorWindow>(Ui.TopWindow);
            Assert.Equal("Page not found: \"/Views/Missing.xaml\"", ((TextBox)error.FindName("ErrorTextBox")).Text);
            Ui.Run(() => ((Button)error.FindName("OKButton")).OnClick());
            Assert.Null(Ui.TopWindow);
        }

        [Fact]
        public void AnExceptionNoHandlerTakesShowsTheErrorWindow()
        {
            // The exception is reported straight to the app. The text only has to start with the
            // message, so more detail may follow, and CloseWindows removes the window so it is not
            // the top window afterwards.
            Ui.Run(() => { Ui.App.ReportUnhandled(new InvalidOperationException("broken")); });
            var error = Assert.IsType<ErrorWindow>(Ui.TopWindow);
            Assert.StartsWith("broken", ((TextBox)error.FindName("ErrorTextBox")).Text);
            Ui.CloseWindows();
        }

        [Fact]
        public void LookupsLoadInOneBatchSortedByNameWithActiveListsAndNotify()
        {
            string received = null;
            NotificationEventHandler<NotificationEventArg> listener = (s, e) => received = e.Message;
            // The listener is attached only while the view model is built, so "Lookups Refreshed"
            // must arrive within the Ui.Run that creates it, and it is detached before the
            // asserts.
            Notifications.ReceiveNotification += listener;
            var lookups = Ui.Run(() => new LookupsViewModel());
            Notifications.ReceiveNotification -= listener;
            Assert.Equal("Lookups Refreshed", received);
            // The full lists include inactive entries: Fax machines is in CategoryList but not in
            // ActiveCategoryList, and ActiveUserList holds 3 of the 4 users.
            Assert.Equal(new[] { "Fax machines", "Hardware", "Network", "Software" }, lookups.CategoryList.Cast<Category>().Select(c => c.CategoryName));
            Assert.Equal(new[] { "Hardware", "Network", "Software" }, lookups.ActiveCategoryList.Cast<Category>().Select(c => c.CategoryName));
            Assert.Equal(new[] { "Atlanta", "Denver", "New York" }, lookups.ActiveOfficeList.Cast<Office>().Select(o => o.OfficeName));
            Assert.Equal(new[] { "Alex Kim", "Bob Jones", "Carl Old", "Jane Smith" }, lookups.UserList.Cast<User>().Select(u => u.DisplayName));
            Assert.Equal(3, lookups.ActiveUserList.Cast<User>().Count());
        }

        [Fact]
        public void ConvertersShowIdsAsNames()
        {
            // Each converter maps an id to its display name: a category or office code, or a user
            // given either as number 2 or as the login bjones. An unknown code such as NONE comes
            // back unchanged.
            Assert.Equal("Network", Ui.Run(() => new CategoryConverter().Convert("NET", typeof(string), null, null)));
            Assert.Equal("Atlanta", Ui.Run(() => new OfficeConverter().Convert("ATL", typeof(string), null, null)));
            Assert.Equal("Bob Jones", Ui.Run(() => new UserConverter().Convert(2, typeof(string), null, null)));
            Assert.Equal("Bob Jones", Ui.Run(() => new UserConverter().Convert("bjones", typeof(string), null, null)));
            Assert.Equal("NONE", Ui.Run(() => new OfficeConverter().Convert("NONE", typeof(string), null, null)));
            Assert.Equal("NONE", Ui.Run(() => new CategoryConverter().Convert("NONE", typeof(string), null, null)));
        }

        [Fact]
        public void OpenTicketsListsUnresolvedTicketsNewestUpdateFirstWithNames()
        {
            var page = Ui.Go("/Views/OpenTickets.xaml");
            // Ticket 2 is listed and ticket 3 is not, every listed ticket has no Resolved value,
            // and the order must equal a descending sort on Updated.
            var tickets = ((OpenTicketViewModel)page.Resources["OpenTicketVM"]).OpenTickets.Cast<Ticket>().ToList();
            Assert.Contains(tickets, t => t.TicketID == 2);
            Assert.DoesNotContain(tickets, t => t.TicketID == 3);
            Assert.All(tickets, t => Assert.Null(t.Resolved));
            Assert.Equal(tickets.OrderByDescending(t => t.Updated).Select(t => t.TicketID), tickets.Select(t => t.TicketID));
            var row = Ui.Run(() => ((ListBox)page.FindName("OpenTicketList")).Rows().First(r => ((Ticket)r.Key).TicketID == 2).Value);
            // The row's first four text blocks must show title, category, office and user as names
            // rather than ids; clicking the row's link must open ticket 2 on the ticket page.
            Assert.Equal(new[] { "VPN drops every hour", "Network", "Atlanta", "Bob Jones" }, row.Descendants().OfType<TextBlock>().Take(4).Select(t => t.Text));
            Ui.Run(() => row.Descendants().OfType<HyperlinkButton>().First().OnClick());
            Assert.Equal(2, ((TicketViewModel)((Page)Ui.Frame.Content).Resources["TicketVM"]).SelectedTicket.TicketID);
        }

        [Fact]
        public void TicketPageWithAnIdShowsTheTicketAndOnlyItsNotesNewestFirst()
        {
            var vm = TicketPage("/Views/Ticket.xaml?TicketID=1");
            // Substring(0, 26) compares only the start of the title, so text after it does not
            // matter.
            Assert.Equal("Printer jams on every page", vm.SelectedTicket.Title.Substring(0, 26));
            var notes = vm.NoteList.Cast<Note>().ToList();
            // There must be at least 2 notes, all of ticket 1, sorted by Entered with the newest
            // first; TitleBox must show the same title as the view model.
            Assert.True(notes.Count >= 2);
            Assert.All(notes, n => Assert.Equal(1, n.TicketID));
            Assert.Equal(notes.OrderByDescending(n => n.Entered), notes);
            Assert.Equal(vm.SelectedTicket.Title, ((TextBox)((Page)Ui.Frame.Content).FindName("TitleBox")).Text);
        }

        [Fact]
        public void TicketPageWithoutAValidIdStagesANewTicket()
        {
            // An id that is not a number, here abc, stages a new ticket titled <New Ticket>, with
            // nothing to undo and no notes.
            var vm = TicketPage("/Views/Ticket.xaml?TicketID=abc");
            Assert.Equal(EntityState.New, vm.SelectedTicket.EntityState);
            Assert.Equal("<New Ticket>", vm.SelectedTicket.Title);
            Assert.False(vm.CmdUndo.CanExecute(null));
            Assert.Empty(vm.NoteList.Cast<Note>());
        }

        [Fact]
        public void SavingANewTicketWithANoteBringsBackBothKeysAndDeleteRemovesIt()
        {
            var page = Ui.Go("/Views/Ticket.xaml");
            var vm = (TicketViewModel)page.Resources["TicketVM"];
            // Title and category are set through the page's controls, and the note through the
            // editor window's textBox1 and OK button; two Ui.Run calls are used so the window
            // opened by AddNoteButton exists before the second one.
            Ui.Run(() =>
            {
                ((TextBox)page.FindName("TitleBox")).Text = "Keyboard missing keys";
                var category = (ComboBox)page.FindName("CategoryCombo");
                category.SelectedItem = category.ItemsSource.Cast<Category>().First(c => c.CategoryID == "HW");
                ((Button)page.FindName("AddNoteButton")).OnClick();
            });
            Ui.Run(() =>
            {
                ((TextBox)Ui.TopWindow.FindName("textBox1")).Text = "Spare keyboard sent";
                ((Button)Ui.TopWindow.FindName("OKButton")).OnClick();
            });
            Assert.Equal("Spare keyboard sent", vm.NoteList.Cast<Note>().Single().Text);
            // After the save, both keys must be positive and the note's TicketID must equal the
            // new ticket's id.
            Ui.Run(() => vm.CmdSave.Execute(null));
            var ticket = vm.SelectedTicket;
            Assert.True(ticket.TicketID > 0);
            Assert.Equal("HW", ticket.CategoryID);
            var note = vm.NoteList.Cast<Note>().Single();
            Assert.True(note.NotesID > 0);
            Assert.Equal(ticket.TicketID, note.TicketID);

            // The ticket is reloaded by id, deleted and saved, and a last load finds no ticket
            // with that id, so the ticket made here is not left in the data.
            var reloaded = TicketPage("/Views/Ticket.xaml?TicketID=" + ticket.TicketID);
            Assert.Equal("Keyboard missing keys", reloaded.SelectedTicket.Title);
            Assert.True(reloaded.CmdDelete.CanExecute(null));
            Ui.Run(() => reloaded.CmdDelete.Execute(null));
            Ui.Run(() => reloaded.CmdSave.Execute(null));
            Assert.Null(TicketPage("/Views/Ticket.xaml?TicketID=" + ticket.TicketID).SelectedTicket);
        }

        [Fact]
        public void UndoRestoresEditsAndSaveKeepsThem()
        {
            var vm = TicketPage("/Views/Ticket.xaml?TicketID=4");
            Ui.Run(() => vm.SelectedTicket.Details = "Only with PDF attachments.");
            Assert.Equal(EntityState.Modified, vm.SelectedTicket.EntityState);
            // Undo must bring Details back to its loaded text and the state back to Unmodified.
            // The escalation level is then set and saved, and a fresh page load must read 3.
            Ui.Run(() => vm.CmdUndo.Execute(null));
            Assert.Equal("Crashes when opening attachments.", vm.SelectedTicket.Details);
            Assert.Equal(EntityState.Unmodified, vm.SelectedTicket.EntityState);
            Ui.Run(() => { vm.SelectedTicket.EscalationLevel = 3; vm.CmdSave.Execute(null); });
            Assert.Equal(3, TicketPage("/Views/Ticket.xaml?TicketID=4").SelectedTicket.EscalationLevel);
        }

        [Fact]
        public void CancellingTheNoteEditorAddsNoNote()
        {
            var vm = TicketPage("/Views/Ticket.xaml?TicketID=2");
            int before = vm.NoteList.Cast<Note>().Count();
            // Cancel must close the editor, and the note count must stay as it was before the
            // editor opened.
            Ui.Run(() => vm.CmdAddNote.Execute(null));
            Ui.Run(() => ((Button)Ui.TopWindow.FindName("CancelButton")).OnClick());
            Assert.Null(Ui.TopWindow);
            Assert.Equal(before, vm.NoteList.Cast<Note>().Count());
        }

        [Fact]
        public void DesignTimeServesDesignDataWithoutAServer()
        {
            // IsInDesignTool is a static flag, set here and reset in finally so no other test runs
            // in design mode. With it set, the view model's notes all point to its ticket, and the
            // service runs its callback at once, outside Ui.Run, with 15 categories.
            DesignerProperties.IsInDesignTool = true;
            try
            {
                var vm = new TicketViewModel();
                Assert.NotNull(vm.SelectedTicket);
                Assert.Equal(new[] { vm.SelectedTicket }, vm.NoteList.Cast<Note>().Select(n => n.Ticket).Distinct());
                var service = new HelpdeskService();
                bool called = false;
                service.LoadOpenTickets(() => called = true);
                Assert.True(called);
                Assert.Equal(15, service.Categories.Count);
            }
            finally { DesignerProperties.IsInDesignTool = false; }
        }

        [Fact]
        public void TicketsForAUserAndTextSearchLoadMatchingTickets()
        {
            var service = Ui.Run(() => new HelpdeskService());
            // Each load replaces Tickets: user 2 has only ticket 2, the text add-in matches only
            // ticket 3, and VPN matches only ticket 2.
            Ui.Run(() => service.LoadTicketsForUser(2, () => { }));
            Assert.Equal(new[] { 2 }, service.Tickets.Select(t => t.TicketID));
            Ui.Run(() => service.SearchForTicket("add-in", () => { }));
            Assert.Equal(new[] { 3 }, service.Tickets.Select(t => t.TicketID));
            Ui.Run(() => service.SearchForTicket("VPN", () => { }));
            Assert.Equal(new[] { 2 }, service.Tickets.Select(t => t.TicketID));
        }

        [Fact]
        public void RejectChangesRestoresOriginalsDropsNewAndBringsBackRemoved()
        {
            var context = Ui.Run(() => new HelpdeskContext());
            Ui.Run(() => context.Load(context.GetTicketsQuery(), LoadBehavior.RefreshCurrent, null, null));
            var edited = context.Tickets.First();
            var removed = context.Tickets.Last();
            string title = edited.Title;
            // The edit, removal and addition below are made outside Ui.Run. RejectChanges must
            // undo all three: the title returns, the removed ticket comes back, the new one is
            // gone and HasChanges is false.
            edited.Title = "edited";
            context.Tickets.Remove(removed);
            context.Tickets.Add(new Ticket { Title = "new" });
            Assert.True(context.Tickets.HasChanges);
            context.RejectChanges();
            Assert.Equal(title, edited.Title);
            Assert.Contains(removed, context.Tickets);
            Assert.DoesNotContain(context.Tickets, t => t.Title == "new");
            Assert.False(context.Tickets.HasChanges);
        }

        [Fact]
        public void SetsRefuseTheOperationsTheirContainerDoesNotAllow()
        {
            var context = Ui.Run(() => new HelpdeskContext());
            // Categories can't be added before a load or renamed after one, and a Note just added
            // can't be removed; each attempt raises InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => context.Categories.Add(new Category()));
            Ui.Run(() => context.Load(context.GetCategoriesQuery(), LoadBehavior.RefreshCurrent, null, null));
            Assert.Throws<InvalidOperationException>(() => { context.Categories.First().CategoryName = "Renamed"; });
            var note = new Note();
            context.Notes.Add(note);
            Assert.Throws<InvalidOperationException>(() => context.Notes.Remove(note));
        }

        [Fact]
        public void SubmitFailsOnAnInvalidEntityAndAnInvalidValueThrowsAtOnce()
        {
            var context = Ui.Run(() => new HelpdeskContext());
            // A 101-character title throws ValidationException in the setter. A ticket without a
            // category is accepted locally but fails on submit with an error naming CategoryID and
            // stays New; MarkErrorAsHandled keeps that failure from being raised as unhandled.
            Assert.Throws<ValidationException>(() => { new Ticket().Title = new string('x', 101); });
            context.Tickets.Add(new Ticket { Title = "No category" });
            var op = Ui.Run(() => context.SubmitChanges(o => o.MarkErrorAsHandled(), null));
            Assert.True(op.HasError);
            Assert.Contains("CategoryID", op.Error.Message);
            Assert.Equal(EntityState.New, context.Tickets.Single().EntityState);
        }
    }
}

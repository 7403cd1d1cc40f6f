/*
 * Backs a ticket detail view with one selected ticket, a sorted and filtered view over the
 * service's notes, and commands for saving, undoing, deleting and adding notes, all routed to one
 * HelpdeskService instance. The constructor builds the note view before anything else, since the
 * SelectedTicket setter and the notification handler both touch NoteList. A ticket arrives through
 * LoadTicket, through NewTicket, or, in a designer, as the first loaded ticket. Assigning it
 * attaches a note filter for that ticket. A "Lookups Refreshed" notification makes bindings on the
 * ticket re-read and the notes re-filter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MVVM_S.Samples.HelpDesk.Windows;
using SL.MVVMS.RIA;
using MVVM_S.Samples.HelpDesk.Services;
using System.Windows.Data;
using System.ComponentModel;
using MVVM_S.Samples.HelpDesk.Web.Models;
using System.Linq;
using System.ServiceModel.DomainServices.Client;


namespace MVVM_S.Samples.HelpDesk.ViewModels
{
    public class TicketViewModel : ViewModel
    {

        HelpdeskService dataService;
        Ticket _SelectedTicket;

        #region Constructors
        public TicketViewModel()
        {
            dataService = new HelpdeskService();

            setupNoteListCollection();
            setupCmdAddNote();
            setupCmdDelete();
            setupCmdSave();
            setupCmdUndo();
            setupNotifications();

            // if we are in design-mode, just load the first ticket
            if (DesignerProperties.IsInDesignTool)
                this.SelectedTicket = dataService.Tickets.First();
        }
        #endregion

        private void setupNotifications()
        {
            Notifications.ReceiveNotification += notification_Received;
        }

        /// <summary>
        /// Raising SelectedTicket again with the same object makes bindings on it run again,
        /// including their converters, so names resolved from the refreshed lookups show up.
        /// Refresh re-applies the note filter and sort.
        /// </summary>
        public void notification_Received(object sender, NotificationEventArg args)
        {
            if (args.Message == "Lookups Refreshed")
            {
                RaisePropertyChanged("SelectedTicket");
                this.NoteList.Refresh();
            }
        }


        #region Public Members

        // The ticket we are viewing/editing
        public Ticket SelectedTicket
        {
            get
            {
                return _SelectedTicket;
            }
            set
            {
                // Change notification fires only for a different reference, but the filter below
                // is attached on every non-null assignment, including the same ticket again.
                if (_SelectedTicket != value)
                {
                    _SelectedTicket = value;
                    RaisePropertyChanged("SelectedTicket");
                }

                // A null assignment leaves whatever filter is already on NoteList in place.
                if (_SelectedTicket != null)
                {
                    // Keeps a note only when its Ticket is the same object as the ticket selected
                    // when the filter runs, so notes of other tickets and non-Note items drop out.
                    this.NoteList.Filter += (obj) =>
                    {
                        Note note = obj as Note;
                        if (note == null) { return false; }

                        // include the note if it's linked to this ticket.
                        if (note.Ticket == this.SelectedTicket) { return true; }

                        return false;
                    };
                }
            }
        }

        // The paged collection of Notes
        public PagedCollectionView NoteList { get; private set; }

        private void setupNoteListCollection()
        {
            this.NoteList = new PagedCollectionView(dataService.Notes);


            // DeferRefresh holds off rebuilding the view until both sort and filter are set, so
            // the items are ordered and filtered once, when the using block ends.
            using (this.NoteList.DeferRefresh())
            {
                // Newest notes first, ordered by the Entered timestamp.
                this.NoteList.SortDescriptions.Add(new SortDescription("Entered", ListSortDirection.Descending));
                // Rejects every item, so the list stays empty until a ticket is selected.
                this.NoteList.Filter += (obj) =>
                {
                    Note note = obj as Note;
                    if (note == null) { return false; }

                    return false;
                };
            }
        }

        // Load the specified ticket
        public void LoadTicket(int ticketID)
        {
            // Load the ticket.  When the load completes
            // set SelectedTicket to the selected item
            dataService.LoadTicketDetails(ticketID, () =>
            {
                // SingleOrDefault yields null when no loaded ticket has that ID, which leaves the
                // previous note filter in place. It throws if more than one ticket matches.
                this.SelectedTicket = dataService.Tickets.SingleOrDefault(t => t.TicketID == ticketID);
            });
        }

        public void NewTicket()
        {
            // The ticket is selected before it is staged, so the view shows the placeholder title
            // right away, and notes added later link to this same object.
            this.SelectedTicket = new Ticket()
            {
                TicketID = 0,
                UpdatedBy = 1,
                Opened = DateTime.Now,
                Updated = DateTime.Now,
                EscalationLevel = 0,
                Title = "<New Ticket>"
            };

            // stage the new entity
            dataService.Add(this.SelectedTicket);
        }

        #region Commands
        public ViewModelCommand CmdSave { get; private set; }
        private void setupCmdSave()
        {
            // The message box comes from the callback passed to Save, not from running the command
            // itself.
            CmdSave = new ViewModelCommand(
                // Save current data
                () => dataService.Save(() =>
                {
                    MessageBox.Show("Ticket Saved!");
                }
                ));

        }

        public ViewModelCommand CmdUndo { get; private set; }
        private void setupCmdUndo()
        {
            CmdUndo = new ViewModelCommand(
                // Undo staged changes
                () =>
                {
                    dataService.Undo();
                },

                 // undo is available for a selected ticket that is not new
                 () =>
                 {
                     // Undo and Delete share this rule: available only when a ticket is selected
                     // and its EntityState is anything but New.
                     if (this.SelectedTicket == null)
                         return false;

                     if (this.SelectedTicket.EntityState != EntityState.New)
                         return true;

                     return false;
                 });

        }


        // Delete the selected ticket
        public ViewModelCommand CmdDelete { get; private set; }
        private void setupCmdDelete()
        {
            CmdDelete = new ViewModelCommand(
                () =>
                {
                    // Acts on whatever ticket is selected at the moment the command runs.
                    dataService.Delete(this.SelectedTicket);
                },
                 () =>
                 {
                     // delete is available for a selected ticket that is not new
                     if (this.SelectedTicket == null)
                         return false;

                     if (this.SelectedTicket.EntityState != EntityState.New)
                         return true;

                     return false;
                 }
                );
        }

        // Add a note
        public ViewModelCommand CmdAddNote { get; private set; }
        private void setupCmdAddNote()
        {
            CmdAddNote = new ViewModelCommand(
                () =>
                {
                    NoteEditorWindow noteWindow = new NoteEditorWindow();

                    // The work happens when the window closes. Only a DialogResult of true builds
                    // a note, so cancelling or closing without a result adds nothing.
                    noteWindow.Closed += (s, a) =>
                    {
                        // modal dialog 
                        if (noteWindow.DialogResult.HasValue && noteWindow.DialogResult.Value == true)
                        {
                            // The note points at the ticket selected at close time, which is the
                            // reference the NoteList filter compares against.
                            Note newNote = new Note()
                            {
                                Ticket = this.SelectedTicket,
                                Entered = DateTime.Now,
                                Text = noteWindow.NoteText,
                                EnteredBy = "Joe User"
                            };

                            // add the note and refresh the list
                            dataService.Add(newNote);
                            // Refresh re-applies filter and sort over the notes, newest first.
                            this.NoteList.Refresh();
                        }

                    };

                    // Show returns at once; the note is created later, in the Closed handler
                    // above.
                    noteWindow.Show();
                }
                );

        }
        #endregion
        #endregion

    }
}

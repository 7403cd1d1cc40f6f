using System.Windows.Data;
using System.ComponentModel;
using System.Windows;
using SL.MVVMS.RIA;
using MVVM_S.Samples.HelpDesk.Web.Models;
using MVVM_S.Samples.HelpDesk.Services;

namespace MVVM_S.Samples.HelpDesk.ViewModels
{
    /// <summary>
    /// Builds the open tickets view over the shared Tickets set, sorted newest update first, and
    /// refreshes it after loads.
    /// </summary>
    public class OpenTicketViewModel : ViewModel
    {
        //the service reference --> get all our data here
        private HelpdeskService dataService;

        public OpenTicketViewModel()
        {
            //initialize the service object
            dataService = new HelpdeskService();

            //setup the view's collection
            setupOpenTicketsCollection();

            //lazy load the data via the service
            loadOpenTicketsCollection();

            // sign up for options we want to listen for
            setupNotifications();
        }

        /// <summary>
        /// A standard Observer, check the Notification option for the expected actions, the parameter passed, etc.
        /// </summary>
        private void setupNotifications()
        {
            // Registration happens after the load starts, so a notification sent before this line
            // is not seen.
            Notifications.ReceiveNotification += notification_Received;
        }

        /// <summary>
        /// Handling a received notification, could be from the server or some other VM. Note the inspection of the message
        /// to determine the action to take - you could have many different one-way messages pumped through that you only
        /// handle/respond to when necessary. Check out Notification, check out the Command: OneWayCommand to see this approach
        /// in action
        /// </summary>
        /// <param name="args">EventArg - contains the message, the option origin, etc.</param>
        public void notification_Received(object sender, NotificationEventArg args)
        {
            // Matches the message text exactly, as LookupsViewModel sends it.
            if (args.Message == "Lookups Refreshed")
            {
                OpenTickets.Refresh();
            }
        }

        /// <summary>
        /// Expose the OpenTickets CollectionView to the view. Note that a CollectionView gives us the client side sorting, filtering and pageing
        /// capabilities for free. No additional code is needed to take advantage, other than refreshing after operations are complete - it's observable
        /// </summary>
        public PagedCollectionView OpenTickets { get; private set; }
        
        /// <summary>
        /// Configure and setup the OpenTickets CollectionView
        /// </summary>
        private void setupOpenTicketsCollection()
        {
            // The view wraps the live Tickets set, so tickets from other loads on the same context
            // also appear here.
            OpenTickets = new PagedCollectionView(dataService.Tickets);

            // Deferring means the sort is applied in a single refresh when the block ends.
            using (this.OpenTickets.DeferRefresh())
            {
                this.OpenTickets.SortDescriptions.Add(new SortDescription("Updated",ListSortDirection.Descending));
            }
        }

        private void loadOpenTicketsCollection()
        {
            // Refresh runs once the open tickets arrive so the sort covers the new rows.
            dataService.LoadOpenTickets( () => OpenTickets.Refresh() );
        }
    }
}

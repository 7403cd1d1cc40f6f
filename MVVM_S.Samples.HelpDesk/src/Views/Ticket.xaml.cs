/*
 * On each navigation to the page, takes the ticket view model from the page resources and either
 * loads the ticket whose ID is in the query string or starts a new ticket.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using MVVM_S.Samples.HelpDesk.ViewModels;

namespace MVVM_S.Samples.HelpDesk.Views
{
  public partial class Ticket : Page
  {
    public Ticket()
    {
      InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
      TicketViewModel vm = this.Resources["TicketVM"] as TicketViewModel;
      if (this.NavigationContext.QueryString.ContainsKey("TicketID"))
      {
        int ticketID = 0;
        if (int.TryParse(this.NavigationContext.QueryString["TicketID"], out ticketID))
        {
          vm.LoadTicket(ticketID);
          return;
        }
      }
      // Reached when TicketID is absent or is not an integer, such as "abc".
      vm.NewTicket();
    }
  }
}

using System.Windows.Controls;

namespace MVVM_S.Samples.HelpDesk.Views
{
  /// <summary>
  /// Lists the open tickets; the page's resource OpenTicketVM loads them.
  /// </summary>
  public partial class OpenTickets : Page
  {
    public OpenTickets()
    {
      InitializeComponent();
    }
  }
}

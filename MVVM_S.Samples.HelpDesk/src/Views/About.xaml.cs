/*
 * Code-behind for a navigation page that only loads its markup when constructed; arriving at the
 * page by navigation runs no extra code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace MVVM_S.Samples.HelpDesk
{
    public partial class About : Page
    {
        public About()
        {
            InitializeComponent();
        }

        // Executes when the user navigates to this page.
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
        }
    }
}

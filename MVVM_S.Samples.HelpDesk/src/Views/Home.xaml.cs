namespace MVVM_S.Samples.HelpDesk {
    using System.Windows.Controls;
    using System.Windows.Navigation;

    public partial class Home : Page {
        /// <summary>
        /// The page has no logic of its own. All content is in the XAML.
        /// </summary>
        public Home() {
            this.InitializeComponent();
        }

        // Executes when the user navigates to this page.
        protected override void OnNavigatedTo(NavigationEventArgs e) {
        }
    }
}

/*
 * The main page holds a navigation frame and a panel of hyperlink buttons. After each navigation
 * it puts the link whose URI matches into the ActiveLink state and every other link into
 * InactiveLink. A failed navigation is marked handled and the URI is shown in an ErrorWindow.
 */
namespace MVVM_S.Samples.HelpDesk {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;

    public partial class MainPage : UserControl {
        #region Constructor

        public MainPage() {
            InitializeComponent();
        }

        #endregion Constructor

        #region Page Frame methods

        private void ContentFrame_Navigated(object sender, NavigationEventArgs e) {
            foreach (UIElement child in LinksStackPanel.Children) {
                HyperlinkButton hb = child as HyperlinkButton;
                if (hb != null && hb.NavigateUri != null) {
                    // URIs are compared as exact strings, so a link to "/Home" does not match a
                    // navigation to "/Home?x=1" and stays inactive.
                    if (hb.NavigateUri.ToString().Equals(e.Uri.ToString())) {
                        VisualStateManager.GoToState(hb, "ActiveLink", true);
                    } else {
                        VisualStateManager.GoToState(hb, "InactiveLink", true);
                    }
                }
            }
        }

        private void ContentFrame_NavigationFailed(object sender, NavigationFailedEventArgs e) {
            e.Handled = true;
            ChildWindow errorWin = new ErrorWindow(e.Uri);
            errorWin.Show();
        }

        #endregion Page Frame methods
    }
}

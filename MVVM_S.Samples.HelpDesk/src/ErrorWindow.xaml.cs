/*
 * A child window that puts error text into ErrorTextBox. The text comes from an exception's
 * message and stack trace, from a URI that could not be loaded, or from a message and its details.
 * Clicking OK closes the window by setting DialogResult.
 */
namespace MVVM_S.Samples.HelpDesk {
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class ErrorWindow : ChildWindow {
        public ErrorWindow(Exception e) {
            this.InitializeComponent();
            // A null exception or URI leaves ErrorTextBox untouched by this code. The message and
            // details overload uses its strings even when they are null.
            if (e != null) {
                this.ErrorTextBox.Text = e.Message + Environment.NewLine + Environment.NewLine + e.StackTrace;
            }
        }

        public ErrorWindow(Uri uri) {
            this.InitializeComponent();
            if (uri != null) {
                this.ErrorTextBox.Text = "Page not found: \"" + uri.ToString() + "\"";
            }
        }

        public ErrorWindow(string message, string details) {
            this.InitializeComponent();
            this.ErrorTextBox.Text = message + Environment.NewLine + Environment.NewLine + details;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = true;
        }
    }
}

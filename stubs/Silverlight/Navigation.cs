// Stand-in for Silverlight: Frame navigation by XAML path and the navigation types.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace System.Windows.Navigation
{
    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }

        public object Content { get; }
        public Uri Uri { get; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString) { QueryString = queryString; }

        public IDictionary<string, string> QueryString { get; }
    }
}

namespace System.Windows.Controls
{
    using System.Windows.Navigation;

    public class Frame : ContentControl
    {
        Uri source;

        public event NavigatedEventHandler Navigated;
        public event NavigationFailedEventHandler NavigationFailed;

        public Uri Source
        {
            get { return source; }
            set { Navigate(value); }
        }

        /// <summary>Navigates once the current work is done, as the plug-in does.</summary>
        public bool Navigate(Uri uri)
        {
            // No Navigating event is raised first, so nothing can cancel a navigation here, unlike
            // Silverlight's Frame.
            Deployment.Current.Dispatcher.BeginInvoke(() => NavigateNow(uri));
            return true;
        }

        void NavigateNow(Uri uri)
        {
            string[] parts = uri.OriginalString.Split(new[] { '?' }, 2);
            Page page;
            try
            {
                page = (Page)Markup.XamlLoader.Create(Application.Current.GetType().Assembly, parts[0]);
            }
            catch (Exception ex)
            {
                var failed = new NavigationFailedEventArgs(uri, ex);
                NavigationFailed?.Invoke(this, failed);
                if (failed.Handled)
                    return;
                throw;
            }
            var query = parts.Length < 2 ? new Dictionary<string, string>() : parts[1].Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
            page.NavigationContext = new NavigationContext(query);
            source = uri;
            Content = page;
            var args = new NavigationEventArgs(page, uri);
            Navigated?.Invoke(this, args);
            page.NavigatedTo(args);
        }
    }
}

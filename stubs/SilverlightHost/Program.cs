// Stand-in for the Silverlight browser plug-in: starts the client app and lets a person drive it with typed commands.
extern alias WindowsBase;
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel.DomainServices.Client;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WindowsBase::System.Windows.Threading;

namespace SilverlightHost
{
    public static class Program
    {
        const string Help = "commands: show | go URI | click NAME [ROW] | type NAME TEXT | pick NAME ITEM | quit";

        public static int Main(string[] args)
        {
            var assembly = Assembly.LoadFrom(args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory + "MVVM_S.Samples.HelpDesk.dll");
            var app = Run(() =>
            {
                var created = (Application)Activator.CreateInstance(assembly.GetTypes().Single(t => t.IsSubclassOf(typeof(Application))));
                created.Start();
                return created;
            });
            Console.WriteLine(Help);
            Show();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                Run(() => { Execute(words); return 0; });
                Run(() => { Show(); return 0; });
            }
            return 0;
        }

        /// <summary>Runs an action, then the dispatcher until no server call is pending; errors go to the app.</summary>
        public static T Run<T>(Func<T> action)
        {
            T result = default(T);
            try { result = action(); }
            catch (Exception ex) { Report(ex); }
            do
            {
                try
                {
                    var frame = new DispatcherFrame();
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
                    Dispatcher.PushFrame(frame);
                }
                catch (Exception ex) { Report(ex); continue; }
                if (OperationBase.Pending > 0)
                    Thread.Sleep(20);
            } while (OperationBase.Pending > 0);
            return result;
        }

        static void Report(Exception ex)
        {
            if (ex is TargetInvocationException && ex.InnerException != null)
                ex = ex.InnerException;
            if (Application.Current == null || !Application.Current.ReportUnhandled(ex))
                Console.WriteLine("[Unhandled] " + ex);
        }

        static FrameworkElement Screen()
        {
            return (FrameworkElement)ChildWindow.Open.LastOrDefault() ?? (FrameworkElement)Application.Current.RootVisual;
        }

        static void Execute(string[] words)
        {
            if (words[0] == "show")
                return;
            if (words[0] == "go")
            {
                ((FrameworkElement)Application.Current.RootVisual).Descendants().OfType<Frame>().First().Navigate(new Uri(words[1], UriKind.Relative));
                return;
            }
            var element = Screen().FindName(words[1]) ?? throw new ArgumentException("No element named " + words[1] + ". " + Help);
            switch (words[0])
            {
                case "click":
                    var row = words.Length > 2 ? ((ItemsControl)element).Rows().ElementAt(int.Parse(words[2]) - 1).Value : (FrameworkElement)element;
                    (row as ButtonBase ?? row.Descendants().OfType<ButtonBase>().First()).OnClick();
                    break;
                case "type":
                    ((TextBox)element).Text = words.Length > 2 ? words[2] : "";
                    break;
                case "pick":
                    var selector = (Selector)element;
                    selector.SelectedItem = selector.ItemsSource.Cast<object>().First(i => selector.ItemText(i) == words[2]);
                    break;
                default:
                    throw new ArgumentException(Help);
            }
        }

        /// <summary>Prints the open page or window: each named or bound element with its text, and list rows.</summary>
        public static void Show()
        {
            var screen = Screen();
            Console.WriteLine("----------------------------------------");
            if (screen is ChildWindow window)
                Console.WriteLine("[" + window.Title + "]");
            Print(screen, "");
        }

        static void Print(FrameworkElement element, string indent)
        {
            bool shown = element.Name != null || Binding.BoundProperties(element).Any();
            string text = Text(element);
            if (element is Page page)
                Console.WriteLine(indent + "== " + (page.Title ?? page.GetType().Name) + " ==");
            else if (element is ItemsControl list)
            {
                Console.WriteLine(indent + element.Name + ":" + (element is ComboBox ? " " + (list.ItemText(((Selector)list).SelectedItem) ?? "(none)") : ""));
                int n = 1;
                foreach (var row in list.Rows())
                    Console.WriteLine(indent + "  " + n++ + ". " + (row.Value == null ? list.ItemText(row.Key) : string.Join(" | ", new[] { row.Value }.Concat(row.Value.Descendants()).Select(Text).Where(t => t != null))));
                return;
            }
            else if (shown && text != null)
                Console.WriteLine(indent + (element.Name ?? "") + (element is ButtonBase ? " (" + text + ")" : ": " + text));
            foreach (var child in element.LogicalChildren())
                Print(child, element is Frame ? indent + "  " : indent);
        }

        static string Text(FrameworkElement element)
        {
            switch (element)
            {
                case TextBlock block: return block.Text;
                case TextBox box: return "[" + box.Text + "]";
                case HyperlinkButton link: return link.Content + (link.NavigateUri != null ? " -> " + link.NavigateUri : "") + (link.VisualState == "ActiveLink" ? " *" : "");
                case Frame frame: return frame.Source?.ToString();
                case ButtonBase button: return button.Content?.ToString();
            }
            return null;
        }
    }
}

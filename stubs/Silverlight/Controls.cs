// Stand-in for Silverlight: the elements and controls the client's XAML and code use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Navigation;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs { }

    public class UIElement { }

    public class FrameworkElement : UIElement
    {
        object dataContext;
        bool hasDataContext;

        public FrameworkElement() { Resources = new ResourceDictionary(); }

        public string Name { get; set; }
        public FrameworkElement Parent { get; internal set; }
        public ResourceDictionary Resources { get; set; }

        /// <summary>Inherited from the nearest parent that sets it.</summary>
        public object DataContext
        {
            get { return hasDataContext ? dataContext : Parent?.DataContext; }
            set
            {
                dataContext = value;
                hasDataContext = true;
                Data.Binding.Refresh(this);
            }
        }

        /// <summary>Raised when the user changes a bound value (text, selection).</summary>
        internal event Action<string> ValueChanged;

        protected void OnValueChanged(string property) { ValueChanged?.Invoke(property); }

        public virtual IEnumerable<FrameworkElement> LogicalChildren() { return Enumerable.Empty<FrameworkElement>(); }

        public object FindName(string name)
        {
            if (Name == name)
                return this;
            return LogicalChildren().Select(c => c.FindName(name)).FirstOrDefault(c => c != null);
        }

        internal object FindResource(object key)
        {
            for (var e = this; e != null; e = e.Parent)
                if (e.Resources.ContainsKey(key))
                    return e.Resources[key];
            return Application.Current.Resources[key];
        }
    }

    public class DataTemplate
    {
        internal Xml.Linq.XElement Content;
        internal object Component;

        /// <summary>Builds the template's element for one item of a list.</summary>
        internal FrameworkElement Load(object item, FrameworkElement list)
        {
            var element = (FrameworkElement)Markup.XamlLoader.Create(Content, Component, list);
            element.DataContext = item;
            return element;
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement { }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public string VisualState { get; internal set; }
    }

    public class ContentControl : Control
    {
        object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is FrameworkElement child)
                    child.Parent = this;
            }
        }

        public override IEnumerable<FrameworkElement> LogicalChildren()
        {
            if (content is FrameworkElement child)
                yield return child;
        }
    }

    public class UserControl : ContentControl { }

    public class Border : ContentControl { }

    public class ScrollViewer : ContentControl { }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new ElementList(this); }

        public ElementList Children { get; }

        public override IEnumerable<FrameworkElement> LogicalChildren() { return Children.Cast<FrameworkElement>(); }
    }

    public class ElementList : List<UIElement>
    {
        readonly FrameworkElement owner;

        internal ElementList(FrameworkElement owner) { this.owner = owner; }

        public new void Add(UIElement element)
        {
            ((FrameworkElement)element).Parent = owner;
            base.Add(element);
        }
    }

    public class StackPanel : Panel { }

    public class Grid : Panel { }

    public class TextBlock : Control
    {
        public string Text { get; set; }
    }

    public class TextBox : Control
    {
        string text;

        public string Text
        {
            get { return text; }
            set
            {
                // Each set raises ValueChanged at once, so a two-way binding writes back on every
                // change; Silverlight's TextBox updates its source when it loses focus by default.
                text = value;
                OnValueChanged("Text");
            }
        }

        public bool IsReadOnly { get; set; }
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }

        /// <summary>What a click does: Click handlers, then the command when it can run.</summary>
        public virtual void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }
    }

    public class Button : ButtonBase { }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
        public string TargetName { get; set; }

        public override void OnClick()
        {
            base.OnClick();
            if (NavigateUri == null)
                return;
            FrameworkElement root = this;
            while (root.Parent != null)
                root = root.Parent;
            var frame = (TargetName == null ? null : root.FindName(TargetName) as Frame) ?? root.Descendants().OfType<Frame>().First();
            frame.Navigate(NavigateUri);
        }
    }

    public class ItemsControl : Control
    {
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMemberPath { get; set; }
        public DataTemplate ItemTemplate { get; set; }

        /// <summary>Each item's element: its template with the item as data context, or null for plain items.</summary>
        public IEnumerable<KeyValuePair<object, FrameworkElement>> Rows()
        {
            foreach (var item in ItemsSource ?? new object[0])
            {
                FrameworkElement row = ItemTemplate?.Load(item, this);
                yield return new KeyValuePair<object, FrameworkElement>(item, row);
            }
        }

        /// <summary>The text an item shows in the list.</summary>
        public string ItemText(object item)
        {
            if (item == null || string.IsNullOrEmpty(DisplayMemberPath))
                return item?.ToString();
            return item.GetType().GetProperty(DisplayMemberPath).GetValue(item, null)?.ToString();
        }
    }

    public class Selector : ItemsControl
    {
        object selectedItem;

        public string SelectedValuePath { get; set; }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnValueChanged("SelectedItem");
                OnValueChanged("SelectedValue");
            }
        }

        public object SelectedValue
        {
            get { return selectedItem == null ? null : ValueOf(selectedItem); }
            // This sets the selection to the first item whose value matches, or to null, but calls
            // no OnValueChanged, so two-way bindings on SelectedItem or SelectedValue are not
            // written back; Silverlight changes the selection and raises SelectionChanged.
            set { selectedItem = (ItemsSource ?? new object[0]).Cast<object>().FirstOrDefault(i => Equals(ValueOf(i), value)); }
        }

        object ValueOf(object item)
        {
            return SelectedValuePath == null ? item : item.GetType().GetProperty(SelectedValuePath).GetValue(item, null);
        }
    }

    public class ComboBox : Selector { }

    public class ListBox : Selector { }

    public class Page : UserControl
    {
        public string Title { get; set; }
        public NavigationContext NavigationContext { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }

        internal void NavigatedTo(NavigationEventArgs e) { OnNavigatedTo(e); }
    }

    public class ChildWindow : ContentControl
    {
        bool? dialogResult;

        /// <summary>The windows open now, the last one on top.</summary>
        public static readonly List<ChildWindow> Open = new List<ChildWindow>();

        public string Title { get; set; }

        public event EventHandler Closed;

        /// <summary>Setting a result closes the window.</summary>
        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                Close();
            }
        }

        public void Show()
        {
            Open.Add(this);
            Console.WriteLine("[Window] " + Title + " opened");
        }

        public void Close()
        {
            // Silverlight also raises a Closing event that can cancel the close; this stub closes
            // at once.
            if (Open.Remove(this))
                Closed?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class TreeExtensions
    {
        public static IEnumerable<FrameworkElement> Descendants(this FrameworkElement element)
        {
            foreach (var child in element.LogicalChildren())
            {
                yield return child;
                foreach (var d in child.Descendants())
                    yield return d;
            }
        }
    }
}

// Stand-in for Silverlight: data binding, value converters and PagedCollectionView.
extern alias WindowsBase;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using WindowsBase::System.ComponentModel;

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public enum BindingMode { OneWay, TwoWay }

    public class Binding
    {
        static readonly List<Expression> live = new List<Expression>();

        public string Path { get; set; }
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
        public string StringFormat { get; set; }

        internal static void Attach(FrameworkElement target, PropertyInfo property, Binding binding)
        {
            var expression = new Expression(target, property, binding);
            live.Add(expression);
            expression.Update();
        }

        /// <summary>Re-reads the bindings of an element whose data context changed, and of its descendants.</summary>
        internal static void Refresh(FrameworkElement changed)
        {
            foreach (var expression in live.ToList())
                for (var e = expression.Target; e != null; e = e.Parent)
                    if (e == changed)
                    {
                        expression.Update();
                        break;
                    }
        }

        /// <summary>The bindings set on an element, by target property.</summary>
        public static IEnumerable<string> BoundProperties(FrameworkElement target)
        {
            return live.Where(x => x.Target == target).Select(x => x.Property.Name);
        }

        sealed class Expression
        {
            internal readonly FrameworkElement Target;
            internal readonly PropertyInfo Property;
            readonly Binding binding;
            readonly List<Action> unsubscribe = new List<Action>();
            bool updating;

            internal Expression(FrameworkElement target, PropertyInfo property, Binding binding)
            {
                Target = target;
                Property = property;
                this.binding = binding;
                target.ValueChanged += name =>
                {
                    // Writes back on every change, so a TextBox updates its source on each
                    // keystroke; Silverlight's TextBox binding writes only when focus leaves,
                    // unless the trigger is Explicit.
                    if (name == property.Name && binding.Mode == BindingMode.TwoWay && !updating)
                        Write();
                };
            }

            string[] Steps { get { return string.IsNullOrEmpty(binding.Path) || binding.Path == "." ? new string[0] : binding.Path.Split('.'); } }

            /// <summary>Walks the path from the source, listening to each step, and sets the target.</summary>
            internal void Update()
            {
                unsubscribe.ForEach(u => u());
                unsubscribe.Clear();
                object value = binding.Source ?? Target.DataContext;
                foreach (var step in Steps)
                {
                    if (value == null)
                        break;
                    if (value is INotifyPropertyChanged notifying)
                    {
                        PropertyChangedEventHandler handler = (s, e) => { if (e.PropertyName == step || string.IsNullOrEmpty(e.PropertyName)) Update(); };
                        notifying.PropertyChanged += handler;
                        unsubscribe.Add(() => notifying.PropertyChanged -= handler);
                    }
                    // A path the source does not have reads as null, as a failed binding does.
                    value = value.GetType().GetProperty(step)?.GetValue(value, null);
                }
                if (binding.Converter != null)
                    value = binding.Converter.Convert(value, Property.PropertyType, binding.ConverterParameter, CultureInfo.CurrentCulture);
                if (binding.StringFormat != null)
                    value = string.Format(binding.StringFormat, value);
                if (Property.PropertyType == typeof(Uri) && value != null)
                    value = new Uri(value.ToString(), UriKind.Relative);
                if (Property.PropertyType == typeof(string) && value != null)
                    value = value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm") : value.ToString();
                updating = true;
                try { Property.SetValue(Target, value, null); }
                finally { updating = false; }
            }

            void Write()
            {
                object owner = binding.Source ?? Target.DataContext;
                var steps = Steps;
                for (int i = 0; i < steps.Length - 1 && owner != null; i++)
                    owner = owner.GetType().GetProperty(steps[i]).GetValue(owner, null);
                if (owner == null || steps.Length == 0)
                    return;
                var sourceProperty = owner.GetType().GetProperty(steps[steps.Length - 1]);
                object value = Property.GetValue(Target, null);
                try
                {
                    if (binding.Converter != null)
                        value = binding.Converter.ConvertBack(value, sourceProperty.PropertyType, binding.ConverterParameter, CultureInfo.CurrentCulture);
                    else if (value != null && !sourceProperty.PropertyType.IsInstanceOfType(value))
                        value = TypeDescriptor.GetConverter(sourceProperty.PropertyType).ConvertFrom(null, CultureInfo.CurrentCulture, value);
                    sourceProperty.SetValue(owner, value, null);
                }
                catch (Exception ex)
                {
                    // Failures are logged and dropped; Silverlight drops them silently unless the
                    // binding sets ValidatesOnExceptions, which this Binding lacks.
                    Console.WriteLine("[Validation] " + (ex.InnerException ?? ex).Message);
                }
            }
        }
    }

    /// <summary>A sorted, filtered view over a collection, refreshed when its source changes.</summary>
    public sealed class PagedCollectionView : IEnumerable, INotifyCollectionChanged
    {
        readonly IEnumerable source;
        Predicate<object> filter;
        List<object> view = new List<object>();
        int deferrals;

        public PagedCollectionView(IEnumerable source)
        {
            this.source = source;
            SortDescriptions = new SortDescriptionCollection();
            ((INotifyCollectionChanged)SortDescriptions).CollectionChanged += (s, e) => Refresh();
            if (source is INotifyCollectionChanged changing)
                changing.CollectionChanged += (s, e) => Refresh();
            Refresh();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public SortDescriptionCollection SortDescriptions { get; }

        public Predicate<object> Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                Refresh();
            }
        }

        public IDisposable DeferRefresh()
        {
            deferrals++;
            return new Deferral(this);
        }

        public void Refresh()
        {
            if (deferrals > 0)
                return;
            IEnumerable<object> items = source.Cast<object>();
            if (filter != null)
                items = items.Where(i => filter(i)).ToList();
            IOrderedEnumerable<object> sorted = null;
            foreach (var sort in SortDescriptions)
            {
                Func<object, object> key = i => i.GetType().GetProperty(sort.PropertyName).GetValue(i, null);
                bool descending = sort.Direction == ListSortDirection.Descending;
                sorted = sorted == null
                    ? (descending ? items.OrderByDescending(key, Comparer<object>.Default) : items.OrderBy(key, Comparer<object>.Default))
                    : (descending ? sorted.ThenByDescending(key, Comparer<object>.Default) : sorted.ThenBy(key, Comparer<object>.Default));
            }
            view = (sorted ?? items).ToList();
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator GetEnumerator() { return view.GetEnumerator(); }

        sealed class Deferral : IDisposable
        {
            PagedCollectionView owner;

            internal Deferral(PagedCollectionView owner) { this.owner = owner; }

            public void Dispose()
            {
                if (owner == null)
                    return;
                owner.deferrals--;
                owner.Refresh();
                owner = null;
            }
        }
    }
}

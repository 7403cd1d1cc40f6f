// Stand-in for Silverlight: loads a component's XAML at run time (elements, attributes, names, resources, events, bindings).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public static class XamlLoader
    {
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        const string X = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly string[] DefaultNamespaces = { "System.Windows.Controls", "System.Windows", "System.Windows.Shapes" };

        static XElement Read(Assembly assembly, string path)
        {
            using (var stream = assembly.GetManifestResourceStream(path.TrimStart('/')))
            {
                if (stream == null)
                    throw new InvalidOperationException("No XAML was found at the location '" + path + "'.");
                return XElement.Load(stream);
            }
        }

        /// <summary>Fills a component (the partial class of a .xaml) from its XAML resource.</summary>
        public static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            int at = path.IndexOf(";component/", StringComparison.Ordinal);
            Fill(component, Read(component.GetType().Assembly, at < 0 ? path : path.Substring(at + 11)), component);
        }

        /// <summary>Creates the class that the XAML at a path declares.</summary>
        public static object Create(Assembly assembly, string path)
        {
            var type = assembly.GetType(Read(assembly, path).Attribute(XName.Get("Class", X)).Value, true);
            try { return Activator.CreateInstance(type); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        internal static object Create(XElement element, object component, FrameworkElement parent)
        {
            var type = Resolve(element.Name, component);
            if (type == typeof(DataTemplate))
                return new DataTemplate { Content = element.Elements().First(), Component = component };
            var created = Activator.CreateInstance(type);
            if (created is FrameworkElement fe)
                fe.Parent = parent;
            Fill(created, element, component);
            return created;
        }

        static Type Resolve(XName name, object component)
        {
            var names = name.NamespaceName == Presentation
                ? DefaultNamespaces.Select(n => n + "." + name.LocalName)
                : new[] { name.NamespaceName.Substring("clr-namespace:".Length).Split(';')[0] + "." + name.LocalName };
            var assemblies = new[] { typeof(XamlLoader).Assembly, component.GetType().Assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct();
            foreach (var full in names)
                foreach (var assembly in assemblies)
                {
                    var type = assembly.GetType(full);
                    if (type != null)
                        return type;
                }
            throw new InvalidOperationException("The type '" + name.LocalName + "' was not found in XAML namespace '" + name.NamespaceName + "'.");
        }

        static void Fill(object target, XElement element, object component)
        {
            var fe = target as FrameworkElement;
            foreach (var attribute in element.Attributes())
            {
                // Attributes whose name has a dot, such as attached properties like Grid.Row, are
                // skipped here, while Silverlight sets them; of the x: attributes only Name is
                // applied.
                if (attribute.IsNamespaceDeclaration || attribute.Name.LocalName.Contains('.'))
                    continue;
                if (attribute.Name.NamespaceName == X)
                {
                    if (attribute.Name.LocalName == "Name" && fe != null)
                        fe.Name = attribute.Value;
                    continue;
                }
                SetMember(target, attribute.Name.LocalName, attribute.Value, component, fe);
            }
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                    SetPropertyElement(target, child, component);
                else
                    AddContent(target, Create(child, component, fe));
            }
        }

        static void SetMember(object target, string name, string text, object component, FrameworkElement fe)
        {
            var handler = target.GetType().GetEvent(name);
            if (handler != null)
            {
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, text));
                return;
            }
            var property = target.GetType().GetProperty(name);
            // An attribute that names no event and no public writable property is silently ignored
            // here, whereas Silverlight's XAML parser raises a XamlParseException.
            if (property == null || !property.CanWrite)
                return;
            if (text.StartsWith("{Binding", StringComparison.Ordinal))
                Binding.Attach(fe, property, (Binding)Markup(text, fe));
            else
                property.SetValue(target, text.StartsWith("{", StringComparison.Ordinal) ? Markup(text, fe) : Convert(text, property.PropertyType), null);
        }

        static object Convert(string text, Type type)
        {
            if (type == typeof(Uri))
                return new Uri(text, text.Contains("://") ? UriKind.Absolute : UriKind.Relative);
            if (type == typeof(object) || type == typeof(string))
                return text;
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }

        /// <summary>Evaluates {StaticResource key} and {Binding ...} markup.</summary>
        static object Markup(string text, FrameworkElement scope)
        {
            string inner = text.Trim().Substring(1, text.Trim().Length - 2).Trim();
            int space = inner.IndexOf(' ');
            string kind = space < 0 ? inner : inner.Substring(0, space);
            var parts = new List<string>();
            int depth = 0, start = space < 0 ? inner.Length : space + 1;
            for (int i = start; i <= inner.Length; i++)
            {
                if (i == inner.Length || (inner[i] == ',' && depth == 0))
                {
                    if (inner.Substring(start, i - start).Trim().Length > 0)
                        parts.Add(inner.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (inner[i] == '{') depth++;
                else if (inner[i] == '}') depth--;
            }
            if (kind == "StaticResource")
                return scope != null ? scope.FindResource(parts[0]) : Application.Current.Resources[parts[0]];
            // Only StaticResource and Binding are understood here; other extensions Silverlight
            // accepts, such as TemplateBinding or a nested RelativeSource, throw
            // NotSupportedException.
            if (kind != "Binding")
                throw new NotSupportedException("Markup extension not supported: " + text);
            var binding = new Binding();
            foreach (var part in parts)
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                {
                    binding.Path = part;
                    continue;
                }
                string key = part.Substring(0, eq).Trim(), value = part.Substring(eq + 1).Trim().Trim('\'');
                var property = typeof(Binding).GetProperty(key);
                property.SetValue(binding, value.StartsWith("{", StringComparison.Ordinal) ? Markup(value, scope) : Convert(value, property.PropertyType), null);
            }
            return binding;
        }

        static void SetPropertyElement(object target, XElement element, object component)
        {
            string name = element.Name.LocalName.Substring(element.Name.LocalName.IndexOf('.') + 1);
            var fe = target as FrameworkElement;
            if (name == "Resources")
            {
                var resources = target is Application app ? app.Resources : fe.Resources;
                foreach (var item in element.Elements())
                    resources[item.Attribute(XName.Get("Key", X)).Value] = Create(item, component, fe);
                return;
            }
            var property = target.GetType().GetProperty(name);
            if (property == null)
                return;
            if (property.GetValue(target, null) is IList list)
                foreach (var item in element.Elements())
                    list.Add(Create(item, component, fe));
            else
                property.SetValue(target, Create(element.Elements().First(), component, fe), null);
        }

        static void AddContent(object target, object content)
        {
            // Child content is kept only by a Panel or a ContentControl and is dropped for any
            // other target, whereas Silverlight adds it to the type's content property, such as
            // Items of an ItemsControl or Child of a Border.
            if (target is Panel panel)
                panel.Children.Add((UIElement)content);
            else if (target is ContentControl control)
                control.Content = content;
        }
    }
}

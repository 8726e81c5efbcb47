// Stand-in for the phone's XAML loading: reads of a .xaml only its x:Class and the events named on the objects
// under Application.ApplicationLifetimeObjects. No layout, bindings or resources are read.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace Microsoft.Phone
{
    internal static class Xaml
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// The file at an app path such as "/View/Settaggi.xaml", in the folder the app was installed in.
        /// </summary>
        internal static string File(string path)
        {
            string folder = Path.GetDirectoryName(Application.Current.GetType().Assembly.Location);
            return Path.Combine(folder, path.TrimStart('/'));
        }

        internal static object Create(string file)
        {
            string className = (string)XDocument.Load(file).Root.Attribute(X + "Class");
            return Activator.CreateInstance(Application.Current.GetType().Assembly.GetType(className, true));
        }

        internal static void InitializeComponent(object component)
        {
            Type type = component.GetType();
            string folder = Path.GetDirectoryName(type.Assembly.Location);
            XElement root = Directory.EnumerateFiles(folder, "*.xaml", SearchOption.AllDirectories)
                .Select(file => XDocument.Load(file).Root)
                .FirstOrDefault(r => (string)r.Attribute(X + "Class") == type.FullName);
            if (root == null)
                throw new InvalidOperationException("No .xaml has x:Class " + type.FullName);

            Application app = component as Application;
            if (app == null)
                return;

            XName lifetime = root.Name.Namespace + (root.Name.LocalName + ".ApplicationLifetimeObjects");
            foreach (XElement element in root.Elements(lifetime).Elements())
            {
                object service = Activator.CreateInstance(ClrType(element.Name));
                foreach (XAttribute attribute in element.Attributes())
                {
                    EventInfo e = service.GetType().GetEvent(attribute.Name.LocalName);
                    if (e == null)
                        continue;
                    MethodInfo handler = type.GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    e.AddEventHandler(service, Delegate.CreateDelegate(e.EventHandlerType, app, handler));
                }
                app.ApplicationLifetimeObjects.Add(service);
            }
        }

        /// <summary>
        /// The type of an element whose namespace is "clr-namespace:NS;assembly=ASSEMBLY".
        /// </summary>
        private static Type ClrType(XName name)
        {
            string[] parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(";assembly=");
            return Type.GetType(parts[0] + "." + name.LocalName + ", " + parts[1], true);
        }
    }
}

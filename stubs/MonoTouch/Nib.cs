// Stand-in for the iOS nib loader: reads an Interface Builder document (.xib) from the app's
// folder, creates its views (a customClass by the name it is registered under), connects the
// outlets to the properties marked [Outlet] and gives back the top-level objects.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MonoTouch.Foundation;
using MonoTouch.MapKit;
using MonoTouch.UIKit;

namespace MonoTouch
{
    internal static class Nib
    {
        static readonly Dictionary<string, Type> _vistas = new Dictionary<string, Type>
        {
            { "view", typeof(UIView) },
            { "tableViewCellContentView", typeof(UIView) },
            { "imageView", typeof(UIImageView) },
            { "label", typeof(UILabel) },
            { "textView", typeof(UITextView) },
            { "button", typeof(UIButton) },
            { "mapView", typeof(MKMapView) },
            { "tableViewCell", typeof(UITableViewCell) },
        };

        internal static List<NSObject> Cargar(string nombre, NSObject owner)
        {
            XDocument documento = XDocument.Load(Path.Combine(AppContext.BaseDirectory, nombre + ".xib"));
            Dictionary<string, NSObject> objetos = new Dictionary<string, NSObject>();
            List<KeyValuePair<NSObject, XElement>> conexiones = new List<KeyValuePair<NSObject, XElement>>();
            List<NSObject> superiores = new List<NSObject>();
            foreach (XElement e in documento.Root.Element("objects").Elements())
            {
                if (e.Name.LocalName != "placeholder")
                    superiores.Add(Crear(e, objetos, conexiones));
                else if ((string)e.Attribute("placeholderIdentifier") == "IBFilesOwner")
                {
                    objetos[(string)e.Attribute("id")] = owner;
                    conexiones.Add(new KeyValuePair<NSObject, XElement>(owner, e));
                }
            }
            foreach (KeyValuePair<NSObject, XElement> c in conexiones)
                foreach (XElement outlet in c.Value.Elements("connections").Elements("outlet"))
                    Conectar(c.Key, (string)outlet.Attribute("property"), objetos[(string)outlet.Attribute("destination")]);
            return superiores;
        }

        static UIView Crear(XElement e, Dictionary<string, NSObject> objetos, List<KeyValuePair<NSObject, XElement>> conexiones)
        {
            string clase = (string)e.Attribute("customClass");
            Type tipo = clase != null ? ClaseRegistrada(clase) : _vistas[e.Name.LocalName];
            // As on iOS, a class with a handle constructor is built through it.
            ConstructorInfo porHandle = tipo.GetConstructor(new[] { typeof(IntPtr) });
            UIView vista = (UIView)(porHandle != null ? porHandle.Invoke(new object[] { NSObject.NuevoHandle() }) : Activator.CreateInstance(tipo));
            objetos[(string)e.Attribute("id")] = vista;
            conexiones.Add(new KeyValuePair<NSObject, XElement>(vista, e));

            // Of a view's attributes only the frame, a label's text and the title of a button's
            // first state are read; colors, fonts, images and the rest stay at their defaults,
            // where iOS sets them from the nib.
            XElement marco = e.Elements("rect").FirstOrDefault(r => (string)r.Attribute("key") == "frame");
            if (marco != null)
                vista.Frame = new RectangleF((float)marco.Attribute("x"), (float)marco.Attribute("y"), (float)marco.Attribute("width"), (float)marco.Attribute("height"));
            if (vista is UILabel)
                ((UILabel)vista).Text = (string)e.Attribute("text");
            if (vista is UIButton)
                ((UIButton)vista).Titulo = e.Elements("state").Select(s => (string)s.Attribute("title")).FirstOrDefault();

            foreach (XElement hija in e.Elements().Where(h => _vistas.ContainsKey(h.Name.LocalName)).Concat(e.Elements("subviews").Elements()))
                vista.AddSubview(Crear(hija, objetos, conexiones));
            return vista;
        }

        static void Conectar(NSObject objeto, string outlet, NSObject destino)
        {
            for (Type t = objeto.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(outlet, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase);
                if (p != null && p.IsDefined(typeof(OutletAttribute), false))
                {
                    p.SetValue(objeto, destino);
                    return;
                }
            }
            // A missing outlet throws InvalidOperationException here, while iOS raises an
            // Objective-C key-value coding exception instead.
            throw new InvalidOperationException(objeto.GetType().Name + " has no outlet named " + outlet);
        }

        /// <summary>
        /// The class registered under a name with [Register], in the assemblies built against
        /// this one.
        /// </summary>
        internal static Type ClaseRegistrada(string nombre)
        {
            Assembly propia = typeof(Nib).Assembly;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != propia && !a.GetReferencedAssemblies().Any(r => r.Name == propia.GetName().Name))
                    continue;
                foreach (Type t in a.GetTypes())
                {
                    RegisterAttribute r = t.GetCustomAttribute<RegisterAttribute>(false);
                    if (r != null && r.Name == nombre)
                        return t;
                }
            }
            throw new InvalidOperationException("No class is registered as " + nombre);
        }
    }
}

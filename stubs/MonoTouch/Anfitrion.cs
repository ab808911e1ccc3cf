// Stand-in for the iOS host itself: it launches the app delegate, runs the main loop (answers
// that arrive from the network are handed to it, as on iOS's main thread), prints the screen as
// text and takes taps as commands, one per line:
//   t N   select tab N            N     select row N of the table on the screen
//   a     tap the right bar button k N   tap button N of the screen
//   b     back: close the modal, else pop the navigation stack
//   (empty line) print the screen again      q   stop
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using MonoTouch.Dialog;
using MonoTouch.Foundation;
using MonoTouch.MapKit;
using MonoTouch.UIKit;

namespace MonoTouch
{
    public static class Anfitrion
    {
        static readonly BuclePrincipal _bucle = new BuclePrincipal();

        internal static void Iniciar(string claseDelegado)
        {
            UIApplicationDelegate delegado = (UIApplicationDelegate)Activator.CreateInstance(Nib.ClaseRegistrada(claseDelegado));
            EnElBucle(() => delegado.FinishedLaunching(UIApplication.SharedApplication, new NSDictionary()));
            Console.WriteLine(Ejecutar(""));
            string linea;
            while ((linea = Console.ReadLine()) != null && linea.Trim() != "q")
                Console.WriteLine(Ejecutar(linea));
        }

        /// <summary>
        /// Runs what has arrived, then the command, and gives back the screen.
        /// </summary>
        public static string Ejecutar(string orden)
        {
            string pantalla = null;
            EnElBucle(() =>
            {
                string error = Atender(orden.Trim());
                pantalla = (error != null ? error + "\n" : "") + Pantalla();
            });
            return pantalla;
        }

        static void EnElBucle(Action accion)
        {
            SynchronizationContext anterior = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(_bucle);
            try
            {
                // Work posted from other threads runs here only when a command comes in, whereas
                // iOS runs its main queue as soon as the run loop is free, so an answer that
                // arrives while the host waits on input shows on the next printed screen.
                _bucle.Atender();
                accion();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(anterior);
            }
        }

        static UIViewController Raiz { get { return UIApplication.SharedApplication.KeyWindow.RootViewController; } }

        static UIViewController Seleccionado
        {
            get
            {
                UITabBarController pestañas = Raiz as UITabBarController;
                return pestañas != null ? pestañas.ViewControllers[pestañas.SelectedIndex] : Raiz;
            }
        }

        /// <summary>
        /// The modal if one is presented, else the top of the selected tab's navigation stack.
        /// </summary>
        static UIViewController Visible
        {
            get
            {
                if (Raiz.ModalViewController != null)
                    return Raiz.ModalViewController;
                UINavigationController nav = Seleccionado as UINavigationController;
                return nav != null ? nav.TopViewController : Seleccionado;
            }
        }

        static string Atender(string orden)
        {
            string[] partes = orden.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int n;
            if (partes.Length == 0)
                return null;
            if (partes[0] == "t" && partes.Length == 2 && int.TryParse(partes[1], out n) && Raiz is UITabBarController
                && n >= 1 && n <= ((UITabBarController)Raiz).ViewControllers.Length)
                ((UITabBarController)Raiz).SelectedIndex = n - 1;
            else if (partes[0] == "a" && Visible.NavigationItem.RightBarButtonItem != null)
                Visible.NavigationItem.RightBarButtonItem.Pulsar();
            else if (partes[0] == "k" && partes.Length == 2 && int.TryParse(partes[1], out n) && n >= 1 && n <= Botones(Visible.View).Count)
                Botones(Visible.View)[n - 1].Pulsar();
            else if (partes[0] == "b")
            {
                if (Raiz.ModalViewController != null)
                    Raiz.DismissModalViewControllerAnimated(true);
                else if (Seleccionado is UINavigationController)
                    ((UINavigationController)Seleccionado).PopViewControllerAnimated(true);
            }
            else if (partes.Length == 1 && int.TryParse(partes[0], out n) && Visible is DialogViewController && n >= 1 && n <= Filas((DialogViewController)Visible).Count)
            {
                DialogViewController dvc = (DialogViewController)Visible;
                KeyValuePair<Element, NSIndexPath> fila = Filas(dvc)[n - 1];
                fila.Key.Selected(dvc, dvc.TableView, fila.Value);
            }
            else
                return "No hay nada que hacer con \"" + orden + "\" en esta pantalla.";
            return null;
        }

        static List<KeyValuePair<Element, NSIndexPath>> Filas(DialogViewController dvc)
        {
            List<KeyValuePair<Element, NSIndexPath>> filas = new List<KeyValuePair<Element, NSIndexPath>>();
            if (dvc.Root == null)
                return filas;
            int s = 0;
            foreach (Section seccion in dvc.Root)
            {
                int r = 0;
                foreach (Element e in seccion)
                    filas.Add(new KeyValuePair<Element, NSIndexPath>(e, NSIndexPath.FromRowSection(r++, s)));
                s++;
            }
            return filas;
        }

        static List<UIButton> Botones(UIView vista)
        {
            List<UIButton> botones = new List<UIButton>();
            if (vista is UIButton)
                botones.Add((UIButton)vista);
            foreach (UIView v in vista.Subviews)
                botones.AddRange(Botones(v));
            return botones;
        }

        /// <summary>
        /// The screen as text: the tabs, the selected one in brackets, then what is visible.
        /// </summary>
        public static string Pantalla()
        {
            StringBuilder texto = new StringBuilder();
            UITabBarController pestañas = Raiz as UITabBarController;
            if (pestañas != null)
            {
                for (int i = 0; i < pestañas.ViewControllers.Length; i++)
                {
                    string titulo = (i + 1) + " " + pestañas.ViewControllers[i].TabBarItem.Title;
                    texto.Append(i == pestañas.SelectedIndex ? "[" + titulo + "]  " : " " + titulo + "   ");
                }
                texto.AppendLine();
            }
            UIViewController visible = Visible;
            UIView vista = visible.View;
            if (Raiz.ModalViewController != null)
                texto.AppendLine("(modal)");
            if (visible is DialogViewController)
                Tabla((DialogViewController)visible, texto);
            else
                Vista(vista, texto, new List<UIButton>());
            if (visible.NavigationItem.RightBarButtonItem != null)
                texto.AppendLine("a: acción");
            UINavigationController nav = Seleccionado as UINavigationController;
            if (Raiz.ModalViewController != null || (nav != null && nav.ViewControllers.Length > 1))
                texto.AppendLine("b: atrás");
            return texto.ToString();
        }

        static void Tabla(DialogViewController dvc, StringBuilder texto)
        {
            texto.AppendLine("== " + (dvc.Root != null ? dvc.Root.Caption : "") + " ==");
            int n = 1;
            foreach (KeyValuePair<Element, NSIndexPath> fila in Filas(dvc))
            {
                UITableViewCell celda = fila.Key.GetCell(dvc.TableView);
                List<string> partes = new List<string>();
                Contenido(celda, partes);
                texto.AppendLine(n++ + ". " + string.Join(" | ", partes) + (celda.Accessory == UITableViewCellAccessory.DisclosureIndicator ? "  >" : ""));
            }
        }

        static void Contenido(UIView vista, List<string> partes)
        {
            if (vista is UILabel && !string.IsNullOrEmpty(((UILabel)vista).Text))
                partes.Add(string.Join(" / ", ((UILabel)vista).Text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)));
            if (vista is UIImageView && ((UIImageView)vista).Image != null)
                partes.Add("imagen " + ((UIImageView)vista).Image);
            foreach (UIView v in vista.Subviews)
                Contenido(v, partes);
        }

        static void Vista(UIView vista, StringBuilder texto, List<UIButton> botones)
        {
            if (vista is UILabel && ((UILabel)vista).Text != null)
                texto.AppendLine(((UILabel)vista).Text);
            if (vista is UITextView && ((UITextView)vista).Text != null)
                texto.AppendLine(((UITextView)vista).Text);
            if (vista is UIImageView && ((UIImageView)vista).Image != null)
                texto.AppendLine("imagen " + ((UIImageView)vista).Image);
            if (vista is UIButton)
            {
                botones.Add((UIButton)vista);
                texto.AppendLine("k " + botones.Count + ": [" + ((UIButton)vista).Titulo + "]");
            }
            if (vista is MKMapView)
                Mapa((MKMapView)vista, texto);
            foreach (UIView v in vista.Subviews)
                Vista(v, texto, botones);
        }

        static void Mapa(MKMapView mapa, StringBuilder texto)
        {
            MKCoordinateRegion r = mapa.Region;
            texto.AppendLine(string.Format(CultureInfo.InvariantCulture, "mapa: centro {0}, {1}; {2:0.####}° de latitud por {3:0.####}° de longitud",
                r.Center.Latitude, r.Center.Longitude, r.Span.LatitudeDelta, r.Span.LongitudeDelta));
            foreach (NSObject anotacion in mapa.Annotations)
            {
                // As on iOS, the delegate gives each annotation's view; none means the standard pin.
                MKAnnotationView v = mapa.Delegate != null ? mapa.Delegate.GetViewForAnnotation(mapa, anotacion) : null;
                MKPointAnnotation punto = anotacion as MKPointAnnotation;
                if (punto != null)
                    texto.AppendLine(string.Format(CultureInfo.InvariantCulture, "pin \"{0}\" en {1}, {2} ({3})", punto.Title,
                        punto.Coordinate.Latitude, punto.Coordinate.Longitude,
                        v is MKPinAnnotationView ? "alfiler " + ((MKPinAnnotationView)v).PinColor : v != null ? v.GetType().Name : "alfiler estándar"));
            }
        }

        /// <summary>
        /// Work posted to the main thread waits here until the host runs it, between commands.
        /// </summary>
        sealed class BuclePrincipal : SynchronizationContext
        {
            readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> _cola = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _cola.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            internal void Atender()
            {
                KeyValuePair<SendOrPostCallback, object> trabajo;
                while (_cola.TryDequeue(out trabajo))
                    trabajo.Key(trabajo.Value);
            }
        }
    }
}

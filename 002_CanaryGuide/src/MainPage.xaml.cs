/*
 * Main panorama page with three sections: results of a Google Places search, a weather list, and
 * the app's own points of interest. The constructor subscribes to the places and weather
 * completion events, starts both downloads, and fills the points-of-interest list and menu
 * straight away. The application bar menu is shared, so it is cleared and rebuilt for whichever
 * section is selected. Filters are menu items: an applied filter carries " [X]" and tapping it
 * removes that filter, while tapping any other filter narrows the shown list, which is kept in
 * that list's DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Device.Location;
using GuideLibrary.Resources;
using GuideLibrary;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using GuideLibrary.Weather;
using GuideLibrary.Places;
using CoreLibrary.Controlador.Filtros;


namespace CanaryGuide
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Set once the places download has filled listBoxPlaces. Until then cargarAppBar builds no
        /// places menu.
        /// </summary>
        private bool _placeLoaded;

        public MainPage()
        {
            InitializeComponent();
            ScriptCanaryGuide.run();
            // The handlers are attached before getSearch and getTime are called, so even an
            // immediate completion reaches this page.
            GestionGuide.Instance.GooglePlaces.ESearchDownloadComplete += new SearchDownloadComplete(rellenarPlaces);
            GestionGuide.Instance.GoogleWeather.EDownloadComplete += new DownloadComplete(rellenarListTiempo);
            this.progressBarPlaces.Visibility = Visibility.Visible;
            this.progressBarTiempo.Visibility = Visibility.Visible;
            // Searches around a fixed coordinate for the pipe-separated place types. Results
            // arrive through ESearchDownloadComplete into rellenarPlaces.
            GestionGuide.Instance.GooglePlaces.getSearch(28.280196, -16.581116, "restaurant|bar|food|gym|health|hospital|pharmacy");
            GestionGuide.Instance.GoogleWeather.getTime("Tenerife");
            this._placeLoaded = false;
            // DataContext holds the list currently shown, full or filtered. The filter handler and
            // cargarAppBar start from it.
            this.listBoxLugarDeInteres.DataContext = GestionGuide.Instance.LugaresDeInteres;
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
            this.rellenarAppBarLugarDeInteres(GestionGuide.Instance.LugaresDeInteres);
            this.rellenarListLugarDeInteres(GestionGuide.Instance.LugaresDeInteres);
            asignarIdioma();

        }

        private void asignarIdioma()
        {
                this.PanoramaItemLugarDeInteres.Header = "De interés";
        }

        /// <summary>
        /// Items are copied in one by one after Clear. DataContext is left untouched here, so
        /// callers set it themselves.
        /// </summary>
        private void rellenarListLugarDeInteres(List<LugarDeInteres> interes)
        {
            this.listBoxLugarDeInteres.Items.Clear();
            foreach (LugarDeInteres p in interes)
                this.listBoxLugarDeInteres.Items.Add(p);
        }

        /// <summary>
        /// Builds the menu with "all" first, then one item for each entry that
        /// FiltroTBool.generarFiltro derives from the list, the ALugarDeInteres properties and Cod.
        /// </summary>
        private void rellenarAppBarLugarDeInteres(List<LugarDeInteres> lugares)
        {
            ApplicationBar.MenuItems.Clear();
            List<Propiedad> propiedad = GestionDatos.Instance["ALugarDeInteres"].Propiedades;
            List<ElementoOcurrencia> filtros = FiltroTBool<LugarDeInteres>.generarFiltro(lugares, propiedad, GestionGuide.Instance.Cod);
            ApplicationBarMenuItem item = new ApplicationBarMenuItem("all");
            item.Click += new EventHandler(ApplicationBarMenuItem_ClickInteres);
            ApplicationBar.MenuItems.Add(item);
            foreach (ElementoOcurrencia filtro in filtros)
            {
                // An applied filter shows its bare name plus " [X]", which the click handler
                // strips off. Any other filter shows filtro.ToString(), which the handler parses
                // back with ElementoOcurrencia.fromStringEntero.
                if (GestionGuide.Instance.FiltrosLugares.Contains(filtro.Nombre))
                    item = new ApplicationBarMenuItem(filtro.Nombre + " [X]");
                else item = new ApplicationBarMenuItem(filtro.ToString());
                item.Click += new EventHandler(ApplicationBarMenuItem_ClickInteres);
                ApplicationBar.MenuItems.Add(item);
            }
        }

        /// <summary>
        /// Every menu item shares this handler, which tells items apart by their text alone. Any
        /// text containing "all" restores the full list. The result of each branch becomes the new
        /// DataContext and drives the rebuilt menu and list.
        /// </summary>
        protected void ApplicationBarMenuItem_ClickInteres(object sender, EventArgs e)
        {
            ApplicationBarMenuItem app = (ApplicationBarMenuItem)sender;
            string text = app.Text;
            List<LugarDeInteres> result = (List<LugarDeInteres>)this.listBoxLugarDeInteres.DataContext;
            if (text.Contains("all"))
                result = GestionGuide.Instance.LugaresDeInteres;
            else
            {
                // A filter only narrows a list, so removing one rebuilds from the full list and
                // reapplies every remaining filter, noting it again as applied.
                if (text.Contains("[X]"))
                {
                    // Drops the 4-character " [X]" suffix. For example, "Wifi [X]" has length 8,
                    // and Substring(0, 4) gives "Wifi", the name kept in FiltrosLugares.
                    GestionGuide.Instance.FiltrosLugares.Remove(text.Substring(0, text.Length - 4));
                    // The remaining names are copied to an array because the loop below adds back
                    // to FiltrosLugares while it walks them.
                    string[] filtros = new string[GestionGuide.Instance.FiltrosLugares.Count];
                    GestionGuide.Instance.FiltrosLugares.CopyTo(filtros);
                    result = GestionGuide.Instance.LugaresDeInteres;
                    foreach (string s in filtros)
                    {
                        ElementoOcurrencia eo = ElementoOcurrencia.fromString(s);
                        GestionGuide.Instance.FiltrosLugares.Add(eo.Nombre);
                        result = FiltroTBool<LugarDeInteres>.aplicarFiltro(result, eo, GestionGuide.Instance.Cod);
                    }
                }
                else
                {
                    // Adding a filter applies it on top of the list already shown, so filters
                    // stack.
                    ElementoOcurrencia eo = ElementoOcurrencia.fromStringEntero(text);
                    GestionGuide.Instance.FiltrosLugares.Add(eo.Nombre);
                    result = FiltroTBool<LugarDeInteres>.aplicarFiltro(result, eo, GestionGuide.Instance.Cod);
                }
            }
            this.listBoxLugarDeInteres.DataContext = result;
            rellenarAppBarLugarDeInteres(result);
            this.rellenarListLugarDeInteres(result);
        }

        private void listBoxLugarDeInteres_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            LugarDeInteres p = (LugarDeInteres)this.listBoxLugarDeInteres.SelectedItem;
            if (p == null)
                return;
            // FichaLugarDeInteres reads this id from its query string.
            this.NavigationService.Navigate(new Uri("/FichaLugarDeInteres.xaml?id=" + p.Id.ToString(), UriKind.Relative));
        }

        /// <summary>
        /// Completion callback for weather downloads: it hides the progress bar and refills the
        /// list from GoogleWeather.Temperaturas.
        /// </summary>
        private void rellenarListTiempo()
        {
            this.progressBarTiempo.Visibility= Visibility.Collapsed;
            this.listBoxTiempo.Items.Clear();
            foreach (Tiempo t in GestionGuide.Instance.GoogleWeather.Temperaturas)
                this.listBoxTiempo.Items.Add(t);
        }

        private void rellenarAppBarTiempo()
        {
            // Nothing is cleared here, because cargarAppBar clears the menu first. Each item's
            // text is what clickAppBarTiempo sends to getTime.
            string[] items = new string[] { MessageInterfaz.Tenerife, MessageInterfaz.GranCanaria, MessageInterfaz.Lanzarote, MessageInterfaz.LaPalma, MessageInterfaz.Fuerteventura, MessageInterfaz.LaGomera, MessageInterfaz.ElHierro};
            foreach (string item in items)
            {
                ApplicationBarMenuItem appBar = new ApplicationBarMenuItem(item);
                appBar.Click += new EventHandler(clickAppBarTiempo);
                ApplicationBar.MenuItems.Add(appBar);
            }
        }

        protected void clickAppBarTiempo(object sender, EventArgs e)
        {
            ApplicationBarMenuItem app = (ApplicationBarMenuItem)sender;
            GestionGuide.Instance.GoogleWeather.getTime(app.Text);
            GestionGuide.Instance.GoogleWeather.EDownloadComplete += new DownloadComplete(this.rellenarListTiempo);
        }

        /// <summary>
        /// Completion callback for the places search. It rebuilds the menu only when the places
        /// section is showing; otherwise cargarAppBar builds it when the user swipes there.
        /// </summary>
        private void rellenarPlaces()
        {
            this.progressBarPlaces.Visibility = Visibility.Collapsed;
            this.listBoxPlaces.Visibility = Visibility.Visible;
            this.listBoxPlaces.Items.Clear();
            this.listBoxPlaces.DataContext = GestionGuide.Instance.GooglePlaces.sitios;
            foreach (Place place in GestionGuide.Instance.GooglePlaces.sitios)
                this.listBoxPlaces.Items.Add(place);
            this._placeLoaded = true;
            if (this.PanoramaMain.SelectedItem.Equals(this.PanoramaItemPlaces))
                rellenarAppBarPlaces(GestionGuide.Instance.GooglePlaces.sitios);
        }

        /// <summary>
        /// Overload used after filtering: it shows the given list and makes it the DataContext,
        /// leaving the progress bar and _placeLoaded alone.
        /// </summary>
        private void rellenarPlaces(List<Place> places)
        {
            this.listBoxPlaces.Items.Clear();
            this.listBoxPlaces.DataContext = places;
            foreach (Place place in places)
                this.listBoxPlaces.Items.Add(place);
        }

        private void listBoxPlaces_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Place places = (Place)this.listBoxPlaces.SelectedItem;
            if (places == null)
                return;
            this.listBoxPlaces.Visibility = Visibility.Visible;
            this.progressBarPlaces.Visibility = Visibility.Collapsed;
            this.NavigationService.Navigate(new Uri("/FichaPlaces.xaml?reference=" + places.Reference, UriKind.Relative));
        }

        /// <summary>
        /// Each type of each place goes through incrementarAñadirLista on the shared list eo, which
        /// yields the filter entries. A place with several types adds to several entries.
        /// </summary>
        private void rellenarAppBarPlaces(List<Place> places)
        {
            ApplicationBar.MenuItems.Clear();
            var tipos = from sitio in places from t in sitio.Tipo select t;
            List<ElementoOcurrencia> eo = new List<ElementoOcurrencia>();
            foreach (string s in tipos)
            {
                ElementoOcurrencia create = new ElementoOcurrencia(s);
                create.incrementarAñadirLista(eo);
            }
            ApplicationBarMenuItem item = new ApplicationBarMenuItem("all");
            item.Click += new EventHandler(clickAppBarPlaces);
            ApplicationBar.MenuItems.Add(item);
            foreach (ElementoOcurrencia ocurrencia in eo)
            {
                if (GestionGuide.Instance.GooglePlaces.filtrosAplicados.Contains(ocurrencia.Nombre))
                    item = new ApplicationBarMenuItem(ocurrencia.Nombre + " [X]");
                else
                    item = new ApplicationBarMenuItem(ocurrencia.ToString());
                item.Click += new EventHandler(clickAppBarPlaces);
                ApplicationBar.MenuItems.Add(item);
            }
        }

        /// <summary>
        /// Only the exact text "all" restores the full search result.
        /// </summary>
        protected void clickAppBarPlaces(object sender, EventArgs e)
        {
            ApplicationBarMenuItem app = (ApplicationBarMenuItem)sender;
            string text = app.Text;
            List<Place> filter;
            if (text.Equals("all"))
                filter = GestionGuide.Instance.GooglePlaces.sitios;
            else
            {
                if (text.Contains("[X]"))
                {
                    // The " [X]" suffix is dropped to get the stored name. The list is then
                    // rebuilt from sitios by applying each remaining filter in turn.
                    GestionGuide.Instance.GooglePlaces.filtrosAplicados.Remove(text.Substring(0, text.Length - 4));
                    string[] filtros = new string[GestionGuide.Instance.GooglePlaces.filtrosAplicados.Count];
                    GestionGuide.Instance.GooglePlaces.filtrosAplicados.CopyTo(filtros);
                    filter = GestionGuide.Instance.GooglePlaces.sitios;
                    foreach (string s in filtros)
                        filter = GestionGuide.Instance.GooglePlaces.getPlaceWithFilter(s, filter);
                }
                else
                    filter = GestionGuide.Instance.GooglePlaces.getPlaceWithFilter(ElementoOcurrencia.fromStringEntero(text).Nombre, (List<Place>)this.listBoxPlaces.DataContext);
            }
            rellenarPlaces(filter);
            rellenarAppBarPlaces(filter);
        }


        private void PanoramaMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // BeginInvoke queues cargarAppBar on the UI dispatcher, so the menu is rebuilt after
            // this selection event has finished.
            this.Dispatcher.BeginInvoke(new Action(cargarAppBar));
        }


        /// <summary>
        /// Fills the cleared menu for the selected section, using the list currently shown, or the
        /// full list when its DataContext is null.
        /// </summary>
        private void cargarAppBar()
        {
            PanoramaItem item = ((PanoramaItem)PanoramaMain.SelectedItem);
            ApplicationBar.MenuItems.Clear();
            if (item.Equals(this.PanoramaItemWeather))
                rellenarAppBarTiempo();
            if (item.Equals(this.PanoramaItemPlaces) && this._placeLoaded)
            {
                List<Place> list = (List<Place>)this.listBoxPlaces.DataContext;
                if (list == null)
                    list = GestionGuide.Instance.GooglePlaces.sitios;
                this.rellenarAppBarPlaces(list);
            }
            if (item.Equals(this.PanoramaItemLugarDeInteres))
            {
                List<LugarDeInteres> list = (List<LugarDeInteres>)this.listBoxLugarDeInteres.DataContext;
                if (list == null)
                    list = GestionGuide.Instance.LugaresDeInteres;
                this.rellenarAppBarLugarDeInteres(list);
            }
        }




        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}

/*
 * Queries the places web service for nearby places, parses the XML reply into Place objects kept
 * in sitios, then raises ESearchDownloadComplete. getSearch and getDetails only start an
 * asynchronous download; results arrive in the completion handlers. Detail replies are handled by
 * the Place passed to getDetails, which updates itself. The getPlaceWithFilter overloads narrow
 * results by type and record filters in filtrosAplicados, which any read of sitios resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using GuideLibrary;
using ImageTools;
using ImageTools.IO.Png;
namespace GuideLibrary.Places
{
    public class GooglePlaces
    {
        const string KEY = "YOUR_GOOGLE_PLACES_API_KEY";
        /// <summary>
        /// Address of the places service; the environment variable CANARYGUIDE_SERVICIOS can point
        /// it elsewhere, e.g. http://127.0.0.1:8095.
        /// </summary>
        public static string Servidor = Environment.GetEnvironmentVariable("CANARYGUIDE_SERVICIOS") ?? "https://maps.googleapis.com";
        private List<Place> _places;
        public event SearchDownloadComplete ESearchDownloadComplete;
        public event DetailsDownloadComplete EDetailsDownloadComplete;
        private Place _sitioDetalle;

        private List<String> _filtros = new List<String>();

        public List<Place> sitios
        {
            get {
                // Every read of sitios replaces filtrosAplicados with an empty list, including the
                // reads made while a search reply is being added.
                this.filtrosAplicados = new List<string>();

                return _places; 
            }
            set { _places = value; }
        }

        public Place sitioDetalle
        {
            get { return _sitioDetalle; }
            set { _sitioDetalle = value; }
        }

        public List<String> filtrosAplicados { get { return _filtros; } set { _filtros = value; } }
        public GooglePlaces()
        {
        }

        public void getSearch(double latitud, double longitud, String tipos = "restaurant|bar|food|gym|health|hospital|pharmacy")
        {
            // Coordinates are formatted with the current culture, so a comma decimal separator is
            // swapped for a dot: 28.1 under a comma culture becomes "28,1" and then "28.1".
            string url = string.Format(
            Servidor + "/maps/api/place/search/xml?location={0},{1}&types={2}&language={3}&radius=520000&sensor=false&key={4}",
            latitud.ToString().Replace(',', '.'), longitud.ToString().Replace(',', '.'), tipos, GestionGuide.Instance.Cod, KEY);

            // Each call uses its own WebClient, so overlapping searches finish independently and
            // each one that completes replaces sitios.
            WebClient port = new WebClient();
            port.DownloadStringCompleted += new DownloadStringCompletedEventHandler(Busqueda_DownloadStringCompleted);
            port.DownloadStringAsync(new Uri(url));
        }

        private void Busqueda_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // On error sitios keeps its previous content and no event is raised.
            if (e.Error != null) return;

            this.sitios = new List<Place>();

            XElement data = XElement.Parse(e.Result);

            foreach (XNode numero in data.Nodes())
            {
                XElement sitio = (XElement)numero;

                // Only result children of the root become places; other elements are skipped.
                if (!sitio.Name.LocalName.Equals("result"))
                {
                    continue;
                }

                Place nuevo = new Place();

                IEnumerable<XElement> tipos = sitio.Elements("type");

                nuevo.Tipo = new List<string>();

                foreach (XElement tipo in tipos)
                {
                    nuevo.Tipo.Add(tipo.Value);
                }

                // Reference is kept so getDetails can request the same place later.
                nuevo.Reference = sitio.Element("reference").Value;
                nuevo.Nombre = sitio.Element("name").Value;

                nuevo.Latitud = sitio.Element("geometry").Element("location").Element("lat").Value;
                nuevo.Longitud = sitio.Element("geometry").Element("location").Element("lng").Value;


                string iconURL = sitio.Element("icon").Value;
                // The PNG decoder is registered before each icon image is created from its URI.
                ImageTools.IO.Decoders.AddDecoder<PngDecoder>();

                nuevo.Icon = new ExtendedImage();
                nuevo.Icon.UriSource = new Uri(iconURL, UriKind.Absolute);
                this.sitios.Add(nuevo);
            }

            // Raised only when a handler is attached.
            if (ESearchDownloadComplete != null)
                ESearchDownloadComplete();
        }

        public void getDetails(Place place)
        {
            this.sitioDetalle = place;
            // The completion handler belongs to place, so the reply updates that Place object
            // directly.
            string url = string.Format(Servidor + "/maps/api/place/details/xml?reference={0}&sensor=true&key={1}", place.Reference, KEY);


            WebClient port = new WebClient();
            port.DownloadStringCompleted += new DownloadStringCompletedEventHandler(place.Detalles_DownloadStringCompleted);
            port.DownloadStringAsync(new Uri(url));
        }


        public List<Place> getPlaceWithFilter(string filter)
        {

            // Reading sitios starts a new filter list, so it is read before the filter is recorded.
            List<Place> lugaresDeInteres = sitios.Where<Place>(p => p.Tipo.Contains(filter)).ToList<Place>();

            this.filtrosAplicados.Add(filter);

            return lugaresDeInteres;
        }

        /// <summary>
        /// Unlike the other overload, this neither reads sitios nor resets the filter list, so
        /// chained calls accumulate: filtering by "bar" and then passing that result with "food"
        /// leaves filtrosAplicados as bar, food and returns places having both types.
        /// </summary>
        public List<Place> getPlaceWithFilter(string filter, List<Place> places)
        {

            this.filtrosAplicados.Add(filter);

            List<Place> lugaresDeInteres = places.Where<Place>(p => p.Tipo.Contains(filter)).ToList<Place>();

            return lugaresDeInteres;
        }
    
    }
}

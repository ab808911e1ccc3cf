/*
 * Fetches a weather forecast for a location and turns each forecast_conditions element of the XML
 * reply into a Tiempo with day, high, low, condition and an icon, then raises EDownloadComplete.
 * getTime only starts the download; Temperaturas is replaced when the reply arrives.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Net;
using ImageTools;
using ImageTools.IO.Gif;
namespace GuideLibrary.Weather
{
    public class GoogleWeather
    {
        private List<Tiempo> _temperaturas;
        /// <summary>
        /// Address of the weather service, also the host of its icons; the environment variable
        /// CANARYGUIDE_SERVICIOS can point it elsewhere, e.g. http://127.0.0.1:8095.
        /// </summary>
        public static string Servidor = Environment.GetEnvironmentVariable("CANARYGUIDE_SERVICIOS") ?? "http://www.google.com";
        public event DownloadComplete EDownloadComplete;
        public List<Tiempo> Temperaturas
        {
            get { return _temperaturas; }
            set { _temperaturas = value; }
        }
        public GoogleWeather()
        {
        }

        public void getTime(String localizacion)
        {

            WebClient port = new WebClient();
            port.DownloadStringCompleted += new DownloadStringCompletedEventHandler(WebClient_DownloadCompleted);
            // The location is appended to the query as given, and the reply language is fixed by
            // hl=es rather than taken from GestionGuide's Cod.
            port.DownloadStringAsync(new Uri(Servidor + "/ig/api?weather=" + localizacion + "&hl=es&oe=utf-8"));

        }

        protected void WebClient_DownloadCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // On error Temperaturas keeps its earlier list and no event is raised.
                return;
            }

            _temperaturas = new List<Tiempo>();

            XElement weather_elems = XElement.Parse(e.Result);

            // Descendants matches forecast_conditions at any depth, one Tiempo each; every value
            // comes from the data attribute of a child element.
            foreach (XElement weather_elem in weather_elems.Descendants("forecast_conditions"))
            {
                Tiempo nuevo = new Tiempo();
                nuevo.Dia = weather_elem.Element("day_of_week").Attribute("data").Value;
                nuevo.Max = weather_elem.Element("high").Attribute("data").Value;
                nuevo.Min = weather_elem.Element("low").Attribute("data").Value;
                nuevo.Condicion = weather_elem.Element("condition").Attribute("data").Value;


                // Icon paths in the reply are relative to Servidor, so a path p becomes Servidor +
                // "/" + p.
                string iconURL = Servidor + "/" + weather_elem.Element("icon").Attribute("data").Value;

                ImageTools.IO.Decoders.AddDecoder<GifDecoder>();
                ExtendedImage icono = new ExtendedImage();
                icono.UriSource = new Uri(iconURL, UriKind.Absolute);

                nuevo.Icon = icono;

                this.Temperaturas.Add(nuevo);
            }

            // Raised only when a handler is attached.
            if (EDownloadComplete != null)
                EDownloadComplete();
        }
    }
}

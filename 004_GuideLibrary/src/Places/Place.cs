/*
 * Holds one place's data from a search reply and fills in its page URL and a replacement icon from
 * a details reply. Detalles_DownloadStringCompleted reads the url of each result, marks the place
 * loaded and starts an asynchronous fetch of that page; GetRequestURLAndSetImage then looks for a
 * marked img tag in the page and, when its address matches, points Icon at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ImageTools;
using System.Net;
using System.Xml.Linq;
using System.IO;
using ImageTools.IO.Png;

using ImageTools.IO;

namespace GuideLibrary.Places
{
    public class Place
    {
        private ExtendedImage _icon;
        private string _nombre;
        private string _reference;
        private List<String> _tipo;
        private string _latitud;
        private string _longitud;
        private string _url;
        private double _rating;
        /// <summary>
        /// False until a details reply with a result element has been processed.
        /// </summary>
        private bool _isLoad;

        public ExtendedImage Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public string Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }

        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        public List<String> Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }

        public string Latitud
        {
            get { return _latitud; }
            set { _latitud = value; }
        }

        public string Longitud
        {
            get { return _longitud; }
            set { _longitud = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public double Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        public bool isLoad
        {
            get { return _isLoad; }
            set { _isLoad = value; }
        }

        public Place()
        {
            _isLoad = false;
        }

        public void Detalles_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // On error the place stays unloaded and keeps its search data.
            if (e.Error != null) return;

            XElement data = XElement.Parse(e.Result);

            foreach (XNode numero in data.Nodes())
            {
                XElement details = (XElement)numero;

                if (!details.Name.LocalName.Equals("result"))
                {
                    continue;
                }

                this.Url = details.Element("url").Value;
                this.obtenerUrlImagen(this.Url);
                // isLoad becomes true as soon as the page fetch starts, before any icon
                // replacement from that page has arrived.
                this.isLoad = true;

            }
        }

        private void obtenerUrlImagen(string url)
        {
            // A missing url leaves the icon unchanged and sends no request.
            if (string.IsNullOrEmpty(url)) return;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 4.01; Windows CE; Smartphone; 176x220)";

            // The response is handled on a callback; the request travels as the async state so the
            // callback can finish it.
            request.BeginGetResponse(new AsyncCallback(GetRequestURLAndSetImage), request);

        }

        private void GetRequestURLAndSetImage(IAsyncResult result)
        {
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            string responseText;
            try
            {
                using (WebResponse response = request.EndGetResponse(result))
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    responseText = reader.ReadToEnd();
            }
            catch (WebException)
            {
                // No page (network failure or an error status): the icon from the search stays.
                return;
            }

            // 1. Comprobamos la version
            int pos = responseText.IndexOf("<img class=\"paupyn\"");

            // Pages without the marked img tag leave the icon unchanged.
            if (pos == -1)
            {
                return;
            }

            // Takes the fourth quote-delimited piece: <img class="paupyn" src="X" splits into
            // "<img class=", "paupyn", " src=", "X", so index 3 is X. At most 100 characters from
            // pos are read.
            string url = responseText.Substring(pos, Math.Min(100, responseText.Length - pos)).Split('"')[3];
            // Only addresses containing that text replace the icon; any other image leaves the
            // search icon in place.
            if (!url.Contains("panoramio")) return;

            ImageTools.IO.Decoders.AddDecoder<PngDecoder>();
            // A new ExtendedImage replaces the whole icon rather than changing the existing one's
            // source.
            _icon = new ExtendedImage();
            _icon.UriSource = new Uri(url, UriKind.Absolute);
        }


    }
}

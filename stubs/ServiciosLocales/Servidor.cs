// Local replacement for the places service (search, details, the place's page with its photo)
// and the weather service that GooglePlaces and GoogleWeather call. It answers on 127.0.0.1,
// computing each answer from the request and datos.xml; icons, photos and weather icons are the
// blank files in archivos/.
//   dotnet ServiciosLocales.dll [port]      (8095 when none is given)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace ServiciosLocales
{
    public sealed class Servidor : IDisposable
    {
        static readonly CultureInfo Invariante = CultureInfo.InvariantCulture;
        readonly HttpListener _escucha = new HttpListener();
        readonly string _carpeta = AppContext.BaseDirectory;
        readonly XElement _datos;

        public Servidor(int puerto)
        {
            _datos = XElement.Load(Path.Combine(_carpeta, "datos.xml"));
            _escucha.Prefixes.Add("http://127.0.0.1:" + puerto + "/");
            _escucha.Start();
            new Thread(Escuchar) { IsBackground = true }.Start();
        }

        static void Main(string[] args)
        {
            int puerto = args.Length > 0 ? int.Parse(args[0]) : 8095;
            using (new Servidor(puerto))
            {
                Console.WriteLine("Servicios locales en http://127.0.0.1:" + puerto);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _escucha.Close();
        }

        void Escuchar()
        {
            while (true)
            {
                HttpListenerContext contexto;
                try { contexto = _escucha.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    // Stopped while answering (the tests have ended): the answer is dropped.
                    try { Responder(contexto); }
                    catch (ObjectDisposedException) { }
                    catch (HttpListenerException) { }
                });
            }
        }

        void Responder(HttpListenerContext contexto)
        {
            // The weather icon's path comes after the host and a slash of its own: "//ig/...".
            string ruta = "/" + contexto.Request.Url.AbsolutePath.TrimStart('/');
            NameValueCollection q = HttpUtility.ParseQueryString(contexto.Request.Url.Query);
            string servidor = "http://" + contexto.Request.Url.Authority;
            string tipo = "text/xml; charset=utf-8";
            byte[] cuerpo = null;
            if (ruta == "/maps/api/place/search/xml")
                cuerpo = Texto(Busqueda(q, servidor).ToString());
            else if (ruta == "/maps/api/place/details/xml")
                cuerpo = Texto(Detalles(q["reference"], servidor).ToString());
            else if (ruta.StartsWith("/lugar/") && Lugar(ruta.Substring(7)) != null)
            {
                tipo = "text/html; charset=utf-8";
                cuerpo = Texto(Pagina(Lugar(ruta.Substring(7)), servidor));
            }
            else if (ruta == "/ig/api")
                cuerpo = Texto(Tiempo(q["weather"], q["hl"]).ToString());
            else if (ruta.StartsWith("/iconos/"))
                cuerpo = Archivo("icono.png", out tipo);
            else if (ruta.StartsWith("/fotos/panoramio/"))
                cuerpo = Archivo("foto.jpg", out tipo);
            else if (ruta.StartsWith("/ig/images/weather/"))
                cuerpo = Archivo("tiempo.gif", out tipo);

            using (HttpListenerResponse respuesta = contexto.Response)
            {
                if (cuerpo == null)
                {
                    respuesta.StatusCode = 404;
                    return;
                }
                respuesta.ContentType = tipo;
                respuesta.ContentLength64 = cuerpo.Length;
                respuesta.OutputStream.Write(cuerpo, 0, cuerpo.Length);
            }
        }

        static byte[] Texto(string texto)
        {
            return new UTF8Encoding(false).GetBytes(texto);
        }

        byte[] Archivo(string nombre, out string tipo)
        {
            tipo = nombre.EndsWith(".png") ? "image/png" : nombre.EndsWith(".jpg") ? "image/jpeg" : "image/gif";
            return File.ReadAllBytes(Path.Combine(_carpeta, "archivos", nombre));
        }

        XElement Lugar(string referencia)
        {
            return _datos.Elements("lugar").FirstOrDefault(l => (string)l.Attribute("referencia") == referencia);
        }

        static string[] Tipos(XElement lugar)
        {
            return ((string)lugar.Attribute("tipos")).Split(' ');
        }

        /// <summary>
        /// The places within radius metres of location that have any of the types asked for.
        /// </summary>
        XElement Busqueda(NameValueCollection q, string servidor)
        {
            // No key parameter is read, so a request without one still gets results here, unlike
            // the Google Places service, which answers REQUEST_DENIED without a valid key.
            string[] centro = (q["location"] ?? "").Split(',');
            double lat, lng, radio;
            if (centro.Length != 2 || !double.TryParse(centro[0], NumberStyles.Float, Invariante, out lat)
                || !double.TryParse(centro[1], NumberStyles.Float, Invariante, out lng)
                || !double.TryParse(q["radius"], NumberStyles.Float, Invariante, out radio))
                return new XElement("PlaceSearchResponse", new XElement("status", "INVALID_REQUEST"));
            string[] pedidos = (q["types"] ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            List<XElement> resultados = _datos.Elements("lugar")
                .Where(l => Distancia(lat, lng, (double)l.Attribute("lat"), (double)l.Attribute("lng")) <= radio)
                .Where(l => pedidos.Length == 0 || Tipos(l).Intersect(pedidos).Any())
                .Select(l => new XElement("result",
                    new XElement("name", (string)l.Attribute("nombre")),
                    Tipos(l).Select(t => new XElement("type", t)),
                    new XElement("geometry", new XElement("location",
                        new XElement("lat", (string)l.Attribute("lat")),
                        new XElement("lng", (string)l.Attribute("lng")))),
                    new XElement("icon", servidor + "/iconos/" + Tipos(l)[0] + ".png"),
                    new XElement("reference", (string)l.Attribute("referencia"))))
                .ToList();
            return new XElement("PlaceSearchResponse", new XElement("status", resultados.Count > 0 ? "OK" : "ZERO_RESULTS"), resultados);
        }

        /// <summary>
        /// Great-circle distance in metres.
        /// </summary>
        static double Distancia(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2)
                + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lng2 - lng1) * r / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }

        XElement Detalles(string referencia, string servidor)
        {
            XElement lugar = Lugar(referencia);
            if (lugar == null)
                return new XElement("PlaceDetailsResponse", new XElement("status", "NOT_FOUND"));
            return new XElement("PlaceDetailsResponse", new XElement("status", "OK"),
                new XElement("result",
                    new XElement("name", (string)lugar.Attribute("nombre")),
                    new XElement("url", servidor + "/lugar/" + referencia)));
        }

        /// <summary>
        /// The place's page, whose photo is the image tag of class "paupyn".
        /// </summary>
        static string Pagina(XElement lugar, string servidor)
        {
            string nombre = WebUtility.HtmlEncode((string)lugar.Attribute("nombre"));
            return "<html><head><title>" + nombre + "</title></head><body><h1>" + nombre + "</h1>"
                + "<img class=\"paupyn\" src=\"" + servidor + "/fotos/panoramio/" + (string)lugar.Attribute("referencia") + ".jpg\""
                + " alt=\"" + nombre + "\" width=\"240\" height=\"180\" /></body></html>";
        }

        /// <summary>
        /// Four days from today with the island's typical weather, day names in the language hl;
        /// an unknown place gives the problem reply, with no days.
        /// </summary>
        XElement Tiempo(string sitio, string hl)
        {
            XElement isla = _datos.Elements("isla").FirstOrDefault(i => string.Equals((string)i.Attribute("nombre"), sitio, StringComparison.OrdinalIgnoreCase));
            XElement tiempo = new XElement("weather");
            if (isla == null)
                tiempo.Add(new XElement("problem_cause", new XAttribute("data", "")));
            else
            {
                DateTimeFormatInfo formato = CultureInfo.GetCultureInfo(hl ?? "es").DateTimeFormat;
                for (int i = 0; i < 4; i++)
                    tiempo.Add(new XElement("forecast_conditions",
                        new XElement("day_of_week", new XAttribute("data", formato.GetAbbreviatedDayName(DateTime.Today.AddDays(i).DayOfWeek))),
                        new XElement("low", new XAttribute("data", (string)isla.Attribute("minima"))),
                        new XElement("high", new XAttribute("data", (string)isla.Attribute("maxima"))),
                        new XElement("icon", new XAttribute("data", "/ig/images/weather/" + (string)isla.Attribute("icono") + ".gif")),
                        new XElement("condition", new XAttribute("data", (string)isla.Attribute("condicion")))));
            }
            return new XElement("xml_api_reply", new XAttribute("version", "1"), tiempo);
        }
    }
}

/*
 * Drives the CanaryGuideMT app by sending text commands to Anfitrion.Ejecutar and reading back the
 * screen it returns as text. The app is started once, by whichever test first reads Arranque, and
 * every test shares that running app, so each one begins with Pestaña to return its tab to the
 * first screen. The Places and weather screens fill from the local services on other threads, so
 * those tests poll with Cuando before reading rows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MonoTouch;
using Xunit;

namespace CanaryGuide.Tests
{
    /// <summary>
    /// The iOS app as a user drives it: started through Application.Main on the stand-in host,
    /// then tabs, rows and buttons as the host passes them on.
    /// </summary>
    [Collection("Canary")]
    public class AppTests
    {
        /// <summary>
        /// Main is non-public and static, hence the reflection flags. While it runs, Console.In is
        /// a reader holding only the line "q", so any console input Main reads comes from there;
        /// the old reader is restored afterwards. The Lazy value makes Main run once however many
        /// tests ask for it.
        /// </summary>
        static readonly Lazy<string> Arranque = new Lazy<string>(() =>
        {
            TextReader entrada = Console.In;
            Console.SetIn(new StringReader("q\n"));
            typeof(CanaryGuideMT.Application).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            Console.SetIn(entrada);
            return Anfitrion.Pantalla();
        });

        /// <summary>
        /// The tab, back at its first screen.
        /// </summary>
        static string Pestaña(int n)
        {
            // Reading Arranque first makes sure the app is running before any command goes out.
            string pantalla = Arranque.Value;
            pantalla = Anfitrion.Ejecutar("t " + n);
            // Pressing "b" until the screen no longer offers "b: atrás" undoes whatever the
            // previous test opened in this tab.
            while (pantalla.Contains("b: atrás"))
                pantalla = Anfitrion.Ejecutar("b");
            return pantalla;
        }

        static string Cuando(Func<string, bool> listo)
        {
            // Esperar polls up to 200 times, 50 ms apart, sending the empty command only to read
            // the screen; the screen returned is read once more afterwards.
            Inicio.Esperar(() => listo(Anfitrion.Ejecutar("")));
            return Anfitrion.Ejecutar("");
        }

        /// <summary>
        /// Taps the first row that holds the text.
        /// </summary>
        static string Elegir(string pantalla, string texto)
        {
            // The command is the row's text before its first '.', so "2. imagen Corralejo.jpg |
            // Grandes Playas  >" sends "2"; First throws, and the test fails, when no line holds
            // the text.
            string fila = pantalla.Split('\n').First(l => l.Contains(texto));
            return Anfitrion.Ejecutar(fila.Substring(0, fila.IndexOf('.')));
        }

        static string[] Filas(string pantalla)
        {
            // The tab bar starts with "[" or a space, so only the numbered rows remain.
            return pantalla.Split('\n').Where(l => l.Length > 0 && char.IsDigit(l[0])).ToArray();
        }

        /// <summary>
        /// Runs the steps with Spanish number formats (decimal comma), as on a phone set to Spanish.
        /// </summary>
        static string EnEspañol(Func<string> pasos)
        {
            CultureInfo cultura = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("es-ES");
            // The culture is restored in finally, so a failed step inside still leaves later tests
            // on the original culture.
            try { return pasos(); }
            finally { CultureInfo.CurrentCulture = cultura; }
        }

        [Fact]
        public void M1_arranca_con_las_pestañas_Lugar_Places_y_Wheather()
        {
            Assert.StartsWith("[1 Lugar]   2 Places    3 Wheather", Arranque.Value);
        }

        [Fact]
        public void M2_la_pestaña_Lugar_muestra_cada_lugar_con_su_imagen()
        {
            Assert.Equal(new[] {
                "1. imagen Teide.jpg | El Teide  >",
                "2. imagen Corralejo.jpg | Grandes Playas  >",
                "3. imagen LasVistas.jpg | Playa de las Vistas  >",
                "4. imagen Timanfaya.jpg | Timanfaya  >",
                "5. imagen CuevaVerdes.jpg | La Cueva de los Verdes  >" }, Filas(Pestaña(1)));
        }

        [Fact]
        public void M3_un_lugar_muestra_su_ficha_y_su_mapa()
        {
            string ficha = Elegir(Pestaña(1), "| El Teide");
            Assert.Contains("El Teide\n", ficha);
            Assert.Contains("imagen Teide.jpg", ficha);
            Assert.Contains("El Teide (en guanche", ficha);
            string mapa = Anfitrion.Ejecutar("k 1");
            Assert.Contains("mapa: centro 28.279818, -16.633644", mapa);
            Assert.Single(mapa.Split('\n'), l => l.StartsWith("pin "));
            Assert.Contains("pin \"El Teide\" en 28.279818, -16.633644", mapa);
            // Las filas rehechas ("all") con la coma decimal leen igual las coordenadas guardadas.
            mapa = EnEspañol(() =>
            {
                Pestaña(1);
                Elegir(Elegir(Anfitrion.Ejecutar("a"), ". all"), "| El Teide");
                return Anfitrion.Ejecutar("k 1");
            });
            Assert.Contains("pin \"El Teide\" en 28.279818, -16.633644", mapa);
        }

        [Fact]
        public void M4_los_atributos_filtran_los_lugares()
        {
            Pestaña(1);
            string selector = Anfitrion.Ejecutar("a");
            Assert.Equal(new[] { "1. all", "2. Tenerife[2]", "3. Fuerteventura[1]", "4. Lanzarote[2]", "5. Playa[2]", "6. Montaña[2]", "7. Cueva[1]", "8. Parque Nacional[2]" }, Filas(selector));
            string lista = Elegir(selector, ". Parque Nacional[2]");
            Assert.DoesNotContain("(modal)", lista);
            // A row's name is the part after '|' trimmed of spaces and '>': "4. imagen
            // Timanfaya.jpg | Timanfaya  >" gives "Timanfaya".
            Assert.Equal(new[] { "El Teide", "Timanfaya" }, Filas(lista).Select(f => f.Split('|')[1].Trim(' ', '>')));
            // Picking the active filter again, now listed with " [X]", is expected to bring back
            // all five places.
            lista = Elegir(Anfitrion.Ejecutar("a"), ". Parque Nacional [X]");
            Assert.Equal(5, Filas(lista).Length);
            lista = Elegir(Anfitrion.Ejecutar("a"), ". Cueva[1]");
            Assert.Single(Filas(lista));
            Assert.Equal(5, Filas(Elegir(Anfitrion.Ejecutar("a"), ". all")).Length);
        }

        [Fact]
        public void M5_la_pestaña_Places_muestra_los_sitios_encontrados()
        {
            Pestaña(2);
            // The list is filled by the search reply; "Farmacia Valverde" showing means it has
            // arrived.
            string[] filas = Filas(Cuando(p => p.Contains("Farmacia Valverde")));
            Assert.Equal(13, filas.Length);
            Assert.Contains("1. imagen 263 bytes | Restaurante Mirador ...  >", filas);
            Assert.Contains(filas, f => f.EndsWith("| Bar La Playita  >"));
        }

        [Fact]
        public void M6_un_sitio_muestra_sus_tipos_y_su_mapa()
        {
            Pestaña(2);
            string ficha = Elegir(Cuando(p => p.Contains("Farmacia Triana")), "| Farmacia Triana");
            Assert.Contains("Farmacia Triana\n", ficha);
            Assert.Contains("Tipo:\n pharmacy\n health\n store\n", ficha);
            Assert.Contains("pin \"Farmacia Triana\" en 28.1007, -15.416", Anfitrion.Ejecutar("k 1"));
            string mapa = EnEspañol(() =>
            {
                Pestaña(2);
                Elegir(Elegir(Anfitrion.Ejecutar("a"), ". all"), "| Farmacia Triana");
                return Anfitrion.Ejecutar("k 1");
            });
            Assert.Contains("pin \"Farmacia Triana\" en 28.1007, -15.416", mapa);
        }

        [Fact]
        public void M7_los_tipos_filtran_los_sitios()
        {
            Pestaña(2);
            Cuando(p => p.Contains("Farmacia Valverde"));
            string lista = Elegir(Anfitrion.Ejecutar("a"), ". pharmacy[3]");
            Assert.Equal(new[] { "Farmacia Triana", "Farmacia La Orotava", "Farmacia Valverde" }, Filas(lista).Select(f => f.Split('|')[1].Trim(' ', '>')));
            lista = Elegir(Anfitrion.Ejecutar("a"), ". store[1]");
            Assert.Single(Filas(lista));
            // Filters stack: removing pharmacy still leaves the store filter, and its single row,
            // Farmacia Triana.
            lista = Elegir(Anfitrion.Ejecutar("a"), ". pharmacy [X]");
            Assert.Equal(new[] { "Farmacia Triana" }, Filas(lista).Select(f => f.Split('|')[1].Trim(' ', '>')));
            Assert.Equal(13, Filas(Elegir(Anfitrion.Ejecutar("a"), ". all")).Length);
        }

        [Fact]
        public void M8_el_tiempo_de_Tenerife_y_el_de_la_isla_elegida()
        {
            Pestaña(3);
            string[] dias = Filas(Cuando(p => p.Contains("Min:17 Max:24 / Soleado")));
            Assert.Equal(4, dias.Length);
            Assert.All(dias, d => Assert.Contains("Min:17 Max:24 / Soleado | imagen 80 bytes", d));
            string pantalla = Elegir(Anfitrion.Ejecutar("a"), ". Lanzarote");
            Assert.DoesNotContain("(modal)", pantalla);
            // The Lanzarote rows come from a new reply, so the test waits for its condition before
            // counting.
            Assert.Equal(4, Filas(Cuando(p => p.Contains("Despejado"))).Count(d => d.Contains("Min:16 Max:26 / Despejado")));
        }
    }
}

/*
 * Drives the shared GestionGuide singleton the way the page does. It builds the attribute filter
 * menu over the seeded places of interest, asks the shared weather client for an island's
 * forecast, and runs a places search limited to a set of types. Handlers added to the shared
 * clients are removed once the wait ends, so they do not linger into later tests.
 */
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Filtros;
using CoreLibrary.Datos;
using GuideLibrary;
using GuideLibrary.Places;
using GuideLibrary.Resources;
using GuideLibrary.Weather;
using Xunit;

namespace CanaryGuide.Tests
{
    /// <summary>
    /// The Windows Phone variant as MainPage uses it.
    /// </summary>
    [Collection("Canary")]
    public class GuideWPTests
    {
        [Fact]
        public void Los_lugares_sembrados_dan_el_menu_de_atributos_y_se_filtran()
        {
            List<LugarDeInteres> lugares = GestionGuide.Instance.LugaresDeInteres;
            List<ElementoOcurrencia> filtros = FiltroTBool<LugarDeInteres>.generarFiltro(lugares, GestionDatos.Instance["ALugarDeInteres"].Propiedades, GestionGuide.Instance.Cod);
            // Each entry prints the attribute's translation for GestionGuide.Instance.Cod with a
            // count in brackets, so ParqueNacional shows as Parque Nacional. The Playa count of 2
            // matches the two places that its filter returns below.
            Assert.Equal(new[] { "Tenerife[2]", "Fuerteventura[1]", "Lanzarote[2]", "Playa[2]", "Montaña[2]", "Cueva[1]", "Parque Nacional[2]" }, filtros.Select(f => f.ToString()));
            // fromStringEntero reads an entry back from that printed form, so the filter is
            // applied from the menu text itself.
            List<LugarDeInteres> playas = FiltroTBool<LugarDeInteres>.aplicarFiltro(lugares, ElementoOcurrencia.fromStringEntero("Playa[2]"), GestionGuide.Instance.Cod);
            Assert.Equal(new[] { "Grandes Playas", "Playa de las Vistas" }, playas.Select(l => l.Nombre));
            // Null translations are dropped before the comparison, which leaves Fuerteventura and
            // Playa for the first beach.
            Assert.Equal(new[] { "Fuerteventura", "Playa" }, playas[0].Atributos.Select(a => a.Traduccion).Where(t => t != null));
        }

        [Fact]
        public void Las_islas_del_menu_del_tiempo_dan_su_prevision()
        {
            string[] islas = { MessageInterfaz.Tenerife, MessageInterfaz.GranCanaria, MessageInterfaz.Lanzarote, MessageInterfaz.LaPalma, MessageInterfaz.Fuerteventura, MessageInterfaz.LaGomera, MessageInterfaz.ElHierro };
            Assert.Equal(new[] { "Tenerife", "Gran Canaria", "Lanzarote", "La Palma", "Fuerteventura", "La Gomera", "El Hierro" }, islas);

            GoogleWeather tiempo = GestionGuide.Instance.GoogleWeather;
            bool recibido = false;
            DownloadComplete aviso = () => recibido = true;
            tiempo.EDownloadComplete += aviso;
            // islas[1] is Gran Canaria, the second entry in the menu order checked above.
            tiempo.getTime(islas[1]);
            Inicio.Esperar(() => recibido);
            tiempo.EDownloadComplete -= aviso;
            Assert.Equal(4, tiempo.Temperaturas.Count);
            Assert.Equal("Parcialmente nublado", tiempo.Temperaturas[0].Condicion);
            Assert.Equal(Inicio.Direccion + "//ig/images/weather/partly_cloudy.gif", tiempo.Temperaturas[0].Icon.UriSource.ToString());
        }

        [Fact]
        public void Los_sitios_se_buscan_y_se_filtran_por_tipo()
        {
            GooglePlaces places = GestionGuide.Instance.GooglePlaces;
            bool recibidos = false;
            SearchDownloadComplete aviso = () => recibidos = true;
            places.ESearchDownloadComplete += aviso;
            places.getSearch(28.280196, -16.581116, "restaurant|bar|food|gym|health|hospital|pharmacy");
            Inicio.Esperar(() => recibidos);
            places.ESearchDownloadComplete -= aviso;
            // Reading places.sitios as the argument clears any earlier filters first, so
            // afterwards bar is the only filter recorded.
            List<Place> bares = places.getPlaceWithFilter("bar", places.sitios);
            Assert.Equal(new[] { "Bar La Playita", "Bar Plaza del Charco", "Bar El Puerto de Tazacorte" }, bares.Select(p => p.Nombre));
            Assert.Equal(Inicio.Direccion + "/iconos/bar.png", bares[0].Icon.UriSource.ToString());
            Assert.Equal(new[] { "bar" }, places.filtrosAplicados);
            // La forma de un solo filtro parte de la lista completa y anota el filtro.
            Assert.Equal(bares.Select(p => p.Nombre), places.getPlaceWithFilter("bar").Select(p => p.Nombre));
            // filtrosAplicados still holds a single bar, not two, so the one-argument call does
            // not append to the earlier entry.
            Assert.Equal(new[] { "bar" }, places.filtrosAplicados);
        }
    }
}

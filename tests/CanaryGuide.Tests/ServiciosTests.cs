/*
 * Runs the GooglePlaces and GoogleWeather clients against the service at Inicio.Direccion and
 * checks what their asynchronous downloads leave behind. Each test starts a request, waits through
 * Inicio.Esperar on a flag or counter that the client's completion event sets, then checks the
 * client's lists. Reading sitios clears the filters that getPlaceWithFilter records, so the order
 * of reads matters.
 */
using System.Collections.Generic;
using System.Linq;
using GuideLibrary.Places;
using GuideLibrary.Weather;
using MonoTouch.UIKit;
using Xunit;

namespace CanaryGuide.Tests
{
    [Collection("Canary")]
    public class ServiciosTests
    {
        /// <summary>
        /// The completion handler is attached before getSearch, so a fast reply cannot finish
        /// unseen. The method returns only after that handler has set the flag.
        /// </summary>
        static GooglePlaces Buscar()
        {
            GooglePlaces places = new GooglePlaces();
            bool terminada = false;
            places.ESearchDownloadComplete += () => terminada = true;
            places.getSearch(28.091366, -15.820312);
            Inicio.Esperar(() => terminada);
            return places;
        }

        [Fact]
        public void La_busqueda_da_los_sitios_del_radio_que_tienen_algun_tipo_pedido()
        {
            List<Place> sitios = Buscar().sitios;
            Place mogan = sitios.Single(p => p.Nombre == "Restaurante Mirador de Mogán");
            Assert.Equal(new[] { "restaurant", "food", "establishment" }, mogan.Tipo);
            Assert.Equal("27.8167", mogan.Latitud);
            Assert.Equal("-15.7634", mogan.Longitud);
            Assert.Equal("gc-mogan", mogan.Reference);
            Assert.NotNull(mogan.Icon);
            Assert.Contains(sitios, p => p.Nombre == "Farmacia Valverde");
            // Madrid queda fuera del radio; el museo no tiene ninguno de los tipos pedidos.
            Assert.DoesNotContain(sitios, p => p.Nombre == "Restaurante Gran Vía" || p.Nombre == "Museo de la Costa");
            // Thirteen is the full count of sites in range that match a requested type. The filter
            // test reuses it as the unfiltered size.
            Assert.Equal(13, sitios.Count);
        }

        [Fact]
        public void Los_filtros_por_tipo_se_encadenan_y_se_anotan()
        {
            GooglePlaces places = Buscar();
            List<Place> farmacias = places.getPlaceWithFilter("pharmacy");
            Assert.Equal(new[] { "Farmacia Triana", "Farmacia La Orotava", "Farmacia Valverde" }, farmacias.Select(p => p.Nombre));
            Assert.Equal(new[] { "pharmacy" }, places.filtrosAplicados);
            // Passing a list narrows that list instead of starting over, so only pharmacies that
            // are also stores remain, and store is appended to the recorded filters.
            Assert.Equal(new[] { "Farmacia Triana" }, places.getPlaceWithFilter("store", farmacias).Select(p => p.Nombre));
            Assert.Equal(new[] { "pharmacy", "store" }, places.filtrosAplicados);
            // Leer la lista completa empieza de nuevo.
            Assert.Equal(13, places.sitios.Count);
            Assert.Empty(places.filtrosAplicados);
        }

        [Fact]
        public void Los_detalles_dan_la_pagina_del_sitio_y_su_foto_en_lugar_del_icono()
        {
            GooglePlaces places = Buscar();
            Place triana = places.sitios.Single(p => p.Reference == "gc-triana");
            UIImage icono = triana.Icon;
            places.getDetails(triana);
            // The wait needs both isLoad and a changed Icon, because the photo replaces the icon
            // captured before the call.
            Inicio.Esperar(() => triana.isLoad && triana.Icon != icono);
            Assert.Equal(Inicio.Direccion + "/lugar/gc-triana", triana.Url);
            Assert.Same(triana, places.sitioDetalle);

            // Sin servicio la descarga falla y el sitio queda como estaba.
            Place mogan = places.sitios.Single(p => p.Reference == "gc-mogan");
            // A failed download gives no signal to wait on. So the test points Servidor at a free
            // local port, sleeps for a fixed half second, and restores Servidor in finally so that
            // later tests reach the service again.
            GooglePlaces.Servidor = "http://127.0.0.1:" + Inicio.PuertoLibre();
            try
            {
                places.getDetails(mogan);
                System.Threading.Thread.Sleep(500);
            }
            finally { GooglePlaces.Servidor = Inicio.Direccion; }
            Assert.False(mogan.isLoad);
        }

        [Fact]
        public void El_tiempo_da_cuatro_dias_de_la_isla_y_ninguno_de_un_sitio_desconocido()
        {
            GoogleWeather tiempo = new GoogleWeather();
            int avisos = 0;
            tiempo.EDownloadComplete += () => avisos++;
            tiempo.getTime("Tenerife");
            Inicio.Esperar(() => avisos == 1);
            Assert.Equal(4, tiempo.Temperaturas.Count);
            Assert.All(tiempo.Temperaturas, t => Assert.Equal("17 24 Soleado", t.Min + " " + t.Max + " " + t.Condicion));
            Assert.All(tiempo.Temperaturas, t => Assert.NotNull(t.Icon));

            tiempo.getTime("Atlántida");
            // The counter must reach 2 so the second download is known to be done. The empty list
            // then shows that the result replaces the earlier four days rather than adding to
            // them.
            Inicio.Esperar(() => avisos == 2);
            Assert.Empty(tiempo.Temperaturas);
        }
    }
}

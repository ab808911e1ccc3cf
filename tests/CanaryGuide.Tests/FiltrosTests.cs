/*
 * Tests the filter types on hand-made data and on the seeded places. ElementoOcurrencia tallies
 * names into a list, reads "Nombre[n]" text and sorts by count then name; FiltroTBool counts, for
 * each property, the elements whose attribute is true and keeps the elements matching a chosen
 * entry; a place's Atributos are looked up by name and split by their Baja flag.
 */
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Filtros;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using GuideLibrary;
using Xunit;

namespace CanaryGuide.Tests
{
    [Collection("Canary")]
    public class FiltrosTests
    {
        [Fact]
        public void ElementoOcurrencia_cuenta_por_nombre_y_se_lee_de_su_texto()
        {
            List<ElementoOcurrencia> lista = new List<ElementoOcurrencia>();
            // The three "bar" become one entry counting 3; the empty and null names are expected
            // to add nothing, leaving two entries.
            foreach (string nombre in new[] { "bar", "food", "bar", "", null, "bar" })
                new ElementoOcurrencia(nombre).incrementarAñadirLista(lista);

            Assert.Equal(new[] { "bar[3]", "food[1]" }, lista.ConvertAll(e => e.ToString()));
            ElementoOcurrencia leido = ElementoOcurrencia.fromStringEntero("Parque Nacional[2]");
            Assert.Equal("Parque Nacional", leido.Nombre);
            Assert.Equal(2, leido.Contador);
            // Text without a "[n]" count must throw; ThrowsAny accepts any exception type.
            Assert.ThrowsAny<System.Exception>(() => ElementoOcurrencia.fromStringEntero("Playa"));
            // Mayor contador primero; a igual contador, por nombre.
            lista.Add(new ElementoOcurrencia("agua", 1));
            lista.Sort();
            // "bar" (3) comes first, then "agua" and "food", both 1, in name order.
            Assert.Equal(new[] { "bar", "agua", "food" }, lista.ConvertAll(e => e.Nombre));
        }

        [Fact]
        public void Los_atributos_de_los_lugares_se_cuentan_y_filtran()
        {
            List<LugarDeInteres> lugares = GestionGuide.Instance.LugaresDeInteres;
            List<ElementoOcurrencia> filtros = FiltroTBool<LugarDeInteres>.generarFiltro(lugares, GestionDatos.Instance["ALugarDeInteres"].Propiedades);
            // Entries keep property order, not count order, and show "Parque Nacional" rather than
            // the attribute name "ParqueNacional".
            Assert.Equal(new[] { "Tenerife[2]", "Fuerteventura[1]", "Lanzarote[2]", "Playa[2]", "Montaña[2]", "Cueva[1]", "Parque Nacional[2]" }, filtros.Select(f => f.ToString()));

            List<LugarDeInteres> parques = FiltroTBool<LugarDeInteres>.aplicarFiltro(lugares, ElementoOcurrencia.fromStringEntero("Parque Nacional[2]"), "es");
            Assert.Equal(new[] { "El Teide", "Timanfaya" }, parques.Select(l => l.Nombre));

            // Un atributo booleano con entero cuenta y filtra por su parte booleana; sin valor es falso.
            Propiedad wifi = new Propiedad("Wifi", "BoolInt");
            wifi.añadirTraduccion("es", "Wifi");
            Elemento conWifi = new Elemento("Hotel con wifi"), sinWifi = new Elemento("Hotel sin wifi"), sinValor = new Elemento("Hotel sin valor");
            // These objects are not kept; the checks below only pass if creating them attaches the
            // value to the element.
            new TBI(conWifi, wifi, true, 20);
            new TBI(sinWifi, wifi, false, 0);
            List<Elemento> hoteles = new List<Elemento> { conWifi, sinWifi, sinValor };
            List<ElementoOcurrencia> porWifi = FiltroTBool<Elemento>.generarFiltro(hoteles, new List<Propiedad> { wifi });
            // Only conWifi counts: a false value and a missing one both count as not having the
            // attribute.
            Assert.Equal(new[] { "Wifi[1]" }, porWifi.Select(f => f.ToString()));
            Assert.Equal(new[] { conWifi }, FiltroTBool<Elemento>.aplicarFiltro(hoteles, porWifi[0], "es"));
        }

        [Fact]
        public void CoreList_busca_por_nombre_y_separa_los_de_baja()
        {
            LugarDeInteres teide = GestionGuide.Instance.LugaresDeInteres.First(l => l.Nombre == "El Teide");
            Assert.True(teide.Atributos["Montaña"].Valor);
            Assert.Null(teide.Atributos["Nada"]);
            Assert.Equal("Tenerife", teide.Atributos["Tenerife"].Traduccion);
            Assert.Null(teide.Atributos["Playa"].Traduccion);
            teide.Atributos["Cueva"].Baja = true;
            // Of the seven attributes, the one marked Baja is left out, giving 6; it is then set
            // back because other tests share this place.
            Assert.Equal(6, teide.Atributos.getAlta().Count);
            teide.Atributos["Cueva"].Baja = false;
        }
    }
}

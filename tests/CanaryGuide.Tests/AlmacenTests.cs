/*
 * Checks that ScriptCanaryGuide.run seeds the store with the five places, that a reload through
 * GestionDatos gives back their descriptions, coordinates, image path and true attributes, and
 * that a second run adds no elements, values or properties. It then saves a changed translation
 * twice and a new address, reloads, and checks the later translation wins, an untouched one
 * survives and the address keeps the place's id.
 */
using System.Collections.Generic;
using System.Linq;
using CoreLibrary;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using GuideLibrary;
using Xunit;

namespace CanaryGuide.Tests
{
    /// <summary>
    /// Joining the "Canary" collection makes this class run after Inicio has emptied and seeded the
    /// store, and never alongside the other classes sharing these singletons.
    /// </summary>
    [Collection("Canary")]
    public class AlmacenTests
    {
        /// <summary>
        /// The order matters, since Assert.Equal compares sequences item by item.
        /// </summary>
        static readonly string[] Lugares = { "El Teide", "Grandes Playas", "Playa de las Vistas", "Timanfaya", "La Cueva de los Verdes" };

        [Fact]
        public void El_script_siembra_los_lugares_que_el_almacen_devuelve_y_no_duplica()
        {
            ScriptCanaryGuide.run();
            // Take(5) compares only the first five loaded elements, so anything stored after them
            // does not fail this check.
            Assert.Equal(Lugares, Config.OrigenDeDatos().cargarElemento().Select(e => e.Nombre).Take(5));

            // La siguiente carga lee lo guardado; las propiedades leídas vuelven marcadas como
            // modificadas, y guardarlas otra vez no debe fallar ni añadir nada.
            GestionDatos.Instance.cargar();
            // These counts, taken after the first reload, are the baseline that shows the second
            // run at 248 duplicates nothing.
            int elementos = GestionDatos.Instance.Elementos.Count, valores = GestionDatos.Instance.Valores.Count, propiedades = GestionDatos.Instance.Propiedades.Count;
            LugarDeInteres teide = GestionGuide.Instance.LugaresDeInteres.Single(l => l.Nombre == "El Teide");
            Assert.StartsWith("El Teide (en guanche", teide.Descripcion["es"]);
            Assert.Equal("28.279818", teide.Latitud);
            Assert.Equal("-16.633644", teide.Longitud);
            Assert.Equal("Images/Teide.jpg", teide.ImagenURL);
            Assert.Equal(new[] { "Tenerife", "Montaña", "ParqueNacional" }, teide.Atributos.Where(a => a.Valor).Select(a => a.Nombre));
            Assert.Equal(new[] { "Lanzarote", "Cueva" }, GestionGuide.Instance.LugaresDeInteres.Single(l => l.Nombre == "La Cueva de los Verdes").Atributos.Where(a => a.Valor).Select(a => a.Nombre));

            ScriptCanaryGuide.run();
            GestionDatos.Instance.cargar();
            Assert.Equal(elementos, GestionDatos.Instance.Elementos.Count);
            Assert.Equal(valores, GestionDatos.Instance.Valores.Count);
            Assert.Equal(propiedades, GestionDatos.Instance.Propiedades.Count);
            Assert.Equal(Lugares, GestionGuide.Instance.LugaresDeInteres.Select(l => l.Nombre));

            // Una traducción cambiada y una dirección nueva se guardan; las demás traducciones siguen.
            GestionDatos.Instance["ALugarDeInteres"]["Playa"].añadirTraduccion("en", "Beach");
            GestionDatos.Instance.saveAll();
            // "Beaches" is set after the first save, so only the second saveAll writes it; the
            // reload then shows a later save overwrites an earlier one.
            GestionDatos.Instance["ALugarDeInteres"]["Playa"].añadirTraduccion("en", "Beaches");
            Direccion direccion = new Direccion();
            direccion.Calle = "Calle del Teide";
            GestionDatos.Instance.guardarDireccion(direccion, teide);
            GestionDatos.Instance.saveAll();
            GestionDatos.Instance.cargar();
            Assert.Equal("Beaches", GestionDatos.Instance["ALugarDeInteres"]["Playa"].devolverTraduccionPropiedad("en"));
            Assert.Equal("Tenerife", GestionDatos.Instance["ALugarDeInteres"]["Tenerife"].devolverTraduccionPropiedad("es"));
            Assert.Equal(teide.Id, GestionDatos.Instance.Direcciones.Single(d => d.Calle == "Calle del Teide").IdElemento);
        }
    }
}

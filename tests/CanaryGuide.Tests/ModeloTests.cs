/*
 * Checks the rules of the shared data model held by the GestionDatos singleton, read here through
 * the Datos shortcut. Names must be unique, a property links to a category only once, and
 * categories expose their properties and elements. Expected counts and orders come from the seeded
 * data. The Canary collection keeps xUnit from running these tests in parallel with the other
 * classes that use the same singleton.
 */
using System.Linq;
using CoreLibrary;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using Xunit;

namespace CanaryGuide.Tests
{
    [Collection("Canary")]
    public class ModeloTests
    {
        static GestionDatos Datos { get { return GestionDatos.Instance; } }

        [Fact]
        public void Los_nombres_son_unicos_al_crear_y_al_renombrar()
        {
            Assert.Equal("Ya existe un elemento con ese nombre.", Assert.Throws<CoreException>(() => new Elemento("El Teide")).Message);
            Assert.Equal("Ya existe una propiedad con ese nombre.", Assert.Throws<CoreException>(() => new Propiedad("Playa", "Bool")).Message);
            Assert.Equal("Ya existe una categoria con ese nombre", Assert.Throws<CoreException>(() => new Categoria("Recurso")).Message);
            // Renaming onto a name already in use throws as well, and the last assertion shows
            // that the failed rename leaves the old name in place.
            Assert.Throws<CoreException>(() => Datos["Recurso"].Nombre = "LugarDeInteres");
            Assert.Throws<CoreException>(() => Datos.Propiedades.First(p => p.Nombre == "Playa").Nombre = "Cueva");
            Assert.Equal("Recurso", Datos["Recurso"].Nombre);
        }

        [Fact]
        public void Una_sola_asociacion_por_categoria_y_propiedad_y_el_idioma_debe_existir()
        {
            Propiedad playa = Datos["ALugarDeInteres"]["Playa"];
            int asociaciones = Datos.CategoriaPropiedad.Count;
            // Adding a category the property already has throws, and the count check after it
            // shows that no duplicate association was stored before the throw.
            Assert.Throws<CoreException>(() => playa.añadirCategoria(Datos["ALugarDeInteres"]));
            Assert.Equal(asociaciones, Datos.CategoriaPropiedad.Count);
            Assert.Equal(CoreException.CODNotFound, Assert.Throws<CoreException>(() => Datos.devolverIdiomaPorCod("xx")).Message);
            Assert.Equal("Playa", playa.devolverTraduccionPropiedad("es"));
        }

        [Fact]
        public void Las_categorias_dan_sus_propiedades_y_sus_elementos()
        {
            Categoria atributos = Datos["ALugarDeInteres"];
            Assert.Null(Datos["Nada"]);
            Assert.Equal(new[] { "Tenerife", "Fuerteventura", "Lanzarote", "Playa", "Montaña", "Cueva", "ParqueNacional" }, atributos.Propiedades.Select(p => p.Nombre));
            Assert.True(atributos.comprobarSiTienePropiedad("Cueva"));
            Assert.False(atributos.comprobarSiTienePropiedad("Descripcion"));
            Assert.True(Datos["LugarDeInteres"]["Descripcion"].comprobarSiPertenceALaCategoria("LugarDeInteres"));
            Assert.Equal(5, Datos["LugarDeInteres"].Elementos.Count);
            // Membership in ALugarDeInteres is tested first, so the ParqueNacional value is only
            // read on elements of that category. The flag is compared as the string True.
            Assert.Equal(new[] { "El Teide", "Timanfaya" }, Datos.Elementos.Where(e => e.Categorias["ALugarDeInteres"] != null && e["ParqueNacional"].Valor == "True").Select(e => e.Nombre));
            // The next id is one past the largest in use: a largest element Id of 9 gives 10.
            Assert.Equal(Datos.Elementos.Max(e => e.Id) + 1, Datos.devolverProximoIdElemento());
            Assert.Equal(Datos.Propiedades.Max(p => p.Id) + 1, Datos.devolverProximoIdPropiedad());
        }
    }
}

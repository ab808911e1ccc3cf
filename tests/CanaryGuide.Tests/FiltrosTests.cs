using System.Collections.Generic;
using CoreLibrary.Controlador.Filtros;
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
            foreach (string nombre in new[] { "bar", "food", "bar", "", null, "bar" })
                new ElementoOcurrencia(nombre).incrementarAñadirLista(lista);

            Assert.Equal(new[] { "bar[3]", "food[1]" }, lista.ConvertAll(e => e.ToString()));
            ElementoOcurrencia leido = ElementoOcurrencia.fromStringEntero("Parque Nacional[2]");
            Assert.Equal("Parque Nacional", leido.Nombre);
            Assert.Equal(2, leido.Contador);
            // Mayor contador primero; a igual contador, por nombre.
            lista.Add(new ElementoOcurrencia("agua", 1));
            lista.Sort();
            Assert.Equal(new[] { "bar", "agua", "food" }, lista.ConvertAll(e => e.Nombre));
        }
    }
}

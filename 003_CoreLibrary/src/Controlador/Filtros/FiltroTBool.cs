using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Filtros
{
    /// <summary>
    /// Filtro utilizado para los elementos con atributos. 
    /// Sólo puede aplicarse a atributos de tipo Boolean y Boolean con entero.
    /// </summary>
    public static class FiltroTBool<T> where T : Elemento
    {
       /// <summary>
        /// Metodo que implementa un filtro para los Tipos Booleanos y productos cartesianos
        /// </summary>
        /// <param name="elementosC">Lista del CC</param>
        /// <param name="propiedadfiltros">Lista de atributos con valor true</param>
        /// <returns>Una lista de ElementosOcurrencia que hay en la lista del los atributos con valor booleno true</returns>
        public static List<ElementoOcurrencia> generarFiltro(List<T> elementosC, List<Propiedad> propiedadfiltros, string codIdioma="es")
        {
            // One entry is kept per translated property name, counting how many elements have that
            // property set to true.
            List<ElementoOcurrencia> elementosObjectMetadato = new List<ElementoOcurrencia>();

            foreach (Propiedad filtro in propiedadfiltros)
            {
                // Elements with no value for the property are treated as false; a TBI value such as
                // "True|5" is read by its flag.
                List<T> tmp = elementosC.Where(e => (e.getValorPorNombre(filtro.Nombre)!=null) ? TBI.parseBool(e.getValorPorNombre(filtro.Nombre).Valor) : false).ToList();
                foreach (T i in tmp)
                    new ElementoOcurrencia(filtro.devolverTraduccionPropiedad(codIdioma)).incrementarAñadirLista(elementosObjectMetadato);
            }
            
            return elementosObjectMetadato;
        }
        /// <summary>
        /// M2todo que implementa la aplicacion de filtro por una ocurrencia determinada
        /// </summary>
        /// <param name="elementosC">Lista del CC</param>
        /// <param name="elementoFiltro">La ocurrencia determinada</param>
        /// <param name="cod">El codigo de idioma</param>
        /// <returns>Una lista de los elementos que que cumplen el filtro para el mtdadato</returns>
        public static List<T> aplicarFiltro(List<T> elementosC, ElementoOcurrencia elementoFiltro, string cod)
        {
            // The property is resolved back from its translated name in the given language, so the
            // name must match a translation exactly.
            Propiedad propiedadFiltro = GestionDatos.Instance.Propiedades.FirstOrDefault(pc => pc.comprobarSiLaTraduccionPerteneceAEstaPropiedad(elementoFiltro.Nombre, cod));
            
            // The property must be found, or this throws. As in generarFiltro, an element with no
            // value for it is false and a TBI value is read by its flag.
            return elementosC.Where(e => e.getValorPorNombre(propiedadFiltro.Nombre) != null && TBI.parseBool(e.getValorPorNombre(propiedadFiltro.Nombre).Valor)).ToList();
        }
    }
}

/*
 * The data store contract for the model: load methods, insert methods and update methods. Most
 * model types have both a single-record form and a list form.
 */
using CoreLibrary.Datos.Modelo;
using System.Collections.Generic;

namespace CoreLibrary.Datos
{
    public interface IModeloReader
    {
        /// <summary>
        /// The load methods take no arguments, so they have no filter parameters.
        /// </summary>
        List<Elemento> cargarElemento();
        List<Propiedad> cargarPropiedades();
        List<Categoria> cargarCategoria();
        List<ValoresEP> cargarValoresEP();
        List<Idioma> cargarIdioma();
        List<CategoriaPropiedad> cargarCategoriaPropiedad();
        List<TraduccionPropiedad> cargarTraduccionPropiedad();
        /// <summary>
        /// Direccion has load and list insert here, but no single insert and no update.
        /// </summary>
        List<Direccion> cargarDireccion();
        void nuevoElemento(Elemento elemento);
        void nuevaPropiedad(Propiedad propiedad);
        void nuevoCategoria(Categoria categoria);
        void nuevaCategoriaPropiedad(CategoriaPropiedad categoriaPropiedad);
        void nuevaTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad);
        void nuevaValoresEP(ValoresEP vep);
        /// <summary>
        /// Idioma has only a single insert, with no list insert and no update.
        /// </summary>
        void nuevoIdioma(Idioma i);
        /// <summary>
        /// The list forms mirror the single inserts, except for Idioma.
        /// </summary>
        void nuevoListaElemento(List<Elemento> elementos);
        void nuevaListaPropiedad(List<Propiedad> propiedades);
        void nuevoListaCategoria(List<Categoria> categorias);
        void nuevaListaCategoriaPropiedad(List<CategoriaPropiedad> categoriaPropiedades);
        void nuevaListaTraduccionPropiedad(List<TraduccionPropiedad> traduccionPropiedades);
        void nuevaListaValoresEP(List<ValoresEP> vep);
        void nuevaListaDireccion(List<Direccion> direcciones);
        /// <summary>
        /// Updates exist for Elemento, Propiedad, Categoria, TraduccionPropiedad and ValoresEP, but
        /// not for CategoriaPropiedad.
        /// </summary>
        void actualizarElemento(Elemento elemento);
        void actualizarPropiedad(Propiedad propiedad);
        void actualizarCategoria(Categoria categoria);
        void actualizarListaElementos(List<Elemento> elementos);
        void actualizarListaPropiedad(List<Propiedad> propiedades);
        void actualizarListaCategoria(List<Categoria> categorias);
        void actualizarListaTraduccionPropiedad(List<TraduccionPropiedad> traduccionPropiedad);
        void actualizarListaValoresEP(List<ValoresEP> vep);
        void actualizarTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad);
        void actualizarValoresEP(ValoresEP vep);
    }
}

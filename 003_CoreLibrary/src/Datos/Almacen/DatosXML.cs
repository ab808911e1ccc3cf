/*
 * Keeps each model table as an XML-serialized List<T> in its own file in the user's isolated
 * storage for the application. Every IModeloReader call goes through the generic helpers. Reads
 * load the whole file, inserts append to the loaded list, and updates replace items matched by Id;
 * the full list is then serialized back over the file. A missing file reads as null, which the
 * helpers turn into an empty list for reads and inserts. Nothing is cached between calls, so each
 * write is a full read-modify-rewrite of one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.Serialization;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Datos.Almacen
{
    public class DatosXML : IModeloReader
    {

        /// <summary>
        /// Prefix put in front of every file name built in the constructor.
        /// </summary>
        private string _cadConexion;

        /// <summary>
        /// One storage path per model type, fixed when the object is built and used as the file
        /// name by every load and save of that type.
        /// </summary>
        private string ELEMENTOS, CATEGORIA, DIRECCION, IDIOMA, PROPIEDAD, TRADUCCIONPROPIEDAD, VALORESEP, CATEGORIAPROPIEDAD;

        public DatosXML(string cadena)
        {
            _cadConexion = "\\";
            ELEMENTOS = _cadConexion + "Elementos";
            CATEGORIA = _cadConexion + "Categoria";
            CATEGORIAPROPIEDAD = _cadConexion + "CategoriaPropiedad";
            DIRECCION = _cadConexion + "Direccion";
            IDIOMA = _cadConexion + "Idioma";
            PROPIEDAD = _cadConexion + "Propiedad";
            TRADUCCIONPROPIEDAD = _cadConexion + "TraduccionPropiedad";
            VALORESEP = _cadConexion + "ValoresEP";
        }

        /// <summary>
        /// Recoge cualquier tipo de controlador, en cuanto a listados de estos, consultando
        /// los datos mediante el método de carga; si no están definidos los datos, crearemos una nueva
        /// lista vacía.
        /// </summary>
        private List<T> getCBases<T>(String path) where T : ControladorBase
        {
            // A missing file yields null, so an empty list is returned instead and the cargar
            // methods never hand back null.
            List<T> lista = cargarDesdeUnFichero<T>(path);
            if (lista == null)
            {
                lista = new List<T>();
            }
            return lista;
        }

        /// <summary>
        /// Este método será llamado cuando se quiera actualizar algún controlador
        /// </summary>
        /// <param name="cbase">controlador modificado</param>
        private void modificarCbase<T>(T cbase, String path) where T : ControladorBase
        {
            // Load, swap and rewrite. First throws InvalidOperationException when no stored item
            // has the same Id, and a missing file leaves cbases null, so both cases fail before
            // anything is written. The replacement keeps the item's position in the file.
            List<T> cbases = cargarDesdeUnFichero<T>(path);
            T cBase = cbases.First(c => c.Id == cbase.Id);
            cbases[cbases.IndexOf(cBase)] = cbase;
            listaAFichero<T>(cbases, path);
        }

        /// <summary>
        /// Este método será llamado cuando se quiera actualizar algún controlador
        /// </summary>
        /// <param name="cBasesU">controladores modificados</param>
        private void modificarCbaseList<T>(List<T> cBasesU, String path) where T : ControladorBase
        {
            // FindIndex gives -1 for an Id that is not in the file, and indexing with -1 throws,
            // so one unknown Id stops the whole batch. The file is written only after the loop, so
            // in that case it is left as it was.
            List<T> cbases = cargarDesdeUnFichero<T>(path);
            foreach (T cBaseU in cBasesU)
                cbases[cbases.FindIndex(c => c.Id == cBaseU.Id)] = cBaseU;

            listaAFichero<T>(cbases, path);
        }


        /// <summary>
        /// Método para insertar controlador
        /// </summary>
        /// <param name="cBase">Controlador con herencia con ControladorBase</param>
        /// <param name="path">Ruta a la serialización del tipo</param>
        private void insertarCBase<T>(T cBase, String path, List<T> cBases = null) where T : ControladorBase
        {
            // Callers may pass a list they already loaded to skip a read. Otherwise the file is
            // read, and a missing file starts a new list. No Id check is done, so adding an
            // existing Id stores a second entry, and later updates reach only the first one.
            if (cBases == null)
                cBases = cargarDesdeUnFichero<T>(path);
            if (cBases == null)
                cBases = new List<T>();
            cBases.Add(cBase);

            listaAFichero<T>(cBases, path);
        }

        /// <summary>
        /// Método para insertar una lista de controladores
        /// </summary>
        /// <param name="cBaseN">Controladores con herencia con ControladorBase</param>
        /// <param name="path">Ruta a la serialización del tipo</param>
        private void insertarCBaseList<T>(List<T> cBaseN, String path, List<T> cBases = null) where T : ControladorBase
        {
            // Same loading rule as insertarCBase; the new items are appended in the given order
            // and written in one pass.
            if (cBases == null)
                cBases = cargarDesdeUnFichero<T>(path);
            if (cBases == null)
                cBases = new List<T>();

            foreach(T cBase in cBaseN){
                cBases.Add(cBase);
            }
            
            listaAFichero<T>(cBases, path);
        }


        /// <summary>
        /// Each list is one XML file in the application's isolated storage; a file that is not
        /// there loads as null.
        /// </summary>
        public void listaAFichero<T>(List<T> lista, String path) where T : ControladorBase
        {
            // FileMode.Create truncates an existing file, so afterwards the file holds exactly the
            // list passed in.
            using (IsolatedStorageFile almacen = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream fichero = almacen.OpenFile(path, FileMode.Create))
                new XmlSerializer(typeof(List<T>)).Serialize(fichero, lista);
        }

        public List<T> cargarDesdeUnFichero<T>(String path) where T : ControladorBase
        {
            using (IsolatedStorageFile almacen = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Null rather than an empty list marks a file that was never written; getCBases
                // and the insert helpers replace it, the update helpers do not.
                if (!almacen.FileExists(path))
                    return null;
                using (IsolatedStorageFileStream fichero = almacen.OpenFile(path, FileMode.Open))
                    return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(fichero);
            }
        }
        /// <summary>
        /// Explicit interface implementations are reachable only through an IModeloReader
        /// reference, and each one routes to a generic helper with its type's path.
        /// </summary>
        List<Elemento> IModeloReader.cargarElemento()
        {
            return getCBases<Elemento>(ELEMENTOS);
        }

        List<Propiedad> IModeloReader.cargarPropiedades()
        {
            return getCBases<Propiedad>(PROPIEDAD);
        }

        List<Categoria> IModeloReader.cargarCategoria()
        {
            return getCBases<Categoria>(CATEGORIA);
        }

        List<ValoresEP> IModeloReader.cargarValoresEP()
        {
            return getCBases<ValoresEP>(VALORESEP);
        }

        List<Idioma> IModeloReader.cargarIdioma()
        {
            return getCBases<Idioma>(IDIOMA);
        }

        List<CategoriaPropiedad> IModeloReader.cargarCategoriaPropiedad()
        {
            return getCBases<CategoriaPropiedad>(CATEGORIAPROPIEDAD);
        }

        List<TraduccionPropiedad> IModeloReader.cargarTraduccionPropiedad()
        {
            return getCBases<TraduccionPropiedad>(TRADUCCIONPROPIEDAD);
        }


        List<Direccion> IModeloReader.cargarDireccion()
        {
            return getCBases<Direccion>(DIRECCION);
        }


        /// <summary>
        /// Passing null is the same as leaving the list argument out, so the file is read before
        /// the new language is added.
        /// </summary>
        void IModeloReader.nuevoIdioma(Idioma i)
        {
            insertarCBase<Idioma>(i, IDIOMA, null);
        }

        /// <summary>
        /// Only Id, Nombre and Baja are copied into a fresh Elemento, and that copy, not the
        /// caller's object, is added to the stored list.
        /// </summary>
        void IModeloReader.nuevoElemento(Elemento elemento)
        {
            Elemento vaciado = new Elemento();
            vaciado.Nombre = elemento.Nombre;
            vaciado.Baja = elemento.Baja;
            vaciado.Id = elemento.Id;
            insertarCBase<Elemento>(vaciado, ELEMENTOS, null);
        }

        void IModeloReader.nuevaPropiedad(Propiedad propiedad)
        {
            insertarCBase<Propiedad>(propiedad, PROPIEDAD);
        }

        void IModeloReader.nuevoCategoria(Categoria categoria)
        {
            insertarCBase<Categoria>(categoria, CATEGORIA);
        }

        void IModeloReader.nuevaCategoriaPropiedad(CategoriaPropiedad categoriaPropiedad)
        {
            insertarCBase<CategoriaPropiedad>(categoriaPropiedad, CATEGORIAPROPIEDAD);
        }

        void IModeloReader.nuevaTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad)
        {
            insertarCBase<TraduccionPropiedad>(traduccionPropiedad, TRADUCCIONPROPIEDAD);
        }

        void IModeloReader.nuevaValoresEP(ValoresEP vep)
        {
            insertarCBase<ValoresEP>(vep, VALORESEP);
        }

        /// <summary>
        /// Unlike nuevoElemento, this stores the caller's instance as given.
        /// </summary>
        void IModeloReader.actualizarElemento(Elemento elemento)
        {
            modificarCbase<Elemento>(elemento, ELEMENTOS);
        }

        void IModeloReader.actualizarPropiedad(Propiedad propiedad)
        {
            modificarCbase<Propiedad>(propiedad, PROPIEDAD);
        }

        void IModeloReader.actualizarCategoria(Categoria categoria)
        {
            modificarCbase<Categoria>(categoria, CATEGORIA);
        }

        void IModeloReader.actualizarTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad)
        {
            modificarCbase<TraduccionPropiedad>(traduccionPropiedad, TRADUCCIONPROPIEDAD);
        }

        void IModeloReader.actualizarValoresEP(ValoresEP vep)
        {
            modificarCbase<ValoresEP>(vep, VALORESEP);
        }

        void IModeloReader.nuevoListaElemento(List<Elemento> elementos)
        {
                // Each item gets the same trimming as in nuevoElemento, then the whole batch takes
                // one load and one write.
                List<Elemento> listaElementos = new List<Elemento>();
                Elemento vaciado;
                foreach( Elemento elemento in elementos)
                { 
                    vaciado = new Elemento();
                    vaciado.Nombre = elemento.Nombre;
                    vaciado.Baja = elemento.Baja;
                    vaciado.Id = elemento.Id;
                    listaElementos.Add(vaciado);
                }
                 insertarCBaseList<Elemento>(listaElementos, ELEMENTOS, null);
        }

        void IModeloReader.nuevaListaPropiedad(List<Propiedad> propiedades)
        {
            insertarCBaseList<Propiedad>(propiedades, PROPIEDAD);
        }

        void IModeloReader.nuevoListaCategoria(List<Categoria> categorias)
        {
            insertarCBaseList<Categoria>(categorias, CATEGORIA);
        }

        void IModeloReader.nuevaListaCategoriaPropiedad(List<CategoriaPropiedad> categoriaPropiedades)
        {
            insertarCBaseList<CategoriaPropiedad>(categoriaPropiedades, CATEGORIAPROPIEDAD);
        }

        void IModeloReader.nuevaListaTraduccionPropiedad(List<TraduccionPropiedad> traduccionPropiedades)
        {
            insertarCBaseList<TraduccionPropiedad>(traduccionPropiedades, TRADUCCIONPROPIEDAD);
        }

        void IModeloReader.nuevaListaValoresEP(List<ValoresEP> vep)
        {
            insertarCBaseList<ValoresEP>(vep, VALORESEP);
        }

        void IModeloReader.nuevaListaDireccion(List<Direccion> direcciones)
        {
            insertarCBaseList<Direccion>(direcciones, DIRECCION);
        }

        /// <summary>
        /// Batch update with one load and one write; the unknown-Id rule of modificarCbaseList
        /// applies.
        /// </summary>
        void IModeloReader.actualizarListaElementos(List<Elemento> elementos)
        {
            modificarCbaseList<Elemento>(elementos, ELEMENTOS);
        }

        void IModeloReader.actualizarListaPropiedad(List<Propiedad> propiedades)
        {
            modificarCbaseList<Propiedad>(propiedades, PROPIEDAD);
        }

        void IModeloReader.actualizarListaCategoria(List<Categoria> categorias)
        {
            modificarCbaseList<Categoria>(categorias, CATEGORIA);
        }

        void IModeloReader.actualizarListaTraduccionPropiedad(List<TraduccionPropiedad> traduccionPropiedad)
        {
            modificarCbaseList<TraduccionPropiedad>(traduccionPropiedad, TRADUCCIONPROPIEDAD);
        }

        void IModeloReader.actualizarListaValoresEP(List<ValoresEP> vep)
        {
            modificarCbaseList<ValoresEP>(vep, VALORESEP);
        }
    }
}

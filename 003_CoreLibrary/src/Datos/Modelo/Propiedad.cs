using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// Clase que represente la propiedad de un elemento
    /// </summary>
    public class Propiedad : ControladorBase
    {
        string _tipoPrimitivo;
        #region Campos

        #endregion
        /// <summary>
        /// Metodo que carga una propiedad por su valor
        /// </summary>
        /// <param name="vep">Devuelve la propiedad</param>
        public static Propiedad cargarPropiedad(ValoresEP vep)
        {
            return vep == null
                       ?
                           null
                       :
                           GestionDatos.Instance.Propiedades.FirstOrDefault(p => p.Id == vep.IdPropiedad);
        }
        public Propiedad()
        {

        }
        /// <summary>
        /// Instancia nueva propiedad con nombre, tipoprimitivo y categoria
        /// </summary>
        /// <param name="nombre"></param>
        /// <param name="tipoPrimitivo"></param>
        /// <param name="categoria"></param>
        /// <exception cref="CoreException">Ya existe una propiedad con ese nombre</exception>
        public Propiedad(string nombre, string tipoPrimitivo, string categoria = "")
        {
            // Names are unique across all properties; the check runs against the in-memory list
            // before an Id is taken, so a duplicate name throws without consuming an Id or storing
            // anything.
            if (GestionDatos.Instance.Propiedades.Any(p => p.Nombre == nombre))
                throw new CoreException("Ya existe una propiedad con ese nombre.");
            Id = GestionDatos.Instance.devolverProximoIdPropiedad(); 
            Nombre = nombre;
            TipoPrimitivo = tipoPrimitivo;
            Baja = false;
            // The property is stored before the category link is made, because the
            // CategoriaPropiedad row refers to this property's Id.
            GestionDatos.Instance.guardarPropiedad(this);
            // State is set after storing, so the Modify set by the TipoPrimitivo setter above is
            // replaced with New for this freshly created property.
            State = State.New;
            //añade la categoria en la base de datos si no existe
            if (!categoria.Equals(string.Empty))
            {
                // A missing category is created on the fly and then looked up again by name, so
                // the link uses the stored instance.
                if(GestionDatos.Instance[categoria] == null)
                    new Categoria(categoria);
                añadirCategoria(GestionDatos.Instance[categoria]);
            }

        }

        #region Propiedades
        /// <summary>
        /// Every assignment marks the property as modified, including the assignment made during
        /// construction.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string TipoPrimitivo
        {
            get
            {
                return _tipoPrimitivo;
            }
            set
            {
                _tipoPrimitivo = value;
                State = State.Modify;
            }
        }
        [System.Xml.Serialization.XmlAttribute]
        public new string Nombre
        {
            get
            {
                return base.Nombre;
            }
            set
            {
                // The first assignment (Nombre still null, as during construction or
                // deserialization) skips the uniqueness check; later renames throw if another
                // property with a different Id already uses the name.
                if(Nombre != null)
                if (GestionDatos.Instance.Propiedades.Any(p => p.Nombre.Equals(value) && p.Id != Id))
                    throw new CoreException("Ya existe una propiedad con ese nombre.");
                base.Nombre = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public List<Categoria> Categorias
        {
            get
            {
                // Derived on every read by joining categories to the link table; a property with
                // no links gives an empty list, never null.
                return
                    (from c in GestionDatos.Instance.Categorias join cp in GestionDatos.Instance.CategoriaPropiedad on c.Id equals cp.IdCategoria select new{c, cp})
                    .Where(c => c.cp.IdPropiedad == Id).Select(c => c.c).ToList();
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public Categoria this[string categoria]
        {
            get
            {
                return Categorias.FirstOrDefault(c => c.Nombre.Equals(categoria));
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<TraduccionPropiedad> Traducciones
        {
            get
            {
                return GestionDatos.Instance.Traducciones.Where(tp => tp.IdPropiedad == Id).ToList();
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public List<ValoresEP> Valores
        {
            get
            {
                // Looks up this property's values by Id in the indexed table held by GestionDatos.
                return GestionDatos.Instance.TablaPropiedadesValoresEP[Id];
            }
        }

        #endregion
        #region Métodos

        public bool asociadoAUnElemento(Elemento elemento)
        {
            if (Valores.Any(v => v.IdElemento == elemento.Id))
                return true;
            else
                return false;
        }

        public int Size
        {
            get
            {
                // Adds 16 plus 8 per character of TipoPrimitivo to the base size; for example, a
                // type name of 7 characters adds 16 + 56 = 72.
                return base.Size + 16 + TipoPrimitivo.Length * 8;
            }
        }
        /// <summary>
        ///     Devuelve la fila de la tabla ValoresEP donde coincide el Id de la propiedad y el Id del elemento
        /// </summary>
        /// <param name="idElemento"></param>
        /// <returns></returns>
        public ValoresEP devolverValorPropiedad(int idElemento)
        {
                // Returns null when the element has no value stored for this property.
                return Valores.FirstOrDefault(vep => vep.IdElemento == idElemento); 
        }
        /// <summary>
        ///  Devuelve la traduccion  UI para el elemento que almacene un idioma con codIdioma, null Si el elemento no tiene esa traduccion
        /// </summary>
        /// <param name="codIdioma"></param>
        /// <returns></returns>
        public string devolverTraduccionPropiedad(string codIdioma)
        {
            // The language code must match a stored language, because idioma.Id is read without a
            // null check.
            Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(codIdioma);
            TraduccionPropiedad tp =Traducciones.FirstOrDefault(t => t.IdIdioma == idioma.Id);
            return tp != null
                       ?
                           tp.Traduccion
                       :
                           null;
        }
        /// <summary>
        /// Matches only the translation for the given language (Spanish by default) and compares it
        /// exactly and case-sensitively.
        /// </summary>
        public bool comprobarSiLaTraduccionPerteneceAEstaPropiedad(string traduccion, string codIdioma = "es")
        {
            Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(codIdioma);
            var tp = Traducciones.FirstOrDefault(t => t.IdIdioma == idioma.Id);
            return tp != null && tp.Traduccion.Equals(traduccion);  
        }
        /// <summary>
        /// Metodo que devuelve cierto Si una propiedad pertenece a una categoria. Falso si no
        /// </summary>
        /// <param name="categoria"></param>
        /// <returns></returns>
        public bool comprobarSiPertenceALaCategoria(string categoria)
        {
            return this[categoria] != null ? true : false;
        }
        /// <summary>
        /// Metodo que las una propiedad a una categoria
        /// </summary>
        /// <param name="categoria"></param>
        public void añadirCategoria(Categoria categoria)
        {
            new CategoriaPropiedad(categoria, this);
        }
        /// <summary>
        /// Metodo para añadir una traduccion a una propiedad con un codigo de Idioma
        /// </summary>
        /// <param name="cod">tipo de lenguaje</param>
        /// <param name="traduccion"></param>
        public void añadirTraduccion(string cod, string traduccion)
        {
            // Keeps at most one translation per language: an existing one is overwritten and
            // modified, otherwise a new row is stored.
            Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            TraduccionPropiedad tp = Traducciones.FirstOrDefault(t => t.IdIdioma == idioma.Id);
            if (tp == null)
            {
                tp = new TraduccionPropiedad();
                // Its own Id, by which a later change finds it in the store.
                tp.Id = GestionDatos.Instance.devolverProximoIdTraduccionPropiedad();
                tp.Traduccion = traduccion;
                tp.IdPropiedad = Id;
                tp.IdIdioma = idioma.Id;
                GestionDatos.Instance.guardarTraduccionPropiedad(tp);
                // State is set after the row is saved, so it reflects the action just taken (New
                // or Modify).
                tp.State = State.New;
            }
            else
            {
                tp.Traduccion = traduccion;
                GestionDatos.Instance.modificarTraduccion(tp);
                tp.State = State.Modify;
            }
        }
        /// <summary>
        /// Devuelve la categoria con el nombre pasado por parametro
        /// </summary>
        /// <param name="categoria">El nombre de la categoria</param>
        /// <returns></returns>
        public Categoria devolverCategoria(string categoria)
        {
            return Categorias.FirstOrDefault(c => c.Nombre.Equals(categoria));
        }
        /// <summary>
        /// Guarda los cambios en la BD de la tabla Propiedaes
        /// </summary>
        public void guardarCambios()
        {
            // Writes the current fields to the store; the constructor only stores the property
            // once.
            GestionDatos.Instance.modificarPropiedad(this);
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;


namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// Clase que representa la entidad de negocio de   Categoria
    /// </summary>
    public class Categoria : ControladorBase
    {
        
        #region Constructores
        /// <summary>
        /// Parameterless constructor used for deserialization; it stores nothing.
        /// </summary>
        public Categoria()
        {

        }
        /// <summary>
        /// Metodo para instanciar un nuevo objeto de Categoria 
        /// </summary>
        /// <param name="categoria"> El nombre de la categoria</param>
        /// <exception cref="CoreException"> Ya existe una categoria con ese nombre.</exception>
        public Categoria(string categoria)
        {

            // Category names are unique; a duplicate throws before a new Id is reserved.
            if (GestionDatos.Instance.Categorias.Any(c => c.Nombre.Equals(categoria)))
                throw new CoreException("Ya existe una categoria con ese nombre");
            Id = GestionDatos.Instance.devolverProximoIdCategoria();
            Nombre = categoria;
            Baja = false;
            // The category becomes visible in GestionDatos.Instance.Categorias only after this
            // call, which Propiedad relies on when it looks a category up again by name.
            GestionDatos.Instance.guardarCategoria(this);
        }
        #endregion
        #region Propiedades

        [System.Xml.Serialization.XmlAttribute]
        public new string Nombre
        {
            get
            {
                return base.Nombre;
            }
            set
            {
                // A null current name, as on first assignment or deserialization, skips the check;
                // a rename to a name held by another category throws.
                if (Nombre != null)
                if (GestionDatos.Instance.Categorias.Any(c => c.Nombre.Equals(value) && c.Id != Id))
                    throw new CoreException("Ya existe una categoria con ese nombre");
                base.Nombre = value;
            }
        }
        /// <summary>
        /// Devuelde las propiedades añadidas a una categoria
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<Propiedad> Propiedades
        {

            get
            {
                // Recomputed on each read from the link table; it is empty when no property is
                // linked.
                return
                    (from p in GestionDatos.Instance.Propiedades join cp in GestionDatos.Instance.CategoriaPropiedad on p.Id equals cp.IdPropiedad select new {p, cp})
                    .Where(c => c.cp.IdCategoria == Id).Select(c => c.p).ToList();
            }
        }
        /// <summary>
        /// Metodo para comprobar si un avriable(Propiedad) pertenece a una categoria
        /// </summary>
        /// <param name="nombre">Nombre de la variable(Propiedad)</param>
        /// <returns></returns>
        [System.Xml.Serialization.XmlIgnore]
        public Propiedad this[string nombre]
        {
            get
            {
                return Propiedades.FirstOrDefault(p => p.Nombre.Equals(nombre));
            }

        }
        [System.Xml.Serialization.XmlIgnore]
        public List<Elemento> Elementos
        {
            get
            {
                return GestionDatos.Instance.consultarLosElementosControladorPorCategoria(Nombre);
            }
        }
        /// <summary>
        /// Metodo para añadir una propiedad a una categoria.
        /// </summary>
        /// <param name="p">la propiedad</param>
        public void añadirPropiedad(Propiedad p)
        {
            // Creates the link row; the same link can be made from either side with
            // Propiedad.añadirCategoria.
            new CategoriaPropiedad(this, p);
        }
        /// <summary>
        /// /Metodo para comprobar si la categoria tiene una propiedad a traves del nombre
        /// </summary>
        /// <param name="nombre">El nombre de la propiedad.</param>
        /// <returns></returns>
        public bool comprobarSiTienePropiedad(string nombre)
        {
            return this[nombre] != null ? true : false;
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using CoreLibrary.Datos;
using CoreLibrary.Controlador.Colecciones;



namespace CoreLibrary.Datos.Modelo
{
    //La clase Elemento hace referencia a una fila de la tabla Elemento

    public class Elemento : ControladorBase
    {

        public Elemento(){}


        /// <summary>
        /// Names must be unique; the new element gets the next id and is saved at once.
        /// </summary>
        public Elemento(string nombre)
        {
            
            if (GestionDatos.Instance.Elementos.Any(e=>e.Nombre.Equals(nombre)))
                throw new CoreException("Ya existe un elemento con ese nombre.");
            Id = GestionDatos.Instance.devolverProximoIdElemento();
            Nombre = nombre;
            Baja = false;
            GestionDatos.Instance.guardarElemento(this);
        }



        [XmlAttribute]
        public new string Nombre { get { return base.Nombre; } set { base.Nombre = value; } }


        /// <summary>El elemento tendrá una lista de CategoriasPropiedad que se usaran
        /// para listar sus tipos padre o tipo hijo, si acaso existirán en su propio elemento</summary>
        [XmlIgnore]
        public CoreList<Categoria> Categorias
        {
            get
            {
                // Collects the distinct categories of all the element's values, in first-seen
                // order.
                CoreList<Categoria> categoriaPropiedades = new CoreList<Categoria>();
                foreach(ValoresEP vep in ValoresEP)
                {
                    foreach(Categoria c in vep.Categorias)
                        if(!categoriaPropiedades.Contains(c))
                            categoriaPropiedades.Add(c);
                }
                return categoriaPropiedades;

            }
        }

        /// <summary>
        /// La jerarquía anterior también hará referencia a los valoresep que tiene cada propiedad
        /// Estos contendrán los valores que haya que añadir a las clases de la jerarquía
        /// de los tipos dependiendo del código de idioma para guardar sus diversos valores
        /// </summary>
        [XmlIgnore]
        public List<ValoresEP> ValoresEP { get { return GestionDatos.Instance.TablaElementosValoresEP[Id]; } }



        /// <summary>
        /// Realizamos búsqueda en valores ep, sabiendo que su nombre es igual que el de la
        /// propiedad a la que hace referencia
        /// </summary>
        /// <param name="nombrePropiedad">Nombre de la propiedad de la que queremos obtener el valor del elemento</param>
        /// <returns></returns>
        public ValoresEP this[string nombrePropiedad]
        {
            get
            {
                // Matches on the Propiedad's name and returns null when nothing matches;
                // getValorPorNombre matches on the value's own Nombre.
                return ValoresEP.FirstOrDefault(vep => vep.Propiedad.Nombre.Equals(nombrePropiedad));
            }
        }










        public void guardarCambios()
        {
            GestionDatos.Instance.modificarElemento(this);
        }

        /// <summary>Devuelve el valor de un elemento según la propiedad a la que pertenece el valor</summary>
        /// <param name="nombrePropiedad">Nombre de la propiedad de la que localizar el valor</param>
        ///<returns>El valor ep cuya propiedad sea la especificada</returns>
        public ValoresEP getValorPorNombre(string nombrePropiedad)
        {
            return ValoresEP.FirstOrDefault(vep => vep.Nombre.Equals(nombrePropiedad));
        }

        /// <summary>Devuelve un valorEP unico necesario para tipos en vista de propiedad
        /// Para este caso, preferimos el valorEP que pertenece a una categoria asc(no tener),
        /// ya que el valorEP desc(tener valor(propiedad)por encima en la categoria), estará
        /// en su propia categoria y aparecerá en los listados mediante herencia</summary>
        /// <param name="categoria">Categoria a la que pertenece el valorEP a recuperar</param>
        /// <returns></returns>
        public List<ValoresEP> getUnicoValorEPDeUnaCategoria(string categoria)
        {
            List<ValoresEP> veps = new List<ValoresEP>();
            // Keeps the first value per property, so with several language variants only one is
            // returned.
            foreach (ValoresEP vep in getTodosLosValoresDeTodasLasCategorias(categoria))
            {
                if (!veps.Any(v => v.IdPropiedad == vep.IdPropiedad))
                    veps.Add(vep);
            }
            return veps;
        }

        /// <summary>
        /// A value is included when any of its categories has the given name.
        /// </summary>
        public List<ValoresEP> getTodosLosValoresDeTodasLasCategorias(string categoria)
        {
            return ValoresEP.Where(v => v.Categorias.FirstOrDefault(c => c.Nombre.Equals(categoria)) !=null).ToList();
        }
    }
}

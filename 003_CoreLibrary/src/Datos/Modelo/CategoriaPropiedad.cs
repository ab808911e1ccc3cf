/*
 * Link record tying a Categoria to a Propiedad by their Ids, serialized as XML attributes. The
 * two-argument constructor copies both Ids and at once passes the new link to
 * GestionDatos.guardarCategoriaPropiedad. The parameterless constructor is the one XmlSerializer
 * uses when loading.
 */
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using System.Xml;
using System.Xml.Serialization;


namespace CoreLibrary.Datos.Modelo
{
    public class CategoriaPropiedad : ControladorBase
    {
        public CategoriaPropiedad(Categoria c, Propiedad p)
        {
            IdCategoria = c.Id;
            IdPropiedad = p.Id;
            GestionDatos.Instance.guardarCategoriaPropiedad(this);
        }

        public CategoriaPropiedad() { }

        private int _idCategoria;
        [XmlAttribute]
        public int IdCategoria { get { return _idCategoria; } set { _idCategoria = value; } }


        private int _idPropiedad;
        [XmlAttribute]
        public int IdPropiedad { get { return _idPropiedad; } set { _idPropiedad = value; } }
    }
}

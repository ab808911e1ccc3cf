/*
 * Text of one Propiedad in one Idioma, linked by the two Ids and stored together with the
 * translation as XML attributes.
 */
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using System.Xml;
using System.Xml.Serialization;


namespace CoreLibrary.Datos.Modelo
{
    public class TraduccionPropiedad : ControladorBase
    {
        [XmlIgnore]
        public int Size
        {
            // Hides the base Size of 105 and adds 16 plus 8 per character, so "Casa" gives 105 +
            // 16 + 32 = 153; a null Traduccion throws here.
            get { return base.Size + 16 + Traduccion.Length * 8; }
        }

        private int _idPropiedad;
        [XmlAttribute]
        public int IdIdioma { get { return _idIdioma; } set { _idIdioma = value; } }

        private int _idIdioma;
        [XmlAttribute]
        public int IdPropiedad { get { return _idPropiedad; } set { _idPropiedad = value; } }


        private string _traduccion;
        [XmlAttribute]
        public string Traduccion { get { return _traduccion; } set { _traduccion = value; } }


    }
}

/*
 * Language entity that adds a code, Cod, serialized as an XML attribute, to the base entity data.
 */
namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// Clase que representa la entidad Idioma
    /// </summary>
    public class Idioma : ControladorBase
    {
        private string _cod;
        
        #region Constructores
        public Idioma()
        {
        }

        #endregion
        #region Propiedades

        [System.Xml.Serialization.XmlIgnore]
        public int Size
        {
            get
            {
                // Size is declared without override, so it hides the base member: a call through a
                // ControladorBase reference gets the base value without the 16.
                return base.Size + 16;
            }
        }
        [System.Xml.Serialization.XmlAttribute]
        public string Cod
        {
            get
            {
                return _cod;
            }
            set
            {
                _cod = value;
            }
        }

        #endregion
    }
    
}

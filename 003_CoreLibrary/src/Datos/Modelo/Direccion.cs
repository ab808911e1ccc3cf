/*
 * An address linked to one element by its id, with every text part held as a string that starts
 * out empty. Size estimates its memory from the base size plus the text lengths, and
 * guardarDireccion hands the address to the shared GestionDatos instance through
 * modificarDireccion.
 */
namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// La dirección de un elemento
    /// </summary>
    public class Direccion : ControladorBase
    {
        #region Attributes
        private int _idElemento;
        private string _codPostal;
        private string _calle;
        private string _numero;
        private string _masInformacion;
        private string _provincia;
        private string _municipio;
        private string _zona;
        private string _isla;
        private string _piso;
        private string _latitud;
        private string _longitud;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Direccion()
        {
            // Starting each text part as empty rather than null lets Size read every Length on a
            // new address; IdElemento stays 0 until GestionDatos.guardarDireccion copies the
            // owner's id into it.
            Calle = string.Empty;
            CodPostal = string.Empty;
            Isla = string.Empty;
            Latitud = string.Empty;
            Longitud = string.Empty;
            MasInformacion = string.Empty;
            Municipio = string.Empty;
            Numero = string.Empty;
            Piso = string.Empty;
            Provincia = string.Empty;
            Zona = string.Empty;
        }

        /// <summary>
        /// El tamaño aproximado de la dirección
        /// </summary>
        public int Size
        {
            get
            {
                // Adds 16 to the base figure plus 8 per character across all eleven text parts;
                // for example, with only Calle set to "Mayor" and the rest empty, the result is
                // base.Size + 16 + 40. Size needs every one of these parts to be non-null, since
                // it reads each Length.
                return base.Size + 16 + (Calle.Length + CodPostal.Length + Isla.Length + Latitud.Length + Longitud.Length + MasInformacion.Length + Municipio.Length + Numero.Length + Piso.Length + Provincia.Length + Zona.Length) * 8;
            }
        }

        /// <summary>
        /// El identificador del elemento
        /// </summary>
        public int IdElemento
        {
            // Links the address to its Elemento; GestionDatos.guardarDireccion sets it from the
            // element's Id before adding the address to its list.
            get { return _idElemento; }
            set { _idElemento = value; }
        }

        public string Longitud
        {
            get { return _longitud; }
            set { _longitud = value; }
        }

        public string Latitud
        {
            get { return _latitud; }
            set { _latitud = value; }
        }

        public string Piso
        {
            get { return _piso; }
            set { _piso = value; }
        }

        public string Isla
        {
            get { return _isla; }
            set { _isla = value; }
        }

        public string Zona
        {
            get { return _zona; }
            set { _zona = value; }
        }

        public string Municipio
        {
            get { return _municipio; }
            set { _municipio = value; }
        }

        public string Provincia
        {
            get { return _provincia; }
            set { _provincia = value; }
        }

        public string MasInformacion
        {
            get { return _masInformacion; }
            set { _masInformacion = value; }
        }

        public string Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public string Calle
        {
            get { return _calle; }
            set { _calle = value; }
        }

        public string CodPostal
        {
            get { return _codPostal; }
            set { _codPostal = value; }
        }

        /// <summary>
        /// Guarda los cambios de la dirección
        /// </summary>
        public void guardarDireccion()
        {
            // Passes this same instance to the singleton, so the call acts on the object itself
            // rather than a new one.
            GestionDatos.Instance.modificarDireccion(this);
        }
    }
}

using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Tipo
{
    /// <summary>
    /// Clase que representa los atributos booleanos
    /// </summary>
    public class TBoolean : TipoBase
    {
        /// <summary>
        /// Metodo para instanciar un nuevo Tboolean
        /// </summary>
        /// <param name="ec">Elemento al que pertenece el valor de la propiedad</param>
        /// <param name="pc">Categoria en la que se añade</param>
        /// <param name="valor"> El valor</param>
        public TBoolean(Elemento ec, Propiedad pc, bool valor)
            {
                // The value is stored as the text form of the bool, which ValorBooleano later
                // reads back with bool.Parse.
                ValoresEP vc = new ValoresEP(ec, pc, valor);
                cargar(vc);
            }
        /// <summary>
        /// Metodo para cargar ûn nuevo tipo TBoolean a traves de un registro
        /// </summary>
        /// <param name="vc"></param>
        public TBoolean(ValoresEP vc)
        {
            cargar(vc);
        }
        /// <summary>
        /// Carga TBoolean a traves del un elemento y su propiedad
        /// </summary>
        /// <param name="ec"></param>
        /// <param name="pc"></param>
        public TBoolean(Elemento ec, Propiedad pc)
        {
            cargar(ec, pc);
        }
        protected TBoolean()
        {

        }
        /// <summary>
        /// Returns null for a missing row instead of throwing, so callers can pass a lookup result
        /// directly.
        /// </summary>
        public static TBoolean Cargar(ValoresEP vep)
        {
                return vep == null
                           ?
                               null
                           :
                               new TBoolean(vep);
        }
        #region Propiedades
        /// <summary>
        /// Metodos Get cargan el dato booleano de ValoresEP y Set guarda el valor
        /// </summary>
        public bool ValorBooleano
        {
            get
            {
                bool valor;
                // Throws FormatException if the stored text is not "True" or "False", for example
                // a TBI value like "True|5".
                valor =bool.Parse(ValoresEP.Valor);
                return valor;
            }
            set
            {
                ValoresEP.Valor = value.ToString();
                // Every assignment writes through to storage immediately.
                ValoresEP.guardarVEP();
            }
        }

        #endregion
    }
}

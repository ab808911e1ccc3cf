    using System;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
namespace CoreLibrary.Controlador.Tipo
{
    /// <summary>
    /// Clase que representa el tipo bolenano entero.
    /// </summary>
    public class TBI : TBoolean
    {
        /// <summary>
        /// Metodo para añadir un nuevo Tipo BI
        /// </summary>
        /// <param name="ec">Elemento</param>
        /// <param name="pc">Categoria a la que pertence</param>
        /// <param name="valorBooleano"> El valor booleano</param>
        /// <param name="valorEntero">El valor entero</param>
        public TBI(Elemento ec, Propiedad pc, bool valorBooleano, int valorEntero)
        {
            // Stored as "bool|int", for example true and 5 give "True|5"; index 0 is the flag and
            // index 1 the number.
            string valor = valorBooleano.ToString() + '|' + valorEntero.ToString();
            ValoresEP vc = new ValoresEP(ec, pc, valor);
            cargar(vc);
        }

        /// <summary>
        /// /Metodo para añadir un nuevo tipo BI a traves de un registro
        /// </summary>
        /// <param name="vc"></param>
        public TBI(ValoresEP vc)
        {
            cargar(vc);
        }
        internal TBI()
        {

        }
        #region Propiedades
        /// <summary>
        /// Get para devolver el valor booleano. Set para guardar en el contenido/traduccion el valor;
        /// </summary>
        public bool ValorBooleano
        {
            get
            {
                bool result = bool.Parse(consultarValor(0)); 
                return result;
            }
            set
            {
                guardarValor(0, value.ToString());
            }
        }
        public static bool parseBool(string valor)
        {
            // Throws when the text holds no '|' for parseInt, or when the part is not a valid
            // bool.
            return bool.Parse(valor.Split('|')[0]);
        }
        public static int parseInt(string valor)
        {
            return int.Parse(valor.Split('|')[1]);
        }
        /// <summary>
        /// Get para devolver el valor entero. Set para guardar en el contenido/traduccion el valor;
        /// </summary>
        public int ValorEntero
        {
            // Throws FormatException if the stored part is not a valid integer.
            get
            {
                int result = Int32.Parse(consultarValor(1));
                return result;
            }
            set
            {
                guardarValor(1, value.ToString());
            }
        }

        #endregion
    }
}

/*
 * Wraps one ValoresEP row that stores an int as text: the getter parses the stored string, and the
 * setter writes the value back and saves the row at once.
 */
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Tipo
{
    public class TInt:TipoBase
    {
        public TInt(ValoresEP vc)
            : base()
        {
            cargar(vc);
        }

        public TInt(Elemento ec, Propiedad pc, int valor)
            : base()
        {
            ValoresEP vc = new ValoresEP(ec, pc, valor);
            cargar(vc);
        }

        public int Valor
        {
            get
            {
                // int.Parse throws FormatException for text such as "abc", and OverflowException
                // outside the Int32 range.
                int valorReturn = int.Parse(ValoresEP.Valor);
                return valorReturn;
            }
            set
            {
                ValoresEP.Valor = value.ToString();
                ValoresEP.guardarVEP();
            }
        }

        /// <summary>
        /// A null row gives null, not an empty wrapper.
        /// </summary>
        public static TInt Cargar(ValoresEP vep)
        {
            if (vep != null)
            {
                return new TInt(vep);
            }
            return null;
        }
    }
}

/*
 * Wraps one ValoresEP row holding a plain string with no language. Constructors take an existing
 * row, an element and property pair passed to the inherited cargar, or a new row built with a
 * value. The setter saves on every assignment.
 */
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Tipo
{
    public class TStringSimple:TipoBase
    {
        public TStringSimple(ValoresEP vc)
            : base()
        {
            cargar(vc);
        }

        public TStringSimple(Elemento ec, Propiedad pc)
            : base()
        {
            cargar(ec, pc);
        }

        public TStringSimple(Elemento ec, Propiedad pc, string valor)
            : base()
        {
            cargar(new ValoresEP(ec, pc, valor));
        }     

        public string Valor
        {
            get
            {
                return ValoresEP.Valor;
            }
            set
            {
                ValoresEP.Valor = value;
                ValoresEP.guardarVEP();
            }
        }

        /// <summary>
        /// A null row gives null, not an empty wrapper.
        /// </summary>
        public static TStringSimple Cargar(ValoresEP vep)
        {
            if (vep != null)
            {
                return new TStringSimple(vep);
            }
            return null;
        }
    }
}

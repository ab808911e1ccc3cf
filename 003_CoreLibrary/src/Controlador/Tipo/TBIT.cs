/*
 * Stores a bool, an int and a text together as one string joined by LTipoPrimitivo.Separador, in
 * one ValoresEP row per language. Both constructors end with vcs holding a single row, which they
 * pass by reference to the inherited cargar. The indexer reads or writes the text part for a
 * language code, which GestionDatos resolves to an Idioma.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;

namespace CoreLibrary.Controlador.Tipo
{
    public class TBIT:TBI
    {
        /// <summary>
        /// The rows for this value, one per language; each constructor path rebuilds it with one
        /// entry.
        /// </summary>
        private List<ValoresEP> vcs;

        public TBIT(Elemento ec, Propiedad pc, bool valorBool, int valorInt, string valorString, string cod)
            :base()
        {
            nuevo(ec, pc, valorBool, valorInt, valorString, cod);
        }

        public TBIT(ValoresEP vc)
            : base()
        {
            cargar(vc);
        }

        protected void nuevo(Elemento ec, Propiedad pc, bool valorBool, int valorInt, string valorString, string cod)
        {
            Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            // For example, true, 5 and "casa" give "True|5|casa".
            string v = valorBool.ToString() + LTipoPrimitivo.Separador + valorInt.ToString() + LTipoPrimitivo.Separador + valorString;
            ValoresEP vc = new ValoresEP(ec, pc, v, idioma);
            vcs = new List<ValoresEP>();
            vcs.Add(vc);
            cargar(ref vcs);
        }

        protected void cargar(ValoresEP vc)
        {
            vcs = new List<ValoresEP>();
            vcs.Add(vc);
            cargar(ref vcs);
        }

        public string this[string cod]
        {
            get
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                // A language with no row reads as an empty string.
                ValoresEP vep = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vep == null)
                    return string.Empty;
                else
                    return vep.Valor.Split(LTipoPrimitivo.Separador)[2];
            }

            set
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                ValoresEP vc = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vc != null)
                {
                    guardarValor(ref vcs, value, cod);
                }
                else
                {
                    // A new language row copies the current inherited ValorBooleano and
                    // ValorEntero, and only its text part differs.
                    string valor = ValorBooleano.ToString() + LTipoPrimitivo.Separador + ValorEntero.ToString() + LTipoPrimitivo.Separador + value;
                    vc = new ValoresEP(Elemento, Propiedad, valor, idioma);
                    vcs.Add(vc);
                }
            }
        }
    }
}

/*
 * Date range with a per-language text, stored as one ValoresEP per language whose value reads
 * "inicio|fin|texto". TDate handles the first two slots as dates. The indexer reads and writes the
 * third slot for the language that GestionDatos resolves from a code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Tipo
{
    public class TDT : TDate
    {
        /// <summary>
        /// Holds every ValoresEP this element has for this property, one per language; cargar(ref
        /// vcs) fills it with that set.
        /// </summary>
        List<ValoresEP> vcs;

        public TDT(Elemento ec, Propiedad pc, DateTime fechaInicio, DateTime fechaFin, String valorString, String cod)
        {
            nuevo(ec, pc, fechaInicio, fechaFin, valorString, cod);
        }

        public TDT(ValoresEP vc) { cargar(vc); }

        protected void nuevo(Elemento ec, Propiedad pc, DateTime fechaInicio, DateTime fechaFin, String valorString, String cod)
        {
            Idioma i = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            string value = fechaInicio.ToString()+'|'+fechaFin.ToString()+'|'+valorString;
            ValoresEP v = new ValoresEP(ec, pc, value, i);
            vcs = new List<ValoresEP>();
            vcs.Add(v);
            // Passing the field by ref lets cargar replace the one-item list with all of the
            // element's values for this property and make the first of them current.
            cargar(ref vcs);
        }

        protected void cargar(ValoresEP vc)
        {
            vcs = new List<ValoresEP>();
            vcs.Add(vc);
            cargar(ref vcs);
        }

        public String this[String cod]
        {
            get
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                ValoresEP vc = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vc != null)
                    return vc.Valor.Split('|')[2];
                else
                    return string.Empty;
            }

            set
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                ValoresEP vc = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                // An existing language goes through guardarValor, which writes the current dates
                // into every language but keeps each other language's own text.
                if (vc != null)
                    guardarValor(ref vcs, value, cod);
                else { 
                string v = FechaInicio.ToString()+'|'+FechaFin.ToString()+'|'+value;
                    vc = new ValoresEP(Elemento, Propiedad, v, idioma);
                    vcs.Add(vc);
                }
            }
        }
    }
}

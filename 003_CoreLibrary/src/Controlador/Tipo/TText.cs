/*
 * Holds a text property in several languages. One ValoresEP row is loaded, and cargar gathers the
 * element's rows that share its property id into vcs. The indexer looks a language code up through
 * GestionDatos and matches the row on Idioma.Id. Cargar builds the instance through the private
 * constructor.
 */
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using System.Collections.Generic;
using System.Linq;

namespace CoreLibrary.Controlador.Tipo
{
    public class TText:TipoBase
    {
        public List<ValoresEP> vcs;

        public TText(Elemento ec, Propiedad pc, string valor, string cod)
            : base()
        {
            Idioma i = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            // ValoresEP is set before cargar runs, and base.cargar then receives the same row.
            ValoresEP = new ValoresEP(ec, pc, valor, i);
            cargar(ValoresEP);
        }

        public TText(ValoresEP vc)
            : base()
        {
            cargar(vc);
        }

        /// <summary>
        /// Only Cargar uses this constructor; it fills Id and ValoresEP itself.
        /// </summary>
        private TText()
            : base()
        {
        }

        /// <summary>
        /// Keeps the row as ValoresEP and collects every language row of the element with the same
        /// property id, so one row is enough to load all translations.
        /// </summary>
        protected void cargar(ValoresEP vc)
        {
            base.cargar(vc);
            vcs = new List<ValoresEP>();
            // With a null row, vcs stays empty, so every getter call returns an empty string.
            if (vc != null)
                vcs = vc.Elemento.ValoresEP.Where(v => v.Propiedad.Id == vc.Propiedad.Id).ToList();
        }

        public string this[string cod]
        {
            get
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                ValoresEP vep = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vep == null)
                    return string.Empty;
                else
                    return vep.Valor;
            }

            set
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                ValoresEP vep = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                // An existing language row is changed and saved right away.
                if (vep != null)
                {
                    vep.Valor = value;
                    vep.guardarVEP();
                }
                else
                {
                    // The property comes from vcs[0], so this branch needs at least one row
                    // loaded.
                    vep = new ValoresEP(Elemento, vcs[0].Propiedad, value, idioma);
                    vcs.Add(vep);
                }
            }
        }

        public static TText Cargar(ValoresEP vep)
        {
            if (vep == null)
                return null;
            TText t = new TText();
            // Id and ValoresEP are set before cargar, which then gathers the sibling language
            // rows.
            t.Id = vep.Id;
            t.ValoresEP = vep;
            t.cargar(vep);
            return t;
        }
    }
}

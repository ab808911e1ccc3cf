/*
 * Date range kept as "inicio|fin" in one ValoresEP. FechaInicio and FechaFin read and rewrite
 * slots 0 and 1, and each set persists the value through guardarVEP.
 */
using System;
using CoreLibrary.Datos.Modelo;
using System.Xml.Serialization;

namespace CoreLibrary.Controlador.Tipo
{
    public class TDate : TipoBase
    {
        protected TDate() { }
        public TDate(ValoresEP vc){ cargar(vc); }
        public TDate(Elemento ec, Propiedad pc, DateTime fechaInicio, DateTime fechaFin)
        {
            string value = fechaInicio.ToString() + '|' + fechaFin.ToString();
            ValoresEP = new ValoresEP(ec, pc, value);
            cargar(ValoresEP);
        }

        /// <summary>
        /// DateTime.Parse reads with the current culture, so text written by ToString under another
        /// culture may not parse.
        /// </summary>
        public DateTime FechaInicio { get { DateTime a = DateTime.Parse(consultarValor(0)); return a; } set { guardarValor(0, value.ToString()); } }
        public DateTime FechaFin { get { DateTime a = DateTime.Parse(consultarValor(1)); return a; } set { guardarValor(1, value.ToString()); } }
    }
}

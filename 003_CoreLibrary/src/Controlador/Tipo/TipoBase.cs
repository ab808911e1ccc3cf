using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos.Modelo;
using System.Xml.Serialization;
using CoreLibrary.Datos;

namespace CoreLibrary.Controlador.Tipo
{
    /// <summary>
    /// El arbol lógico de un tipo es Elemento -> "Valoresep" que tiene como padre un elemento
    /// Y hijo una Propiedad
    /// Solo desde el tipo consultaremos los Valoresep.
    /// Y desde el controlador Elemento consultaremos los tipos, a partir de estos llegaremos a los
    /// valoresep y al elemento
    /// Si necesitasemos consultar en los tipos, el Elemento del ValorEP, usaremos la propiedad
    /// Elemento del tipo que hace referencia a valoresep.Elemento de su valoresep padre.
    /// </summary>
    public abstract class TipoBase : ControladorBase
    {
        /// <summary>
        /// Unused here; Elemento is always reached through ValoresEP.Elemento.
        /// </summary>
        Elemento _Elemento;
        ValoresEP _valoresEP;

        /// Un tipo acotado por la base intuitivamente, extenderá de una base muy flexible, lo que 
        /// acotara al tipo permitiendo ver solo los atributos que le correspondan, método add, remove....
        /// Las propiedades de la clase padre, serán las utilizadas para almacenar los datos del tipo
        /// en concreto, en la base de datos, es decir, la fila, de la tabla donde se guardarán
        /// estos datos correspondientes, consultables de la siguiente manera
        /// Nombre, FullNombre, PathNombre, Baja.

        public Elemento Elemento { get { return ValoresEP.Elemento; } }

        /// <summary>
        /// Hides the inherited Nombre and Baja: a type reads both from its Propiedad, so ValoresEP
        /// must be set before either is read.
        /// </summary>
        public String Nombre { get { return Propiedad.Nombre; } }

        public bool Baja { get { return Propiedad.Baja; } }
        
        public Propiedad Propiedad { get { return ValoresEP.Propiedad; } }
        
        public ValoresEP ValoresEP { get { return _valoresEP; } set { _valoresEP = value; } }
        
        public string consultarNombreTraducido(String cod)
        {
            return  Propiedad.devolverTraduccionPropiedad(cod);
        }

        protected void cargar(ValoresEP vc)
        {
            if (vc != null)
                ValoresEP = vc;
        }



        /// <summary>
        /// Matches values by name; a single hit loads it directly, several go through the
        /// by-property reload, and none leaves ValoresEP unchanged.
        /// </summary>
        protected void cargar(Elemento ec, Propiedad pc)
        {
            List<ValoresEP> vcs = ec.ValoresEP.Where(v => v.Nombre.Equals(pc.Nombre)).ToList();
            if (vcs.Count == 0) return;

            if (vcs.Count == 1) cargar(vcs[0]);
            else if (vcs.Count > 1) cargar(ref vcs);
        }

        /// <summary>
        /// Reloads every value of the element that shares the first value's property, so vcs ends
        /// up holding all language variants; throws if vcs is empty.
        /// </summary>
        protected void cargar(ref List<ValoresEP> vcs)
        {
            ValoresEP vc = vcs.FirstOrDefault();
            vcs = vc.Elemento.ValoresEP.Where(v => v.Propiedad.Id == vc.Propiedad.Id).ToList();
            _valoresEP = vcs.FirstOrDefault();
        }

        /// <summary>
        /// Value is a '|'-separated list; rewrites one slot and joins again, e.g. "a|b" with
        /// posicion 1 and "c" gives "a|c". posicion must be within the existing slots.
        /// </summary>
        protected void guardarValor(int posicion, string value)
        {
            string[] valores = _valoresEP.Valor.Split('|');
            valores[posicion] = value;
            _valoresEP.Valor = string.Empty;
            foreach (string s in valores)
                _valoresEP.Valor += s + '|';
            _valoresEP.Valor = _valoresEP.Valor.Remove(_valoresEP.Valor.Length-1);
            _valoresEP.guardarVEP();
        }
        /// <summary>
        /// Writes value into the last slot of the text for language cod only; other languages keep
        /// their own last slot. The first slots are taken from the current value and copied into
        /// every variant.
        /// </summary>
        protected void guardarValor(ref List<ValoresEP> vcs, string value, String cod)
        {
            string[] valores = _valoresEP.Valor.Split('|');
            foreach (ValoresEP vc in vcs)
            {
                string valorAnterior = string.Empty;
                // valores is shared across iterations, so each other language takes its own
                // previous last slot from its own value.
                if (vc.Idioma.Cod != cod)
                    valorAnterior = vc.Valor.Split('|')[valores.Length - 1];
                valores[valores.Length - 1] = value;
                vc.Valor = string.Empty;
                for (int i = 0; i < valores.Length; i++)
                {
                    if (i != valores.Length - 1 || vc.Idioma.Cod == cod)
                        vc.Valor += valores[i] + '|';
                    else
                        vc.Valor += valorAnterior + '|';
                }
                vc.Valor = vc.Valor.Remove(vc.Valor.Length - 1);
                vc.guardarVEP();
            }
            _valoresEP = vcs.FirstOrDefault();
        }
      

        protected string consultarValor(int posicion)
        {
            string[] valor = _valoresEP.Valor.Split('|');
            return valor[posicion];
        }
    }
}

/*
 * Counts how often each name occurs. Each ElementoOcurrencia pairs a name with a counter that
 * starts at 1, and incrementarAñadirLista merges it into a list by name. CompareTo orders items by
 * falling count, then by name. ToString writes the form name[count], which fromStringEntero reads
 * back, while fromString gives a bare name a fresh count of 1.
 */
using System.Collections.Generic;
using System.Linq;

namespace CoreLibrary.Controlador.Filtros
{
    /// <summary>
    /// Clase del módulo de procesamiento que implementa el contador de la lista de ocurrencias 
    /// </summary>
    public class ElementoOcurrencia : System.IComparable
    {
        /// <summary>
        /// A higher count sorts first, and equal counts are ordered by name; for example, counts 5
        /// and 3 put the 5 first. The argument must be an ElementoOcurrencia, or the cast throws.
        /// </summary>
        public int CompareTo(object parametro)
        {
            ElementoOcurrencia eo = (ElementoOcurrencia)parametro;

            if (eo.Contador >Contador)
                return 1;
            if (eo.Contador == Contador)
                return Nombre.CompareTo(eo.Nombre);
            else
                return -1;
        }
        
        public const string SEPARADOR_IZQUIERDA="[";
        public const string SEPARADOR_DERECHA="]";

        private int _contador;

        private string _nombre;

        //constructor
        public ElementoOcurrencia(string elemento)
        {
            _nombre=elemento;
            _contador = 1;
        }
        public ElementoOcurrencia(string elemento,int contador)
        {
            _nombre = elemento;
            _contador = contador;
        }
        //métodos de acceso
        public void incrementarContador()
        {
            _contador++;
        }

        //propiedades
        public int Contador
        {
            get { return _contador; }
            set { _contador = value; }
        }
        public string Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }
        public override string ToString()
        {
            return Nombre+"["+_contador.ToString()+"]";
        }

        public void incrementarAñadirLista(List<ElementoOcurrencia> eos)
        {
            // On a name match this instance is dropped and the listed one gains 1. Otherwise this
            // instance is added, but only when its name is neither null nor empty.
            ElementoOcurrencia elemento=eos.FirstOrDefault(p => p.Nombre.Equals(Nombre));
            if (elemento != null)
                elemento.incrementarContador();
            
            else
                if(Nombre != null && !Nombre.Equals(string.Empty))
                eos.Add(this);
        }
        public static ElementoOcurrencia fromStringEntero(string elemento)
        {
            string[] separador = elemento.Split(SEPARADOR_IZQUIERDA.ToCharArray());
            string clave = separador[0];
            // For "rojo[3]" the split gives "rojo" and "3]", and removing the last character
            // leaves 3.
            int valor = int.Parse(separador[1].Remove(separador[1].Length - 1));
            return new ElementoOcurrencia(clave, valor);
        }

        public static ElementoOcurrencia fromString(string elemento)
        {
            return new ElementoOcurrencia(elemento);  
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Colecciones
{
    /// <summary>
    /// Clase que implementa una lista de objetos enlazados a la tabla CB(Tipos base)
    /// </summary>
    public class CoreList<T> : List<T> where T : ControladorBase
    {
        /// <summary>
        /// EL metodo devuelde la entidad de la tabla CB(Tipos Base) a traves de su nombre(Id).
        /// </summary>
        /// <param name="nombre">El nombre</param>
        /// <returns></returns>
        public T this[string nombre]
        {
            // Returns the first item with that name, or null if none matches.
            get
            {
                return this.FirstOrDefault(cb => cb.Nombre.Equals(nombre));
            }
        }
        /// <summary>
        /// Metodo que devuelve la lista de CB que no estan desahibilitados
        /// </summary>
        /// <returns></returns>
        public CoreList<T> getAlta()
        {
            CoreList<T> listaNueva = new CoreList<T>();
            foreach (T cb in this)
                if(!cb.Baja)
                listaNueva.Add(cb);

            return listaNueva;
        }
    }
}

/*
 * Keeps one shared instance that, when first built, wraps every stored element linked to the
 * LugarDeInteres property as a LugarDeInteres and holds them with a language code and the weather
 * and places clients. The places client and LugarDeInteres reach it through Instance to read Cod
 * and to register themselves. Reading LugaresDeInteres also replaces FiltrosLugares with an empty
 * list, so any read of the list clears recorded filters.
 */
using System;
using System.Collections.Generic;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Controlador.Colecciones;

namespace GuideLibrary
{
    public  class GestionGuide
    {
        static readonly GestionGuide instance = new GestionGuide();
        List<LugarDeInteres> _lugaresDeInteres;

        List<String> _filtrosLugares;

        private GuideLibrary.Weather.GoogleWeather _weather;
        private GuideLibrary.Places.GooglePlaces _places;
        private String _cod;
        #region Singleton        
        /// <summary>
        /// The explicit empty static constructor keeps the type from being marked beforefieldinit,
        /// so instance is created when the class is first used.
        /// </summary>
        static GestionGuide() { }
        private GestionGuide()
        {
            cargar();
            _cod = "es";
            _weather = new GuideLibrary.Weather.GoogleWeather();
            _places = new GuideLibrary.Places.GooglePlaces();
        }

        public static GestionGuide Instance
        {
            get { return instance; }
        }

        
        #endregion Singleton
        
        #region Weather
        public List<String> FiltrosLugares { get { return _filtrosLugares; } set { _filtrosLugares = value; } }
        public GuideLibrary.Weather.GoogleWeather GoogleWeather { get { return _weather; } set { _weather = value; } }
        public GuideLibrary.Places.GooglePlaces GooglePlaces { get { return _places; } set { _places = value; } }
        public string Cod { get { return _cod; } set { _cod = value; } }
        #endregion

        // Lists
        public List<LugarDeInteres> LugaresDeInteres { 
            get { 
                this.FiltrosLugares = new List<string>();
                return _lugaresDeInteres; } 
            set { _lugaresDeInteres = value; } 
        }

        void cargar()
        {
            #region LugaresDeInteres
            _lugaresDeInteres = new CoreList<LugarDeInteres>();

            // Indexing twice picks the LugarDeInteres property inside the LugarDeInteres category,
            // and each element associated with it becomes one entry.
            Propiedad propiedadClase = GestionDatos.Instance["LugarDeInteres"]["LugarDeInteres"];

            foreach (Elemento elem in GestionDatos.Instance.Elementos)
                if (propiedadClase.asociadoAUnElemento(elem))
                    _lugaresDeInteres.Add(GuideLibrary.LugarDeInteres.cargarFood(elem));
            #endregion

            this.ToString();
        }
    }
}

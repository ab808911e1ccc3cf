using System.Collections.Generic;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using GuideLibrary.Weather;
using GuideLibrary.Places;

namespace GuideLibrary
{
	/// <summary>
	/// Singleton that loads every point of interest once and holds the shared weather and places
	/// services.
	/// </summary>
	public class GestionGuide
	{
		//La propia instancia
		private static readonly GestionGuide instance;
	
		//Variables de gestion
		private List<LugarDeInteres> _lugaresDeInteres;
		
		//Constructor privado
		private GestionGuide ()
		{
			//////// INICIALIZAMOS /////////////
			//Así cargamos los datos necesarios de la gestion datos
			cargar ();
			
			//Codigo del idioma acutal (lo guardamos en la Gestion para usar globalmente)
			Cod = "es";
			
			GoogleWeather = new GoogleWeather();
			GooglePlaces = new GuideLibrary.Places.GooglePlaces();
		}
		
		//Constructor estatico
		static GestionGuide()
        {
            // The static constructor runs once, so the load happens on first use of the class.
            instance = new GestionGuide();
        }
        
        //PROPIEDADES
        public static GestionGuide Instance{
        	get{
        		return instance;
        	}
        }
        
        public List<string> FiltrosLugares{
        	get;
        	set;
        }
        
        	public GoogleWeather GoogleWeather{
			get;
			set;
		}
		
		public GooglePlaces GooglePlaces{
			get;
			set;
		}

		//Getter y setter para el codigo idioma 
		public string Cod{
			get;
			set;
		}
        
        //Getters y Setters de los atributos
		public List<LugarDeInteres> LugaresDeInteres{
			get{
				// Every read of LugaresDeInteres clears the place filters.
				FiltrosLugares = new List<string>{};
				return _lugaresDeInteres;
			}
			set{
				_lugaresDeInteres = value;
			}
		}
        
        
        
        //MÉTODOS
        private void cargar()
		{
			//Cargamos los lugarInteres
			_lugaresDeInteres = new CoreLibrary.Controlador.Colecciones.CoreList<LugarDeInteres>();
			
			// Only elements linked to this property are treated as points of interest.
			Propiedad p = CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["LugarDeInteres"];
			
			foreach(Elemento e in CoreLibrary.Datos.GestionDatos.Instance.Elementos)
			{
				//Si el elemento es de tipo Lugar de Interes hacemos la funcion
				//Y lo añadimos a la coleccion al objeto
				if(p.asociadoAUnElemento(e))
				{
					_lugaresDeInteres.Add(LugarDeInteres.cargarFood(e));
				}
			}
			ToString();
		}
	}
}

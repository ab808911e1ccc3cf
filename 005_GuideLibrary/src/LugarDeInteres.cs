using System;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Controlador.Colecciones;
using CoreLibrary.Controlador.Tipo;

namespace GuideLibrary
{
	public class LugarDeInteres: Elemento
	{
		/// <summary>
		/// Only values in the ALugarDeInteres category become attributes, and values that are
		/// themselves categories are skipped.
		/// </summary>
		private void cargarAtributos(){
			_atributos  = new CoreLibrary.Controlador.Colecciones.CoreList<Atributo>();
			//Cargamos los valoresEP
			foreach(ValoresEP v in this.ValoresEP.Where(p => p.comprobarSiPerteneceALaCategoria("ALugarDeInteres") && !p.TipoPrimitivo.Equals("Categoria"))){
				//Creamos y añadimos al array un atributo con el valores EP
				Atributo a = Atributo.cargar(this, v.Nombre);
				_atributos.Add(a);
			}
		}
		
		/// <summary>
		/// Built lazily on the first read of Atributos.
		/// </summary>
		private CoreList<Atributo> _atributos;
		
		//Constructor vacio
		public LugarDeInteres(){
			
		}
		
		//Constructor de creación
		public LugarDeInteres(string nombre):base(nombre)
		{
			Propiedad pLugarDeInteres  = GestionDatos.Instance.Propiedades.FirstOrDefault(p => p.Nombre.Equals("LugarDeInteres"));
			// This links the new element to the LugarDeInteres property, which is how cargar later
			// finds it.
			new ValoresEP(this, pLugarDeInteres,true,null);
			//======== añadimos todos los atributos sin valor ==============//
			//Cargamos categoria
			Categoria categoria = GestionDatos.Instance["ALugarDeInteres"];
			//Cargamos array de propiedades
			foreach(Propiedad p in categoria.Propiedades){
				//Cada propiedad creamos un atributo 
				Atributos.Add(new Atributo(this,p.Nombre,false));
			}
			
			//Primero extraemos todos los LugarDeInteres que tenemos para ver despues que no existe el actual
			if(GestionGuide.Instance.LugaresDeInteres.FirstOrDefault(v => v.Id == this.Id) == null){
				GestionGuide.Instance.LugaresDeInteres.Add(this);
			}
		}
		
		//Función que cargar un objeto LugarDeInteres a través de un Elemento que le llega
		internal static LugarDeInteres cargarFood(Elemento elemento){
			LugarDeInteres r = new LugarDeInteres();
			//Importante ya que sin el no funciona la relacion con el ELEMENTO
			r.Id = elemento.Id;
			r.__nombre = elemento.Nombre;
			r.__baja = elemento.Baja;
			return r;
		}
		
		public CoreList<Atributo> Atributos{
			get{
				if(_atributos == null){
					cargarAtributos();
				}
				return _atributos;
			}
		}	

		public string ImagenURL{
			get{
				// Reading a missing value creates it with an empty string, so even a getter writes
				// to the store.
				TStringSimple Res = TStringSimple.Cargar(this["ImagenURL"]);
				if(Res == null){
					Res = new TStringSimple(this,GestionDatos.Instance["LugarDeInteres"]["ImagenURL"], string.Empty);
				}
				return Res.Valor;
			}
			set{
				TStringSimple Res = TStringSimple.Cargar(this["ImagenURL"]);
				if(Res == null){
					Res = new TStringSimple(this,GestionDatos.Instance["LugarDeInteres"]["ImagenURL"], value);
				}
				else{
					Res.Valor = value;
				}
			}
		}
		
		public TText Descripcion{
			get{
				TText Res = TText.Cargar(this["Descripcion"]);
				if(Res == null){
					// A new description is created in the current language from GestionGuide.Cod.
					Res = new TText(this, GestionDatos.Instance["LugarDeInteres"]["Descripcion"], string.Empty, GestionGuide.Instance.Cod);
				}
				return Res;
			}
		}
		
		/// <summary>
		/// Coordinates are kept as strings, and an empty string means unset.
		/// </summary>
		public string Longitud{
			get{
				TStringSimple Res = TStringSimple.Cargar(this["Longitud"]);
				if(Res == null){
					Res = new TStringSimple(this,GestionDatos.Instance["LugarDeInteres"]["Longitud"], string.Empty);
				}
				return Res.Valor;
			}
			set{
				TStringSimple Res = TStringSimple.Cargar(this["Longitud"]);
				if(Res == null){
					Res = new TStringSimple(this,GestionDatos.Instance["LugarDeInteres"]["Longitud"], value);
				}
				else{
					Res.Valor = value;
				}
			}
		}
		
		public string Latitud{
			get{
				TStringSimple Res = TStringSimple.Cargar(this["Latitud"]);
				if(Res == null){
					Res = new TStringSimple(this,GestionDatos.Instance["LugarDeInteres"]["Latitud"], string.Empty);
				}
				return Res.Valor;
			}
			set{
				TStringSimple Res = TStringSimple.Cargar(this["Latitud"]);
				if(Res == null){
					Res = new TStringSimple(this,GestionDatos.Instance["LugarDeInteres"]["Latitud"], value);
				}
				else{
					Res.Valor = value;
				}
			}
		}
		
	}
}

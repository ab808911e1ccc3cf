using System;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Controlador.Colecciones;

namespace GuideLibrary
{
	using CoreLibrary.Datos.Modelo;
	
	/// <summary>
	/// A yes/no feature of an element, backed by a shared Propiedad of the same name.
	/// </summary>
	public class Atributo: Propiedad
	{
		private Elemento _Elemento;
		
		//Constructor 
		public Atributo(Elemento e,string nombre, bool valor = true, Categoria cate = null, CoreList<Categoria> categorias = null)
		{
			//Guardamos el Elemento en nuestra variable
			_Elemento = e;
			//Recuperamos la propiedad que nos dan y guardamos los datos a través de estos.
			Propiedad p = GestionDatos.Instance.Propiedades.FirstOrDefault(c => c.Nombre.Equals(nombre));
			
			//Si no existe la propiedad la creamos desde 0.
			if(p==null){
				// An unknown name creates a new property typed "Bool" instead of failing.
				p = new Propiedad(nombre, "Bool", "");
			}
			
			//Cargamos sus datos
			Nombre = p.Nombre;
			Id = p.Id;
			Baja = p.Baja;
			TipoPrimitivo = p.TipoPrimitivo;
			
			///Añadimos las nuevas categorias a las propiedad existente
			//Si le llega las categorias las usamos si no le llega pero una sola categoria la cogemos y la metemos en nuestra lista
			if(categorias == null){
				// A single category is wrapped in a list so both arguments go through the same
				// loop below.
				if(cate != null){
					categorias = new CoreList<Categoria>();
					categorias.Add(cate);
				}
			}
			if(categorias != null){
				foreach(Categoria c in categorias){
					// Categories already present are skipped so the property never lists one
					// twice.
					if(!comprobarSiPertenceALaCategoria(c.Nombre)){
						añadirCategoria(c);
					}
				}
			}
			
			//Ultimo: añadimos el valor
			new TBoolean(_Elemento, p,valor);
		}
		
		public Atributo(){}
		
		/// <summary>
		/// Returns null when the named value cannot be turned into a property, so callers must
		/// check.
		/// </summary>
		static public Atributo cargar(Elemento e,string nombre){
			Atributo Res = new Atributo();
			Res._Elemento = e;
			
			//Recuperamos la propiedad que nos dan y guardamos los datos a través de estos.
			Propiedad p = Propiedad.cargarPropiedad(e.getValorPorNombre(nombre));
			
			if(p == null){
				return null;
			}
			
			//Cargamos sus datos
			Res.Nombre = p.Nombre;
			Res.Id = p.Id;
			Res.Baja = p.Baja;
			Res.TipoPrimitivo = p.TipoPrimitivo;
			
			return Res;
		}
		
		public string Traduccion{
			get{
				// A feature that is false gives null instead of a translation.
				if(Valor){
					return devolverTraduccionPropiedad("es");
				}
				return null;
			}
		}
		
		public bool Valor{
			get{
				// Nothing is cached, so every read and write goes back to the stored value.
				TBoolean funcion = new TBoolean(_Elemento, this);
				return funcion.ValorBooleano;
			}
			set{
				TBoolean funcion = new TBoolean(_Elemento, this);
				funcion.ValorBooleano = value;
			}
		}
	}
}

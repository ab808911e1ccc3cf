/*
 * Shows the places found by the Google Places service and lets the user filter them by place type.
 * The parameterless generarTablaPlaces is the download-complete handler and reads the service's
 * full sitios list, while the overload redraws a given list. The action button opens a modal of
 * type buttons only once _places is set. ElementTapped applies or removes a type through the
 * service's filtrosAplicados set, then redraws the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GuideLibrary.Places;
using MonoTouch.Dialog;
using MonoTouch.UIKit;
using GuideLibrary;
using CoreLibrary.Controlador.Filtros;
using CoreLibrary.Datos.Modelo;

namespace CanaryGuideMT
{
	public class DialogPlace : DialogViewController
	{
		UIBarButtonItem _button;
		List<Place> _places { get; set; }
	
		public void generarTablaPlaces(){
			_places = GestionGuide.Instance.GooglePlaces.sitios;
			Root = new RootElement("Places");	
			Section section = new Section ();
			foreach(Place t in _places){
				section.Add(new RootPlace(t));
			}
			Root.Add(section);
			
		}
		
		public void generarTablaPlaces(List<Place> places){
			
			//Generamos un dialog s	egun la respuesta
			
			Root = new RootElement("Places");	
			Section section = new Section ();
			foreach(Place t in places){
				section.Add(new RootPlace(t));
			}
			Root.Add(section);
		}
		
		protected void ElementTapped (object sender)
		{
			string caption = ((ElementEO)sender).Caption;
			// Caption "all" restores every place; reading sitios empties filtrosAplicados.
			if(caption.Contains("all"))
				_places = GestionGuide.Instance.GooglePlaces.sitios;
			else if (caption.Contains("[X]")) {
				// Eliminamos el filtro
				GestionGuide.Instance.GooglePlaces.filtrosAplicados.Remove(caption.Substring(0, caption.Length-4));
				// The remaining filters are copied out before sitios is read again, then each is
				// re-applied in turn to the restored list.
				string[] aFiltros = new string[GestionGuide.Instance.GooglePlaces.filtrosAplicados.Count];
				GestionGuide.Instance.GooglePlaces.filtrosAplicados.CopyTo(aFiltros); 
				
				// Volvemos a cargar las filtos
				
				_places = GestionGuide.Instance.GooglePlaces.sitios;
				foreach (string filtro in aFiltros)
					_places = GestionGuide.Instance.GooglePlaces.getPlaceWithFilter(filtro, _places);
				
			} else{
				// The caption of an unselected type is ElementoOcurrencia.ToString text; only its
				// Nombre is passed as the filter, applied to the list already narrowed.
				_places = GestionGuide.Instance.GooglePlaces.getPlaceWithFilter( ElementoOcurrencia.fromStringEntero(caption).Nombre, _places);
			}
			generarTablaPlaces(_places);
		
			DismissModalViewControllerAnimated(true);
		}
		
		private void rellenarPantallaPlaces ()
		{
			DialogViewController dialog = new DialogViewController(new RootElement("Sitio"));
			
			Section section = new Section();
			
			
			
			// Flattens every type of every place in the current list, so the options offered
			// reflect what is left after filtering.
			var collection = from t in _places
				 from tipo in t.Tipo
			 select tipo;
			
			List<ElementoOcurrencia> aEle = new List<ElementoOcurrencia>();
			
				// Each type is handed to incrementarAñadirLista together with aEle, which is how
				// aEle gets its entries; a type found on several places goes through this call
				// once per place.
				foreach (string tipo in collection)
					new ElementoOcurrencia(tipo).incrementarAñadirLista(aEle);
					
			
				
				
			string captionKey = "all";
			ElementEO btnTipo = new ElementEO(captionKey);
			btnTipo.ElementTappedHandle += new ElementTapped(this.ElementTapped);
			section.Add(btnTipo);
			
			foreach (ElementoOcurrencia eo in aEle)
			{
				// Active filters show as 'name [X]', the form ElementTapped recognises and strips
				// to remove them.
				if(GestionGuide.Instance.GooglePlaces.filtrosAplicados.Contains(eo.Nombre))
					captionKey = eo.Nombre +" [X]";
				else
					captionKey = eo.ToString();
					
				btnTipo = new ElementEO(captionKey);
				
				btnTipo.ElementTappedHandle += new ElementTapped(this.ElementTapped);
				section.Add(btnTipo);
			}
			
			dialog.Root.Add(section);
			this.PresentModalViewController(dialog, true);
			
		}
		
		public UINavigationController Nav {get;set;}

		
		public DialogPlace () : base(UITableViewStyle.Grouped, null)
		{
			TableView.RowHeight = 75;
			Root = new RootElement("Lugar de interes");
			
			Nav = new UINavigationController (this);
			Nav.NavigationBar.TintColor = UIColor.Black;
			
			_button = new UIBarButtonItem(UIBarButtonSystemItem.Action);
			NavigationItem.RightBarButtonItem = _button;
			
			_button.Clicked += delegate (object sender, EventArgs e) {
				if(_places != null)
				{
					rellenarPantallaPlaces();
				}
				
			};
		  
		}
	}
}

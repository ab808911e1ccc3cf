/*
 * Shows the points of interest as a grouped table and lets the user narrow it with filters. The
 * list starts as GestionGuide.Instance.LugaresDeInteres, and the action button presents a modal of
 * filter buttons built from the current list. Each tap goes to ElementTapped, which updates the
 * list and the shared FiltrosLugares set, rebuilds the table and dismisses the modal. Active
 * filters appear as 'name [X]', so a second tap removes them.
 */
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Filtros;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using GuideLibrary;
using MonoTouch.Dialog;
using MonoTouch.UIKit;
using System;
using MonoTouch.Foundation;
using MonoTouch.ObjCRuntime;

namespace CanaryGuideMT
{
	public class DialogLugarDeInteres : DialogViewController
	{
		UIBarButtonItem _button;
		
		public DialogLugarDeInteres()
			: base(UITableViewStyle.Grouped,null)
		{
			TableView.RowHeight = 75;
			Root = new RootElement("Lugar de interes");
		 	Nav = new UINavigationController (this);
			Nav.NavigationBar.TintColor = UIColor.Black;
			_button = new UIBarButtonItem(UIBarButtonSystemItem.Action);
			NavigationItem.RightBarButtonItem = _button;
			// The handler reads lugaresDeInteres only when tapped, so it offers filters for the
			// list as currently narrowed.
			_button.Clicked += delegate (object sender, EventArgs e) {
				rellenarPantallFiltrosLugarDeInteres(lugaresDeInteres);
			};
			lugaresDeInteres = GestionGuide.Instance.LugaresDeInteres;
			generarTablaLugarDeInteres(lugaresDeInteres);
	
		}
		
		public UINavigationController Nav {
			get;
			set;
		}

		List<LugarDeInteres> lugaresDeInteres { get; set; }
		
		private void generarTablaLugarDeInteres (List<LugarDeInteres> ldis)
		{
			Root = new RootElement ("Lugar de interes");	
			Section section = new Section ();
			foreach (LugarDeInteres ldi in ldis) {
				RootLugarDeInteres rldi = new RootLugarDeInteres (ldi);
				section.Add (rldi);
			}
			Root.Add (section);	
		}
		
		protected void ElementTapped (object sender)
		{
			string caption = ((ElementEO)sender).Caption;
			// Reading LugaresDeInteres resets the list and empties FiltrosLugares.
			if (caption.Contains("all"))
			{
			     lugaresDeInteres = GestionGuide.Instance.LugaresDeInteres;
			}
			else if (caption.Contains("[X]")) {
				// Eliminamos el filtro
				GestionGuide.Instance.FiltrosLugares.Remove (caption.Substring (0, caption.Length - 4));
				// The Remove above cuts the four-character ' [X]' suffix, so 'bar [X]' removes
				// 'bar'. The remaining filters are then copied out, since the loop below re-adds
				// each one to FiltrosLugares while walking them.
				string[] aFiltros = new string[GestionGuide.Instance.FiltrosLugares.Count];
				GestionGuide.Instance.FiltrosLugares.CopyTo (aFiltros); 
			
				// Volvemos a cargar las filtos
				lugaresDeInteres = GestionGuide.Instance.LugaresDeInteres; 
				
				// Each stored filter is a plain name, parsed with fromString, and is applied to
				// the list already narrowed by the filters before it.
				foreach (string filtro in aFiltros) {
					ElementoOcurrencia elementoOcurrencia = ElementoOcurrencia.fromString(filtro);
					GestionGuide.Instance.FiltrosLugares.Add(elementoOcurrencia.Nombre);
					lugaresDeInteres = FiltroTBool<LugarDeInteres>.aplicarFiltro(lugaresDeInteres,elementoOcurrencia, GestionGuide.Instance.Cod);

			
				}

			} else {
				// An unselected caption is the text of ElementoOcurrencia.ToString, so it is
				// parsed with fromStringEntero; the filter then narrows the current list further.
				ElementoOcurrencia elementoOcurrencia = ElementoOcurrencia.fromStringEntero(caption);
				GestionGuide.Instance.FiltrosLugares.Add(elementoOcurrencia.Nombre);
				lugaresDeInteres = FiltroTBool<LugarDeInteres>.aplicarFiltro(lugaresDeInteres,elementoOcurrencia, GestionGuide.Instance.Cod);

			}
			
			rellenarPantallFiltrosLugarDeInteres(lugaresDeInteres);
			
			generarTablaLugarDeInteres(lugaresDeInteres);
			DismissModalViewControllerAnimated(true);
		}
		
		private void rellenarPantallFiltrosLugarDeInteres (List<LugarDeInteres> ldis)
		{
			DialogViewController dialog = new DialogViewController (new RootElement ("Sitio"));
			Section section = new Section ();
			List<Propiedad> aProp = GestionDatos.Instance["ALugarDeInteres"].Propiedades;
			List<ElementoOcurrencia> aEle = FiltroTBool<LugarDeInteres>.generarFiltro (ldis, aProp, GestionGuide.Instance.Cod);
			// The 'all' button always comes first, ahead of the generated options.
			string captionKey = "all";
			ElementEO btnTipo = new ElementEO(captionKey);
			btnTipo.ElementTappedHandle += new ElementTapped(this.ElementTapped);
			section.Add(btnTipo);
			foreach (ElementoOcurrencia eo in aEle) {
				if (GestionGuide.Instance.FiltrosLugares.Contains (eo.Nombre))
					captionKey = eo.Nombre + " [X]";
				else
					captionKey = eo.ToString ();
				btnTipo = new ElementEO (captionKey);
				btnTipo.ElementTappedHandle += new ElementTapped (this.ElementTapped);
				section.Add (btnTipo);
			}
			
			dialog.Root.Add (section);
			this.PresentModalViewController (dialog, true);
			
		}
	}
}

/*
 * Shows a weather forecast table that starts empty and is filled by weatherDownloadComplete, which
 * AppDelegate hooks to the weather service's download event. The action button offers three places
 * in a modal. Choosing one asks the service for that place's weather and closes the modal, and the
 * table is rebuilt from Temperaturas when the download completes.
 */
using System;
using GuideLibrary;
using MonoTouch.Dialog;
using MonoTouch.UIKit;
using GuideLibrary.Weather;
using MonoTouch.Foundation;

namespace CanaryGuideMT
{
	public class DialogWeather : DialogViewController
	{
		UIBarButtonItem _button;
	
		public DialogWeather () :base(UITableViewStyle.Grouped,null)
		{
			TableView.RowHeight = 80;
			Root = new RootElement ("Weather");
			Nav = new UINavigationController (this);
			Nav.NavigationBar.TintColor = UIColor.Black;
			_button = new UIBarButtonItem(UIBarButtonSystemItem.Action);
			NavigationItem.RightBarButtonItem = _button;
			_button.Clicked += delegate (object sender, EventArgs e) {
				DialogViewController dialog = new DialogViewController(new RootElement("Sitio"));
				
				Section section = new Section();
				dialog.Root.Add(section);
				// Each row's action passes its own place name to getTime.
				foreach (string sitio in new string[]{"Tenerife","Lanzarote","La Gomera"})
				{
					StringElement btnSitio = new StringElement(sitio, () => {GuideLibrary.GestionGuide.Instance.GoogleWeather.getTime(sitio);this.ParentViewController.DismissModalViewControllerAnimated(true);});
					section.Add(btnSitio);
				}
				
				this.PresentModalViewController(dialog,true);
			};
			// An empty section gives the table something to show before any forecast arrives.
			Section temp = new Section();
			Root.Add(temp);
		}

		
		public UINavigationController Nav { get; set; }
		
		
		
		public void weatherDownloadComplete(){
		
			//Generamos un dialog s	egun la respuesta
			
			Root = new RootElement("Weather");	
			Section section = new Section ();
			foreach(Tiempo t in GestionGuide.Instance.GoogleWeather.Temperaturas){
				section.Add(new RootWeather(t));
			}
			Root.Add(section);
			// Reloads the table so the new Root is shown.
			ReloadData();
		}
	}
}

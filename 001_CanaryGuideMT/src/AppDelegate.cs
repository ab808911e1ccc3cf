/*
 * Builds the app's window and a three-tab interface for points of interest, nearby places and
 * weather. On launch it runs ScriptCanaryGuide, asks the shared GestionGuide for Tenerife weather
 * and starts a Google Places search. The Places and Weather screens are hooked to those services'
 * download-complete events, so they fill their tables when results arrive.
 */
using CanaryGuideMT.Celda;
using CoreLibrary;
using CoreLibrary.Datos.Modelo;
using GuideLibrary;
using GuideLibrary.Places;
using GuideLibrary.Weather;
using MonoTouch.Dialog;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using System.Drawing;
namespace CanaryGuideMT
{
	[Register ("AppDelegate")]
	public class AppDelegate : UIApplicationDelegate
	{
		UIWindow window;
		UITabBarController _tabBar;

		#region Constructors

		// We have to provide an explicit constructor because MonoTouch
		// won't preserve the default one that is inserted by mtouch.exe
		public AppDelegate ()
		{

		}
		#endregion

		
		public override bool FinishedLaunching (UIApplication app, NSDictionary options)
		{
			window = new UIWindow (UIScreen.MainScreen.Bounds);
			ScriptCanaryGuide.run();
			GestionGuide.Instance.GoogleWeather.getTime("Tenerife");
			
			DialogPlace dialogPlace = new DialogPlace();
			dialogPlace.Nav.TabBarItem.Title = "Places";
			dialogPlace.Nav.TabBarItem.Image = UIImage.FromFile("Icons/Car.png");
			// The handler is attached before getSearch on the next line, so it is in place
			// whenever that search completes.
			GestionGuide.Instance.GooglePlaces.ESearchDownloadComplete += new GuideLibrary.Places.SearchDownloadComplete(dialogPlace.generarTablaPlaces);
			GestionGuide.Instance.GooglePlaces.getSearch(28.091366, -15.820312, "restaurant|bar|food|gym|health|hospital|pharmacy");
			
			DialogWeather dialogWeacher = new DialogWeather ();
			dialogWeacher.Nav.TabBarItem.Title = "Wheather";
			dialogWeacher.Nav.TabBarItem.Image = UIImage.FromFile("Icons/Weather.png");
			GestionGuide.Instance.GoogleWeather.EDownloadComplete+= new GuideLibrary.Weather.DownloadComplete(dialogWeacher.weatherDownloadComplete);
		
			DialogLugarDeInteres lugarDeInteres = new DialogLugarDeInteres ();
			lugarDeInteres.Nav.TabBarItem.Title = "Lugar";
			lugarDeInteres.Nav.TabBarItem.Image = UIImage.FromFile("Icons/Walk.png");
			
			_tabBar = new UITabBarController ();
			 
			// The first controller in the array, the points-of-interest tab, is the one selected
			// at launch.
			_tabBar.ViewControllers = new UIViewController[]{lugarDeInteres.Nav,dialogPlace.Nav,dialogWeacher.Nav};
			
			window.RootViewController = _tabBar;
			window.MakeKeyAndVisible ();
	
			return true;
		}
	}
}

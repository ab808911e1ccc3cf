/*
 * Shows a map from the 'Mapa' nib, centred on one coordinate and marked with a titled pin. The
 * constructor only stores the coordinate and text. ViewDidLoad runs once the Map outlet is
 * connected; it adds the pin, shows the user's location and zooms in, and the nested delegate
 * supplies the pin views.
 */
using System;
using MonoTouch.CoreLocation;
using MonoTouch.Foundation;
using MonoTouch.MapKit;
using MonoTouch.UIKit;

namespace CanaryGuideMT
{
	[Register("Mapa")]
	public class Mapa : UIViewController
	{
		CLLocationCoordinate2D _coordenas;
		string _text;
		public Mapa(string tex, double lat, double lon) : base ("Mapa",null)
		{
			_coordenas = new CLLocationCoordinate2D(lat, lon);
			_text = tex;
		}
		
		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		#region View lifecycle
		
		 [Outlet]
		 MKMapView Map {get;set;}
			
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			
			Map.ShowsUserLocation = true;
			
			Map.Delegate = new MapViewDelegate();
			MKPointAnnotation point = new MKPointAnnotation();
			point.Coordinate = _coordenas;
			point.Title = _text;
			Map.AddAnnotation(point);
			// The region spans 5000 metres north-south and 5000 metres east-west around the point,
			// and the change is animated.
			Map.SetRegion(MKCoordinateRegion.FromDistance( _coordenas, 5000, 5000), true);
		}
		
		public override void ViewDidUnload ()
		{
			base.ViewDidUnload ();
			ReleaseDesignerOutlets ();
		}
		
		public override bool ShouldAutorotateToInterfaceOrientation (UIInterfaceOrientation toInterfaceOrientation)
		{
			// Return true for supported orientations
			return (toInterfaceOrientation != UIInterfaceOrientation.PortraitUpsideDown);
		}
		
		void ReleaseDesignerOutlets ()
		{
			if (Map != null) {
				Map.Dispose ();
				Map = null;
			}
		}
		
		class MapViewDelegate : MKMapViewDelegate
		{
			
			public override MKAnnotationView GetViewForAnnotation (MKMapView Map, NSObject annotation)
			{
				
				// Returning null leaves the user's location with the map's default marker instead
				// of a red pin.
				if (annotation is MKUserLocation)
					return null;
				
				string str = "MyAnnotation";
				
				// All pins share one reuse identifier, so a dequeued pin keeps its red colour,
				// drop animation and callout; only newly created pins need configuring.
				MKPinAnnotationView pin = (MKPinAnnotationView)Map
					.DequeueReusableAnnotation (str);
				
				if (pin == null) {
					pin = new MKPinAnnotationView (annotation, str);
					pin.PinColor = MKPinAnnotationColor.Red;
					pin.AnimatesDrop = true;
					pin.CanShowCallout = true;
				}
				
				return pin;
			}
		}
		#endregion
	}
}

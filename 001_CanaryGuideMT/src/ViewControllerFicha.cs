/*
 * Detail screen for a place or point of interest, loaded from the 'ViewControllerFicha' nib. The
 * constructor only stores the name, description, image and coordinates, because the outlets exist
 * only once the view loads. ViewDidLoad then fills the label, the read-only text view and the
 * image. It also prepares a Mapa for the same name and position, which the map button pushes. The
 * outlets are disposed and cleared when the view unloads.
 */
using System;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using GuideLibrary;

namespace CanaryGuideMT
{
	[Register("ViewControllerFicha")]
	public class ViewControllerFicha : UIViewController
	{
		Mapa _mapa;
		double _lat;
		double _lon;
		public ViewControllerFicha(string nombre, string descripcion, UIImage imagen, double lat, double lon) : base ("ViewControllerFicha",null)
		{
			this.Nombre = nombre;
			this.Imagen = imagen;
			this.Descripcion = descripcion;
			_lat = lat;
			_lon = lon;
			
		}

		public string Nombre {get;set;}
		public UIImage Imagen {get;set;}
		public string Descripcion {get;set;}


		public override void DidReceiveMemoryWarning ()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning ();
		}
		
		#region View lifecycle
		

		[Outlet]
		UIImageView Image {get;set;}
		
		[Outlet]
		UILabel LabelName {get;set;}
		
		[Outlet]
		UITextView TextDescription {get;set;}

		[Outlet]
		UIButton ButtonMapa {get;set;}

		

		
		
		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			LabelName.Text = Nombre;
			TextDescription.Editable = false;
			TextDescription.Text = Descripcion;
			// The picture is added as a new subview of the Image outlet rather than set on the
			// outlet itself.
			UIImageView img = new UIImageView(Imagen);
			// The image fills the container, in the container's own coordinate space.
			img.Frame = Image.Bounds;
			Image.AddSubview(img);
			
			// The map controller is created here from the stored name and coordinates, so every
			// button tap after this load pushes the same instance.
			_mapa = new Mapa(Nombre,_lat,_lon);
			
			this.ButtonMapa.TouchUpInside += delegate(object seder, EventArgs e) {
				NavigationController.PushViewController(_mapa,true);
					
			};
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
			if (Image != null) {
				Image.Dispose ();
				Image = null;
			}
			
			if (LabelName != null) {
				LabelName.Dispose ();
				LabelName = null;
			}
			
			if (TextDescription != null) {
				TextDescription.Dispose ();
				TextDescription = null;
			}
			
			if (ButtonMapa != null) {
				ButtonMapa.Dispose ();
				ButtonMapa = null;
			}
		}
		#endregion
	}
}

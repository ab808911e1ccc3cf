/*
 * Table row for one point of interest. The detail screen is built once in the constructor, with
 * the description picked from Descripcion by GestionGuide.Instance.Cod, and is pushed onto the
 * navigation stack when the row is selected. GetCell reuses a cell or loads one from the
 * CustomCell nib, then fills it with the image and name.
 */
using System.Globalization;
using MonoTouch.UIKit;
using MonoTouch.Dialog;
using GuideLibrary;
using MonoTouch.Foundation;
using MonoTouch.ObjCRuntime;
using CanaryGuideMT.Celda;

namespace CanaryGuideMT
{
	public class RootLugarDeInteres : RootElement
	{
		public ViewControllerFicha _ficha;
		LugarDeInteres ldi;
		public RootLugarDeInteres (LugarDeInteres ldi) : base (null)
		{
			this.ldi = ldi ;
			// Latitude and longitude are stored as text with a dot, whatever the device's culture;
			// a value double.Parse cannot read throws while the list is being built.
			double lat = double.Parse(ldi.Latitud, CultureInfo.InvariantCulture);
			double lon = double.Parse(ldi.Longitud, CultureInfo.InvariantCulture);
			this._ficha = new ViewControllerFicha (ldi.Nombre,ldi.Descripcion[GestionGuide.Instance.Cod],UIImage.FromFile(ldi.ImagenURL),lat,lon);
		}

		public override void Selected (DialogViewController dvc, MonoTouch.UIKit.UITableView tableView, MonoTouch.Foundation.NSIndexPath path)
		{
			dvc.NavigationController.PushViewController(_ficha,true);
			
		}

		public override UITableViewCell GetCell (UITableView tv)
		{
			CustomCell cell = (CustomCell) tv.DequeueReusableCell("CellLugarDeInteres");
			if (cell == null) {
				// The cell is the first top-level object of the CustomCell nib.
				cell =(CustomCell) Runtime.GetNSObject(NSBundle.MainBundle.LoadNib("CustomCell", new CustomCell(),null).ValueAt(0));
			}
			cell.addDataToCell(UIImage.FromFile(ldi.ImagenURL), ldi.Nombre);
			
			cell.Accessory = UITableViewCellAccessory.DisclosureIndicator;
			return cell;
		}
	}
}

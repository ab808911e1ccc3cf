/*
 * Table row for one Google place. Its detail screen is built once in the constructor and is pushed
 * when the row is selected; it shows the name, icon, coordinates and the place's types.
 */
using System.Globalization;
using CanaryGuideMT.Celda;
using GuideLibrary.Places;
using MonoTouch.Dialog;
using MonoTouch.Foundation;
using MonoTouch.ObjCRuntime;
using MonoTouch.UIKit;

namespace CanaryGuideMT
{
	public class RootPlace : Element
	{
		
		Place p;
		ViewControllerFicha _ficha;
		public RootPlace (Place p):base (null)
		{
			this.p = p;
			// Types bar and food give 'Tipo:\n bar\n food', one indented type per line.
			string descripcion = "Tipo:";
			foreach (string str in p.Tipo)
				descripcion = descripcion + "\n " + str;
			
			// The service writes coordinates with a dot, whatever the device's culture.
			double lat = double.Parse(p.Latitud, CultureInfo.InvariantCulture);
			double lon = double.Parse(p.Longitud, CultureInfo.InvariantCulture);
			this._ficha = new ViewControllerFicha (p.Nombre,descripcion,p.Icon,lat,lon);
		}

		public override void Selected (DialogViewController dvc, MonoTouch.UIKit.UITableView tableView, MonoTouch.Foundation.NSIndexPath path)
		{
			dvc.NavigationController.PushViewController(_ficha,true);
			
		}

		public override UITableViewCell GetCell (UITableView tv)
		{
			CustomCell cell = (CustomCell) tv.DequeueReusableCell("CellPlace");
			if (cell == null) {
				cell =(CustomCell) Runtime.GetNSObject(NSBundle.MainBundle.LoadNib("CustomCell", new CustomCell(),null).ValueAt(0));
			}
			string nom = p.Nombre;
			// Names over 20 characters are cut to 20 and given '...', so a 25-character name shows
			// as 23 characters, while a 20-character name is kept whole.
			if(p.Nombre.Length > 20)
			{
				nom = p.Nombre.Substring(0,20);
				nom = nom + "...";
			}
			cell.addDataToCell(p.Icon, nom);
			
			cell.Accessory = UITableViewCellAccessory.DisclosureIndicator;
			return cell;
		}
	}
}

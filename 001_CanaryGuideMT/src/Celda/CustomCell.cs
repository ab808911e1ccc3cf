using System;
using MonoTouch.UIKit;
using MonoTouch.Foundation;
using System.Drawing;

namespace CanaryGuideMT.Celda
{
	/// <summary>
	/// The registered name lets the nib instantiate this class.
	/// </summary>
	[Register("CustomCell")]
	public class CustomCell : UITableViewCell
	{
		[Outlet]
		UIImageView ImageCell {get;set;}

		[Outlet]
		UILabel LabelCell {get;set;}

		/// <summary>
		/// Used by the runtime when the cell is loaded from the nib.
		/// </summary>
		public CustomCell (IntPtr handle) : base (handle)
		{
		}
		public CustomCell () : base ()
		{
		}
		
		/// <summary>
		/// The outlets must be connected in the nib, or this throws.
		/// </summary>
		public void addDataToCell(UIImage image, string text)
		{
			this.LabelCell.Text = text;
			// Adds a new subview on each call, so reused cells stack images over older ones.
			UIImageView img = new UIImageView(image);
			// Uses ImageCell's own frame as the frame of its subview.
			img.Frame = new RectangleF(ImageCell.Frame.Location,ImageCell.Frame.Size);
			ImageCell.AddSubview(img);
		}
		
		void ReleaseDesignerOutlets ()
		{
			if (ImageCell != null) {
				ImageCell.Dispose ();
				ImageCell = null;
			}
			
			if (LabelCell != null) {
				LabelCell.Dispose ();
				LabelCell = null;
			}
		}
	}
}

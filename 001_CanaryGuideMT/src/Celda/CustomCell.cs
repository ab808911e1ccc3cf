using System;
using MonoTouch.UIKit;
using MonoTouch.Foundation;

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
			// A reused cell keeps its one image view and only changes the picture.
			UIImageView img = ImageCell.Subviews.Length > 0 ? (UIImageView)ImageCell.Subviews[0] : null;
			if (img == null)
				ImageCell.AddSubview(img = new UIImageView());
			img.Image = image;
			// The image fills ImageCell, in ImageCell's own coordinate space.
			img.Frame = ImageCell.Bounds;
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

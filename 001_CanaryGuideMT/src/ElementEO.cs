/*
 * A white-on-black string row that raises ElementTappedHandle with itself as sender before
 * MonoTouch.Dialog's own selection handling. The filter screens cast the sender back to ElementEO
 * to read the tapped caption.
 */
using System;
using MonoTouch.Dialog;
using MonoTouch.UIKit;

namespace CanaryGuideMT
{
	public delegate void ElementTapped (object sender);
	
	public class ElementEO : StyledStringElement
	{
		public event ElementTapped ElementTappedHandle;

		public string CaptionText { get; set; }

		public ElementEO (String caption) : base(caption)
		{
			this.BackgroundColor = UIColor.Black ;
			this.TextColor = UIColor.White;
			this.CaptionText = caption;
		}

		public override void Selected (DialogViewController dvc, UITableView tableView, MonoTouch.Foundation.NSIndexPath indexPath)
		{
			ElementTappedHandle(this);

			base.Selected (dvc, tableView, indexPath);
		}
	}
}

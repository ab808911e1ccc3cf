/*
 * Declares a parameterless, void completion callback type for the weather code.
 */
using MonoTouch.UIKit;
using MonoTouch.Foundation;

namespace GuideLibrary.Weather
{
	public delegate void DownloadComplete();	
}

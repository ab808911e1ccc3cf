/*
 * Multiline row for one day's forecast, with that day's icon; day Mon, min 18, max 25 and
 * condition Sunny give ' Mon \n Min:18 Max:25 \n Sunny'.
 */
using System.Linq;
using GuideLibrary.Weather;
using MonoTouch.Dialog;
using MonoTouch.UIKit;

namespace CanaryGuideMT
{
	public class RootWeather : StyledMultilineElement
	{
		Tiempo t; 
		string _texto;
		UIImage _img;
		public RootWeather (Tiempo t) : base(null)
		{
			this.t = t;
			this._texto = string.Format(" {0} \n Min:{1} Max:{2} \n {3}", t.Dia, t.Min,t.Max,t.Condicion);
			Image = t.Icon;
			base.Caption = _texto;
			base.BackgroundColor = UIColor.GroupTableViewBackgroundColor;
		}
	}
}

/*
 * Holds one weather entry: an icon image plus the day, minimum, maximum and condition, all kept as
 * strings.
 */
using System;
using MonoTouch.UIKit;
using MonoTouch.Foundation;

namespace GuideLibrary.Weather
{
	public class Tiempo
	{
		public Tiempo ()
		{
		}
		public UIImage Icon { get; set;}
		public String Dia { get; set;}
		public String Min { get; set;}
		public String Max { get; set;}
		public String Condicion { get; set;}
	}
}

using System;
using System.Linq;
using MonoTouch.UIKit;

namespace CanaryGuideMT
{
	/// <summary>
	/// Process entry point; hands control to UIKit, which creates the delegate registered under the
	/// name "AppDelegate".
	/// </summary>
	public class Application
	{
		// This is the main entry point of the application.
		static void Main (string[] args)
		{
			// if you want to use a different Application Delegate class from "AppDelegate"
			// you can specify it here.
			UIApplication.Main (args, null, "AppDelegate");
		}
	}
}

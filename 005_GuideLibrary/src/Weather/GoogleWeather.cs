/*
 * Downloads a weather forecast for a location, turns the XML reply into Tiempo entries and tells
 * subscribers when done. getTime only starts an asynchronous request; WebClient_DownloadCompleted
 * then replaces Temperaturas with a new list, fills it and calls the delegate in d, which the
 * event accessors update without locks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MonoTouch.MapKit;
using GuideLibrary.Places;
using MonoTouch.UIKit;
using MonoTouch.Foundation;
using System.Net;
using System.Xml.Linq;

namespace GuideLibrary.Weather
{
	public class GoogleWeather
	{
		private DownloadComplete d;
		/// <summary>
		/// Address of the weather service, also the host of its icons; the environment variable
		/// CANARYGUIDE_SERVICIOS can point it elsewhere, e.g. http://127.0.0.1:8095.
		/// </summary>
		public static string Servidor = Environment.GetEnvironmentVariable("CANARYGUIDE_SERVICIOS") ?? "http://www.google.com";
		
		//Constructor
		public GoogleWeather()
		{
		
		}
		
		//Getters y Setters de los atributos
		public List<Tiempo> Temperaturas{
			get;
			set;
		}
		
		public void getTime (string localizacion){
			WebClient WebClient1 = new WebClient();			
			WebClient1.DownloadStringCompleted += new DownloadStringCompletedEventHandler(WebClient_DownloadCompleted);
			// The location goes into the query string exactly as given, asking for Spanish text in
			// UTF-8.
			WebClient1.DownloadStringAsync(new Uri(Servidor+"/ig/api?weather="+localizacion+"&hl=es&oe=utf-8"));
		}
		
		protected void WebClient_DownloadCompleted(object sender, DownloadStringCompletedEventArgs e){
			
			// On error, Temperaturas keeps its previous list and no subscriber is called.
			if (e.Error != null)
				return;
			
			Temperaturas = new List<Tiempo>{};
			
			XElement xmlTemp = XElement.Parse(e.Result);
			foreach(XElement AddressPart in xmlTemp.Descendants("forecast_conditions")){	
				Tiempo t = new Tiempo();
				//Elementos del tiempo:
				t.Dia = AddressPart.Element("day_of_week").Attribute("data").Value;
				t.Max = AddressPart.Element("high").Attribute("data").Value;
				t.Min = AddressPart.Element("low").Attribute("data").Value;
				t.Condicion = AddressPart.Element("condition").Attribute("data").Value;
				string icon_url = Servidor+"/"+AddressPart.Element("icon").Attribute("data").Value;
				
				// Each icon is downloaded synchronously inside the handler, one per forecast
				// entry, before moving on.
				t.Icon = UIImage.LoadFromData(NSData.FromArray(new WebClient().DownloadData(icon_url)));
				
				Temperaturas.Add(t);
			}
			// Copying d to a local means a subscriber removed on another thread cannot turn it
			// null between the check and the call.
			DownloadComplete handler = d;
			if (handler != null)
				handler();
		}
		
		public event DownloadComplete EDownloadComplete{
			add {
				//Controlamos el thread
				DownloadComplete prev;
				DownloadComplete actual;
				// Builds the new delegate from a snapshot of d; CompareExchange stores it only if
				// d still equals that snapshot, otherwise another thread changed d and the loop
				// retries.
				do {
					prev = d;
					DownloadComplete comb = (DownloadComplete)Delegate.Combine(prev, value);
					actual = Interlocked.CompareExchange(ref d, comb, prev);
				} while (actual != prev);
			} remove {
				DownloadComplete prev;
				DownloadComplete actual;
				do {
					prev = d;
					DownloadComplete comb = (DownloadComplete)Delegate.Remove(prev, value);
					actual = Interlocked.CompareExchange(ref d, comb, prev);
				} while (actual != prev);
			} 
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Linq;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace GuideLibrary.Places
{
	/// <summary>
	/// A place returned by the search; isLoad becomes true once its details reply has been parsed.
	/// </summary>
	public class Place
	{
		public Place ()
		{
			isLoad = false;
		}
		public UIImage Icon { get; set;}
		public string Nombre { get; set;}
		public string Reference { get; set;}
		public List<string> Tipo { get; set;}
		public string Latitud { get; set;}
		public string Longitud { get; set;}
		public string Url { get; set;}
		public double Rating { get; set;}
		public bool isLoad { get; set;}
		/// <summary>
		/// Takes the place's url from the "result" element and then starts the image lookup for
		/// that page.
		/// </summary>
		public void Detalles_DownloadStringCompleted (object sender, DownloadStringCompletedEventArgs e) 
		{
			// On a failed download nothing changes and isLoad stays false.
			if(e.Error != null)
				return;
			XElement rootElement = XElement.Parse (e.Result);
			foreach (XElement col in rootElement.Nodes()) {
				if (!col.Name.LocalName.Equals ("result"))
					continue;
				Url = col.Element ("url").Value;
				obtenerUrlImagen(Url);
				isLoad=true;
			}
		}
		/// <summary>
		/// Loads the place page asynchronously; empty or null urls are ignored.
		/// </summary>
		private void obtenerUrlImagen(string url)
		{
			if(string.IsNullOrEmpty(url)) 
				return; 
			var request = (HttpWebRequest) System.Net.WebRequest.Create(url);
			// A mobile browser user agent is sent so the page comes back in the form the markup
			// search below expects.
			request.UserAgent = "Mozilla/4.0 (compatible; MSIE 4.01; Windows CE; Smartphone; 176x220)"; 
			request.BeginGetResponse(new AsyncCallback(GetRequestURLAndSetImage), request); 
		}
		private void GetRequestURLAndSetImage(IAsyncResult result) {

			var request = (HttpWebRequest)result.AsyncState;
			string src;
			try
			{
				using (var response = request.EndGetResponse(result))
				using (var reader = new StreamReader(response.GetResponseStream()))
					src = reader.ReadToEnd();
			}
			catch (WebException)
			{
				// No page (network failure or an error status): the icon from the search stays.
				return;
			}

			// Looks for the first image tag with this class in the page source.
			int index = src.IndexOf("<img class=\"paupyn\"");
			if(index!=-1){
				// Takes up to 100 characters from the tag and the fourth piece when split on
				// quotes, which is the value of the second attribute.
				string imgUrl = src.Substring(index,Math.Min(100,src.Length-index)).Split(new char[]{'"'})[3];
				// Only images whose url contains "panoramio" replace the icon; any other image
				// leaves the search icon in place.
				if(!imgUrl.Contains("panoramio"))
					return;
				try
				{
					Icon = UIImage.LoadFromData(NSData.FromArray(new WebClient().DownloadData(imgUrl)));
				}
				catch (WebException)
				{
					// No photo: the icon from the search stays.
				}
			}
		}
	}
}

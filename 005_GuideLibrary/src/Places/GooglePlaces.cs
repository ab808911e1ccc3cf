/*
 * Queries a places search service over HTTP, turns its XML reply into Place objects and tells
 * listeners through ESearchDownloadComplete when the list is ready. getSearch starts an
 * asynchronous download, and its handler fills sitios and fetches each icon. getDetails passes the
 * detail reply straight to the chosen Place to parse. Filtering reads sitios and records each
 * filter in filtrosAplicados, and every read of sitios empties that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace GuideLibrary.Places
{
	public delegate void SearchDownloadComplete();
	public delegate void DetailsDownloadComplete();

	public class GooglePlaces
	{
		const string KEY = "YOUR_API_KEY";
		/// <summary>
		/// Address of the places service; the environment variable CANARYGUIDE_SERVICIOS can point
		/// it elsewhere, e.g. http://127.0.0.1:8095.
		/// </summary>
		public static string Servidor = Environment.GetEnvironmentVariable("CANARYGUIDE_SERVICIOS") ?? "https://maps.googleapis.com";
		private List<Place> _places;
		public event SearchDownloadComplete ESearchDownloadComplete;
		public event DetailsDownloadComplete EDetailsDownloadComplete;

		public GooglePlaces ()
		{
			filtrosAplicados = new List<string>();
		}

		public List<Place> sitios 
		{
			get 
			{
				// Every read clears the filter history, including the sitios.Add calls made while
				// results are parsed.
				filtrosAplicados = new List<string>();
				return _places;
			}
			set{_places=value;}
		}
		public Place sitioDetalle { get; set; }
		public List<string> filtrosAplicados { get; set; }
		public void getSearch(double latitud, double longitud,string tipos = "restaurant|bar|food|gym|health|hospital|pharmacy")
		{
			// ToString follows the current culture, so a value shown as 28,279818 becomes
			// 28.279818 in the query. The language code comes from GestionGuide.Instance.Cod.
			string url = string.Format(Servidor + "/maps/api/place/search/xml?location={0},{1}&types={2}&language={3}&radius=520000&sensor=false&key={4}",latitud.ToString().Replace(',','.'),longitud.ToString().Replace(',','.'),tipos,GestionGuide.Instance.Cod,KEY);
			WebClient busqueda = new WebClient();
			busqueda.DownloadStringCompleted += new System.Net.DownloadStringCompletedEventHandler(Busqueda_DownloadStringCompleted);
			busqueda.DownloadStringAsync(new Uri(url));
		}
		void Busqueda_DownloadStringCompleted (object sender, System.Net.DownloadStringCompletedEventArgs e)
		{
			// On a failed download sitios keeps its old list and no event is raised.
			if(e.Error != null)
				return;
			
			sitios = new List<Place>();
			XElement rootElement = XElement.Parse (e.Result);
			// Only result elements become places; other children of the root are skipped.
			foreach (XElement col in rootElement.Nodes()) {
				if (!col.Name.LocalName.Equals ("result"))
					continue;
				Place p = new Place();
				IEnumerable<XElement> types = col.Elements("type");
				p.Tipo = new List<string>();
				foreach(var type in types)
				{
					p.Tipo.Add(type.Value);
				}
				p.Reference = col.Element ("reference").Value;
				p.Nombre = col.Element ("name").Value;
				p.Latitud = col.Element ("geometry").Element ("location").Element ("lat").Value;
				p.Longitud = col.Element ("geometry").Element ("location").Element ("lng").Value;
				string imgUrl = col.Element ("icon").Value;
				// Each icon is fetched synchronously here, one blocking request per result, before
				// the event fires. A failed icon download throws out of this handler.
				p.Icon = UIImage.LoadFromData(NSData.FromArray(new WebClient().DownloadData(imgUrl)));
				sitios.Add (p);
			}

			// Raised only when a subscriber is attached.
			if(ESearchDownloadComplete != null)
				ESearchDownloadComplete();
		}
		public void getDetails(Place place)
		{
			sitioDetalle = place;
			string url = string.Format(Servidor + "/maps/api/place/details/xml?reference={0}&sensor=true&key={1}", place.Reference,KEY);
			WebClient busqueda = new WebClient();
			// The reply goes to the Place's own handler, which fills Url and sets isLoad; this
			// class does not parse it.
			busqueda.DownloadStringCompleted += new System.Net.DownloadStringCompletedEventHandler(place.Detalles_DownloadStringCompleted);
			busqueda.DownloadStringAsync(new Uri(url));
		}
		public List<Place> getPlaceWithFilter(string filter)
		{
			// Reading sitios starts a new filter list, so it is read before the filter is recorded.
			return getPlaceWithFilter(filter, sitios);
		}
		/// <summary>
		/// Matching is exact membership in Tipo, so filter "bar" keeps a place typed bar but not
		/// one typed only bars. Passing an earlier result narrows it further and adds another entry
		/// to filtrosAplicados.
		/// </summary>
		public List<Place> getPlaceWithFilter(string filter,List<Place> places)
		{
			filtrosAplicados.Add(filter);
			return places.Where (p => p.Tipo.Contains (filter)).ToList();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Device.Location;
using Microsoft.Phone.Controls.Maps;
using GuideLibrary.Places;
using GuideLibrary;

namespace CanaryGuide
{
    public partial class FichaPlaces : PhoneApplicationPage
    {
        public FichaPlaces()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The reference comes from the Places list's navigation URI and is matched against the
            // already downloaded sitios; after a resume they may not be there, and the page stays
            // empty.
            string reference = NavigationContext.QueryString["reference"];
            Place place = (GestionGuide.Instance.GooglePlaces.sitios ?? new List<Place>()).FirstOrDefault(p => p.Reference.Equals(reference));
            if (place == null)
                return;
            // Set before posicionMapa, which reads the place back from DataContext. The header
            // binding to Nombre also uses it.
            base.DataContext = place;
            posicionMapa();
            gifImage.Source = place.Icon;
        }

        private void posicionMapa()
        {
            Place place = (Place)base.DataContext;
            // The service writes coordinates with a dot, whatever the phone's culture.
            GeoCoordinate point = new GeoCoordinate(Double.Parse(place.Latitud, CultureInfo.InvariantCulture), Double.Parse(place.Longitud, CultureInfo.InvariantCulture));
            this.BingMap.Center = point;
            this.BingMap.ZoomLevel = 11;
            Pushpin pin = new Pushpin();
            pin.Content = place.Nombre;
            pin.Location = point;
            this.BingMap.Children.Add(pin);
            // The user's pin is added only when a position is known. No message is shown here,
            // unlike on the points-of-interest page.
            if (Mobile.Instance.Coordenadas != null)
            {
                pin = new Pushpin();
                pin.Content = "Tu localizacion";
                pin.Location = Mobile.Instance.Coordenadas.Location;
                this.BingMap.Children.Add(pin);
            }
        }
    }

}

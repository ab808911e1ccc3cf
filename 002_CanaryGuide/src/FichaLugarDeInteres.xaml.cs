/*
 * Detail page for one LugarDeInteres. OnNavigatedTo takes the id from the navigation query, finds
 * the matching place in GestionGuide.Instance.LugaresDeInteres and makes it the DataContext.
 * posicionMapa then centres the map on the place with a pin, and adds a second pin for the phone's
 * position when that position is known.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Device.Location;
using Microsoft.Phone.Controls.Maps;
using GuideLibrary;

namespace CanaryGuide
{
    public partial class FichaLugarDeInteres : PhoneApplicationPage
    {
        public FichaLugarDeInteres()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            int id = int.Parse(NavigationContext.QueryString["id"]);
            // This must run before posicionMapa, which reads the place back from DataContext.
            // First throws if no place has this id, and int.Parse throws if the id is not a
            // number.
            base.DataContext = GestionGuide.Instance.LugaresDeInteres.First(lt => lt.Id == id);
            posicionMapa();
        }

        private void posicionMapa()
        {
            LugarDeInteres place = (LugarDeInteres)base.DataContext;
            // Coordinates are stored with a dot, whatever the phone's culture.
            GeoCoordinate point = new GeoCoordinate(Double.Parse(place.Latitud, CultureInfo.InvariantCulture), Double.Parse(place.Longitud, CultureInfo.InvariantCulture));
            this.BingMap.Center = point;
            this.BingMap.ZoomLevel = 11;
            Pushpin pin = new Pushpin();
            pin.Location = point;
            this.BingMap.Children.Add(pin);
            // Without a known position, only the place's pin is shown and the user is told.
            if (Mobile.Instance.Coordenadas == null)
                MessageBox.Show("No se puede acceder a su posicion");
            else
            {
                pin = new Pushpin();
                pin.Location = Mobile.Instance.Coordenadas.Location;
                this.BingMap.Children.Add(pin);
            }
        }
    }
}

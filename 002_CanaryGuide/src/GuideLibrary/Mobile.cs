using System.Device.Location;

namespace GuideLibrary
{
    public class Mobile
    {
        private static readonly Mobile _instance;

        static Mobile()
        {

            // Created before the watcher starts, because the PositionChanged handler writes
            // through _instance.
            _instance = new Mobile();

            GeoCoordinateWatcher _gpsWatcher =
                new GeoCoordinateWatcher();
            // In metres.
            _gpsWatcher.MovementThreshold = 20;
            _gpsWatcher.PositionChanged +=
                gpsWatcher_PositionChanged;
            _gpsWatcher.Start();
            // Start does not wait for a fix: an unknown first position is left null, which the
            // pages read as no position, until the handler replaces it.
            _instance.Coordenadas = _gpsWatcher.Position.Location.IsUnknown ? null : _gpsWatcher.Position;
        }

        public static Mobile Instance
        {
            get
            {
                return _instance;
            }
        }

        private GeoPosition<GeoCoordinate> g;

        public GeoPosition<GeoCoordinate> Coordenadas
        {
            get { return g; }
            set { g = value; }
        }

        static void gpsWatcher_PositionChanged(object sender,
            GeoPositionChangedEventArgs<GeoCoordinate> e)
        {

            _instance.Coordenadas = e.Position;
        }

    }
}

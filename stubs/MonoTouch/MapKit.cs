// Stand-in for MonoTouch.MapKit and MonoTouch.CoreLocation (the iOS map and location
// frameworks): a map holds its region and annotations and draws no tiles; there is no device
// position, so no user location is ever added.
using System;
using System.Collections.Generic;
using MonoTouch.Foundation;
using MonoTouch.UIKit;

namespace MonoTouch.CoreLocation
{
    public struct CLLocationCoordinate2D
    {
        public double Latitude;
        public double Longitude;

        public CLLocationCoordinate2D(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}

namespace MonoTouch.MapKit
{
    using MonoTouch.CoreLocation;

    /// <summary>
    /// Only red is defined here; MapKit also has green and purple pins.
    /// </summary>
    public enum MKPinAnnotationColor { Red }

    public struct MKCoordinateSpan
    {
        public double LatitudeDelta;
        public double LongitudeDelta;

        public MKCoordinateSpan(double latitudeDelta, double longitudeDelta)
        {
            LatitudeDelta = latitudeDelta;
            LongitudeDelta = longitudeDelta;
        }
    }

    public struct MKCoordinateRegion
    {
        public CLLocationCoordinate2D Center;
        public MKCoordinateSpan Span;

        public MKCoordinateRegion(CLLocationCoordinate2D center, MKCoordinateSpan span)
        {
            Center = center;
            Span = span;
        }

        /// <summary>
        /// A degree of latitude is about 111 km; a degree of longitude shrinks with the cosine of
        /// the latitude.
        /// </summary>
        public static MKCoordinateRegion FromDistance(CLLocationCoordinate2D center, double latitudinalMeters, double longitudinalMeters)
        {
            const double metrosPorGrado = 111320;
            double lon = longitudinalMeters / (metrosPorGrado * Math.Cos(center.Latitude * Math.PI / 180));
            return new MKCoordinateRegion(center, new MKCoordinateSpan(latitudinalMeters / metrosPorGrado, lon));
        }
    }

    public class MKPointAnnotation : NSObject
    {
        public CLLocationCoordinate2D Coordinate { get; set; }
        public string Title { get; set; }
    }

    public class MKUserLocation : NSObject { }

    public class MKAnnotationView : UIView
    {
        /// <summary>
        /// The annotation is not kept, unlike MapKit, where the view's Annotation property holds
        /// it.
        /// </summary>
        public MKAnnotationView(NSObject annotation, string reuseIdentifier) { }

        public bool CanShowCallout { get; set; }
    }

    public class MKPinAnnotationView : MKAnnotationView
    {
        public MKPinAnnotationView(NSObject annotation, string reuseIdentifier) : base(annotation, reuseIdentifier) { }

        public MKPinAnnotationColor PinColor { get; set; }
        public bool AnimatesDrop { get; set; }
    }

    public class MKMapViewDelegate : NSObject
    {
        public virtual MKAnnotationView GetViewForAnnotation(MKMapView mapView, NSObject annotation)
        {
            return null;
        }
    }

    public class MKMapView : UIView
    {
        readonly List<NSObject> _annotations = new List<NSObject>();

        public MKMapView() { }
        public MKMapView(IntPtr handle) : base(handle) { }

        public bool ShowsUserLocation { get; set; }
        public MKMapViewDelegate Delegate { get; set; }
        public MKCoordinateRegion Region { get; private set; }
        public NSObject[] Annotations { get { return _annotations.ToArray(); } }

        public void AddAnnotation(NSObject annotation)
        {
            _annotations.Add(annotation);
        }

        /// <summary>
        /// The region is stored exactly as given; MapKit may adjust it to fit the map view's
        /// proportions.
        /// </summary>
        public void SetRegion(MKCoordinateRegion region, bool animated)
        {
            Region = region;
        }

        /// <summary>
        /// Annotation views are never scrolled away here, so none waits for reuse.
        /// </summary>
        public MKAnnotationView DequeueReusableAnnotation(string withViewIdentifier)
        {
            return null;
        }
    }
}

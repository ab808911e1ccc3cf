/*
 * Plain data holder for one day's weather: an ImageTools icon plus the day, minimum, maximum and
 * condition as strings, each property reading and writing its backing field directly with no
 * checks.
 */
using System;
using ImageTools;

namespace GuideLibrary.Weather
{
    public class Tiempo
    {
        private ExtendedImage _Icon;
        public ExtendedImage Icon { get { return _Icon; } set { _Icon = value; } }
        private String _Dia;
        public String Dia { get { return _Dia; } set { _Dia = value; } }
        private String _Min;
        public String Min { get { return _Min; } set { _Min = value; } }
        private String _Max;
        public String Max { get { return _Max; } set { _Max = value; } }
        private String _Condicion;
        public String Condicion { get { return _Condicion; } set { _Condicion = value; } }
    }
}

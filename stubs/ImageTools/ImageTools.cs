// Stand-in for the ImageTools library (ImageTools, ImageTools.IO, ImageTools.IO.Png,
// ImageTools.IO.Gif) that 004_GuideLibrary uses on Windows Phone: only the members it calls.
// An ExtendedImage keeps the address it is given; nothing is downloaded or decoded here.
using System;
using System.Collections.Generic;

namespace ImageTools
{
    public class ExtendedImage
    {
        public Uri UriSource { get; set; }
    }
}

namespace ImageTools.IO
{
    public static class Decoders
    {
        private static readonly List<Type> _decoders = new List<Type>();

        /// <summary>
        /// Registers a decoder type once; registering it again changes nothing.
        /// </summary>
        public static void AddDecoder<T>()
        {
            lock (_decoders)
                if (!_decoders.Contains(typeof(T)))
                    _decoders.Add(typeof(T));
        }
    }
}

namespace ImageTools.IO.Png
{
    public class PngDecoder { }
}

namespace ImageTools.IO.Gif
{
    public class GifDecoder { }
}

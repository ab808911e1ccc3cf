/*
 * String keys for the guide's categories and properties, kept together so lookups such as
 * gd[LGuide.LugarDeInteres] match the names the seeding script creates.
 */
using System;

namespace GuideLibrary
{
    public static class LGuide
    {
        public const String LugarDeInteres = "LugarDeInteres";
        public const String AtributoLugarDeInteres = "ALugarDeInteres";
        public const String Recurso = "Recurso";
        public const String ImagenURL = "ImagenURL";
        public const String Descripcion = "Descripcion";
        public const String Latitud = "Latitud";
        public const String Longitud = "Longitud";
    }
}

/*
 * Exposes two static strings, each equal to its own field name.
 */
namespace GuideLibrary
{
    public static class LRecursos
    {
        public static string Recurso = "Recurso";
        public static string LugarDeInteres = "LugarDeInteres";
    }
}

/*
 * Category type names used as string keys. The value of each constant is the same as its name, so
 * comparisons against stored category types match these spellings exactly.
 */
namespace CoreLibrary.Literales
{
    public static class LTipoCategoria
    {
        public const string Categoria = "Categoria";
        public const string Filtro = "Filtro";
        public const string Informacion = "Informacion";
        public const string ElementoWeb = "ElementoWeb";
        public const string PropiedadWeb = "PropiedadWeb";
        public const string Blog = "Blog";
        public const string Promocion = "Promocion";
        public const string Recurso = "Recurso";
        public const string Contacta = "Contacta";
        public const string Seccion = "Seccion";
        public const string SubSeccion = "SubSeccion";
    }
}

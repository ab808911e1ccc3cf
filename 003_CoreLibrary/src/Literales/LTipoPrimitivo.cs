/*
 * Names of primitive value types, used as string keys, plus the separator for composite values.
 */
namespace CoreLibrary.Literales
{
    public static class LTipoPrimitivo
    {
        public const string Complejo = "Complejo";
        public const string Bool = "Bool";
        public const string Int = "Int";
        public const string Text = "Text";
        public const string Date = "Date";
        public const string BoolIntText = "BoolIntText";
        /// <summary>
        /// The value is "BoolInt", not "IntBool".
        /// </summary>
        public const string IntBool = "BoolInt";
        public const string DateText = "DateText";
        public const string TStringSimple = "TStringSimple";
        /// <summary>
        /// Joins the bool, int and text parts of a TBIT value.
        /// </summary>
        public const char Separador = '|';
        public const string Categoria = "Categoria";
        public const string Recurso = "Recurso";
    }
}

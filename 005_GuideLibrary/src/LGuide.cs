namespace GuideLibrary
{
	/// <summary>
	/// Names of categories and properties shared by the seeding script and lookups; they must match
	/// the stored names exactly.
	/// </summary>
	public static class LGuide
	{
		//Informacion para las categorias y propiedades para los recursos
		public const string LugarDeInteres = "LugarDeInteres";
		/// <summary>
		/// Category holding the island and terrain flags.
		/// </summary>
		public const string AtributoLugarDeInteres = "ALugarDeInteres";
		public const string Recurso = "Recurso";

		public const string ImagenURL = "ImagenURL";
		public const string Descripcion = "Descripcion";
		public const string Latitud = "Latitud";
		public const string Longitud = "Longitud";
	}
}

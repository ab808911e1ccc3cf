namespace GuideLibrary
{
	// Los nombres de las propiedades, categorias , atributos ,... que usaremos para interactuar con LG
	public static class LRecursos
	{
		/// <summary>
		/// Names used as keys when looking up data in the store.
		/// </summary>
		public static string Recurso = "Recurso";
		public static string LugarDeInteres = "LugarDeInteres";
	}
}

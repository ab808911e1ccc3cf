/*
 * Seeds the data store with the guide's starting content and saves it. run calls the steps in a
 * fixed order. Languages come first, since descriptions and translations are keyed by the code
 * "es". The three categories follow, because the later steps index datos by category name. Then
 * come the place properties, and finally the island and type attributes and five sample places.
 * Each item is created only if a lookup by name finds nothing, so running the script again adds
 * only what is missing. A single GestionDatos.Instance.saveAll ends the run.
 */
using System;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;

namespace GuideLibrary
{
	public static class ScriptCanaryGuide
	{
		/// <summary>
		/// The order matters: putting crearAtributosVideo before crearCategorias would index
		/// datos["LugarDeInteres"] before that category has been created.
		/// </summary>
		public static void run()
		{
			crearIdiomas ();
			crearCategorias ();
			crearAtributosVideo ();
			crearElementosDePueba ();

			// If any step throws, this call is not reached.
			GestionDatos.Instance.saveAll ();
		}

		/// <summary>
		/// Creates Bool attributes in the ALugarDeInteres category, each with a Spanish label, then
		/// the sample places. The attribute names are the keys later used in Atributos[...], so
		/// they must match character for character, including the ñ in Montaña. Only ParqueNacional
		/// has a label that differs from its key.
		/// </summary>
		private static void crearElementosDePueba()
		{
			GestionDatos datos = GestionDatos.Instance;
			//Attributos
			if(datos["ALugarDeInteres"]["Tenerife"]==null)
				new Propiedad("Tenerife","Bool","ALugarDeInteres").añadirTraduccion("es","Tenerife");
			if(datos["ALugarDeInteres"]["Fuerteventura"]==null)
				new Propiedad("Fuerteventura","Bool","ALugarDeInteres").añadirTraduccion("es","Fuerteventura");
			if(datos["ALugarDeInteres"]["Lanzarote"]==null)
				new Propiedad("Lanzarote","Bool","ALugarDeInteres").añadirTraduccion("es","Lanzarote");
			if(datos["ALugarDeInteres"]["Playa"]==null)
				new Propiedad("Playa","Bool","ALugarDeInteres").añadirTraduccion("es","Playa");
			if(datos["ALugarDeInteres"]["Montaña"]==null)
				new Propiedad("Montaña","Bool","ALugarDeInteres").añadirTraduccion("es","Montaña");
			if(datos["ALugarDeInteres"]["Cueva"]==null)
				new Propiedad("Cueva","Bool","ALugarDeInteres").añadirTraduccion("es","Cueva");
			if(datos["ALugarDeInteres"]["ParqueNacional"]==null)
				new Propiedad("ParqueNacional","Bool","ALugarDeInteres").añadirTraduccion("es","Parque Nacional");
			
			//Elementos
			if(datos.Elementos.FirstOrDefault(p=>p.Nombre.Equals("El Teide"))==null)
			{
				// Only the Spanish text is filled in; English and German get no description here.
				LugarDeInteres teide = new LugarDeInteres("El Teide");
				teide.Descripcion["es"] = "El Teide (en guanche y originariamente, Echeyde o Echeide1 ) es un volcán situado en la isla de Tenerife (Islas Canarias, España). Con una altura de 3.718 metros sobre el nivel del mar y 7.500 metros sobre el lecho oceánico, es el pico más alto de España, el de cualquier tierra emergida del Océano Atlántico y el tercer mayor volcán de La Tierra desde su base en el lecho oceánico, después del Mauna Kea y el Mauna Loa, ambos en la isla de Hawaii.2 La altura del Teide convierte además a la isla de Tenerife es la décima isla más alta de todo el mundo.\n El Teide forma parte del Parque Nacional del Teide, declarado Patrimonio de la Humanidad por la UNESCO, el 28 de junio de 2007 en Christchurch (Nueva Zelanda). Es además un espacio natural protegido en la categoría de Monumento Natural que encierra el complejo volcánico Teide-Pico Viejo, un gran estratovolcán de tipo vesubiano que aún se mantiene activo a tenor de las erupciones históricas ocurridas no hace demasiado tiempo (la última, la de Narices del Teide, en 1798) y las fumarolas que emite regularmente desde su cráter.";
				// Coordinates are stored as strings with a dot as the decimal separator, the same
				// form GooglePlaces sends in its query. All five places have negative longitudes,
				// west of the prime meridian.
				teide.Latitud = "28.279818";
				teide.Longitud = "-16.633644";
				// This is a relative path, not a web address. It goes into the ImagenURL property
				// created in crearAtributosVideo.
				teide.ImagenURL = "Images/Teide.jpg";
				// Only the attributes set to true here are marked; El Teide is tagged Tenerife,
				// Montaña and ParqueNacional, and the rest keep their default value.
				teide.Atributos["Tenerife"].Valor = true;
				teide.Atributos["Montaña"].Valor = true;
				teide.Atributos["ParqueNacional"].Valor = true;
			}
			if(datos.Elementos.FirstOrDefault(p=>p.Nombre.Equals("Grandes Playas"))==null)
			{
				LugarDeInteres corralejo = new LugarDeInteres("Grandes Playas");
				corralejo.Descripcion["es"] = "Las Grandes Playas son un conjunto de playas de Corralejo (La Oliva), en el municipio de La Oliva, de la isla de Fuerteventura. Está formada por las playas de:Los Martos,El Viejo,Larga,El Pozo,El Caserón Comprende en total una longitud de 3 kilómetros y medio y gran parte de ellas se encuentran dentro del Parque Natural de las Dunas de Corralejo, un bello y excepcional paraje natural. También se las conoce como las playas de los hoteles, debido a unos hoteles que son la única construcción dentro del paraje natural, que han sido muy discutidos por su emplazamiento.Varias de las playas son nudistas, y algunas cuentan con pequeñas fortificaciones con cantos rodados y rocas a modo de cuevas o resguardos y como la mayoría de las playas naturales de la isla, son muy protegidas y cuidadas por los isleños.Debido a su gran extensión, la ocupación es baja, pese a ser uno de los lugares que más gente atrae. Tanto locales, como turistas.Se dan unas condiciones muy favorables para la práctica de los tres deportes acuáticos preferidos en la isla, como son, el surf, el windsurf y el kitesurf.";
				corralejo.Latitud = "28.71912";
				corralejo.Longitud = "-13.840928";
				corralejo.ImagenURL = "Images/Corralejo.jpg";
				corralejo.Atributos["Fuerteventura"].Valor = true;
				corralejo.Atributos["Playa"].Valor = true;
			}
			if(datos.Elementos.FirstOrDefault(p=>p.Nombre.Equals("Playa de las Vistas"))==null)
			{
				LugarDeInteres lasVistas = new LugarDeInteres("Playa de las Vistas");
				lasVistas.Descripcion["es"] = "La Playa de Las Vistas es una playa artificial localizada en el sur de Tenerife (Canarias, España). Es una de las playas que conforman la zona turística de Los Cristianos en el término municipal de Arona.Es una playa muy frecuentada tanto por residentes como por visitantes. Dispone de servicio de sombrillas, hamacas, duchas, aseos y socorristas. Mediante un paseo marítimo se encuentra conectada con las vecinas playas de Los Cristianos y El Camisón y a la zona turística anexa de Playa de Las Américas. En el centro de la playa emerge una isla artificial que actúa a modo de fuente despidiendo agua a su alrededor. También existe la posibilidad de alquilar diferentes servicios de deportes y actividades acuáticas.Esta playa ha sido galardonada con la Bandera Azul por la Fundación Europea Ambiental (FEEE) durante varios años.";
				lasVistas.Latitud = "28.049561";
				lasVistas.Longitud = "-16.71454";
				lasVistas.ImagenURL = "Images/LasVistas.jpg";
				lasVistas.Atributos["Tenerife"].Valor = true;
				lasVistas.Atributos["Playa"].Valor = true;
			}
			if(datos.Elementos.FirstOrDefault(p=>p.Nombre.Equals("Timanfaya"))==null)
			{
				LugarDeInteres lasVistas = new LugarDeInteres("Timanfaya");
				lasVistas.Descripcion["es"] = "El parque nacional de Timanfaya se encuentra en los municipios de Yaiza y Tinajo de la isla de Lanzarote, Islas Canarias.Fue declarado Parque Nacional el 9 de agosto de 1974. Ocupa una extensión de 51,07km² del suroeste de la isla. Se trata de un parque de origen volcánico. Las últimas erupciones se produjeron en el siglo XVIII, entre los años 1730 y 1736. Cuenta con más de 25 volcanes, siendo algunos emblemáticos, tales como las Montañas del Fuego, Montaña Rajada o la Caldera del Corazoncillo. Aún presenta actividad volcánica, existiendo puntos de calor en la superficie que alcanzan los 100-120C y 600C a 13 metros de profundidad.Este hábitat volcánico se encuentra en las primeras etapas de la sucesión ecológica (en total se encuentran unas 180 especies vegetales), por lo que es un lugar excelente para el estudio de los procesos de colonización y sucesión.En 1993, Unesco le otorgó la calificación de Reserva de la Biosfera a toda la isla. También es Zona de Especial Protección para las Aves (1994).";
				lasVistas.Latitud = "29.01324";
				lasVistas.Longitud = "-13.734627";
				lasVistas.ImagenURL = "Images/Timanfaya.jpg";
				lasVistas.Atributos["Lanzarote"].Valor = true;
				lasVistas.Atributos["Montaña"].Valor = true;
				lasVistas.Atributos["ParqueNacional"].Valor = true;
			}
			// Tagged Lanzarote and Cueva; this is the only sample place that uses the Cueva
			// attribute.
			if(datos.Elementos.FirstOrDefault(p=>p.Nombre.Equals("La Cueva de los Verdes"))==null)
			{
				LugarDeInteres lasVistas = new LugarDeInteres("La Cueva de los Verdes");
				lasVistas.Descripcion["es"] = "La Cueva de los Verdes forma parte de un tubo volcánico situado al norte de la isla de Lanzarote, en el Archipiélago Canario (España). Se formó durante la erupción del Volcán de La Corona, hace aproximadamente 5000 años (erupción anterior a Timanfaya), cuando las lavas muy fluidas descendieron por debajo de lavas más compactas creando una gran cavidad alargada. El tubo tiene una longitud total de siete kilómetros desde el volcán de la Corona hasta la costa, prologándose su recorrido bajo el mar en el conocido como Túnel de la Atlántida durante 1500 metros, siendo así porque el nivel del mar (durante la última glaciación) estaba 80 metros por debajo del nivel actual, convirtiéndolo así en el túnel volcánico más largo del mundo.En la parte más cercana a la costa de dicho tubo volcánico, se sitúan los Jameos del agua.La cueva fue utilizada por la población local para refugiarse de los ataques de corsarios berberiscos que periódicamente asolaban la isla, recibiendo el nombre de Cueva de los Verdes, porque la familia Verdes era la propietaria de las tierras en las que se encuentra la cueva.En el año 1964 se realizaron intervenciones de iluminación en el interior de la gruta para que pudiera ser visitada. Desde entonces forma parte de la red de Centros de Arte, Cultura y Turismo pertenecientes al Cabildo de Lanzarote. En su interior cuenta con un auditorio y rincones denominados como la sala de las estetas, la garganta de la muerte o la puerta mora. También se puede encontrar estafilitos y las líneas que indican los niveles de lava.En la cueva se encuentra ubicado además el núcleo principal de la estación geodinámica de Lanzarote";
				lasVistas.Latitud = "29.161606";
				lasVistas.Longitud = "-13.439198";
				lasVistas.ImagenURL = "Images/CuevaVerdes.jpg";
				lasVistas.Atributos["Lanzarote"].Valor = true;
				lasVistas.Atributos["Cueva"].Valor = true;
			}
		}
		/// <summary>
		/// Adds four TStringSimple properties to the LugarDeInteres category. Their names equal the
		/// LGuide constants ImagenURL, Longitud, Latitud and Descripcion. The lookups go through
		/// datos["LugarDeInteres"], so crearCategorias must run first.
		/// </summary>
		private static void crearAtributosVideo()
		{
			GestionDatos datos = GestionDatos.Instance;

			//Propiedades de los recursos
			//LugarDeInteres
			if(datos["LugarDeInteres"]["ImagenURL"]==null)
				new Propiedad("ImagenURL","TStringSimple","LugarDeInteres");
			if(datos["LugarDeInteres"]["Longitud"]==null)
				new Propiedad("Longitud","TStringSimple","LugarDeInteres");
			if(datos["LugarDeInteres"]["Latitud"]==null)
				new Propiedad("Latitud","TStringSimple","LugarDeInteres");
			if(datos["LugarDeInteres"]["Descripcion"]==null)
				new Propiedad("Descripcion","TStringSimple","LugarDeInteres");
		}
		/// <summary>
		/// Creates the LugarDeInteres, Recurso and ALugarDeInteres categories by name, then a
		/// Categoria-typed property named LugarDeInteres inside the LugarDeInteres category. The
		/// checks here use LGuide constants, while later lookups write the same text as literals,
		/// so the two must stay equal.
		/// </summary>
		private static void crearCategorias()
		{
			GestionDatos datos = GestionDatos.Instance;
			if(datos[LGuide.LugarDeInteres]==null)
				new Categoria(LGuide.LugarDeInteres);
			// The name comes from LRecursos.Recurso, not from LGuide.Recurso.
			if(datos[LRecursos.Recurso]==null)
				new Categoria(LRecursos.Recurso);
			if(datos[LGuide.AtributoLugarDeInteres]==null)
				new Categoria(LGuide.AtributoLugarDeInteres);
			//Propiedades para la buqueda 
			//LugarDeInteres
			if(datos["LugarDeInteres"]["LugarDeInteres"]==null)
				new Propiedad("LugarDeInteres","Categoria","LugarDeInteres");
		}
		/// <summary>
		/// Adds Spanish, English and German with Ids 1, 2 and 3, but only when the store holds no
		/// languages at all. A store with any language, even one of these, gets none of them added.
		/// </summary>
		private static void crearIdiomas()
		{
			GestionDatos datos = GestionDatos.Instance;
			//Crear idiomas
			if(datos.Idiomas.Count() == 0)
			{
				Idioma esp= new Idioma();
				// Each language has its own Id, which the values and translations refer to.
				esp.Id=1;
				// This code is the key later used by Descripcion["es"] and añadirTraduccion("es",
				// ...).
				esp.Cod="es";
				esp.Nombre="Español";
				datos.guardarIdioma(esp);
				Idioma en= new Idioma();
				en.Id=2;
				en.Cod="en";
				en.Nombre="Ingles";
				datos.guardarIdioma(en);
				Idioma de= new Idioma();
				de.Id=3;
				de.Cod="de";
				de.Nombre="Aleman";
				datos.guardarIdioma(de);
			}
		}
	}
}

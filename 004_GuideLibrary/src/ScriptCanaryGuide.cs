/*
 * Seeds the shared GestionDatos store with the guide's languages, categories, place properties,
 * place attributes and five sample places, then saves it. run is the only public entry and calls
 * the steps in a fixed order before a single saveAll. Every step first looks up what it would
 * create and skips anything already present, so a second run adds only missing entries, and places
 * are matched by name alone. The order matters because later steps index gd[category][property],
 * which would fail if the category from crearCategorias were still null.
 */
using System;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using GuideLibrary.Places;

namespace GuideLibrary
{
    public static class ScriptCanaryGuide
    {

        public static void run()
        {
            // Runs first so the "es" language is present before the translations and descriptions
            // keyed by that code are added in later steps.
            crearIdiomas();
            crearCategorias();
            // Creates the Descripcion, Latitud, Longitud and ImagenURL properties that the sample
            // places below fill in.
            crearAtributosVideo();

            crearElementosDePueba();

            // One save covers the output of all four steps.
            GestionDatos.Instance.saveAll();
        }

        /// <summary>
        /// Creates the yes/no attributes a place can carry, then each sample place with its
        /// description, coordinates, image path and applicable attributes set to true.
        /// </summary>
        private static void crearElementosDePueba()
        {
            GestionDatos gd = GestionDatos.Instance;

            // Attributes are Bool properties filed under the ALugarDeInteres category; each is
            // created only when missing and gets a Spanish translation, which for ParqueNacional
            // is the spaced form "Parque Nacional".
            if (gd["ALugarDeInteres"]["Tenerife"] == null)
                new Propiedad("Tenerife", "Bool", "ALugarDeInteres").añadirTraduccion("es", "Tenerife");

            if (gd["ALugarDeInteres"]["Fuerteventura"] == null)
                new Propiedad("Fuerteventura", "Bool", "ALugarDeInteres").añadirTraduccion("es", "Fuerteventura");

            if (gd["ALugarDeInteres"]["Lanzarote"] == null)
                new Propiedad("Lanzarote", "Bool", "ALugarDeInteres").añadirTraduccion("es", "Lanzarote");

            if (gd["ALugarDeInteres"]["Playa"] == null)
                new Propiedad("Playa", "Bool", "ALugarDeInteres").añadirTraduccion("es", "Playa");

            if (gd["ALugarDeInteres"]["Montaña"] == null)
                new Propiedad("Montaña", "Bool", "ALugarDeInteres").añadirTraduccion("es", "Montaña");

            if (gd["ALugarDeInteres"]["Cueva"] == null)
                new Propiedad("Cueva", "Bool", "ALugarDeInteres").añadirTraduccion("es", "Cueva");

            if (gd["ALugarDeInteres"]["ParqueNacional"] == null)
                new Propiedad("ParqueNacional", "Bool", "ALugarDeInteres").añadirTraduccion("es", "Parque Nacional");


            // Reused for every place and only assigned inside a guard, so a place already stored
            // is not touched again.
            LugarDeInteres l;

            #region ElTeide
            // A place counts as present when any element, of any category, has exactly this
            // Nombre; String.Equals is case-sensitive, so "el teide" would not match.
            if (gd.Elementos.FirstOrDefault(p => p.Nombre.Equals("El Teide")) == null)
            {
                l = new LugarDeInteres("El Teide");

                // Descripcion is indexed by language code; only the Spanish text is seeded and
                // other languages are left unset.
                l.Descripcion["es"] = "El Teide (en guanche y originariamente, Echeyde o Echeide1 ) es un volcán situado en la isla de Tenerife (Islas Canarias, España). Con una altura de 3.718 metros sobre el nivel del mar y 7.500 metros sobre el lecho oceánico, es el pico más alto de España, el de cualquier tierra emergida del Océano Atlántico y el tercer mayor volcán de La Tierra desde su base en el lecho oceánico, después del Mauna Kea y el Mauna Loa, ambos en la isla de Hawaii.2 La altura del Teide convierte además a la isla de Tenerife es la décima isla más alta de todo el mundo.\n El Teide forma parte del Parque Nacional del Teide, declarado Patrimonio de la Humanidad por la UNESCO, el 28 de junio de 2007 en Christchurch (Nueva Zelanda). Es además un espacio natural protegido en la categoría de Monumento Natural que encierra el complejo volcánico Teide-Pico Viejo, un gran estratovolcán de tipo vesubiano que aún se mantiene activo a tenor de las erupciones históricas ocurridas no hace demasiado tiempo (la última, la de Narices del Teide, en 1798) y las fumarolas que emite regularmente desde su cráter.";
                // Coordinates are decimal degrees kept as strings, matching the TStringSimple type
                // given to Latitud and Longitud; a negative longitude such as -16.633644 lies west
                // of Greenwich.
                l.Latitud = "28.279818";
                l.Longitud = "-16.633644";
                // Relative image path, stored as text like the coordinates.
                l.ImagenURL = "Images/Teide.jpg";

                // Atributos is indexed by the attribute names created at the top of this method,
                // so each key must match one of them; only the applicable attributes are set to
                // true.
                l.Atributos["Tenerife"].Valor = true;
                l.Atributos["Montaña"].Valor = true;
                l.Atributos["ParqueNacional"].Valor = true;
            }
            #endregion

            #region GrandesPlayas
            // Same pattern as El Teide: guarded by name, then description, coordinates, image and
            // attributes.
            if (gd.Elementos.FirstOrDefault(p => p.Nombre.Equals("Grandes Playas")) == null)
            {
                l = new LugarDeInteres("Grandes Playas");

                l.Descripcion["es"] = "Las Grandes Playas son un conjunto de playas de Corralejo (La Oliva), en el municipio de La Oliva, de la isla de Fuerteventura. Está formada por las playas de:Los Martos,El Viejo,Larga,El Pozo,El Caserón Comprende en total una longitud de 3 kilómetros y medio y gran parte de ellas se encuentran dentro del Parque Natural de las Dunas de Corralejo, un bello y excepcional paraje natural. También se las conoce como las playas de los hoteles, debido a unos hoteles que son la única construcción dentro del paraje natural, que han sido muy discutidos por su emplazamiento.Varias de las playas son nudistas, y algunas cuentan con pequeñas fortificaciones con cantos rodados y rocas a modo de cuevas o resguardos y como la mayoría de las playas naturales de la isla, son muy protegidas y cuidadas por los isleños.Debido a su gran extensión, la ocupación es baja, pese a ser uno de los lugares que más gente atrae. Tanto locales, como turistas.Se dan unas condiciones muy favorables para la práctica de los tres deportes acuáticos preferidos en la isla, como son, el surf, el windsurf y el kitesurf.";
                l.Latitud = "28.71912";
                l.Longitud = "-13.840928";
                l.ImagenURL = "Images/Corralejo.jpg";

                l.Atributos["Fuerteventura"].Valor = true;
                l.Atributos["Playa"].Valor = true;
            }
            #endregion

            #region PlayaDeLasVistas
            if (gd.Elementos.FirstOrDefault(p => p.Nombre.Equals("Playa de las Vistas")) == null)
            {
                l = new LugarDeInteres("Playa de las Vistas");

                l.Descripcion["es"] = "La Playa de Las Vistas es una playa artificial localizada en el sur de Tenerife (Canarias, España). Es una de las playas que conforman la zona turística de Los Cristianos en el término municipal de Arona.Es una playa muy frecuentada tanto por residentes como por visitantes. Dispone de servicio de sombrillas, hamacas, duchas, aseos y socorristas. Mediante un paseo marítimo se encuentra conectada con las vecinas playas de Los Cristianos y El Camisón y a la zona turística anexa de Playa de Las Américas. En el centro de la playa emerge una isla artificial que actúa a modo de fuente despidiendo agua a su alrededor. También existe la posibilidad de alquilar diferentes servicios de deportes y actividades acuáticas.Esta playa ha sido galardonada con la Bandera Azul por la Fundación Europea Ambiental (FEEE) durante varios años.";
                l.Latitud = "28.049561";
                l.Longitud = "-16.71454";
                l.ImagenURL = "Images/LasVistas.jpg";

                l.Atributos["Tenerife"].Valor = true;
                l.Atributos["Playa"].Valor = true;
            }
            #endregion

            #region ParqueNacionalDeTimanfaya
            if (gd.Elementos.FirstOrDefault(p => p.Nombre.Equals("Timanfaya")) == null)
            {
                l = new LugarDeInteres("Timanfaya");

                l.Descripcion["es"] = "El parque nacional de Timanfaya se encuentra en los municipios de Yaiza y Tinajo de la isla de Lanzarote, Islas Canarias.Fue declarado Parque Nacional el 9 de agosto de 1974. Ocupa una extensión de 51,07km² del suroeste de la isla. Se trata de un parque de origen volcánico. Las últimas erupciones se produjeron en el siglo XVIII, entre los años 1730 y 1736. Cuenta con más de 25 volcanes, siendo algunos emblemáticos, tales como las Montañas del Fuego, Montaña Rajada o la Caldera del Corazoncillo. Aún presenta actividad volcánica, existiendo puntos de calor en la superficie que alcanzan los 100-120C y 600C a 13 metros de profundidad.Este hábitat volcánico se encuentra en las primeras etapas de la sucesión ecológica (en total se encuentran unas 180 especies vegetales), por lo que es un lugar excelente para el estudio de los procesos de colonización y sucesión.En 1993, Unesco le otorgó la calificación de Reserva de la Biosfera a toda la isla. También es Zona de Especial Protección para las Aves (1994).";
                l.Latitud = "29.01324";
                l.Longitud = "-13.734627";
                l.ImagenURL = "Images/Timanfaya.jpg";

                // Like El Teide, this place carries three attributes: its island, Montaña and
                // ParqueNacional.
                l.Atributos["Lanzarote"].Valor = true;
                l.Atributos["Montaña"].Valor = true;
                l.Atributos["ParqueNacional"].Valor = true;
            }
            #endregion

            #region CuevaDeLasVerdes
            if (gd.Elementos.FirstOrDefault(p => p.Nombre.Equals("La Cueva de los Verdes")) == null)
            {
                // The name in the guard and the name given here must stay identical, otherwise
                // every run would create this place again.
                l = new LugarDeInteres("La Cueva de los Verdes");

                l.Descripcion["es"] = "La Cueva de los Verdes forma parte de un tubo volcánico situado al norte de la isla de Lanzarote, en el Archipiélago Canario (España). Se formó durante la erupción del Volcán de La Corona, hace aproximadamente 5000 años (erupción anterior a Timanfaya), cuando las lavas muy fluidas descendieron por debajo de lavas más compactas creando una gran cavidad alargada. El tubo tiene una longitud total de siete kilómetros desde el volcán de la Corona hasta la costa, prologándose su recorrido bajo el mar en el conocido como Túnel de la Atlántida durante 1500 metros, siendo así porque el nivel del mar (durante la última glaciación) estaba 80 metros por debajo del nivel actual, convirtiéndolo así en el túnel volcánico más largo del mundo.En la parte más cercana a la costa de dicho tubo volcánico, se sitúan los Jameos del agua.La cueva fue utilizada por la población local para refugiarse de los ataques de corsarios berberiscos que periódicamente asolaban la isla, recibiendo el nombre de Cueva de los Verdes, porque la familia Verdes era la propietaria de las tierras en las que se encuentra la cueva.En el año 1964 se realizaron intervenciones de iluminación en el interior de la gruta para que pudiera ser visitada. Desde entonces forma parte de la red de Centros de Arte, Cultura y Turismo pertenecientes al Cabildo de Lanzarote. En su interior cuenta con un auditorio y rincones denominados como la sala de las estetas, la garganta de la muerte o la puerta mora. También se puede encontrar estafilitos y las líneas que indican los niveles de lava.En la cueva se encuentra ubicado además el núcleo principal de la estación geodinámica de Lanzarote";
                l.Latitud = "29.161606";
                l.Longitud = "-13.439198";
                l.ImagenURL = "Images/CuevaVerdes.jpg";

                l.Atributos["Lanzarote"].Valor = true;
                l.Atributos["Cueva"].Valor = true;
            }
            #endregion
        }

        /// <summary>
        /// Adds the four text properties of the LugarDeInteres category that every place fills in,
        /// each of type TStringSimple and created only if the lookup does not already find it.
        /// gd["LugarDeInteres"] must already exist, which crearCategorias ensures.
        /// </summary>
        private static void crearAtributosVideo()
        {
            GestionDatos gd = GestionDatos.Instance;

            if (gd["LugarDeInteres"]["ImagenURL"] == null)
                new Propiedad("ImagenURL", "TStringSimple", "LugarDeInteres");
            if (gd["LugarDeInteres"]["Longitud"] == null)
                new Propiedad("Longitud", "TStringSimple", "LugarDeInteres");
            if (gd["LugarDeInteres"]["Latitud"] == null)
                new Propiedad("Latitud", "TStringSimple", "LugarDeInteres");
            if (gd["LugarDeInteres"]["Descripcion"] == null)
                new Propiedad("Descripcion", "TStringSimple", "LugarDeInteres");

        }

        /// <summary>
        /// Creates the three top-level categories, each only when gd has no entry under that name,
        /// and then a property of type "Categoria" inside LugarDeInteres.
        /// </summary>
        private static void crearCategorias()
        {
            GestionDatos gd = GestionDatos.Instance;

            if (gd["LugarDeInteres"] == null)
                new Categoria(LGuide.LugarDeInteres);
            if (gd[LRecursos.Recurso] == null)
                new Categoria(LRecursos.Recurso);
            if (gd[LGuide.AtributoLugarDeInteres] == null)
                new Categoria(LGuide.AtributoLugarDeInteres);

            // Indexing into gd[LGuide.LugarDeInteres] works here because that category was created
            // just above if it was missing; the property shares the category's name.
            if (gd[LGuide.LugarDeInteres][LGuide.LugarDeInteres] == null)
                new Propiedad(LGuide.LugarDeInteres, "Categoria",
                    LGuide.LugarDeInteres);
        }

        /// <summary>
        /// Creates Spanish, English and German with fixed Ids 1 to 3, but only when the store holds
        /// no language at all; if any language exists, none of the three is added, even when some
        /// of them are absent.
        /// </summary>
        private static void crearIdiomas()
        {
            GestionDatos gd = GestionDatos.Instance;
            //Creamos los idiomas disponibles
            if (gd.Idiomas.Count() == 0)
            {
                Idioma i = new Idioma();
                // Each language has its own Id, which the values and translations refer to.
                i.Id = 1;
                // Cod is the code the rest of the seeding uses as a key, for example "es" in
                // Descripcion["es"] and in Atributo's devolverTraduccionPropiedad("es").
                i.Cod = "es";
                i.Nombre = "Español";
                gd.guardarIdioma(i);

                Idioma i2 = new Idioma();
                i2.Id = 2;
                i2.Cod = "en";
                i2.Nombre = "Ingles";
                gd.guardarIdioma(i2);

                Idioma i3 = new Idioma();
                i3.Id = 3;
                i3.Cod = "de";
                i3.Nombre = "Aleman";
                gd.guardarIdioma(i3);
            }
        }
    }
}

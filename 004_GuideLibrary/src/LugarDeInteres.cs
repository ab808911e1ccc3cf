/*
 * Models a place of interest as an Elemento whose image URL, description, coordinates and category
 * attributes are read and written through the shared GestionDatos model. The named constructor
 * links the element to the LugarDeInteres property, adds one attribute per ALugarDeInteres
 * property and registers it in GestionGuide's list; cargarFood only copies identity fields from an
 * existing element. Each value property loads its typed value by name and builds a new one when
 * none is found.
 */
using System;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Controlador.Colecciones;
using CoreLibrary.Controlador.Tipo;
using GuideLibrary;
namespace GuideLibrary
{
    public class LugarDeInteres : Elemento
    {
        CoreList<Atributo> _atributos;


        public LugarDeInteres()
            : base()
        {
           
        }

        // Constructor
        public LugarDeInteres(string nombre)
            : base(nombre)
        {
            Propiedad propiedadClase = GestionDatos.Instance.Propiedades.FirstOrDefault(p => p.Nombre.Equals("LugarDeInteres"));

            ValoresEP ep = new ValoresEP(this, propiedadClase, true, null);

            Categoria lugarDeInteresCategory = GestionDatos.Instance["ALugarDeInteres"];

            // Reading Atributos here first runs cargarAtributos, so values already held in
            // ValoresEP are loaded before one new Atributo per category property is appended.
            foreach (Propiedad p in lugarDeInteresCategory.Propiedades)
                Atributos.Add(new Atributo(this, p.Nombre, false));

            // Registration is skipped when an entry with the same Id exists; each read of
            // LugaresDeInteres here also resets GestionGuide's FiltrosLugares.
            if (GestionGuide.Instance.LugaresDeInteres.FirstOrDefault(v => v.Id == this.Id) == null)
                GestionGuide.Instance.LugaresDeInteres.Add(this);
        }


        public CoreList<Atributo> Atributos
        {
            get
            {
                // Built on first read and kept, so later reads return the same list.
                if (_atributos == null) cargarAtributos();
                return _atributos;
            }
        }

        void cargarAtributos()
        {
            _atributos = new CoreList<Atributo>();

            // Keeps values in the ALugarDeInteres category that are not themselves categories,
            // loading one Atributo per value name.
            var enumerable =
                from v in ValoresEP
                where v.comprobarSiPerteneceALaCategoria("ALugarDeInteres")
                && !v.TipoPrimitivo.Equals("Categoria")
                select v;

            foreach (ValoresEP ep in enumerable)
                _atributos.Add(Atributo.cargar(this, ep.Nombre));
        }

        public string ImagenURL
        {
            get
            {
                // When no value named ImagenURL exists, a new one is built with an empty string
                // and its Valor returned.
                TStringSimple v = TStringSimple.Cargar(this["ImagenURL"]);

                if (v == null) v = new TStringSimple(this, CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["ImagenURL"], string.Empty);

                return v.Valor;
            }
            set
            {
                TStringSimple v = TStringSimple.Cargar(this["ImagenURL"]);

                // The setter either updates the found value or builds a new one carrying value;
                // Longitud and Latitud follow the same pattern, keeping coordinates as strings.
                if (v == null)
                    v = new TStringSimple(this, CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["ImagenURL"], value);
                else
                    v.Valor = value;
            }
        }

        public TText Descripcion
        {
            get
            {
                TText v = TText.Cargar(this["Descripcion"]);

                // Unlike the other properties this returns the TText object itself, built with
                // GestionGuide's current Cod when none exists.
                if (v == null) v = new TText(this, CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["Descripcion"], string.Empty , GestionGuide.Instance.Cod);

                return v;
            }
        }

        public string Longitud
        {
            get
            {
                TStringSimple v = TStringSimple.Cargar(this["Longitud"]);

                if (v == null) v = new TStringSimple(this, CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["Longitud"], string.Empty);

                return v.Valor;
            }
            set
            {
                TStringSimple v = TStringSimple.Cargar(this["Longitud"]);

                if (v == null)
                    v = new TStringSimple(this, CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["Longitud"], value);
                else
                    v.Valor = value;
            }
        }

        public string Latitud
        {
            get
            {
                TStringSimple v = TStringSimple.Cargar(this["Latitud"]);

                if (v == null) v = new TStringSimple(this, CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["Latitud"], string.Empty);

                return v.Valor;
            }
            set
            {
                TStringSimple v = TStringSimple.Cargar(this["Latitud"]);

                if (v == null)
                    v = new TStringSimple(this, CoreLibrary.Datos.GestionDatos.Instance["LugarDeInteres"]["Latitud"], value);
                else
                    v.Valor = value;
            }
        }

        internal static LugarDeInteres cargarFood(Elemento elemento)
        {
            // Uses the parameterless constructor, so no attributes are built and nothing is added
            // to GestionGuide's list; only Id, Nombre and Baja are copied.
            LugarDeInteres Food = new LugarDeInteres();
            Food.Id = elemento.Id;
            Food.Nombre = elemento.Nombre;
            Food.Baja = elemento.Baja;

            return Food;
        }

        
    }
}

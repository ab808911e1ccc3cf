using System;
using CoreLibrary.Datos.Modelo;
using System.Collections.Generic;
using System.Linq;

namespace CoreLibrary.Datos
{
    /// <summary>
    /// Esta clase presente el acceso a los datos del sistema
    /// </summary>
    public sealed class GestionDatos
    {
        /// <summary>
        /// Tabala la información de los valores de un elemento
        /// </summary>
        private Dictionary<int, List<ValoresEP>> _tablaElementosValoresEP;

        public System.Collections.Generic.Dictionary<int, List<ValoresEP>> TablaElementosValoresEP
        {
            get { return _tablaElementosValoresEP; }
        }
        /// <summary>
        /// Tabla con la información de los valores de una propiedad
        /// </summary>
        private Dictionary<int, List<ValoresEP>> _tablaPropiedadesValoresEP;

        public System.Collections.Generic.Dictionary<int, List<ValoresEP>> TablaPropiedadesValoresEP
        {
            get { return _tablaPropiedadesValoresEP; }
        }
        #region Attributes
        /// <summary>
        /// La lista de idiomas 
        /// </summary>
        private List<Idioma> __idiomas;

        /// <summary>
        /// La lista de los elementos
        /// </summary>
        private List<Elemento> __Elmentos;

        /// <summary>
        /// La lista de propiedades
        /// </summary>
        private List<Propiedad> __propiedades;

        /// <summary>
        /// La lista de las traducciones de las propiedades
        /// </summary>
        private List<TraduccionPropiedad> __traducciones;

        /// <summary>
        /// La lista de los valores de un elemento para las propiedades
        /// </summary>
        private List<ValoresEP> __valores;

        /// <summary>
        /// Las categorias de elemtos
        /// </summary>
        private List<Categoria> __categoria;

        /// <summary>
        /// Las sociaciones de categorias con propiedades
        /// </summary>
        private List<CategoriaPropiedad> __categoriaPropiedad;

        private List<Direccion> __direcciones;

        //Para acceder a los datos
        private IModeloReader _iModelo;

       
        #endregion

        #region Constructors
        /// <summary>
        /// The single instance is built when the type is first used, and building it loads
        /// everything from Config.OrigenDeDatos.
        /// </summary>
        static readonly GestionDatos instance = new GestionDatos();

        /// <summary>
        /// An empty static constructor stops the type from being marked beforefieldinit, so the
        /// instance is created lazily on first access.
        /// </summary>
        static GestionDatos()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        private GestionDatos()
        {
            inicializar();
            // The data source has to be assigned before cargar reads from it.
            cargar();
        }

        /// <summary>
        /// El singlenton
        /// </summary>
        public static GestionDatos Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// This returns the first category whose Nombre matches exactly and case-sensitively, or
        /// null if none does.
        /// </summary>
        public Categoria this[String categoria]
        {
            get
            {
                
                return this.Categorias.FirstOrDefault(c => c.Nombre.Equals(categoria));
            }
        }
        #endregion

        /// <summary>
        /// las direcciones
        /// </summary>
        public List<Direccion> Direcciones
        {
            get { return __direcciones; }
            set { __direcciones = value;}
        }
	
        /// <summary>
        /// La asociaciones de categoria con propiedades
        /// </summary>
        public List<CategoriaPropiedad> CategoriaPropiedad
        {
            get { return __categoriaPropiedad; }
        }
	

        /// <summary>
        /// La listas de Categorias
        /// </summary>
        public List<Categoria> Categorias
        {
            get { return __categoria; }
            set { __categoria = value; }
        }
	
        /// <summary>
        /// Los idiomas
        /// </summary>
        public List<Idioma> Idiomas
        {
            get { return __idiomas; }
        }

        /// <summary>
        /// Los elemento
        /// </summary>
        public List<Elemento> Elementos
        {
            get { return __Elmentos; }
        }

        /// <summary>
        /// La propiedades
        /// </summary>
        public List<Propiedad> Propiedades
        {
            get { return __propiedades; }
        }

        /// <summary>
        /// Las traducciones
        /// </summary>
        public List<TraduccionPropiedad> Traducciones
        {
            get { return __traducciones; }
        }

        /// <summary>
        /// Los valores para los elementos
        /// </summary>
        public List<ValoresEP> Valores
        {
            get { return __valores; }
        }


        /// <summary>
        /// Un método para inicializar los parámetros
        /// </summary>
        private void inicializar()
        {
            _iModelo = Config.OrigenDeDatos();
        }

        /// <summary>
        /// Un método para cargar los datos en memoria
        /// </summary>
        public void cargar()
        {
            //Cargar Idiomas
            __idiomas = _iModelo.cargarIdioma();
            //Cargar Elementos
            __Elmentos = _iModelo.cargarElemento();
            //Cargar Propiedades
            __propiedades = _iModelo.cargarPropiedades();
            //Cargar Traducciones
            __traducciones = _iModelo.cargarTraduccionPropiedad();
            //Cargar Valores
            __valores = _iModelo.cargarValoresEP();
            //Cargar Categorias
            __categoria = _iModelo.cargarCategoria();
            //Cargar Asociaciones
            __categoriaPropiedad = _iModelo.cargarCategoriaPropiedad();
            //Cargar Direccion
            __direcciones = _iModelo.cargarDireccion();
            //Hace las tablas para los elementos
            _tablaElementosValoresEP = new Dictionary<int, List<ValoresEP>>();
            // Every element gets an entry even when it has no values, so lookups by element id in
            // modificarValor and guardarValorPropiedad find a list rather than throwing. Element
            // ids must be unique, or Add throws while loading.
            foreach (Elemento elemento in Elementos)
            {
                // Each element's list holds the same ValoresEP objects as Valores rather than
                // copies, so a State change made through one list shows in the other.
                _tablaElementosValoresEP.Add(elemento.Id, (from v in Valores
                                                           where v.IdElemento == elemento.Id
                                                           select v).ToList());
            }

            //Hace la tabla para las Propiedades
            _tablaPropiedadesValoresEP = new Dictionary<int, List<ValoresEP>>();
            foreach (Propiedad propiedad in Propiedades)
            {
                // Same rule by property id: one entry per property, empty when no value refers to
                // it, and a duplicate id throws on load.
                _tablaPropiedadesValoresEP.Add(propiedad.Id, (from v in Valores
                                                             where v.IdPropiedad == propiedad.Id
                                                             select v).ToList());
            }

        }

        #region Modificar
        /// <summary>
        /// Un metodo que modificar el elemento 
        /// </summary>
        /// <param name="e">El elemento a modificar</param>
        public void modificarElemento(Elemento e)
        {
            e.State = State.Modify;
            // The entry with the same Id is replaced by the passed object, so a detached copy can
            // stand in for the loaded one. If no element has that Id, IndexOf gets null and
            // returns -1, and the indexer throws.
            Elementos[Elementos.IndexOf(Elementos.FirstOrDefault(el => el.Id == e.Id))] = e;
        }

        public void modificarDireccion(Direccion dir)
        {
           
        }

        /// <summary>
        /// Un metodo que modificar la propiedad 
        /// </summary>
        /// <param name="p">La propiedad a modificar</param>
        public void modificarPropiedad(Propiedad p)
        {
            p.State = State.Modify;
            // IndexOf uses Propiedad's equality, so the object passed in must match an entry
            // already in the list. Otherwise the index is -1 and the assignment throws.
            Propiedades[Propiedades.IndexOf(p)] = p;

        }
        /// <summary>
        /// Un metodo que modificar la traduccion 
        /// </summary>
        /// <param name="tp">La tPropiedad a modificar</param>
        public void modificarTraduccion(TraduccionPropiedad tp)
        {
            tp.State = State.Modify;
            Traducciones[Traducciones.IndexOf(tp)] = tp;

        }
        /// <summary>
        /// Un metodo que modificar el valores de un elemento para una propiedad
        /// </summary>
        /// <param name="vep">El valorEP a modificar</param>
        public void modificarValor(ValoresEP vep)
        {
            vep.State = State.Modify;
            Valores[Valores.IndexOf(vep)] = vep;
            // Both index tables must be kept in step with Valores. The vep must already be listed
            // under its element and its property, because the dictionary indexer throws on an
            // unknown key.
            List<ValoresEP> lista = _tablaElementosValoresEP[vep.IdElemento];
            lista[lista.IndexOf(vep)] = vep;
            // The list was changed in place, so writing it back under the same key stores the same
            // list again.
            _tablaElementosValoresEP[vep.IdElemento] = lista;
            lista = _tablaPropiedadesValoresEP[vep.IdPropiedad];
            lista[lista.IndexOf(vep)] = vep;
            _tablaPropiedadesValoresEP[vep.IdPropiedad] = lista;
        }

        #endregion
        #region Guardar
        /// <summary>
        /// Un método que guarda un nuevo elemento
        /// </summary>
        /// <param name="e">El elemento a guardar</param>
        public void guardarElemento(Elemento e)
        {
            Elementos.Add(e);
            // Each new element gets an empty value list straight away so values can be added for
            // it later. Reusing an id that is already present throws before State is set, but
            // after the element has been added to Elementos.
            _tablaElementosValoresEP.Add(e.Id, new List<ValoresEP>());
            e.State = State.New;

        }

        /// <summary>
        /// Un método que guarda una nueva propiedad
        /// </summary>
        /// <param name="p">La propiedad a guardar</param>
        public void guardarPropiedad(Propiedad p)
        {
            Propiedades.Add(p);
            // Each new property gets an empty value list for the same reason. A duplicate id
            // throws only after the property is already in Propiedades.
            _tablaPropiedadesValoresEP.Add(p.Id, new List<ValoresEP>());
            p.State = State.New;
        }

        /// <summary>
        /// Un método que  una nueva traducción
        /// </summary>
        /// <param name="tp">La traduccionPropiedad a guardar</param>
        public void guardarTraduccionPropiedad(TraduccionPropiedad tp)
        {
            Traducciones.Add(tp);
            tp.State = State.New;

        }

        /// <summary>
        /// Un método que guarda los valores de un elemento para una propiedad
        /// </summary>
        public void guardarValorPropiedad(ValoresEP vep)
        {
            Valores.Add(vep);
            // The element and the property must already be registered, either by loading or
            // through guardarElemento or guardarPropiedad. If not, the lookup throws after vep has
            // already been added to Valores.
            List<ValoresEP> lista = _tablaElementosValoresEP[vep.IdElemento];
            lista.Add(vep);
            _tablaElementosValoresEP[vep.IdElemento] = lista;

            lista = _tablaPropiedadesValoresEP[vep.IdPropiedad];
            lista.Add(vep);
            _tablaPropiedadesValoresEP[vep.IdPropiedad] = lista;
            vep.State = State.New;
        }

        /// <summary>
        /// Un metodo que guarda una asociaciondeCategoriaPropiedad
        /// </summary>
        /// <param name="cp">La asociaciondeCategoriaPropiedasa guardar</param>
        public void guardarCategoriaPropiedad(CategoriaPropiedad cp)
        {
            // A category–property pair may exist only once. The check compares the two ids only,
            // so a duplicate with a different Id is still rejected.
            if (CategoriaPropiedad.Any(cl => cl.IdPropiedad == cp.IdPropiedad && cl.IdCategoria == cp.IdCategoria))
                throw new CoreException("Ya existe la asociación de la categoría con la propiedad");

            CategoriaPropiedad.Add(cp);
            cp.State = State.New;
        }
	
        /// <summary>
        /// Un método que guarda una nueva dirección
        /// </summary>
        /// <param name="dir">La dirección a guardar</param>
        public void guardarDireccion(Direccion dir, Elemento e)
        {
            // The address takes its owner's id and is marked new, so saveAll writes it.
            dir.IdElemento = e.Id;
            __direcciones.Add(dir);
            dir.State = State.New;
        }

        /// <summary>
        /// Un método que guarda una nueva categoria
        /// </summary>
        /// <param name="c">La categoria a guardar</param>
        public void guardarCategoria(Categoria c)
        {
            Categorias.Add(c);
            c.State = State.New;
        }

        /// <summary>
        /// Un método que guarda un nuevo idioma
        /// </summary>
        /// <param name="i">El idioma a guardar</param>
        public void guardarIdioma(Idioma i)
        {
            Idiomas.Add(i);
            i.State = State.New;
        }

        #endregion
        #region Guardar los cambios
        /// <summary>
        /// Un método para guardar los cambios en los elementos 
        /// </summary>
        public void saveElements()
        {
            //Nuevos
            _iModelo.nuevoListaElemento(__Elmentos.Where(e => e.State == State.New).ToList());

            //Modificar
            _iModelo.actualizarListaElementos(__Elmentos.Where(e => e.State == State.Modify).ToList());
            // Every element is marked Unchanged after both writes, including ones in neither
            // batch. If a write throws, this step never runs and the pending states stay set.
            foreach (Elemento e in Elementos)
                e.State = State.Unchanged;
        }

        /// <summary>
        /// Un método para guardar los cambios en las propiedades
        /// </summary>
        public void saveProperty()
        {
            //Nuevas
            _iModelo.nuevaListaPropiedad(__propiedades.Where(e => e.State == State.New).ToList());

            //Modificar
            _iModelo.actualizarListaPropiedad(__propiedades.Where(e => e.State == State.Modify).ToList());
            foreach (Propiedad p in Propiedades)
                p.State = State.Unchanged;
        }

        /// <summary>
        /// Un método para guardar los cambios para las traduccioes
        /// </summary>
        public void saveTP()
        {
            //Nuevas
            _iModelo.nuevaListaTraduccionPropiedad(__traducciones.Where(e => e.State == State.New).ToList());

            //Modificar
            _iModelo.actualizarListaTraduccionPropiedad(__traducciones.Where(e => e.State == State.Modify).ToList());
            foreach (TraduccionPropiedad tp in Traducciones)
                tp.State = State.Unchanged;
        }

        /// <summary>
        /// Un método para guardar las direcciones nuevas
        /// </summary>
        public void saveDirecciones()
        {
            _iModelo.nuevaListaDireccion(__direcciones.Where(e => e.State == State.New).ToList());
            foreach (Direccion d in Direcciones)
                d.State = State.Unchanged;
        }

        /// <summary>
        /// Un metodo para guardar los cambios en los valores de los pares elementos - propiedades
        /// </summary>
        public void saveVEP()
        {
            //Nuevos
            _iModelo.nuevaListaValoresEP(__valores.Where(e => e.State == State.New).ToList());

            //Modificar
            _iModelo.actualizarListaValoresEP(__valores.Where(e => e.State == State.Modify).ToList());
            foreach (ValoresEP v in Valores)
                v.State = State.Unchanged;
        }

        /// <summary>
        /// Un método para guardar los cambios para la lista de las Asociaciones CategoriaPropiedades
        /// </summary>
        public void saveCategoryProperty()
        {
            _iModelo.nuevaListaCategoriaPropiedad(__categoriaPropiedad.Where(e => e.State == State.New).ToList());
            foreach (CategoriaPropiedad cp in CategoriaPropiedad)
                cp.State = State.Unchanged;
        }

        /// <summary>
        /// Un método para guardar los cambios en las categorias
        /// </summary>
        public void saveCategory()
        {
            //Nueva
            _iModelo.nuevoListaCategoria(__categoria.Where(e => e.State == State.New).ToList());
            //Modificar
            _iModelo.actualizarListaCategoria(__categoria.Where(e => e.State == State.Modify).ToList());
            foreach (Categoria c in Categorias)
                c.State = State.Unchanged;
        }

        /// <summary>
        /// Un método para guardar los cambios en los idiomas
        /// </summary>
        public void saveIdioms()
        {
            //Nuevos
            foreach (Idioma i in __idiomas.Where(e => e.State == State.New))
                _iModelo.nuevoIdioma(i);

            foreach (Idioma i in Idiomas)
                i.State = State.Unchanged;
        }

        /// <summary>
        /// Un método para guardar toda la información
        /// </summary>
        public void saveAll()
        {
            // Elements, categories and their links go out before properties, values and
            // translations, so each list reaches the source after the lists it is saved ahead of;
            // addresses go last.
            saveElements();
            saveCategory();
            saveCategoryProperty();
            saveIdioms();
            saveProperty();
            saveVEP();
            saveTP();
            saveDirecciones();

        }
        #endregion

        /// <summary>
        /// Busca el codigo
        /// </summary>
        /// <param name="cod">El codigo en forma de cadena</param>
        /// <returns>El Idioma que corresponde al codigo</returns>
        public Idioma devolverIdiomaPorCod(String cod)
        {
            Idioma i;
            // This reads through the singleton instead of this; there is only one instance, so
            // both give the same list. Cod is compared with ordinal Equals, so case matters, and
            // an entry with a null Cod throws.
            i = GestionDatos.Instance.Idiomas.FirstOrDefault(a => a.Cod.Equals(cod));
            if (i == null)
                throw new CoreException("El codigo de idioma no corresponde con ningun idioma en la base de datos.");

            return (i);
        }

        /// <summary>
        /// Devuelve una lista de los elementos a través de una categoria
        /// </summary>
        /// <param name="categoria">Categoria por la que hay que filtrar</param>
        /// <returns> lista de los elementos</returns>
        public List<Elemento> consultarLosElementosControladorPorCategoria(String categoria)
        {
            List<Elemento> l;
            // This keeps elements whose category collection returns a non-null entry for that
            // name.
            l = Elementos.Where(ec => ec.Categorias[categoria] != null).ToList();
            return l;
        }

        public int devolverProximoIdElemento()
        {
            if (Elementos.Count > 0)
            {
                // Max() compares whole objects, so the model type must define the ordering used
                // here. The result is the id of the largest item plus one, for example ids 3, 7
                // and 5 give 8, and an empty list gives 1.
                Elemento e = Elementos.Max();
                return e.Id + 1;
            }
            else return 1;
        }

        public int devolverProximoIdPropiedad()
        {
            if (Propiedades.Count > 0)
            {
                Propiedad e = Propiedades.Max();
                return e.Id + 1;
            }
            else return 1;
        }

        public int devolverProximoIdCategoria()
        {
            if (Categorias.Count > 0)
            {
                Categoria e = Categorias.Max();
                return e.Id + 1;
            }
            else return 1;
        }

        public int devolverProximoIdCategoriaPropiedad()
        {
            if (CategoriaPropiedad.Count > 0)
            {
                CategoriaPropiedad e = CategoriaPropiedad.Max();
                return e.Id + 1;
            }
            else return 1;
        }

        public int devolverProximoIdDireccion()
        {
            if (Direcciones.Count > 0)
            {
                Direccion e = Direcciones.Max();
                return e.Id + 1;
            }
            else return 1;
        }

        public int devolverProximoIdTraduccionPropiedad()
        {
            if (Traducciones.Count > 0)
            {
                TraduccionPropiedad e = Traducciones.Max();
                return e.Id + 1;
            }
            else return 1;
        }

        public int devolverProximoIdVEP()
        {
            if (Valores.Count > 0)
            {
                ValoresEP e = Valores.Max();
                return e.Id + 1;
            }
            else return 1;
        }

    }
}

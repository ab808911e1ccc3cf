using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Colecciones;

namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    ///     Clase que representa el la tabla 'ValoresEP'
    ///     CaracterísticaEnsEdu
    /// </summary>
    public class ValoresEP : ControladorBase
    {
        private int _idElemento;
        private int _idPropiedad;
        private int _idIdioma;
        private string _valor;
        public ValoresEP()
        {
        }
        public ValoresEP(Elemento e, Propiedad p, object valor, Idioma idioma = null)
        {
            // An Id is reserved and the row is stored immediately, so every construction persists
            // a new value.
            Id = GestionDatos.Instance.devolverProximoIdVEP();
            _idElemento = e.Id;
            _idPropiedad = p.Id;
            // The value is kept as text; bools and the TBI "bool|int" form are parsed back from
            // it.
            _valor = valor.ToString();
            // With no language given, IdIdioma stays 0.
            if (idioma != null)
                _idIdioma = idioma.Id;
            GestionDatos.Instance.guardarValorPropiedad(this);
        }

        #region Propiedades
        [System.Xml.Serialization.XmlAttribute]
        public int IdIdioma
        {
            get { return _idIdioma; }
            set { _idIdioma = value; }
        }
        [System.Xml.Serialization.XmlAttribute]
        public int IdPropiedad
        {
            get { return _idPropiedad; }
            set { _idPropiedad = value; }
        }
        [System.Xml.Serialization.XmlAttribute]
        public int IdElemento
        {
            get { return _idElemento; }
            set { _idElemento = value; }
        }


        /// <summary>
        /// Get que la propiedad nombre de la tabala Propiedades a la que hace referencia idPropeidad. Set
        /// No se utiliza
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Nombre //LA PROPIEDAD HACE REFERENCIA AL ID DE LA TABLA DE PROPIEDADES
        {
            // Reads the current property name through a lookup by IdPropiedad, which fails if the
            // property is missing; assignments are ignored.
            get { return Propiedad.Nombre; }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }
        [System.Xml.Serialization.XmlIgnore]
        public int Size
        {
            get
            {
                // Adds 12 plus 8 per character of Valor; for example, "True" adds 12 + 32 = 44.
                return base.Size + 12 + Valor.Length*8;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public Idioma Idioma
        {
            get
            {
                return GestionDatos.Instance.Idiomas.FirstOrDefault(i => i.Id == _idIdioma);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public Elemento Elemento
        {
            get
            {
                return GestionDatos.Instance.Elementos.FirstOrDefault(e => e.Id == _idElemento);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public Propiedad Propiedad
        {
            get
            {
                return GestionDatos.Instance.Propiedades.FirstOrDefault(p => p.Id == _idPropiedad);
            }
        }
        /// <summary>
        /// Get que la lista de categorias a la que hace referencia la clave primaria IdPropiedad.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<Categoria> Categorias //LA CATEGORIA HACE REFERENCIA AL ID DE LA TBLA DE CATEGORIAS
        {
            get { return Propiedad.Categorias; }
        }


        /// <summary>
        /// Get que la propiedad nombre de la tabala Propiedades a la que hace referencia id.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string TipoPrimitivo //LA PROPIEDAD HACE REFERENCIA AL ID DE LA TABLA DE PROPIEDADES
        {
            get { return Propiedad.TipoPrimitivo; }
        }
        #endregion
        public override string ToString()
        {
            return Nombre.ToUpper()+ "  "+ Valor;
        }
        #region Métodos
        /// <summary>
        /// Método para guardar el valor en la BD en la tabla ValoresEP
        /// </summary>
        /// <returns></returns>
        public void guardarVEP()
        {
            // Saves the changes made to this row to storage.
            GestionDatos.Instance.modificarValor(this);
        }

        /// <summary>
        /// Método para saber si pertenece a la categpria pasada por parámetro.
        /// </summary>
        /// <param name="categoria"></param>
        /// <returns></returns>
        public bool comprobarSiPerteneceALaCategoria(string categoria)
        {
            return this.Propiedad.comprobarSiPertenceALaCategoria(categoria);
        }
        #endregion

    }
}

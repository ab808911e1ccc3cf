using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using CoreLibrary.Datos;

namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// Base record for every stored row: Id, Nombre and Baja are serialized as XML attributes, and
    /// instances sort by Id.
    /// </summary>
    public abstract class ControladorBase : IComparable
    {
        protected bool __baja;
        protected int __id;
        protected string __nombre;

        private State _state;

        /// <summary>
        /// Si el controladorBase es utilizado en un textbox, devolverá directamente su nombre en vez del
        /// namespace que indica la clase a la que pertenece
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Nombre;
        }

        [XmlIgnore]
        public State State
        {
            get
            {
                return _state;
            }
            set
            {
                if (Nombre != null && Nombre.Contains("Nombre"))
                    ToString();
                //Si el estado actual es de new, no podra pasar a modify
                if (State == State.New && value == State.Modify)
                    return;
                _state = value;
            }
        }

        public int Size
        {
            get { return 105; }
        }


        /// <summary>
        /// The argument is cast to ControladorBase, so comparing with any other type throws
        /// InvalidCastException and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object o)
        {
            ControladorBase c = (ControladorBase)o;
            if (Id < c.Id)
                return -1;
            else if (Id == c.Id)
                return 0;
            else
                return 1;
        }

        [XmlAttribute]
        public int Id { get { return __id; } set { __id = value; } }

        [XmlAttribute]
        public String Nombre { get { return __nombre; } set { __nombre = value; } }

        [XmlAttribute]
        public bool Baja
        {
            get { return __baja; }
            set
            {
                __baja = value;
            }
        }
    }
}

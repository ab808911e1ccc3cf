/*
 * Ties a named yes/no property to one Elemento and reads or writes its truth value through a new
 * TBoolean on every access, with no cached copy. The full constructor finds the property by name
 * in GestionDatos or builds a new Bool one, copies its identity fields, attaches categories and
 * passes the initial value to TBoolean. cargar instead rebuilds an attribute from a value stored
 * on the element.
 */
using System;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Controlador;
using CoreLibrary.Controlador.Colecciones;
using CoreLibrary.Controlador.Tipo;
using System.Linq;

namespace GuideLibrary
{
    public class Atributo : Propiedad
    {
        private Elemento _Elemento;
        public Atributo(Elemento e, String nombre, bool valor = true, Categoria cate = null, CoreList<Categoria> categorias = null)
        {
            _Elemento = e;
            // Exact, case-sensitive match on Nombre; when no property has this name, a new Bool
            // Propiedad with an empty category is used instead.
            Propiedad p = GestionDatos.Instance.Propiedades.FirstOrDefault(prop => prop.Nombre.Equals(nombre));

            if (p == null)
                p = new Propiedad(nombre, "Bool", "");

            this.Nombre = p.Nombre;
            this.Id = p.Id;
            this.Baja = p.Baja;
            this.TipoPrimitivo = p.TipoPrimitivo;

            // A single cate is wrapped in a list only when no list is passed; if both are given,
            // cate is ignored.
            if (categorias == null && cate != null)
            {
                categorias = new CoreList<Categoria>();
                categorias.Add(cate);
            }

            if (categorias != null)
            {
                foreach (Categoria c in categorias)
                {
                    if (!this.comprobarSiPertenceALaCategoria(c.Nombre))
                        this.añadirCategoria(c);
                }
            }

            TBoolean afirmacion = new TBoolean(_Elemento, p, valor);
        }

        public Atributo()
        {
        }

        public static Atributo cargar(Elemento e, String nombre)
        {
            Atributo a = new Atributo();
            a._Elemento = e;
            Propiedad p = Propiedad.cargarPropiedad(
                e.getValorPorNombre(nombre));

            // Returns null rather than a half-filled attribute when no property can be loaded from
            // the element's value.
            if (p == null)
                return null;

            a.Nombre = p.Nombre;
            a.Id = p.Id;
            a.Baja = p.Baja;
            a.TipoPrimitivo = p.TipoPrimitivo;

            return a;
        }
        public String Traduccion
        {
            get
            {
                // Only a true attribute yields its Spanish label, so callers get null for false
                // ones.
                if (Valor)
                    return this.devolverTraduccionPropiedad("es");
                else
                    return null;
            }
        }
        public bool Valor
        {
            get
            {
                return (new TBoolean(_Elemento, this)).ValorBooleano;
            }
            set
            {
                new TBoolean(_Elemento, this).ValorBooleano = value;
            }
        }

    }
}

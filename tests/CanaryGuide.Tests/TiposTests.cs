/*
 * Checks the typed wrappers that write and read an element's property value, which is stored as
 * text in e[name].Valor. Each case makes a fresh property and element through Nuevo and writes
 * through one wrapper. It then reads the value back with a new wrapper or with Cargar, to show
 * that the change reached the stored value.
 */
using System;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using Xunit;

namespace CanaryGuide.Tests
{
    [Collection("Canary")]
    public class TiposTests
    {
        /// <summary>
        /// Names are P or E plus the suffix. Names must be unique in the shared data, so every call
        /// in this class uses a different suffix.
        /// </summary>
        static Elemento Nuevo(string nombre, string tipo, out Propiedad propiedad)
        {
            propiedad = new Propiedad("P" + nombre, tipo);
            return new Elemento("E" + nombre);
        }

        [Fact]
        public void Booleanos_y_enteros_se_guardan_y_se_leen_por_su_valor()
        {
            Propiedad p;
            Elemento e = Nuevo("Bool", "Bool", out p);
            new TBoolean(e, p, true).ValorBooleano = false;
            Assert.Equal("False", e["PBool"].Valor);
            Assert.False(TBoolean.Cargar(e["PBool"]).ValorBooleano);
            // Cargar on a null value gives null instead of a wrapper.
            Assert.Null(TBoolean.Cargar(null));

            e = Nuevo("BI", "BoolInt", out p);
            TBI bi = new TBI(e, p, true, 5);
            bi.ValorEntero = 7;
            // TBI keeps both parts in one string, the boolean and then the integer, split by a
            // bar. Setting the integer from 5 to 7 turns the stored value into True|7.
            Assert.Equal("True|7", e["PBI"].Valor);
            Assert.True(new TBI(e["PBI"]).ValorBooleano);
            Assert.Equal(7, TBI.parseInt(e["PBI"].Valor));
            // Un TBoolean no lee el valor compuesto.
            Assert.Throws<FormatException>(() => new TBoolean(e["PBI"]).ValorBooleano);

            e = Nuevo("Int", "Int", out p);
            new TInt(e, p, 3).Valor = 4;
            Assert.Equal(4, TInt.Cargar(e["PInt"]).Valor);

            e = Nuevo("String", "TStringSimple", out p);
            new TStringSimple(e, p, "uno").Valor = "dos";
            // A wrapper built from only the element and the property reads the value already
            // stored, here the dos written just before.
            Assert.Equal("dos", new TStringSimple(e, p).Valor);
        }

        [Fact]
        public void Los_textos_guardan_un_valor_por_idioma()
        {
            Propiedad p;
            Elemento e = Nuevo("Text", "Text", out p);
            TText texto = new TText(e, p, "hola", "es");
            texto["en"] = "hello";
            texto["es"] = "buenas";
            TText leido = TText.Cargar(e["PText"]);
            Assert.Equal("buenas", leido["es"]);
            Assert.Equal("hello", leido["en"]);
            // A language with no text yet reads as an empty string, not null, and writing es a
            // second time overwrites the first text.
            Assert.Equal(string.Empty, leido["de"]);
            // Cargado desde una de sus filas, también añade un idioma nuevo.
            new TText(e["PText"])["de"] = "hallo";
            Assert.Equal("hallo", TText.Cargar(e["PText"])["de"]);

            e = Nuevo("BIT", "BoolIntText", out p);
            TBIT bit = new TBIT(e, p, true, 3, "sol", "es");
            bit["en"] = "sun";
            bit["es"] = "sol y playa";
            // TBIT joins the boolean and integer of TBI with per-language text. The read-back
            // shows that changing the integer later leaves both texts intact.
            bit.ValorEntero = 4;
            TBIT bitLeido = new TBIT(e["PBIT"]);
            Assert.Equal("sol y playa", bitLeido["es"]);
            Assert.Equal("sun", bitLeido["en"]);
            Assert.Equal(4, bitLeido.ValorEntero);
            Assert.True(bitLeido.ValorBooleano);
        }

        [Fact]
        public void Las_fechas_guardan_su_inicio_su_fin_y_un_texto_por_idioma()
        {
            DateTime inicio = new DateTime(2026, 7, 1, 10, 0, 0), fin = new DateTime(2026, 7, 15, 18, 30, 0);
            Propiedad p;
            Elemento e = Nuevo("Date", "Date", out p);
            // Setting FechaFin after construction must reach storage without moving FechaInicio.
            new TDate(e, p, inicio, inicio).FechaFin = fin;
            TDate fecha = new TDate(e["PDate"]);
            Assert.Equal(inicio, fecha.FechaInicio);
            Assert.Equal(fin, fecha.FechaFin);

            e = Nuevo("DT", "DateText", out p);
            TDT dt = new TDT(e, p, inicio, fin, "fiestas", "es");
            dt["de"] = "Feste";
            dt["es"] = "carnaval";
            TDT dtLeido = new TDT(e["PDT"]);
            Assert.Equal("carnaval", dtLeido["es"]);
            Assert.Equal("Feste", dtLeido["de"]);
            Assert.Equal(fin, dtLeido.FechaFin);
        }
    }
}

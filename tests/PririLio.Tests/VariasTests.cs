/*
 * Pins the behaviour of Varias' helpers for text, numbers, dates, fractions, Roman numerals and
 * justification, using fixed inputs and expected outputs with no database. The last test checks
 * that ControlGlosario, ControlModelos and ControlAsuntos find companion programs by process name.
 * It does this with a copy of the sleep command renamed to each name.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PririLio.Clases;
using Xunit;

namespace PririLio.Tests
{
    public class VariasTests
    {
        [Fact]
        public void LimpiezaDeTextos()
        {
            // SeparoCampos drops digits and the hyphen but keeps letters; CamposNumericos keeps
            // only digits, so the 9 and the street number join into 91234; CamposLetras also drops
            // ñ, while Letras keeps it.
            Assert.Equal("ABc", Varias.SeparoCampos("AB-12c"));
            Assert.Equal("20123456780", Varias.SacoGuiones("20-12345678-0"));
            Assert.Equal("91234", Varias.CamposNumericos("Av. 9 de Julio 1234"));
            Assert.Equal("Ao", Varias.CamposLetras("Año 2026"));
            Assert.Equal("Año", Varias.Letras("Año 2026"));
            Assert.Equal("Calle 5 piso 3", Varias.SoloNumerosLetras("Calle 5, piso 3!"));
            // The underscore and the dot survive, while the space and the exclamation mark go.
            Assert.Equal("miarchivo_1.doc", Varias.RemoveSpecialCharacters("mi archivo_1.doc!"));
            Assert.Equal("Ambito tambien", Varias.SacoAcentos("Ámbito también"));
            // A single quote is doubled for SQL text; accented letters become RTF \' hex escapes
            // while plain letters stay.
            Assert.Equal("O''Brien", Varias.CtrSql("O'Brien"));
            Assert.Equal(@"\'d1and\'fa", Varias.Conversor_Acentos("Ñandú"));
            // Text shorter than the width still gets a newline, while cut text has none after its
            // last piece: ten characters at width 4 give pieces of 4, 4 and 2.
            Assert.Equal("corto" + Environment.NewLine, Varias.ConvertToMultiLineText("corto", 10));
            Assert.Equal("abcd" + Environment.NewLine + "efgh" + Environment.NewLine + "ij", Varias.ConvertToMultiLineText("abcdefghij", 4));
        }

        [Fact]
        public void ControlesDeNumerosFechasYCuit()
        {
            // Numbers use a dot for thousands and a comma for decimals; two dots make a number
            // invalid, and a comma keeps it from being an integer.
            Assert.True(Varias.EsNumero("1.234,50"));
            Assert.False(Varias.EsNumero("12a"));
            Assert.False(Varias.EsNumero("1.2.3"));
            Assert.True(Varias.EsEntero("42"));
            Assert.False(Varias.EsEntero("4,2"));
            // Dates are read day first; a 1900 date and a day that doesn't exist in its month are
            // both refused.
            Assert.True(Varias.EsFecha("11/12/2026"));
            Assert.False(Varias.EsFecha("01/01/1900"));
            Assert.False(Varias.EsFecha("31/02/2026"));
            // The last digit is the CUIT check digit: weights 5,4,3,2,7,6,5,4,3,2 over 2012345678
            // sum to 148, 148 mod 11 is 5 and 11 − 5 is 6, so 6 passes and 1 fails; a short number
            // fails outright.
            Assert.True(Varias.EsCUIT("20-12345678-6"));
            Assert.False(Varias.EsCUIT("20-12345678-1"));
            Assert.False(Varias.EsCUIT("20-1234"));
            Assert.Equal(new DateTime(2026, 12, 11), Varias.ToDateTime("11/12/2026"));
            // A database null and unreadable text both fall back to today.
            Assert.Equal(DateTime.Today, Varias.ToDateTime(DBNull.Value));
            Assert.Equal(DateTime.Today, Varias.ToDateTime("mañana"));
        }

        [Fact]
        public void PorcentajesAFracciones()
        {
            // Fraccion reduces: 50 gives 1/2 and 5 gives 1/20, 33,33 is taken as a third, two
            // decimals give a denominator of 10000, and zero gives an empty string.
            Assert.Equal("1/2", Varias.Fraccion("50"));
            Assert.Equal("1/4", Varias.Fraccion("25"));
            Assert.Equal("1/20", Varias.Fraccion("5"));
            Assert.Equal("1/3", Varias.Fraccion("33,33"));
            Assert.Equal("123/10000", Varias.Fraccion("1,23"));
            Assert.Equal("", Varias.Fraccion("0"));
            // Fraccion2 doesn't reduce: 5 stays 5/100 and 2,5 becomes 25/1000, each decimal adding
            // a zero to the denominator, yet 33,33 still comes out as 1/3.
            Assert.Equal("1/3", Varias.Fraccion2("33,33"));
            Assert.Equal("5/100", Varias.Fraccion2("5"));
            Assert.Equal("25/1000", Varias.Fraccion2("2,5"));
        }

        [Fact]
        public void NumerosRomanos()
        {
            // 4000 has no standard numeral and comes back as its digits; an empty input gives an
            // empty result.
            Assert.Equal("MCMXCIV", Varias.Arabigo_a_Romano("1994"));
            Assert.Equal("4000", Varias.Arabigo_a_Romano("4000"));
            Assert.Equal("", Varias.Arabigo_a_Romano(""));
            Assert.Equal(1994, Varias.Romano_a_Arabigo("MCMXCIV"));
            // Any letter that isn't a numeral makes the whole result 0, whether it comes first,
            // last or after a valid run.
            Assert.Equal(0, Varias.Romano_a_Arabigo("ZX"));
            Assert.Equal(0, Varias.Romano_a_Arabigo("XQ"));
            Assert.Equal(0, Varias.Romano_a_Arabigo("MCMQ"));
        }

        [Fact]
        public void JustificarTextoLlenaElAnchoConEspacios()
        {
            using (var imagen = new Bitmap(800, 200))
            using (var g = Graphics.FromImage(imagen))
            using (var fuente = new TextBox())
            {
                var e = new PrintPageEventArgs(g, new Rectangle(0, 0, 800, 200), new Rectangle(0, 0, 800, 200), new PageSettings());
                // The target width is the text's natural width plus 40, so spaces must be added to
                // reach it.
                int ancho = (int)g.MeasureString("uno dos tres", fuente.Font).Width + 40;
                string justificado = Varias.JuestificarTexto("uno dos tres", ancho, e, fuente);
                // The first and last words stay at the edges while the width reaches or passes the
                // target.
                Assert.StartsWith("uno ", justificado);
                Assert.EndsWith(" tres", justificado);
                Assert.True(g.MeasureString(justificado, fuente.Font).Width >= ancho);
                // A line ending in the marker isn't widened: the marker and its space go and the
                // words come back as they are; blank text gives an empty string, and a trailing
                // space makes no difference.
                Assert.Equal("último renglón", Varias.JuestificarTexto("último renglón ►", ancho, e, fuente));
                Assert.Equal("", Varias.JuestificarTexto("   ", ancho, e, fuente));
                Assert.Equal(justificado, Varias.JuestificarTexto("uno dos tres ", ancho, e, fuente));
                // a line with no space between words can't widen: in its own thread, with a surface that stays if it hangs
                string sinEspacios = null;
                var otra = new PrintPageEventArgs(Graphics.FromImage(new Bitmap(800, 200)), e.MarginBounds, e.PageBounds, e.PageSettings);
                var letra = new TextBox();
                // A background thread is used so that if the call never returns, Join gives up
                // after five seconds and the thread doesn't keep the process alive.
                var hilo = new Thread(() => sinEspacios = Varias.JuestificarTexto(" escritura", ancho, otra, letra)) { IsBackground = true };
                hilo.Start();
                Assert.True(hilo.Join(5000));
                // The leading space is dropped and the single word comes back as it is.
                Assert.Equal("escritura", sinEspacios);
            }
        }

        [Theory]
        [InlineData("GlosariosMG")]
        [InlineData("ModelosWord")]
        [InlineData("PririLio")]
        public void CierreTerminaElProcesoYAperturaNoAbreOtro(string nombre)
        {
            // A copy of sleep renamed to the program's name looks like that program already
            // running.
            string programa = Path.Combine(Path.GetTempPath(), nombre);
            File.Copy("/bin/sleep", programa, true);
            var proceso = Process.Start(programa, "60");
            Action apertura, cierre;
            if (nombre == "GlosariosMG") { apertura = ControlGlosario.Apertura_Glosario; cierre = ControlGlosario.Cierre_Glosario; }
            else if (nombre == "ModelosWord") { apertura = ControlModelos.Apertura_Modelos; cierre = ControlModelos.Cierre_Modelos; }
            else { apertura = ControlAsuntos.Apertura_Asuntos; cierre = ControlAsuntos.Cierre_Asuntos; }

            apertura();
            // Apertura must leave exactly one process with that name, not start a second.
            Assert.Single(Process.GetProcesses(), p => p.ProcessName == nombre);
            cierre();
            // Cierre must end the running copy within five seconds.
            Assert.True(proceso.WaitForExit(5000));
        }
    }
}

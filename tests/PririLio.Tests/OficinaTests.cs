/*
 * Exercises office features end to end: sending a mail through a local SMTP server, printing the
 * daily cash table to a PDF, writing a protocol document's page setup, and launching the word
 * processor. The mail test takes its SMTP settings from a SERVER_INTERNET row in a BaseDePrueba
 * database. The print test drives frmImpresion through Pantalla.Clic and reads the PDF back with
 * pdftotext. The word tests watch captured console output, or a log written by the program found
 * on PATH.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using PririLio.CapaCaja;
using PririLio.Clases;
using Xunit;

namespace PririLio.Tests
{
    public class OficinaTests
    {
        [Fact]
        public void EnviarMailLlegaConAsuntoCuerpoYAdjunto()
        {
            using (var db = new BaseDePrueba())
            using (var correo = new ServidorCorreo())
            {
                // The row ties user 1 to the local server's port with an empty user and key;
                // Enviar_Mail is then called with that same user code.
                db.Sql("INSERT INTO SERVER_INTERNET(C_USUARIO, NOMBRE, SMTP, PUERTO, USUARIO, CLAVE, PRIORITARIO) VALUES (1, 'ana@escribania.test', '127.0.0.1', " + correo.Puerto + ", '', '', 1)");
                string adjunto = Path.Combine(Path.GetTempPath(), "minuta.txt");
                File.WriteAllText(adjunto, "texto de la minuta");
                EnviarCorreo.Enviar_Mail(1, "cliente@prueba.test", "Turno de firma", "Lo esperamos el lunes", adjunto);

                // Single fails unless exactly one message reached the Maildir.
                string mensaje = correo.Recibidos().Single();
                Assert.Contains("From: ana@escribania.test", mensaje);
                Assert.Contains("To: cliente@prueba.test", mensaje);
                Assert.Contains("Subject: Turno de firma", mensaje);
                Assert.Contains("Lo esperamos el lunes", mensaje);
                // The attachment's file name must appear in the raw message.
                Assert.Contains("minuta.txt", mensaje);
            }
        }

        [Fact]
        public void ImpresionDeLaCajaSaleEnPdfConVariasPaginas()
        {
            var tabla = new DataTable();
            foreach (string columna in new[] { "DESCRIPCION", "OBSERVACION" }) tabla.Columns.Add(columna);
            foreach (string columna in new[] { "INGRESO", "EGRESO", "SALDO" }) tabla.Columns.Add(columna, typeof(decimal));
            // One row with cents and 80 more; in the last, SALDO is 5 × 80 × 81 = 32400, which the
            // PDF must show as 32.400,00.
            tabla.Rows.Add("GASTOS BANCARIOS", "Cobro saldo esc 125 corregido", 1300.25m, 0m, 1500m);
            for (int i = 1; i <= 80; i++) tabla.Rows.Add("Honorarios " + i, "Escritura " + i, 10m * i, 0m, 5m * i * (i + 1));

            // The PDF is written under the home folder; files already there are noted so only the
            // new one is picked.
            string salida = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            var antes = Directory.Exists(salida) ? Directory.GetFiles(salida) : new string[0];
            var impresion = new frmImpresion(tabla, "Caja Diaria del día 11 de diciembre de 2026");
            impresion.Show();
            // About a second of message pumping lets the form load and draw before the button is
            // clicked.
            for (int i = 0; i < 20; i++, Thread.Sleep(50)) System.Windows.Forms.Application.DoEvents();
            Pantalla.Clic(impresion, "Imprimir");
            impresion.Close();

            string pdf = null;
            // Polls for up to thirty seconds because the PDF appears after the click returns; the
            // half-second pause lets writing finish before the file is read.
            for (int i = 0; i < 300 && pdf == null; i++, Thread.Sleep(100))
                pdf = Directory.Exists(salida) ? Directory.GetFiles(salida, "*.pdf").Except(antes).FirstOrDefault() : null;
            Assert.NotNull(pdf);
            Thread.Sleep(500);
            string texto = Consola.Ejecutar("pdftotext", "-layout \"" + pdf + "\" -");
            Assert.Contains("Caja Diaria del día 11 de diciembre de 2026", texto);
            Assert.Contains("Honorarios 80", texto);
            Assert.Contains("32.400,00", texto);
            // The description may be cut, so only its start is matched, with the amount using a
            // dot for thousands and a comma for decimals.
            Assert.Contains(texto.Split('\n'), linea => linea.StartsWith("GASTOS BANCARI") && linea.Contains(" 1.300,25 "));
            // pdftotext separates pages with form feeds, so two or more mean the 81 rows spread
            // over several pages.
            Assert.True(texto.Count(c => c == '\f') >= 2);
        }

        [Fact]
        public void WordProtocoloMuestraLaHojaDeProtocolo()
        {
            // Console output is captured and restored in finally, so later tests write to the real
            // console even if WordProtocolo throws.
            var anterior = Console.Out;
            var escrito = new StringWriter();
            Console.SetOut(escrito);
            try { ControlWord.WordProtocolo(); }
            finally { Console.SetOut(anterior); }

            // The whole page setup, the font and the paragraph settings must appear as one text in
            // the captured output.
            Assert.Contains("page 600.94x878.74 pt; margins left 144.57 right 51.02 top 104.88 bottom 59.53; mirror margins -1; " +
                "font Times New Roman 11; paragraphs wdAlignParagraphJustify, wdLineSpaceExactly 28 pt, space before 0 after 0", escrito.ToString());
        }

        [Fact]
        public void WordNormalAbreWord()
        {
            string registro = Path.GetTempFileName();
            string camino = Environment.GetEnvironmentVariable("PATH");
            // With the stubs folder first on PATH, the program launched is the one in that folder,
            // which logs to the file named in WINWORD_LOG; PATH is restored afterwards.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(BaseDePrueba.Raiz, "stubs") + ":" + camino);
            Environment.SetEnvironmentVariable("WINWORD_LOG", registro);
            try { ControlWord.WordNormal(); }
            finally { Environment.SetEnvironmentVariable("PATH", camino); }

            // Waits up to five seconds for a first log line, then one more second so a second
            // launch would also show; exactly one start line is expected.
            for (int i = 0; i < 50 && File.ReadAllLines(registro).Length < 1; i++) Thread.Sleep(100);
            Thread.Sleep(1000);
            Assert.Equal(1, File.ReadAllLines(registro).Count(l => l.StartsWith("winword.exe (stand-in) started")));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PririLio.CapaCaja;
using Xunit;

namespace PririLio.Tests
{
    /// <summary>
    /// Tests of the daily petty-cash screens, driven through their private controls and handlers.
    /// Answers to modal forms and message boxes are queued with Pantalla.Responder and consumed in
    /// order.
    /// </summary>
    public class CajaTests
    {
        /// <summary>
        /// Taken once, so every row seeded by these tests shares one day.
        /// </summary>
        static readonly string Hoy = DateTime.Today.ToString("yyyyMMdd");

        static void Conceptos(BaseDePrueba db)
        {
            db.Sql("INSERT INTO T_CONCEPTOS_CAJA(DESCRIPCION, INGRESO_CAJA, BORRAR) VALUES ('Honorarios', 1, 0)");
            db.Sql("INSERT INTO T_CONCEPTOS_CAJA(DESCRIPCION, INGRESO_CAJA, BORRAR) VALUES ('Sellado', 0, 0)");
        }

        /// <summary>
        /// Amounts are pasted in as SQL literals, so they take a dot decimal. The observacion must
        /// not contain a single quote.
        /// </summary>
        static void Movimiento(BaseDePrueba db, int concepto, string observacion, string ingreso, string egreso)
        {
            db.Sql("INSERT INTO CAJA_CHICA(ID_CONCEPTO_CAJA, FECHA, OBSERVACION, INGRESO, EGRESO) VALUES (" + concepto + ", '" + Hoy + "', '" + observacion + "', " + ingreso + ", " + egreso + ")");
        }

        /// <summary>
        /// Show raises Load, which fills the grid and DataTValor.
        /// </summary>
        static frmCajaDiaria Abrir()
        {
            var caja = new frmCajaDiaria();
            caja.Show();
            return caja;
        }

        static DataTable Valores(frmCajaDiaria caja)
        {
            return Pantalla.Campo<DataTable>(caja, "DataTValor");
        }

        /// <summary>
        /// Row 0 is the opening balance and movements follow from row 1. After moving the current
        /// cell, this sends the right-button press a user would make on the grid.
        /// </summary>
        static void Seleccionar(frmCajaDiaria caja, int fila)
        {
            var grilla = Pantalla.Campo<DataGridView>(caja, "dtABM");
            grilla.CurrentCell = grilla.Rows[fila].Cells[3];
            Pantalla.Llamar(caja, "dtABM_MouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
        }

        [Fact]
        public void InicioDeCajaGuardadoEsElSaldoQueMuestraLaCaja()
        {
            using (var db = new BaseDePrueba())
            {
                var caja = Abrir();
                Assert.Equal("Inicio de Caja", Valores(caja).Rows[0]["DESCRIPCION"]);
                Pantalla.Mensajes.Clear();
                // The first entry, "mil", must be refused with a message, which is then closed.
                // After that, "1.500,50" (dot grouping, comma decimal) is accepted as 1500.50.
                Pantalla.Responder(
                    Pantalla.En<frmCajaInicio>(f => { Pantalla.Campo<TextBox>(f, "textBox2").Text = "mil"; Pantalla.Clic(f, "Confirma"); }),
                    Pantalla.Cerrar(),
                    Pantalla.En<frmCajaInicio>(f => { Pantalla.Campo<TextBox>(f, "textBox2").Text = "1.500,50"; Pantalla.Clic(f, "Confirma"); }));
                Seleccionar(caja, 0);
                Pantalla.Clic(caja, "Modificar");

                Assert.Contains("Importe debe ser numerico", Pantalla.Mensajes.Single());
                // The amount must agree in three places: row 0's SALDO, the LSaldo label and
                // CAJA.IMPORTE.
                Assert.Equal(1500.50m, Valores(caja).Rows[0]["SALDO"]);
                Assert.Contains("1.500,50", Pantalla.Campo<Label>(caja, "LSaldo").Text);
                Assert.Equal(1500.50m, Convert.ToDecimal(db.Valor("SELECT IMPORTE FROM CAJA")));
                caja.Close();
            }
        }

        [Fact]
        public void ConceptoAgregadoEstaEnElComboYPreseleccionaIngresoOEgreso()
        {
            using (var db = new BaseDePrueba())
            {
                db.Sql("INSERT INTO T_CONCEPTOS_CAJA(DESCRIPCION, INGRESO_CAJA, BORRAR) VALUES ('Honorarios', 1, 0)");
                var abm = new frmCajaABM("A", "0", DateTime.Today);
                abm.Show();
                Pantalla.Mensajes.Clear();
                // Confirming with an empty description must raise one message naming
                // "descripción". The second form adds Sellado as an egreso concept.
                Pantalla.Responder(
                    Pantalla.En<frmABM1>(f => Pantalla.Clic(f, "Confirma")),
                    Pantalla.Cerrar(),
                    Pantalla.En<frmABM1>(f =>
                    {
                        Pantalla.Campo<TextBox>(f, "textBox1").Text = "Sellado";
                        Pantalla.Campo<RadioButton>(f, "REgreso").Checked = true;
                        Pantalla.Clic(f, "Confirma");
                    }));
                Pantalla.Llamar(abm, "PAgregar_Click");

                Assert.Contains("descripción", Pantalla.Mensajes.Single());
                var combo = Pantalla.Campo<ComboBox>(abm, "comboConceptos");
                Assert.Equal(new[] { "Honorarios", "Sellado" }, combo.Items.Cast<DataRowView>().Select(r => r["DESCRIPCION"].ToString()));
                // Honorarios has INGRESO_CAJA 1, so it preselects Ingreso. Picking Sellado must
                // switch to Egreso.
                Assert.True(Pantalla.Campo<RadioButton>(abm, "RIngreso").Checked);
                combo.SelectedIndex = 1;
                Assert.True(Pantalla.Campo<RadioButton>(abm, "REgreso").Checked);
                abm.Close();
            }
        }

        [Fact]
        public void AltaDeMovimientoPideImporteYSumaAlSaldo()
        {
            using (var db = new BaseDePrueba())
            {
                Conceptos(db);
                db.Sql("INSERT INTO CAJA(FECHA, IMPORTE) VALUES ('" + Hoy + "', 100)");
                var caja = Abrir();
                Pantalla.Mensajes.Clear();
                // The first Confirma with an empty amount must be refused with "Debe un valor".
                // The second adds Sellado as an egreso.
                Pantalla.Responder(
                    Pantalla.En<frmCajaABM>(f =>
                    {
                        Pantalla.Campo<TextBox>(f, "textBox1").Focus();
                        Pantalla.Campo<TextBox>(f, "textBox2").Text = "";
                        Pantalla.Clic(f, "Confirma");
                    }),
                    Pantalla.Cerrar(),
                    Pantalla.En<frmCajaABM>(f =>
                    {
                        Pantalla.Campo<ComboBox>(f, "comboConceptos").SelectedIndex = 1;
                        Pantalla.Campo<TextBox>(f, "textBox1").Text = "Escritura 12";
                        Pantalla.Campo<TextBox>(f, "textBox2").Text = "1.250,00";
                        Pantalla.Clic(f, "Confirma");
                        Pantalla.Clic(f, "Salir");
                    }));
                Seleccionar(caja, 0);
                Pantalla.Clic(caja, "Alta");

                Assert.Contains("Debe un valor", Pantalla.Mensajes.Single());
                DataRow fila = Valores(caja).Rows[1];
                Assert.Equal("Escritura 12", fila["OBSERVACION"]);
                Assert.Equal("Sellado", fila["DESCRIPCION"]);
                Assert.Equal(1250m, fila["EGRESO"]);
                // The opening 100 less the 1250 egreso gives a running balance of -1150.
                Assert.Equal(-1150m, fila["SALDO"]);
                caja.Close();
            }
        }

        // Types each key as the amount box receives it.
        static void Teclear(frmCajaABM abm, string texto)
        {
            var importe = Pantalla.Campo<TextBox>(abm, "textBox2");
            importe.Text = "";
            foreach (char c in texto)
            {
                var tecla = new KeyPressEventArgs(c);
                Pantalla.Llamar(abm, "textBox2_KeyPress", tecla);
                // A key the handler marks Handled is dropped, as a TextBox would drop it.
                if (!tecla.Handled) importe.Text += tecla.KeyChar;
            }
        }

        [Fact]
        public void ImporteConPuntoDecimalSeGuardaConSusDecimales()
        {
            using (var db = new BaseDePrueba())
            {
                Conceptos(db);
                db.Sql("INSERT INTO CAJA(FECHA, IMPORTE) VALUES ('" + Hoy + "', 0)");
                var abm = new frmCajaABM("A", "0", DateTime.Today);
                abm.Show();
                Pantalla.Campo<RadioButton>(abm, "RIngreso").Checked = true;
                // "12.50" is typed key by key under the test's own culture and must be stored as
                // 12.5.
                Teclear(abm, "12.50");
                Pantalla.Clic(abm, "Confirma");
                // Identity numbering starts at 1 in each fresh base, so the first movement is
                // ID_CAJA_CHICA 1.
                Assert.Equal(12.5m, Convert.ToDecimal(db.Valor("SELECT INGRESO FROM CAJA_CHICA WHERE ID_CAJA_CHICA = 1")));

                var cultura = Thread.CurrentThread.CurrentCulture;
                // Under en-US the dot is the decimal separator, and both the ABM and frmCajaInicio
                // must keep 7.25 and 1500.50. The finally restores the culture so later tests on
                // this thread keep theirs.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                try
                {
                    Teclear(abm, "7.25");
                    Pantalla.Clic(abm, "Confirma");
                    var inicio = new frmCajaInicio(DateTime.Today);
                    inicio.Show();
                    Pantalla.Campo<TextBox>(inicio, "textBox2").Text = "1500.50";
                    Pantalla.Clic(inicio, "Confirma");
                }
                finally { Thread.CurrentThread.CurrentCulture = cultura; }
                Assert.Equal(7.25m, Convert.ToDecimal(db.Valor("SELECT INGRESO FROM CAJA_CHICA WHERE ID_CAJA_CHICA = 2")));
                Assert.Equal(1500.50m, Convert.ToDecimal(db.Valor("SELECT IMPORTE FROM CAJA")));
                abm.Close();
            }
        }

        [Fact]
        public void ModificarRecorreLosMovimientosDelDiaEnOrden()
        {
            using (var db = new BaseDePrueba())
            {
                Conceptos(db);
                Movimiento(db, 1, "primero", "10", "0");
                Movimiento(db, 1, "segundo", "20", "0");
                Movimiento(db, 2, "tercero", "0", "30");
                var caja = Abrir();
                var vistos = new List<string>();
                Pantalla.Responder(Pantalla.En<frmCajaABM>(f =>
                {
                    var observacion = Pantalla.Campo<TextBox>(f, "textBox1");
                    vistos.Add(f.Text + " " + observacion.Text);
                    Pantalla.Clic(f, "Retroceder"); vistos.Add(observacion.Text);
                    Pantalla.Clic(f, "Retroceder"); vistos.Add(observacion.Text);
                    Pantalla.Clic(f, "Avanzar"); vistos.Add(observacion.Text);
                    Pantalla.Campo<TextBox>(f, "textBox2").Text = "25,50";
                    Pantalla.Clic(f, "Confirma");
                }));
                // Row 3 holds the third movement, "tercero". Two steps back and one forward land
                // on "segundo" (ID 2), which the edit then changes.
                Seleccionar(caja, 3);
                Pantalla.Clic(caja, "Modificar");

                Assert.Equal(new[] { "MOFICICACIÓN de Movimientos tercero", "segundo", "primero", "segundo" }, vistos);
                // "25,50" is stored as 25.5 and shown the same way in the grid's row 2.
                Assert.Equal(25.5m, Convert.ToDecimal(db.Valor("SELECT INGRESO FROM CAJA_CHICA WHERE ID_CAJA_CHICA = 2")));
                Assert.Equal(25.5m, Valores(caja).Rows[2]["INGRESO"]);
                caja.Close();
            }
        }

        [Fact]
        public void BorrarDesdeElMenuQuitaElMovimiento()
        {
            using (var db = new BaseDePrueba())
            {
                Conceptos(db);
                Movimiento(db, 1, "a borrar", "10", "0");
                var caja = Abrir();
                string titulo = "";
                Pantalla.Responder(Pantalla.En<frmCajaABM>(f => { titulo = f.Text; Pantalla.Clic(f, "Confirma"); }));
                Seleccionar(caja, 1);
                Pantalla.Clic(caja, "Borrar");

                Assert.Equal("BORRADO de Movimientos", titulo);
                // Confirming the delete form removes the row from CAJA_CHICA and leaves only the
                // opening row on screen.
                Assert.Equal(0, Convert.ToInt32(db.Valor("SELECT COUNT(*) FROM CAJA_CHICA")));
                Assert.Equal(1, Valores(caja).Rows.Count);
                caja.Close();
            }
        }

        [Fact]
        public void CierreDeCajaGuardaLasSumasYSalirCierraLaPantalla()
        {
            using (var db = new BaseDePrueba())
            {
                Conceptos(db);
                db.Sql("INSERT INTO CAJA(FECHA, IMPORTE) VALUES ('" + Hoy + "', 100)");
                Movimiento(db, 1, "ingreso", "250", "0");
                Movimiento(db, 2, "egreso", "0", "40");
                var caja = Abrir();
                Pantalla.Clic(caja, "CierreCaja");

                // INGRESOS includes the opening amount: 100 + 250 = 350. EGRESOS is the single 40.
                Assert.Equal(350m, Convert.ToDecimal(db.Valor("SELECT INGRESOS FROM CAJA_CIERRE WHERE FECHA = '" + Hoy + "'")));
                Assert.Equal(40m, Convert.ToDecimal(db.Valor("SELECT EGRESOS FROM CAJA_CIERRE")));
                Pantalla.Clic(caja, "MSalir");
                // MSalir must close and dispose the form, not just hide it.
                Assert.True(caja.IsDisposed);
            }
        }

        [Fact]
        public void OtroDiaMuestraSuPropioInicioSinAgregarFilasDeHoy()
        {
            using (var db = new BaseDePrueba())
            {
                DateTime otro = DateTime.Today.AddDays(-3), vacio = DateTime.Today.AddDays(-5);
                db.Sql("INSERT INTO CAJA(FECHA, IMPORTE) VALUES ('" + Hoy + "', 100)");
                db.Sql("INSERT INTO CAJA(FECHA, IMPORTE) VALUES ('" + otro.ToString("yyyyMMdd") + "', 300)");
                var caja = Abrir();
                Assert.Equal(100m, Valores(caja).Rows[0]["SALDO"]);

                // Changing the calendar date reloads the grid with that day's opening amount.
                Pantalla.Campo<MonthCalendar>(caja, "Fecha").SetDate(otro);
                Assert.Equal(300m, Valores(caja).Rows[0]["SALDO"]);
                Assert.Contains("300,00", Pantalla.Campo<Label>(caja, "LSaldo").Text);

                // A day with no CAJA row gets exactly one, and today's row is not duplicated.
                Pantalla.Campo<MonthCalendar>(caja, "Fecha").SetDate(vacio);
                Assert.Equal(1, Convert.ToInt32(db.Valor("SELECT COUNT(*) FROM CAJA WHERE FECHA = '" + vacio.ToString("yyyyMMdd") + "'")));
                Assert.Equal(1, Convert.ToInt32(db.Valor("SELECT COUNT(*) FROM CAJA WHERE FECHA = '" + Hoy + "'")));
                caja.Close();
            }
        }
    }
}

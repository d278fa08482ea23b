/*
 * Adds, edits or deletes one CAJA_CHICA cash movement for a fixed date, depending on the mode
 * letter given to the constructor. "A" inserts rows. "M" loads a row by id and updates it. "B"
 * loads it with the panel disabled and deletes it. WTIPO, WID and WFECHA are shared by every
 * handler. BuscoRegistro fills the controls and moves WID to the row it read, so Confirma_Click
 * and Borrar_Click act on whatever row navigation last reached. Picking a concept sets the
 * Ingreso/Egreso radio from that concept, and the amount is saved in one of INGRESO or EGRESO with
 * the other set to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using PririLio.Clases;

namespace PririLio.CapaCaja
{
    public partial class frmCajaABM : Form
    {
        /// <summary>
        /// Date written on inserts and updates, and the day that Avanzar/Retroceder move within; it
        /// never changes after construction.
        /// </summary>
        DateTime WFECHA;
        /// <summary>
        /// Id of the displayed row. It starts as the constructor argument and is overwritten by
        /// each BuscoRegistro that finds a row.
        /// </summary>
        String WID = "";
        /// <summary>
        /// Mode letter "A", "M" or "B"; any other value makes Load and Confirma_Click do nothing.
        /// </summary>
        String WTIPO = "";

        public frmCajaABM(String Tipo, String id, DateTime FECHA)
        {
            InitializeComponent();
            WTIPO = Tipo; WID = id;
            WFECHA = FECHA;

            // Amount starts at zero with two decimals in the current culture, e.g. "0.00" or
            // "0,00".
            textBox2.Text = Convert.ToDecimal("0").ToString("N2");
            // In add mode only concepts with BORRAR = 0 are listed. The other modes list all
            // concepts, so a stored row whose concept has BORRAR set can still be selected.
            if (Tipo == "A") Varias.Cargo_Combo(comboConceptos, "select ID_CONCEPTO_CAJA AS C_ID, LTRIM(RTRIM(DESCRIPCION)) AS DESCRIPCION from T_CONCEPTOS_CAJA WHERE BORRAR = 0 ORDER BY DESCRIPCION", "CONCEPTOS CAJA");
            else Varias.Cargo_Combo(comboConceptos, "select ID_CONCEPTO_CAJA AS C_ID, LTRIM(RTRIM(DESCRIPCION)) AS DESCRIPCION from T_CONCEPTOS_CAJA ORDER BY DESCRIPCION", "CONCEPTOS CAJA");

        }

        private void frmCajaABM_Load(object sender, EventArgs e)
        {
            // The combo was already filled in the constructor, so the lookups below can set
            // SelectedValue to a listed item.
            switch (WTIPO)
            {
                case "A":
                    this.Text = "ALTA de Movimientos";
                    Avanzar.Visible = false; Retroceder.Visible = false;
                    break;
                case "M":
                    this.Text = "MOFICICACIÓN de Movimientos";
                    BuscoRegistro("SELECT * FROM CAJA_CHICA WHERE ID_CAJA_CHICA = @ID_CAJA_CHICA", new SqlParameter("@ID_CAJA_CHICA", WID));
                    break;
                case "B":
                    this.Text = "BORRADO de Movimientos";
                    // Disabling panel1 makes every field read-only, so delete mode only shows the
                    // row before removing it.
                    Borrar.Visible = true; panel1.Enabled = false;
                    Confirma.Text = "Confirma Borrado";
                    BuscoRegistro("SELECT * FROM CAJA_CHICA WHERE ID_CAJA_CHICA = @ID_CAJA_CHICA", new SqlParameter("@ID_CAJA_CHICA", WID));
                    break;
            }
        }

        /// <summary>
        /// Runs the query and reads only its first row. If the query returns nothing, no control
        /// and not WID changes, so navigating past the first or last movement of the day leaves the
        /// form as it is.
        /// </summary>
        private void BuscoRegistro(String WSQL, params SqlParameter[] Parametros)
        {
            SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand cmd = new SqlCommand(WSQL, Con);
            cmd.Parameters.AddRange(Parametros);
            SqlDataReader Registro;
            //Ejecutar sentencia SQL 
            Con.Open(); try { Registro = cmd.ExecuteReader();
            if (Registro.HasRows)
            {
                Registro.Read();
                WID = Registro["ID_CAJA_CHICA"].ToString();
                // Setting SelectedValue raises comboConceptos_SelectedValueChanged, which sets a
                // radio from the concept. The lines below then override it from the row's own
                // amounts, so this order matters.
                comboConceptos.SelectedValue = Convert.ToInt32(Registro["ID_CONCEPTO_CAJA"].ToString());
                textBox1.Text = Registro["OBSERVACION"].ToString();
                // A row with INGRESO > 0 is shown as income, and any other row as expense.
                // Example: INGRESO 0, EGRESO 150 shows "150.00" with Egreso checked, and a row
                // with both columns zero also shows as Egreso.
                if (Convert.ToDecimal(Registro["INGRESO"].ToString()) > 0)
                {
                    textBox2.Text = Convert.ToDecimal(Registro["INGRESO"].ToString()).ToString("N2");
                    RIngreso.Checked = true;
                }
                else
                {
                    textBox2.Text = Convert.ToDecimal(Registro["EGRESO"].ToString()).ToString("N2");
                    REgreso.Checked = true;
                }
            }
            } finally { Con.Close(); }
        }

        /// <summary>
        /// Only RIngreso is wired, which is enough: both radios sit in panel1, so checking REgreso
        /// unchecks RIngreso and fires this handler.
        /// </summary>
        private void RIngreso_CheckedChanged(object sender, EventArgs e)
        {
            if (RIngreso.Checked)
                LIE.Text = "Ingreso";
            else LIE.Text = "Egreso";
        }

        private void Confirma_Click(object sender, EventArgs e)
        {
            if (!Varias.EsNumero(textBox2.Text))
            {
                MessageBox.Show("Debe un valor", "Mensaje de error");
                textBox2.Text = "";
                textBox2.Focus();
                return;
            }

            String WConsulta = "";
            SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand cmd;
            //Tipo de Ejecución de la consulta
            switch (WTIPO)
            {
                case "A":
                    // After an insert the form stays open and clears only the observation and
                    // amount. The concept and radio are kept for the next entry.
                    WConsulta = "INSERT INTO CAJA_CHICA(ID_CONCEPTO_CAJA, FECHA,  OBSERVACION, INGRESO, EGRESO) VALUES (@ID_CONCEPTO_CAJA, @FECHA,  @OBSERVACION, @INGRESO, @EGRESO)";
                    cmd = new SqlCommand(WConsulta, Con);
                    cmd.Parameters.Add("@ID_CONCEPTO_CAJA", SqlDbType.Int).Value = comboConceptos.SelectedValue;
                    cmd.Parameters.Add("@FECHA", SqlDbType.Date).Value = WFECHA;
                    cmd.Parameters.Add("@OBSERVACION", SqlDbType.NVarChar).Value = textBox1.Text.Trim();
                    // The amount goes to exactly one column, chosen by the radio, and the other
                    // gets 0.
                    if (RIngreso.Checked)
                    {
                        cmd.Parameters.Add("@INGRESO", SqlDbType.Decimal).Value = Convert.ToDecimal(textBox2.Text);
                        cmd.Parameters.Add("@EGRESO", SqlDbType.Decimal).Value = 0;
                    }
                    else
                    {
                        cmd.Parameters.Add("@INGRESO", SqlDbType.Decimal).Value = 0;
                        cmd.Parameters.Add("@EGRESO", SqlDbType.Decimal).Value = Convert.ToDecimal(textBox2.Text);
                    }  
                    Con.Open(); try { cmd.ExecuteNonQuery(); } finally { Con.Close(); }
                    textBox1.Text = "";
                    textBox2.Text = Convert.ToDecimal("0").ToString("N2");
                    comboConceptos.Focus();
                    break;
                case "M":
                    WConsulta = "UPDATE CAJA_CHICA SET ID_CONCEPTO_CAJA = @ID_CONCEPTO_CAJA, FECHA = @FECHA, OBSERVACION = @OBSERVACION, INGRESO = @INGRESO, EGRESO = @EGRESO WHERE ID_CAJA_CHICA = @ID_CAJA_CHICA";
                    cmd = new SqlCommand(WConsulta, Con);
                    // Uses the current WID, which may be a row reached with Avanzar/Retroceder
                    // rather than the one the form opened with.
                    cmd.Parameters.AddWithValue("@ID_CAJA_CHICA", WID);
                    cmd.Parameters.Add("@ID_CONCEPTO_CAJA", SqlDbType.Int).Value = comboConceptos.SelectedValue;
                    cmd.Parameters.Add("@FECHA", SqlDbType.Date).Value = WFECHA;
                    cmd.Parameters.Add("@OBSERVACION", SqlDbType.NVarChar).Value = textBox1.Text.Trim();
                    if (RIngreso.Checked)
                    {
                        cmd.Parameters.Add("@INGRESO", SqlDbType.Decimal).Value = Convert.ToDecimal(textBox2.Text);
                        cmd.Parameters.Add("@EGRESO", SqlDbType.Decimal).Value = 0;
                    }
                    else
                    {
                        cmd.Parameters.Add("@INGRESO", SqlDbType.Decimal).Value = 0;
                        cmd.Parameters.Add("@EGRESO", SqlDbType.Decimal).Value = Convert.ToDecimal(textBox2.Text);
                    }
                    Con.Open(); try { cmd.ExecuteNonQuery(); } finally { Con.Close(); }
                    this.Close();
                    break;
                case "B":
                    // Delete mode reuses the toolbar delete, which also closes the form.
                    Borrar_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Lets through digits and backspace. A typed '.' becomes the culture's decimal separator,
        /// e.g. ',' in a comma culture, and a typed separator passes. Every other key is blocked,
        /// including '-'.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) || e.KeyChar == (char)Keys.Back)
                e.Handled = false;
            else
            {
                System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                if (e.KeyChar == '.')
                {
                    e.KeyChar = Convert.ToChar(ci.NumberFormat.NumberDecimalSeparator);
                    e.Handled = false;
                }
                if (Char.IsNumber(e.KeyChar) || e.KeyChar.ToString() == ci.NumberFormat.NumberDecimalSeparator)
                    e.Handled = false;
                else
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Non-numeric text is reset to "0". Negative values only get a message. Valid values are
        /// reformatted, e.g. "1234.5" becomes "1,234.50" in en-US. Convert.ToDecimal in the current
        /// culture reads that grouped text back in Confirma_Click.
        /// </summary>
        private void textBox2_Validating(object sender, CancelEventArgs e)
        {
            if (!Varias.EsNumero(textBox2.Text))
            {
                MessageBox.Show("Importe debe ser numerico");
                textBox2.Text = "0";
                textBox2.Focus();
            }
            else
            {
                Decimal Total = Convert.ToDecimal(textBox2.Text);
                if (Total < 0)
                {
                    MessageBox.Show("Importe debe ser mayor o igual a 0(Cero)");
                    textBox2.Focus();
                }
                else textBox2.Text = Total.ToString("N2");
            }
        }

        private void Retroceder_Click(object sender, EventArgs e)
        {
            // DESC order makes the first row read the nearest lower id on the same date.
            BuscoRegistro("SELECT * FROM CAJA_CHICA WHERE FECHA = @FECHA AND ID_CAJA_CHICA < @ID_CAJA_CHICA ORDER BY ID_CAJA_CHICA DESC",
                new SqlParameter("@FECHA", SqlDbType.Date) { Value = WFECHA },
                new SqlParameter("@ID_CAJA_CHICA", WID));
        }

        private void Avanzar_Click(object sender, EventArgs e)
        {
            // Ascending order makes the first row read the nearest higher id on the same date.
            BuscoRegistro("SELECT * FROM CAJA_CHICA WHERE FECHA = @FECHA AND ID_CAJA_CHICA > @ID_CAJA_CHICA ORDER BY ID_CAJA_CHICA",
                new SqlParameter("@FECHA", SqlDbType.Date) { Value = WFECHA },
                new SqlParameter("@ID_CAJA_CHICA", WID));
        }

        private void Borrar_Click(object sender, EventArgs e)
        {
            // Deletes the row in WID at once, with no confirmation prompt, then closes.
            SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand cmd = new SqlCommand("DELETE FROM CAJA_CHICA WHERE ID_CAJA_CHICA = @ID_CAJA_CHICA", Con);
            cmd.Parameters.AddWithValue("@ID_CAJA_CHICA", WID);
            Con.Open(); try { cmd.ExecuteNonQuery(); } finally { Con.Close(); }
            this.Close();
        }

        private void Salir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void comboConceptos_Enter(object sender, EventArgs e)
        {
            // Shows the add image just right of the combo as a square of the combo's height;
            // comboConceptos_Validating hides it again.
            PAgregar.Left = comboConceptos.Left + comboConceptos.Width;
            PAgregar.Width = comboConceptos.Height;
            PAgregar.Height = comboConceptos.Height;
            PAgregar.Top = comboConceptos.Top;
            PAgregar.Visible = true;
        }

        private void comboConceptos_Validating(object sender, CancelEventArgs e)
        {
            PAgregar.Visible = false;
        }

        private void PAgregar_Click(object sender, EventArgs e)
        {
            // The new-concept form opens modally, and Conceptos_FormClosed reloads the list when
            // it closes.
            frmABM1 NuevoConcepto = new frmABM1("A", "");
            NuevoConcepto.FormClosed += new FormClosedEventHandler(Conceptos_FormClosed);
            NuevoConcepto.ShowDialog();
        }
        private void Conceptos_FormClosed(Object sender, FormClosedEventArgs e)
        {
            // Rebuilds the list with the same BORRAR filter the constructor uses for this mode. It
            // then selects the first item, dropping the earlier choice.
            Varias.Cargo_Combo(comboConceptos, "select ID_CONCEPTO_CAJA AS C_ID, LTRIM(RTRIM(DESCRIPCION)) AS DESCRIPCION from T_CONCEPTOS_CAJA" + (WTIPO == "A" ? " WHERE BORRAR = 0" : "") + " ORDER BY DESCRIPCION", "CONCEPTOS CAJA");
            comboConceptos.SelectedIndex = 0;
        }

        private void comboConceptos_SelectedValueChanged(object sender, EventArgs e)
        {
            // Any exception from the lookup is ignored, leaving both radios as they were.
            try
            {
                SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
                String WSQL = "SELECT INGRESO_CAJA FROM T_CONCEPTOS_CAJA WHERE ID_CONCEPTO_CAJA = @ID_CONCEPTO_CAJA";
                SqlCommand cmd = new SqlCommand(WSQL, Con);
                cmd.Parameters.AddWithValue("@ID_CONCEPTO_CAJA", comboConceptos.SelectedValue);
                SqlDataReader Registro;
                Con.Open(); try { Registro = cmd.ExecuteReader();
                if (Registro.HasRows)
                {
                    Registro.Read();
                    // The value is parsed from its text, so a bit column's "True"/"False"
                    // converts. A concept with no row leaves the radios unchanged.
                    if (Convert.ToBoolean(Registro["INGRESO_CAJA"].ToString()))
                        RIngreso.Checked = true;
                    else REgreso.Checked = true;
                }
                } finally { Con.Close(); }
            }
            catch
            {
            }
        }
    }
}

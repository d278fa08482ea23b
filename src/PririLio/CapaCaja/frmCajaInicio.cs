/*
 * Shows and edits the cash amount stored in CAJA for the date given to the constructor. On load it
 * reads that date's row and puts its IMPORTE in textBox2 with two decimals, or 0.00 when there is
 * no row. Confirma checks the text with Varias.EsNumero, writes it back to the same date's row and
 * closes the form. The UPDATE changes nothing when the date has no row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PririLio.Clases;

namespace PririLio.CapaCaja
{
    public partial class frmCajaInicio : Form
    {
        DateTime WFECHA;

        public frmCajaInicio(DateTime fecha)
        {
            InitializeComponent();
            WFECHA = fecha;
        }

        private void frmCajaInicio_Load(object sender, EventArgs e)
        {
            LFecha.Text = WFECHA.ToLongDateString();
            // The default is formatted by the current culture, for example 0.00 or 0,00, so it
            // matches how loaded amounts are shown.
            textBox2.Text = Convert.ToDecimal("0").ToString("N2");

            SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand cmd = new SqlCommand("SELECT * FROM CAJA WHERE FECHA = @FECHA", Con);
            // SqlDbType.Date sends only the date part, so a WFECHA that carries a time still
            // matches that day's row.
            cmd.Parameters.Add("@FECHA", SqlDbType.Date).Value = WFECHA;
            SqlDataReader Registro;
            Con.Open(); try { Registro = cmd.ExecuteReader();
            if (Registro.HasRows)
            {
                // Only the first matching row is read if the date has several.
                Registro.Read();
                textBox2.Text = Convert.ToDecimal(Registro["IMPORTE"].ToString()).ToString("N2");
            }
            } finally { Con.Close(); }
        }

        private void Confirma_Click(object sender, EventArgs e)
        {
            if (!Varias.EsNumero(textBox2.Text))
            {
                MessageBox.Show("Importe debe ser numerico", "Mensaje de error");
                textBox2.Focus();
                return;
            }

            SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand cmd = new SqlCommand("UPDATE CAJA SET IMPORTE = @IMPORTE WHERE FECHA = @FECHA", Con);
            // Convert.ToDecimal parses with the current culture, the same one that N2 used for
            // display, so a shown value reads back unchanged.
            cmd.Parameters.Add("@IMPORTE", SqlDbType.Decimal).Value = Convert.ToDecimal(textBox2.Text);
            cmd.Parameters.Add("@FECHA", SqlDbType.Date).Value = WFECHA;
            Con.Open(); try { cmd.ExecuteNonQuery(); } finally { Con.Close(); }
            this.Close();
        }

        private void Salir_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

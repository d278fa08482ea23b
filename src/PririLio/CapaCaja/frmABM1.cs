using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace PririLio.CapaCaja
{
    public partial class frmABM1 : Form
    {
        String WTIPO = "";

        public frmABM1(String Tipo, String id)
        {
            InitializeComponent();
            WTIPO = Tipo;
        }

        private void frmABM1_Load(object sender, EventArgs e)
        {
            // Any Tipo other than "A" keeps the designer title.
            if (WTIPO == "A") this.Text = "ALTA de Conceptos de Caja";
        }

        private void Confirma_Click(object sender, EventArgs e)
        {
            // A description of only spaces is rejected. The stored text is trimmed.
            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("Debe ingresar una descripción", "Mensaje de error");
                textBox1.Focus();
                return;
            }

            SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand cmd = new SqlCommand("INSERT INTO T_CONCEPTOS_CAJA(DESCRIPCION, INGRESO_CAJA, BORRAR) VALUES (@DESCRIPCION, @INGRESO_CAJA, 0)", Con);
            cmd.Parameters.Add("@DESCRIPCION", SqlDbType.NVarChar).Value = textBox1.Text.Trim();
            // Both radio buttons share one container, so exactly one is checked, starting with
            // Ingreso: 1 means ingreso, 0 means egreso.
            cmd.Parameters.Add("@INGRESO_CAJA", SqlDbType.Bit).Value = RIngreso.Checked;
            Con.Open(); try { cmd.ExecuteNonQuery(); } finally { Con.Close(); }
            // The form closes only after the insert succeeds. A failing insert throws and leaves
            // the form open.
            this.Close();
        }

        private void Salir_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

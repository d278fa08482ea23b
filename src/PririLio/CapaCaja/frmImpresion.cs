using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace PririLio.CapaCaja
{
    public partial class frmImpresion : Form
    {
        DataTable WTabla;
        String WTitulo = "";
        int WFila = 0;

        public frmImpresion(DataTable tabla, string titulo)
        {
            InitializeComponent();
            WTabla = tabla; WTitulo = titulo;
            Vista.Document = Documento;
        }

        private void Documento_BeginPrint(object sender, PrintEventArgs e)
        {
            WFila = 0;
        }

        private void Documento_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font Titulo = new Font("Arial", 12, FontStyle.Bold);
            Font Letra = new Font("Arial", 9);
            Font Negrita = new Font("Arial", 9, FontStyle.Bold);
            float Alto = Letra.GetHeight(e.Graphics) + 4;
            float X = e.MarginBounds.Left;
            float Y = e.MarginBounds.Top;
            float Ancho = e.MarginBounds.Width;
            // Descripción, Observación, Ingreso, Egreso, Saldo
            float[] Columnas = { X, X + Ancho * 0.28f, X + Ancho * 0.58f, X + Ancho * 0.72f, X + Ancho * 0.86f };
            StringFormat Derecha = new StringFormat { Alignment = StringAlignment.Far };

            e.Graphics.DrawString(WTitulo, Titulo, Brushes.Black, X, Y);
            Y = Y + e.Graphics.MeasureString(WTitulo, Titulo).Height + 10;

            e.Graphics.DrawString("Descripción", Negrita, Brushes.Black, Columnas[0], Y);
            e.Graphics.DrawString("Observación", Negrita, Brushes.Black, Columnas[1], Y);
            e.Graphics.DrawString("Ingreso", Negrita, Brushes.Black, new RectangleF(Columnas[2], Y, Ancho * 0.14f, Alto), Derecha);
            e.Graphics.DrawString("Egreso", Negrita, Brushes.Black, new RectangleF(Columnas[3], Y, Ancho * 0.14f, Alto), Derecha);
            e.Graphics.DrawString("Saldo", Negrita, Brushes.Black, new RectangleF(Columnas[4], Y, Ancho * 0.14f, Alto), Derecha);
            Y = Y + Alto;
            e.Graphics.DrawLine(Pens.Black, X, Y, X + Ancho, Y);
            Y = Y + 2;

            while (WFila < WTabla.Rows.Count)
            {
                if (Y + Alto > e.MarginBounds.Bottom)
                {
                    e.HasMorePages = true;
                    return;
                }
                DataRow Fila = WTabla.Rows[WFila];
                e.Graphics.DrawString(Fila["DESCRIPCION"].ToString(), Letra, Brushes.Black, new RectangleF(Columnas[0], Y, Ancho * 0.28f, Alto));
                e.Graphics.DrawString(Fila["OBSERVACION"].ToString(), Letra, Brushes.Black, new RectangleF(Columnas[1], Y, Ancho * 0.30f, Alto));
                e.Graphics.DrawString(Importe(Fila["INGRESO"]), Letra, Brushes.Black, new RectangleF(Columnas[2], Y, Ancho * 0.14f, Alto), Derecha);
                e.Graphics.DrawString(Importe(Fila["EGRESO"]), Letra, Brushes.Black, new RectangleF(Columnas[3], Y, Ancho * 0.14f, Alto), Derecha);
                e.Graphics.DrawString(Importe(Fila["SALDO"]), Letra, Brushes.Black, new RectangleF(Columnas[4], Y, Ancho * 0.14f, Alto), Derecha);
                Y = Y + Alto;
                WFila++;
            }
            e.HasMorePages = false;
        }

        private string Importe(object Valor)
        {
            if (Valor.ToString() == "") return "";
            return Convert.ToDecimal(Valor).ToString("N2");
        }

        private void Imprimir_Click(object sender, EventArgs e)
        {
            Documento.Print();
        }

        private void Salir_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

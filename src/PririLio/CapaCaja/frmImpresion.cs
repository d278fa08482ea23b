/*
 * Prints a DataTable as a cash report: a title, a bold header row, then one line per row for
 * description, observation, income, expense and balance. The constructor hands Documento to the
 * preview control Vista, and the print engine raises BeginPrint once and then PrintPage once per
 * page. WFila is the shared cursor. BeginPrint resets it to zero so that each preview or print
 * starts again at the first row. PrintPage resumes from it and sets HasMorePages when the next
 * line would pass the bottom margin. Fila draws one line and Importe formats the amounts.
 */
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
            // Se dibuja en puntos; los márgenes vienen en centésimos de pulgada
            e.Graphics.PageUnit = GraphicsUnit.Point;
            // A point is 1/72 inch, so multiplying hundredths of an inch by 0.72 converts them.
            // For example, a left margin of 100 becomes X = 72 points.
            float Escala = 72f / 100f;
            using (Font Titulo = new Font("Arial", 12, FontStyle.Bold), Letra = new Font("Arial", 9), Negrita = new Font("Arial", 9, FontStyle.Bold))
            {
                // The line height is measured on a sample with an accent and a descender, plus 4
                // points of spacing.
                float Alto = e.Graphics.MeasureString("Ág", Letra).Height + 4;
                float X = e.MarginBounds.Left * Escala;
                float Y = e.MarginBounds.Top * Escala;
                float Ancho = e.MarginBounds.Width * Escala;
                // bordes de Descripción, Observación, Ingreso, Egreso y Saldo (los importes alineados a la derecha de su columna)
                float[] Columnas = { X, X + Ancho * 0.28f, X + Ancho * 0.58f, X + Ancho * 0.72f, X + Ancho * 0.86f, X + Ancho };

                // The title and header are drawn before the row loop, so they repeat at the top of
                // every page.
                e.Graphics.DrawString(WTitulo, Titulo, Brushes.Black, X, Y);
                Y = Y + e.Graphics.MeasureString(WTitulo, Titulo).Height + 10;
                Fila(e.Graphics, Negrita, Columnas, Y, "Descripción", "Observación", "Ingreso", "Egreso", "Saldo");
                Y = Y + Alto + 4;

                while (WFila < WTabla.Rows.Count)
                {
                    // The fit is checked before each row is drawn. A row that does not fit is left
                    // at WFila and starts the next page.
                    if (Y + Alto > e.MarginBounds.Bottom * Escala)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                    DataRow Datos = WTabla.Rows[WFila];
                    Fila(e.Graphics, Letra, Columnas, Y, Datos["DESCRIPCION"].ToString(), Datos["OBSERVACION"].ToString(),
                        Importe(Datos["INGRESO"]), Importe(Datos["EGRESO"]), Importe(Datos["SALDO"]));
                    Y = Y + Alto;
                    WFila++;
                }
                e.HasMorePages = false;
            }
        }

        private void Fila(Graphics g, Font Letra, float[] Columnas, float Y, params string[] Textos)
        {
            // los textos se cortan en el borde de su columna (un rectángulo no sirve: la vista previa de Mono lo recorta en otra unidad)
            for (int i = 0; i < 2; i++)
            {
                string Texto = Textos[i];
                // One character at a time is dropped until the text is narrower than the column
                // minus a 4-point gap.
                while (g.MeasureString(Texto, Letra).Width > Columnas[i + 1] - Columnas[i] - 4)
                    Texto = Texto.Substring(0, Texto.Length - 1);
                g.DrawString(Texto, Letra, Brushes.Black, Columnas[i], Y);
            }
            // The three amount columns end at the next border, Columnas[i + 1], so they are
            // right-aligned.
            for (int i = 2; i < 5; i++)
                g.DrawString(Textos[i], Letra, Brushes.Black, Columnas[i + 1] - g.MeasureString(Textos[i], Letra).Width, Y);
        }

        private string Importe(object Valor)
        {
            // DBNull.Value.ToString() is empty, so an amount with no value prints blank instead of
            // reaching Convert.ToDecimal, which throws on DBNull.
            if (Valor.ToString() == "") return "";
            return Convert.ToDecimal(Valor).ToString("N2");
        }

        private void Imprimir_Click(object sender, EventArgs e)
        {
            // la vista previa deja su propio controlador en el documento
            Documento.PrintController = new StandardPrintController();
            Documento.Print();
        }

        private void Salir_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

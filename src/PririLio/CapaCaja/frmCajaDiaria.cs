/*
 * Shows one day of a cash register and keeps a running balance. Load builds the schemas of two
 * in-memory tables. Cargo_Inicio and then Cargo_Valores fill them from SQL Server for the date
 * picked in the calendar. The main grid lists the opening amount, the petty-cash entries and the
 * grouped money movements, each with a running balance. The side grid shows totals per concept.
 * Changing the date, closing any edit dialog or opening the form reruns that same pair of calls,
 * and the close, print and context-menu handlers read the tables and grid it leaves behind.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace PririLio.CapaCaja
{
    public partial class frmCajaDiaria : Form
    {
        public frmCajaDiaria()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Holds DataTValor. A table can belong to only one DataSet, so it is added once in Load
        /// and only cleared on later reloads.
        /// </summary>
        DataSet DataSetValor = new DataSet();
        /// <summary>
        /// Rows for the main grid. ID_CAJA is "I" for the opening row, "F" or "C" for grouped
        /// movements, and the CAJA_CHICA id otherwise; that letter drives row colour and the
        /// context menu.
        /// </summary>
        DataTable DataTValor = new DataTable();

        /// <summary>
        /// Holds DataTMov, the per-concept totals shown in dtMov.
        /// </summary>
        DataSet DataSetMov = new DataSet();
        DataTable DataTMov = new DataTable();

        /// <summary>
        /// Day being shown, with no time part; every query and the printed title use it.
        /// </summary>
        DateTime WFecha;
    
        /// <summary>
        /// The column order set here is relied on by index in Cargo_Valores: 0 to 2 are hidden and
        /// 5 to 7 are right-aligned amounts. Reordering these columns would shift those settings.
        /// </summary>
        private void frmCajaDiaria_Load(object sender, EventArgs e)
        {
            DataSetValor.Tables.Add(DataTValor);
            DataTValor.Columns.Add("ID_CAJA");
            DataTValor.Columns.Add("ID_CONCEPTO_CAJA", typeof(int));
            DataTValor.Columns.Add("FECHA", typeof(DateTime));
            DataTValor.Columns.Add("DESCRIPCION");
            DataTValor.Columns.Add("OBSERVACION");
            DataTValor.Columns.Add("INGRESO", typeof(decimal));
            DataTValor.Columns.Add("EGRESO", typeof(decimal));
            DataTValor.Columns.Add("SALDO", typeof(decimal));

            DataSetMov.Tables.Add(DataTMov);
            DataTMov.Columns.Add("ID_CONCEPTO_CAJA", typeof(int));
            DataTMov.Columns.Add("DESCRIPCION");
            DataTMov.Columns.Add("Totales", typeof(decimal));

            // Cargo_Inicio must run first because Cargo_Valores reads WFecha, which Cargo_Inicio
            // sets.
            Cargo_Inicio();
            Cargo_Valores();
        }

        /// <summary>
        /// Clears the main table and stops the calendar from going past today. It then takes the
        /// selected day's date, without the time, as WFecha.
        /// </summary>
        private void Cargo_Inicio()
        {
            DataTValor.Clear();
            Fecha.MaxDate = DateTime.Now;
            WFecha = Fecha.SelectionStart.Date;     
        }

        /// <summary>
        /// Builds the day in this order: opening row, petty-cash rows, grouped movement rows, then
        /// the concept totals. Saldo carries the running balance through the first three, so the
        /// later SALDO values depend on that order. One SqlConnection is reused, and each block
        /// closes it before the next one opens it again.
        /// </summary>
        private void Cargo_Valores()
        {
            DataTValor.Clear();

            SqlConnection SqlBase = new SqlConnection(Program.Variables.WBaseMG);

            String SqlCadena;
            SqlCadena = ""; 
            SqlCommand SqlCommandValor;
            SqlDataReader rValor = null;
            decimal Saldo = 0;

            //cargo saldo
            SqlCadena = "SELECT * FROM CAJA WHERE FECHA = @FECHA";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@FECHA", System.Data.SqlDbType.Date).Value = WFecha;
            rValor = null;
            SqlBase.Open();
            rValor = SqlCommandValor.ExecuteReader();
            if (rValor.HasRows)
            {
                rValor.Read();
                Saldo = Convert.ToDecimal(rValor["IMPORTE"].ToString());

                DataTValor.Rows.Add("I",
                            0,
                            WFecha,
                            "Inicio de Caja",
                            "",
                            Convert.ToDecimal(rValor["IMPORTE"].ToString()),
                            Convert.ToDecimal("0"),
                            Convert.ToDecimal(rValor["IMPORTE"].ToString())
                            );
                SqlBase.Close();
            }
            else
            {
                // No opening amount exists for this date yet, so a zero one is stored. The next
                // load will then take the HasRows path.
                SqlBase.Close();
                SqlCadena = "INSERT INTO CAJA(FECHA, IMPORTE) VALUES (@FECHA, @IMPORTE)";
                SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
                SqlCommandValor.Parameters.Add("@FECHA", System.Data.SqlDbType.Date).Value = WFecha;
                SqlCommandValor.Parameters.Add("@IMPORTE", System.Data.SqlDbType.Decimal).Value = 0;
                SqlBase.Open();
                SqlCommandValor.ExecuteNonQuery();
                SqlBase.Close();

                // Either branch adds exactly one "I" row, so the grid always has at least one row.
                // The Rows[0] selection further down relies on this.
                DataTValor.Rows.Add("I",
                             0,
                             WFecha.ToShortDateString(),
                             "Inicio de Caja",
                             "",
                             Convert.ToDecimal("0").ToString("N2"),
                             Convert.ToDecimal("0").ToString("N2"),
                             Convert.ToDecimal("0").ToString("N2")
                             );
                SqlBase.Close();
            }

            // Resets WFecha to the calendar selection so the queries below match the selected day.
            WFecha = Fecha.SelectionStart.Date;

            // The date is matched by day, month and year, so any time part stored in FECHA is
            // ignored. Sorting by ID_CAJA_CHICA sets the order in which the running balance builds
            // up.
            SqlCadena = "SELECT * FROM CAJA_CHICA, T_CONCEPTOS_CAJA WHERE  CAJA_CHICA.ID_CONCEPTO_CAJA = T_CONCEPTOS_CAJA.ID_CONCEPTO_CAJA AND DAY(FECHA) = @DIA AND MONTH(FECHA) = @MES AND YEAR(FECHA) = @ANIO ORDER BY ID_CAJA_CHICA";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@DIA", System.Data.SqlDbType.Int).Value = WFecha.Day;
            SqlCommandValor.Parameters.Add("@MES", System.Data.SqlDbType.Int).Value = WFecha.Month;
            SqlCommandValor.Parameters.Add("@ANIO", System.Data.SqlDbType.Int).Value = WFecha.Year;
            rValor = null;
            SqlBase.Open();
            rValor = SqlCommandValor.ExecuteReader();
            while (rValor.Read())
            {
                // Running balance, for example: opening 100, then a row with INGRESO 50 and EGRESO
                // 20 gives SALDO 130 on that row.
                Saldo = Saldo + Convert.ToDecimal(rValor["INGRESO"].ToString()) - Convert.ToDecimal(rValor["EGRESO"].ToString());

                DataTValor.Rows.Add(rValor["ID_CAJA_CHICA"].ToString(),
                            Convert.ToInt32(rValor["ID_CONCEPTO_CAJA"].ToString()), 
                            Convert.ToDateTime(rValor["FECHA"].ToString()).ToShortDateString(),
                            rValor["DESCRIPCION"].ToString().Trim(),
                            rValor["OBSERVACION"].ToString().Trim(),
                            Convert.ToDecimal(rValor["INGRESO"].ToString()).ToString("N2"),
                            Convert.ToDecimal(rValor["EGRESO"].ToString()).ToString("N2"),
                            Saldo .ToString("N2"));
            }
            SqlBase.Close();                    

            string Trabajo ;
            Trabajo = "";
            //cargo certificados
            SqlCadena = "SELECT SUM(IMPORTE) AS IMPORTE, TIPO, T_CONCEPTOS_FACTURACION.DESCRIPCION, DEBITO, FECHA  from MOVIMIENTOS_MONETARIOS, T_CONCEPTOS_FACTURACION WHERE MOVIMIENTOS_MONETARIOS.C_CONCEPTO_FACTURACION = T_CONCEPTOS_FACTURACION.C_CONCEPTO_FACTURACION AND DAY(FECHA) = @DIA" +
                                    " AND MONTH(FECHA) = @MES AND YEAR(FECHA) = @ANIO GROUP BY TIPO, T_CONCEPTOS_FACTURACION.DESCRIPCION, DEBITO, FECHA";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@DIA", System.Data.SqlDbType.Int).Value = WFecha.Day;
            SqlCommandValor.Parameters.Add("@MES", System.Data.SqlDbType.Int).Value = WFecha.Month;
            SqlCommandValor.Parameters.Add("@ANIO", System.Data.SqlDbType.Int).Value = WFecha.Year;
            rValor = null;
            SqlBase.Open();
            rValor = SqlCommandValor.ExecuteReader();
            while (rValor.Read())
            {
                // Each grouped movement fills only one side: DEBITO false counts as income, true
                // as an expense, and the other side stays 0.
                decimal WIngresos; decimal WEgresos ;

                WIngresos = 0;WEgresos = 0;
                if (Convert.ToBoolean(rValor["DEBITO"].ToString())==false)
                {    
                    WIngresos = Convert.ToDecimal(rValor["IMPORTE"].ToString());
                    Saldo = Saldo + WIngresos;
                }
                else
                {
                    WEgresos = Convert.ToDecimal(rValor["IMPORTE"].ToString());
                    Saldo = Saldo - WEgresos;
                }
                // Only TIPO "F" means photocopies; any other value, including an empty one, is
                // treated as certification.
                if (rValor["TIPO"].ToString()=="F")
                    Trabajo = "FOTOCOPIAS";
                else
                    Trabajo = "CERTIFICACION";

                // The first letter, "F" or "C", is stored in ID_CAJA. ID_CONCEPTO_CAJA is 0, the
                // same as the opening row.
                DataTValor.Rows.Add(Trabajo.Substring(0, 1),
                            0, 
                            Convert.ToDateTime(rValor["FECHA"].ToString()).ToShortDateString(),
                            rValor["DESCRIPCION"].ToString(),
                            Trabajo,
                            WIngresos.ToString("N2"),
                            WEgresos.ToString("N2"),
                            Saldo .ToString("N2"));
            }
            SqlBase.Close();

            //muestro los datos
            dtABM.DataSource = DataTValor;
            dtABM.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dtABM.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dtABM.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dtABM.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dtABM.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dtABM.Columns[7].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dtABM.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dtABM.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dtABM.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dtABM.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dtABM.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dtABM.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dtABM.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dtABM.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            dtABM.Columns[2].HeaderCell.Value = "Fecha";
            dtABM.Columns[3].HeaderCell.Value = "Descripción";
            dtABM.Columns[4].HeaderCell.Value = "Observación";
            dtABM.Columns[5].HeaderCell.Value = "Ingreso";
            dtABM.Columns[6].HeaderCell.Value = "Egreso";
            dtABM.Columns[7].HeaderCell.Value = "Saldo";
            dtABM.Columns[0].Visible = false;
            dtABM.Columns[1].Visible = false;
            dtABM.Columns[2].Visible = false;

            // Cargo el Movimiento
            DataTMov.Clear();
            // Net of INGRESO minus EGRESO for each petty-cash concept on the date, for example 50
            // in and 20 out gives 30.
            SqlCadena = "SELECT SUM(INGRESO-EGRESO) AS Total, T_CONCEPTOS_CAJA.ID_CONCEPTO_CAJA ,DESCRIPCION FROM CAJA_CHICA, T_CONCEPTOS_CAJA WHERE CAJA_CHICA.ID_CONCEPTO_CAJA = T_CONCEPTOS_CAJA.ID_CONCEPTO_CAJA " +
                        " AND FECHA = @FECHA GROUP BY T_CONCEPTOS_CAJA.ID_CONCEPTO_CAJA, DESCRIPCION";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@FECHA", System.Data.SqlDbType.Date).Value = WFecha;
            rValor = null;
            SqlBase.Open();
            rValor = SqlCommandValor.ExecuteReader();
            while (rValor.Read())
          {                
                // A SUM over a group with only NULL values comes back as DBNull, whose ToString is
                // empty, so that row is skipped.
                if (rValor["TOTAL"].ToString() != "")
                {
                    DataTMov.Rows.Add(rValor["ID_CONCEPTO_CAJA"].ToString(),
                                        rValor["DESCRIPCION"].ToString().Trim(),
                                        Convert.ToDecimal(rValor["TOTAL"].ToString()));
                }
            }
            SqlBase.Close();

            // A SUM with no GROUP BY always returns one row, even with no matches. HasRows is then
            // true, and the empty-string check is what skips a day with no ACTAS.
            SqlCadena = "SELECT SUM(VALOR_A_COBRAR) AS IMPORTE from ACTAS WHERE DAY(FECHA) = @DIA" +
                        " AND MONTH(FECHA) = @MES AND YEAR(FECHA) = @ANIO";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@DIA", System.Data.SqlDbType.Int).Value = WFecha.Day;
            SqlCommandValor.Parameters.Add("@MES", System.Data.SqlDbType.Int).Value = WFecha.Month;
            SqlCommandValor.Parameters.Add("@ANIO", System.Data.SqlDbType.Int).Value = WFecha.Year;
            SqlBase.Open();
            rValor = SqlCommandValor.ExecuteReader();
            if (rValor.HasRows)
            {
                rValor.Read();
                if (rValor["IMPORTE"].ToString() != "")
                {
                    DataTMov.Rows.Add(0, "CERTIFICACION",
                                        Convert.ToDecimal(rValor["IMPORTE"].ToString()).ToString("N2"));
                }
            }
            SqlBase.Close();

            // Same pattern as the ACTAS total: one row always comes back, and a NULL sum is
            // skipped.
            SqlCadena = "SELECT SUM(VALOR_A_COBRAR) AS IMPORTE from FOTOCOPIAS WHERE DAY(FECHA) = @DIA" +
                        " AND MONTH(FECHA) = @MES AND YEAR(FECHA) = @ANIO";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@DIA", System.Data.SqlDbType.Int).Value = WFecha.Day;
            SqlCommandValor.Parameters.Add("@MES", System.Data.SqlDbType.Int).Value = WFecha.Month;
            SqlCommandValor.Parameters.Add("@ANIO", System.Data.SqlDbType.Int).Value = WFecha.Year;
            rValor = null;
            SqlBase.Open();
            rValor = SqlCommandValor.ExecuteReader();
            if (rValor.HasRows)
            {
                rValor.Read();
                if (rValor["IMPORTE"].ToString() != "")
                {
                    DataTMov.Rows.Add(0, "FOTOCOPIAS",
                                        Convert.ToDecimal(rValor["IMPORTE"].ToString()).ToString("N2"));
                }
            }
            SqlBase.Close();
            //cargo movimiento cuentas
            SqlCadena = "SELECT SUM(IMPORTE) AS IMPORTE, TIPO, T_CONCEPTOS_FACTURACION.DESCRIPCION, DEBITO, FECHA  from MOVIMIENTOS_MONETARIOS, T_CONCEPTOS_FACTURACION WHERE MOVIMIENTOS_MONETARIOS.C_CONCEPTO_FACTURACION = T_CONCEPTOS_FACTURACION.C_CONCEPTO_FACTURACION AND DAY(FECHA) = @DIA" +
                            " AND MONTH(FECHA) = @MES AND YEAR(FECHA) = @ANIO GROUP BY TIPO, T_CONCEPTOS_FACTURACION.DESCRIPCION, DEBITO, FECHA";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@DIA", System.Data.SqlDbType.Int).Value = WFecha.Day;
            SqlCommandValor.Parameters.Add("@MES", System.Data.SqlDbType.Int).Value = WFecha.Month;
            SqlCommandValor.Parameters.Add("@ANIO", System.Data.SqlDbType.Int).Value = WFecha.Year;
            rValor = null;
            SqlBase.Open();
            rValor = SqlCommandValor.ExecuteReader();
            while (rValor.Read())
            {
                if (rValor["IMPORTE"].ToString() != "")
                {
                    if (rValor["TIPO"].ToString() == "F")
                        Trabajo = "FOTOCOPIAS";
                    else
                        Trabajo = "CERTIFICACION";

                    // The amount is stored with its sign as returned, so a debit movement adds a
                    // positive total here too.
                    DataTMov.Rows.Add(0,
                                rValor["DESCRIPCION"].ToString().Trim() + ' ' + Trabajo,
                                Convert.ToDecimal(rValor["IMPORTE"].ToString()).ToString("N2"));
                }
            }
            SqlBase.Close();
            dtMov.DataSource = DataTMov;
            dtMov.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dtMov.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            dtMov.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dtMov.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
          
            dtMov.Columns[1].HeaderCell.Value = "Descripción";
            dtMov.Columns[2].HeaderCell.Value = "Total";
            dtMov.Columns[0].Visible = false;
            // Colours each row by the kind in ID_CAJA: opening in red, photocopy groups in blue,
            // certification groups in green, the rest in black. SALDO is parsed back from its
            // cell; a negative one is shown white on red.
            foreach (DataGridViewRow tRow in dtABM.Rows)
            {
                switch (dtABM.Rows[tRow.Index].Cells["ID_CAJA"].Value.ToString())
                {
                    case "I":
                        tRow.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                        break;
                    case "F":
                        tRow.DefaultCellStyle.ForeColor = System.Drawing.Color.Blue;
                        break;
                    case "C":
                        tRow.DefaultCellStyle.ForeColor = System.Drawing.Color.Green;
                        break;
                    default:
                        tRow.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                        break;
                }
                if (Convert.ToDecimal(dtABM.Rows[tRow.Index].Cells["SALDO"].Value.ToString()) < 0)
                {
                    dtABM.Rows[tRow.Index].Cells["SALDO"].Style.BackColor = System.Drawing.Color.Red;
                    dtABM.Rows[tRow.Index].Cells["SALDO"].Style.ForeColor = System.Drawing.Color.White;
                }
                else
                {
                    dtABM.Rows[tRow.Index].Cells["SALDO"].Style.BackColor = System.Drawing.Color.White;
                    dtABM.Rows[tRow.Index].Cells["SALDO"].Style.ForeColor = System.Drawing.Color.Blue;
                }
            }
            // The grid is rebound on every load, so the menu returns to showing only Modificar
            // until a right-click sets it up again.
            dtABM.Rows[0].Selected = true;
            Modificar.Visible = true;
            Alta.Visible=false;
            Borrar.Visible=false;
            dtABM.Focus();

            // The label shows Saldo after the last movement row, which matches the SALDO of the
            // grid's last row.
            LSaldo.Text = "Saldo a la fecha " + Environment.NewLine + WFecha.ToLongDateString() + Environment.NewLine + Saldo.ToString("N2");
        }

        private void Modificar_Click(object sender, EventArgs e)
        {
            if (dtABM.CurrentRow.Cells["ID_CONCEPTO_CAJA"].Value.ToString() == "0")
                return;

            frmCajaABM NuevoCaja = new frmCajaABM("M", dtABM.CurrentRow.Cells["ID_CAJA"].Value.ToString(), Fecha.SelectionStart.Date);
            NuevoCaja.FormClosed += new FormClosedEventHandler(frmCajaABM_FormClosed);
            NuevoCaja.ShowDialog();
        }

        /// <summary>
        /// Shared by every dialog this form opens. It reloads the whole day so the grid and totals
        /// show what the dialog changed.
        /// </summary>
        private void frmCajaABM_FormClosed(Object sender, FormClosedEventArgs e)
        {
            Cargo_Inicio();
            Cargo_Valores();
        }

        /// <summary>
        /// Sums INGRESO and EGRESO over every grid row, including the opening row. With opening 100
        /// and one row of 50 in and 20 out, it stores 150 and 20.
        /// </summary>
        private void CierreCaja_Click(object sender, EventArgs e)
        {
            decimal Ingreso;
            decimal Egreso;
            String SqlCadena;
            SqlCadena = "";
            SqlCommand SqlCommandValor;
            SqlConnection SqlBase = new SqlConnection(Program.Variables.WBaseMG);

            Ingreso = 0; Egreso = 0;
            foreach (DataGridViewRow tRow in dtABM.Rows)
            {
                Ingreso = Ingreso + Convert.ToDecimal(dtABM.Rows[tRow.Index].Cells["INGRESO"].Value.ToString());
                Egreso = Egreso + Convert.ToDecimal(dtABM.Rows[tRow.Index].Cells["EGRESO"].Value.ToString());
            }
        
            // Each click inserts another CAJA_CIERRE row for the date; no existing closing row is
            // checked for first.
            SqlCadena = "INSERT INTO CAJA_CIERRE(FECHA, INGRESOS,  EGRESOS) VALUES (@FECHA, @INGRESOS, @EGRESOS)";
            SqlCommandValor = new SqlCommand(SqlCadena, SqlBase);
            SqlCommandValor.Parameters.Add("@FECHA", System.Data.SqlDbType.Date).Value = Fecha.SelectionStart.Date;
            SqlCommandValor.Parameters.Add("@INGRESOS", System.Data.SqlDbType.Decimal).Value = Ingreso;
            SqlCommandValor.Parameters.Add("@EGRESOS", System.Data.SqlDbType.Decimal).Value = Egreso;
            SqlBase.Open();
            SqlCommandValor.ExecuteNonQuery();
            SqlBase.Close(); 
        }

        private void dtABM_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reloads the table and both grids for the newly picked day.
        /// </summary>
        private void Fecha_DateChanged(object sender, DateRangeEventArgs e)
        {
            Cargo_Inicio();
            Cargo_Valores();
        }

        /// <summary>
        /// Opens the edit dialog in "A" mode with id "0" for the selected date, then reloads on
        /// close through frmCajaABM_FormClosed.
        /// </summary>
        private void Alta_Click(object sender, EventArgs e)
        {
            frmCajaABM NuevoCaja = new frmCajaABM("A", "0", Fecha.SelectionStart.Date);
            NuevoCaja.FormClosed += new FormClosedEventHandler(frmCajaABM_FormClosed);
            NuevoCaja.ShowDialog();
        }

        /// <summary>
        /// Handler bound to the Modificar menu item. A row whose ID_CONCEPTO_CAJA is 0 opens the
        /// opening-amount dialog; any other row opens the entry dialog in "M" mode with its
        /// ID_CAJA.
        /// </summary>
        private void Modificar_Click_1(object sender, EventArgs e)
        {
            if (dtABM.CurrentRow.Cells["ID_CONCEPTO_CAJA"].Value.ToString() == "0")
            {
                //caja inicio
                frmCajaInicio NuevoCajaInicio = new frmCajaInicio(Fecha.SelectionStart.Date);
                NuevoCajaInicio.FormClosed += new FormClosedEventHandler(frmCajaABM_FormClosed);
                NuevoCajaInicio.ShowDialog();
            }
            else
            {
                frmCajaABM NuevoCaja = new frmCajaABM("M", dtABM.CurrentRow.Cells["ID_CAJA"].Value.ToString(), Fecha.SelectionStart.Date);
                NuevoCaja.FormClosed += new FormClosedEventHandler(frmCajaABM_FormClosed);
                NuevoCaja.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the edit dialog in "B" mode for the current row's ID_CAJA; the reload happens on
        /// close.
        /// </summary>
        private void Borrar_Click(object sender, EventArgs e)
        {
            frmCajaABM BorroCaja = new frmCajaABM("B", dtABM.CurrentRow.Cells["ID_CAJA"].Value.ToString(), Fecha.SelectionStart.Date);
            BorroCaja.FormClosed += new FormClosedEventHandler(frmCajaABM_FormClosed);
            BorroCaja.ShowDialog();
        }

        private void MSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Before the strip is shown, chooses which menu items appear from the current row's kind.
        /// On the opening row, Borrar is hidden. On "F" and "C" rows there is no menu at all. Other
        /// rows get all three items.
        /// </summary>
        private void dtABM_MouseDown(object sender, MouseEventArgs e)
        {
            if (dtABM.CurrentRow == null) return;
            if (e.Button == MouseButtons.Right)
            {
                switch (dtABM.CurrentRow.Cells["ID_CAJA"].Value.ToString())
                {
                    case "I":
                        Modificar.Visible = true;
                        Alta.Visible = true; ;
                        Borrar.Visible = false;
                        dtABM.ContextMenuStrip = Menu;
                        break;
                    case "F":
                    case "C":
                        dtABM.ContextMenuStrip = null;
                        break;
                    default:
                        Alta.Visible = true;
                        Modificar.Visible = true;
                        Borrar.Visible = true;
                        dtABM.ContextMenuStrip = Menu;
                        break;
                }
            }
        }

        /// <summary>
        /// Pushes a pending cell edit into the bound table as soon as cell content is clicked.
        /// </summary>
        private void dtABM_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dtABM.IsCurrentCellDirty)
            {
                this.dtABM.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Hands the main table itself, with the date title, to the print dialog, so it prints the
        /// rows as last loaded.
        /// </summary>
        private void Impresion_Click(object sender, EventArgs e)
        {
            string ParametroFecha = "Caja Diaria del día " + Environment.NewLine + WFecha.ToLongDateString();
            
            frmImpresion FormImpresion = new frmImpresion(DataTValor, ParametroFecha);
            FormImpresion.ShowDialog();
        }

        private void splitContainer2_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}

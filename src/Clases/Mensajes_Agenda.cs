/*
 * Fills two agenda grids from the database named by Program.Variables.WBaseMG, and sends pending
 * reminder emails on the way. Cargo_Mensajes builds the view for one chosen date in a fixed order.
 * First come the current user's messages for that day, then registry stock warnings for two
 * certificate kinds, then holidays, and, for any date other than today, deadlines from the
 * TraerVencimientosCompleto procedure. Cargo_Mensajes_Asuntos_dia uses the same procedure to list
 * deadlines whose warning window contains today. Both clear their grid first and turn a deadline
 * kind number into text through a local Motivos_Plazos array; a small extension class sends a
 * window message to a ProgressBar.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PririLio.Clases
{
    /// <summary>
    /// Static helpers that fill agenda grids. They need grids with fixed column names: Hora, Sobre,
    /// Mensaje and ID_MENSAJE for the day view, and ABOTON, AMENSAJE and ID_ASUNTO for the deadline
    /// list.
    /// </summary>
    internal class Mensajes_Agenda
    {
        /// <summary>
        /// Rebuilds dgMensajes for the date Fecha, for the user in Program.Variables.WC_Usuario.
        /// Each section opens Cn, reads and closes it before the next, so the order of rows in the
        /// grid follows the order of sections. Queries nested inside a read loop get their own
        /// connection because Cn still has an open reader. Any exception is shown in a message box,
        /// and rows added before it stay in the grid.
        /// </summary>
        public static void Cargo_Mensajes(DateTime Fecha, DataGridView dgMensajes)
        {
            // Index 0 is never filled because a kind number of 0 means "no deadline". Kinds 1 to 4
            // are the only indexes read.
            var Motivos_Plazos = new string[100];
            Motivos_Plazos[1] = "dominio";
            Motivos_Plazos[2] = "inhibición";
            Motivos_Plazos[3] = "inscripción";
            Motivos_Plazos[4] = "reincripción";
            var Cn = new System.Data.SqlClient.SqlConnection(Program.Variables.WBaseMG);
            try
            {
                // Clearing first keeps rows from an earlier date out of the new view.
                dgMensajes.Rows.Clear();
                var Cols = dgMensajes.Columns[0];
                // Integer percentages of the grid width, truncated. A width of 800 gives columns
                // of 40, 80 and 600.
                Cols.Width = dgMensajes.Width * 5 / 100;
                Cols = dgMensajes.Columns[1];
                Cols.Width = dgMensajes.Width * 10 / 100;
                Cols = dgMensajes.Columns[2];
                Cols.Width = dgMensajes.Width * 75 / 100;
                var Linea = 0;
                // Joins each message with its recipient rows and the sender's name, keeps only
                // rows addressed to the current user, and matches Fecha by day, month and year so
                // the time of day is ignored. Results come back in time order.
                var strsql = "SELECT MENSAJES.*, MENSAJES_USUARIOS.*, USUARIOS.APYNOM From MENSAJES, MENSAJES_USUARIOS, USUARIOS where MENSAJES.ID_MENSAJE =  MENSAJES_USUARIOS.ID_MENSAJE AND MENSAJES.C_USUARIO = USUARIOS.C_USUARIO AND MENSAJES_USUARIOS.C_USUARIO = @C_USUARIO" +
                             " AND DAY(FECHA) = @DIA AND MONTH(FECHA) = @MES AND YEAR(FECHA) = @ANIO ORDER BY FECHA";
                var cmd = new System.Data.SqlClient.SqlCommand(strsql, Cn);
                cmd.Parameters.AddWithValue("@C_USUARIO", Program.Variables.WC_Usuario);
                cmd.Parameters.AddWithValue("@DIA", Fecha.Day);
                cmd.Parameters.AddWithValue("@MES", Fecha.Month);
                cmd.Parameters.AddWithValue("@ANIO", Fecha.Year);
                System.Data.SqlClient.SqlDataReader DRs = null;
                Cn.Open();
                DRs = cmd.ExecuteReader();
                while (DRs.Read())
                {
                    // Formats the message time as 24-hour text, for example 09:05. The email
                    // subject below also uses it.
                    var Hora = DRs.GetDateTime(DRs.GetOrdinal("FECHA")).ToString("HH:mm");
                    // Only messages flagged AGENDA get a grid row. The EMAIL check further down
                    // runs for every message, shown or not.
                    if (Convert.ToBoolean(DRs["AGENDA"].ToString()))
                    {
                        Linea = dgMensajes.Rows.Add();
                        dgMensajes.Rows[Linea].Cells["Hora"].Value = Hora;
                        // "Editar" is the default label. It is kept when the current user is the
                        // sender, because the C_USUARIO check below is false then.
                        dgMensajes.Rows[Linea].Cells["Sobre"].Value = "Editar";
                        dgMensajes.Rows[Linea].Cells["Mensaje"].Value = DRs.GetString(DRs.GetOrdinal("ACTO"));
                        // A sender other than the current user turns the label into a read state:
                        // "Leido" if already read, or "Leer" on a red background if not.
                        if (Convert.ToInt32(DRs["C_USUARIO"].ToString()) != Program.Variables.WC_Usuario)
                        {
                            if (Convert.ToBoolean(DRs["LEIDO"].ToString())) dgMensajes.Rows[Linea].Cells["Sobre"].Value = "Leido";
                            else
                            {
                                dgMensajes.Rows[Linea].Cells["Sobre"].Style.BackColor = System.Drawing.Color.Red;
                                dgMensajes.Rows[Linea].Cells["Sobre"].Value = "Leer";
                            }
                        }

                        // With RECORDAR set, the text gets a suffix. A message from someone else
                        // is marked with the sender's name. The user's own message lists everyone
                        // who is to be reminded.
                        if (Convert.ToBoolean(DRs["RECORDAR"].ToString()))
                        {
                            if (Convert.ToInt32(DRs["C_USUARIO"].ToString()) != Program.Variables.WC_Usuario)
                                dgMensajes.Rows[Linea].Cells["Mensaje"].Value = dgMensajes.Rows[Linea].Cells["Mensaje"].Value +
                                                                                " (Mensaje de " + DRs["APYNOM"] + ")";
                            else
                            {
                                // Builds "ACTO (Recordar a " plus each recipient name followed by
                                // a space. The trailing space is trimmed before ")" is added, so
                                // two names give "ACTO (Recordar a X Y)".
                                dgMensajes.Rows[Linea].Cells["Mensaje"].Value = dgMensajes.Rows[Linea].Cells["Mensaje"].Value + " (Recordar a ";
                                // A separate connection is needed because DRs still holds the
                                // reader on Cn.
                                var CnAgenda = new System.Data.SqlClient.SqlConnection(Program.Variables.WBaseMG);
                                var strsqlAgenda = "SELECT MENSAJES_USUARIOS.*, USUARIOS.APYNOM From MENSAJES_USUARIOS, USUARIOS where MENSAJES_USUARIOS.ID_MENSAJE = @ID_MENSAJE" +
                                                   " and MENSAJES_USUARIOS.C_USUARIO = USUARIOS.C_USUARIO AND MENSAJES_USUARIOS.RECORDAR = 1";
                                var cmdAgenda = new System.Data.SqlClient.SqlCommand(strsqlAgenda, CnAgenda);
                                cmdAgenda.Parameters.AddWithValue("@ID_MENSAJE", DRs.GetInt32(DRs.GetOrdinal("ID_MENSAJE")));
                                System.Data.SqlClient.SqlDataReader DRsAgenda = null;
                                CnAgenda.Open(); try {
                                DRsAgenda = cmdAgenda.ExecuteReader();
                                while (DRsAgenda.Read())
                                {
                                    dgMensajes.Rows[Linea].Cells["Mensaje"].Value = dgMensajes.Rows[Linea].Cells["Mensaje"].Value +
                                                                                    DRsAgenda["APYNOM"].ToString() + " ";
                                }
                                dgMensajes.Rows[Linea].Cells["Mensaje"].Value = dgMensajes.Rows[Linea].Cells["Mensaje"].Value.ToString().Trim() + ")";
                                } finally { CnAgenda.Close(); }
                            }
                        }
                        // Keeps the message id as text in a hidden cell, so the row can be tied
                        // back to its message.
                        dgMensajes.Rows[Linea].Cells["ID_MENSAJE"].Value = DRs.GetInt32(DRs.GetOrdinal("ID_MENSAJE")).ToString();
                    }
                    // Handles a pending email. The user's first mail server, with PRIORITARIO
                    // taken in descending order, sends a message with the subject "Hoy a las
                    // HH:mm" and the ACTO text. If the user has no server row, nothing is sent.
                    if (Convert.ToBoolean(DRs["EMAIL"].ToString()))
                    {
                        var CnAgenda = new System.Data.SqlClient.SqlConnection(Program.Variables.WBaseMG);
                        var cmdAgenda = new System.Data.SqlClient.SqlCommand(
                            "SELECT ID_SERVER, NOMBRE FROM SERVER_INTERNET WHERE C_USUARIO = @C_USUARIO" +
                            " ORDER BY PRIORITARIO DESC", CnAgenda);
                        cmdAgenda.Parameters.AddWithValue("@C_USUARIO", Program.Variables.WC_Usuario);
                        System.Data.SqlClient.SqlDataReader DRsAgenda = null;
                        CnAgenda.Open(); try {
                        DRsAgenda = cmdAgenda.ExecuteReader();
                        if (DRsAgenda.HasRows)
                        {
                            DRsAgenda.Read();
                            var ID = Convert.ToInt32(DRsAgenda["ID_SERVER"].ToString());
                            EnviarCorreo.Enviar_Mail(ID, DRsAgenda["NOMBRE"].ToString(), "Hoy a las " + Hora, DRs["ACTO"].ToString(), "");
                        }
                        } finally { CnAgenda.Close(); }
                        // Sets EMAIL to 0 for every recipient row of this message, whether or not
                        // a mail went out. CnAgenda was closed in the finally block above, so it
                        // is reopened for this update.
                        strsql = "UPDATE  MENSAJES_USUARIOS SET EMAIL = @EMAIL WHERE ID_MENSAJE = @ID_MENSAJE";
                        cmdAgenda = new System.Data.SqlClient.SqlCommand(strsql, CnAgenda);
                        cmdAgenda.Parameters.AddWithValue("@EMAIL", 0);
                        cmdAgenda.Parameters.AddWithValue("@ID_MENSAJE", DRs["ID_MENSAJE"].ToString());
                        CnAgenda.Open(); try { cmdAgenda.ExecuteNonQuery(); } finally { CnAgenda.Close(); }
                    }
                }
                Cn.Close();
                // Only registries with a warning threshold above zero take part, so a threshold of
                // 0 turns the warning off.
                strsql = "SELECT C_REGISTRO, HOJAS_AVISO_F_ACT_NOTARIAL From REGISTROS WHERE HOJAS_AVISO_F_ACT_NOTARIAL > 0";
                cmd = new System.Data.SqlClient.SqlCommand(strsql, Cn);
                DRs = null;
                Cn.Open();
                DRs = cmd.ExecuteReader();
                if (DRs.HasRows)
                {
                    while (DRs.Read())
                    {
                        var CnRegistros = new System.Data.SqlClient.SqlConnection(Program.Variables.WBaseMG);
                        // Counts the certificates of this registry whose C_ACTA is 0. COUNT always
                        // returns one row, so HasRows is true here even when the count is 0.
                        strsql = "SELECT COUNT(F_ACT_NOTARIAL) AS CANTIDAD From CERTIFICADOS_F_ACT_NOTARIAL WHERE C_ACTA = 0 AND C_REGISTRO = @C_REGISTRO";
                        var cmdRegistros = new System.Data.SqlClient.SqlCommand(strsql, CnRegistros);
                        cmdRegistros.Parameters.AddWithValue("@C_REGISTRO", DRs["C_REGISTRO"]);
                        System.Data.SqlClient.SqlDataReader DrsRegistros = null;
                        CnRegistros.Open(); try {
                        DrsRegistros = cmdRegistros.ExecuteReader();

                        if (DrsRegistros.HasRows)
                        {
                            DrsRegistros.Read();
                            // Warns when the count is below the threshold. With a threshold of 10
                            // and 4 certificates, the row reads "Cuenta con 4 FOLIOS DE
                            // ACTUACIÓN"; with 10 or more, no row is added.
                            if (Convert.ToInt32(DrsRegistros["CANTIDAD"]) < Convert.ToInt32((DRs["HOJAS_AVISO_F_ACT_NOTARIAL"])))
                            {
                                Linea = dgMensajes.Rows.Add();
                                dgMensajes.Rows[Linea].Cells["Sobre"].Value = "Registro " + DRs["C_REGISTRO"];
                                dgMensajes.Rows[Linea].Cells["Mensaje"].Value = "Cuenta con " + Convert.ToInt32(DrsRegistros["Cantidad"]) + " FOLIOS DE ACTUACIÓN";
                                // An empty id marks a row that is not tied to any message or
                                // asunto.
                                dgMensajes.Rows[Linea].Cells["ID_MENSAJE"].Value = "";
                            }
                        }
                        } finally { CnRegistros.Close(); }
                    }
                }
                Cn.Close();

                // The same stock check as above, for the fotocopia certificates: the count of rows
                // with C_FOTOCOPIA 0 is compared with HOJAS_AVISO_F_FOTOCOPIAS.
                strsql = "SELECT C_REGISTRO, HOJAS_AVISO_F_FOTOCOPIAS From REGISTROS WHERE HOJAS_AVISO_F_FOTOCOPIAS > 0";
                cmd = new System.Data.SqlClient.SqlCommand(strsql, Cn);
                DRs = null;
                Cn.Open();
                DRs = cmd.ExecuteReader();
                if (DRs.HasRows)
                {
                    while (DRs.Read())
                    {
                        var CnRegistros = new System.Data.SqlClient.SqlConnection(Program.Variables.WBaseMG);
                        strsql = "SELECT COUNT(F_FOTOCOPIA) AS CANTIDAD From CERTIFICADOS_F_FOTOCOPIAS WHERE C_FOTOCOPIA = 0 AND C_REGISTRO = @C_REGISTRO";
                        var cmdRegistros = new System.Data.SqlClient.SqlCommand(strsql, CnRegistros);
                        cmdRegistros.Parameters.AddWithValue("@C_REGISTRO", DRs["C_REGISTRO"]);
                        System.Data.SqlClient.SqlDataReader DrsRegistros = null;
                        CnRegistros.Open(); try {
                        DrsRegistros = cmdRegistros.ExecuteReader();

                        if (DrsRegistros.HasRows)
                        {
                            DrsRegistros.Read();
                            if (Convert.ToInt32(DrsRegistros["CANTIDAD"]) < Convert.ToInt32((DRs["HOJAS_AVISO_F_FOTOCOPIAS"])))
                            {
                                Linea = dgMensajes.Rows.Add();
                                dgMensajes.Rows[Linea].Cells["Sobre"].Value = "Registro " + DRs["C_REGISTRO"];
                                dgMensajes.Rows[Linea].Cells["Mensaje"].Value = "Cuenta con " + Convert.ToInt32(DrsRegistros["Cantidad"]) + " FOLIOS DE FOTOCOPIAS";
                                dgMensajes.Rows[Linea].Cells["ID_MENSAJE"].Value = "";
                            }
                        }
                        } finally { CnRegistros.Close(); }
                    }
                }
                Cn.Close();

                //Cargo Feriados del dia
                strsql = "SELECT * FROM FERIADOS WHERE  DAY(FECHA) = @DIA AND MONTH(FECHA) = @MES AND YEAR(FECHA) = @ANIO";
                // Holidays are matched by day, month and year in the same way as messages. Each
                // one is shown at a fixed "14:00" with no label.
                cmd = new System.Data.SqlClient.SqlCommand(strsql, Cn);
                cmd.Parameters.AddWithValue("@DIA", Fecha.Day);
                cmd.Parameters.AddWithValue("@MES", Fecha.Month);
                cmd.Parameters.AddWithValue("@ANIO", Fecha.Year);
                DRs = null;
                Cn.Open();
                DRs = cmd.ExecuteReader();
                while (DRs.Read())
                {
                    Linea = dgMensajes.Rows.Add();
                    dgMensajes.Rows[Linea].Cells["Hora"].Value = "14:00";
                    dgMensajes.Rows[Linea].Cells["Sobre"].Value = "";
                    dgMensajes.Rows[Linea].Cells["Mensaje"].Value = DRs["DESCRIPCION"].ToString();
                    dgMensajes.Rows[Linea].Cells["ID_MENSAJE"].Value = "";
                }
                Cn.Close();
                //Cargo vencimientos si la fecha seleccionada no es hoy

                if (DateTime.Now.ToShortDateString() != Fecha.ToShortDateString())
                {
                    // Vto holds the deadline kind, an index into Motivos_Plazos. Parte_Id is 1
                    // when Fecha equals the deadline date itself and not only its "F" companion
                    // date.
                    long Vto = 0;
                    var Parte_Id = 0;
                    cmd = new System.Data.SqlClient.SqlCommand("TraerVencimientosCompleto", Cn);
                    DRs = null;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    Cn.Open();
                    DRs = cmd.ExecuteReader();
                    if (DRs.HasRows)
                    {
                        while (DRs.Read())
                        {
                            // The checks form a cascade: the 45 dates, then 30, then 180, then
                            // 180R, and last dominio and inhibición. The first pair that matches
                            // Fecha decides the kind. One asunto therefore yields at most one row,
                            // even if several of its dates fall on Fecha.
                            if (Convert.ToDateTime(DRs["FECHAVTO45F"].ToString()).ToShortDateString() == Fecha.ToShortDateString() || Convert.ToDateTime(DRs["FECHAVTO45"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                            {
                                Vto = 3;
                                if (Convert.ToDateTime(DRs["FECHAVTO45"].ToString()).ToShortDateString() == Fecha.ToShortDateString()) Parte_Id = 1;
                            }
                            else
                            {
                                if (Convert.ToDateTime(DRs["FECHAVTO30F"].ToString()).ToShortDateString() == Fecha.ToShortDateString() || Convert.ToDateTime(DRs["FECHAVTO30"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                {
                                    Vto = 3;
                                    if (Convert.ToDateTime(DRs["FECHAVTO30"].ToString()).ToShortDateString() == Fecha.ToShortDateString()) Parte_Id = 1;
                                }
                                else
                                {
                                    if (Convert.ToDateTime(DRs["FECHAVTO180F"].ToString()).ToShortDateString() == Fecha.ToShortDateString() || Convert.ToDateTime(DRs["FECHAVTO180"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                    {
                                        Vto = 4;
                                        if (Convert.ToDateTime(DRs["FECHAVTO180"].ToString()).ToShortDateString() == Fecha.ToShortDateString()) Parte_Id = 1;
                                    }
                                    else
                                    {
                                        if (Convert.ToDateTime(DRs["FECHAVTO180RF"].ToString()).ToShortDateString() == Fecha.ToShortDateString() || Convert.ToDateTime(DRs["FECHAVTO180R"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                        {
                                            Vto = 4;
                                            if (Convert.ToDateTime(DRs["FECHAVTO180R"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                                Parte_Id = 1;
                                        }
                                        else
                                        {
                                            // Dominio and inhibición deadlines are checked only
                                            // when FECHAVTO45 has a year of 1900 or earlier, that
                                            // is, when the asunto has no date for that kind.
                                            if (Convert.ToDateTime(DRs["FECHAVTO45"]).Year <= 1900)
                                            {
                                                if (Convert.ToDateTime(DRs["FECHAVTODF"].ToString()).ToShortDateString() == Fecha.ToShortDateString() || Convert.ToDateTime(DRs["FECHAVTODOMINIO"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                                {
                                                    Vto = 1;
                                                    if (Convert.ToDateTime(DRs["FECHAVTOdominio"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                                        Parte_Id = 1;
                                                }
                                                else
                                                {
                                                    if (Convert.ToDateTime(DRs["FECHAVTOIF"].ToString()).ToShortDateString() == Fecha.ToShortDateString() || Convert.ToDateTime(DRs["FECHAVTOINHIBICION"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                                    {
                                                        Vto = 2;
                                                        if (Convert.ToDateTime(DRs["FECHAVTOinhibicion"].ToString()).ToShortDateString() == Fecha.ToShortDateString())
                                                            Parte_Id = 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Builds the deadline row. "Vence plazo" is used when the deadline
                            // date itself is Fecha, and "Último plazo" when only the F date
                            // matches. For example, kind 3 with Parte_Id 0 gives "Último plazo de
                            // inscripción de ENCAB".
                            if (Vto != 0)
                            {
                                Linea = dgMensajes.Rows.Add();
                                dgMensajes.Rows[Linea].Cells["Sobre"].Value = "Asunto N° " + DRs["C_ASUNTO"];
                                if (Parte_Id == 1)
                                    dgMensajes.Rows[Linea].Cells["Mensaje"].Value = "Vence plazo de " + Motivos_Plazos[Vto] + " de " + DRs["ENCAB"];
                                else
                                    dgMensajes.Rows[Linea].Cells["Mensaje"].Value = "Último plazo de " + Motivos_Plazos[Vto] + " de " + DRs["ENCAB"];
                                // Here the id cell holds the asunto number, not a message id.
                                dgMensajes.Rows[Linea].Cells["ID_MENSAJE"].Value = DRs["C_ASUNTO"].ToString();
                                // Both values are reset after each row, because they are declared
                                // outside the loop and the next asunto may match nothing.
                                Vto = 0;
                                Parte_Id = 0;
                            }
                        }
                        Cn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to the user instead of being thrown, and the finally block
                // still closes Cn.
                MessageBox.Show(ex.Message, "Error al cargar la agenda");
            }
            finally { Cn.Close(); }
        }

        /// <summary>
        /// Lists in dtAsuntos each asunto whose warning window contains today, together with the
        /// number of days left. It has no catch block, so database or conversion errors reach the
        /// caller, and the connection is still closed in finally.
        /// </summary>
        public static void Cargo_Mensajes_Asuntos_dia(DataGridView dtAsuntos)
        {
            var Motivos_Plazos = new string[100];
            Motivos_Plazos[1] = "dominio";
            Motivos_Plazos[2] = "inhibición";
            Motivos_Plazos[3] = "inscripción";
            Motivos_Plazos[4] = "reincripción";
            dtAsuntos.Rows.Clear();
            var Dias = 0;
            var Fila = 0;
            var Vto = 0;
            var Hoy = DateTime.Now;
            // True when the asunto has a 45 or 30 date after 1900. In that case the dominio and
            // inhibición windows are not checked.
            var Dominio_Inscripcion = false;
            var Cn = new System.Data.SqlClient.SqlConnection(Program.Variables.WBaseMG);
            var cmd = new System.Data.SqlClient.SqlCommand("TraerVencimientosCompleto", Cn);
            System.Data.SqlClient.SqlDataReader DRs = null;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            Cn.Open(); try {
            DRs = cmd.ExecuteReader();
            if (DRs.HasRows)
            {
                while (DRs.Read())
                {
                    Dominio_Inscripcion = Convert.ToDateTime(DRs["FECHAVTO45"]).Year > 1900 || Convert.ToDateTime(DRs["FECHAVTO30"]).Year > 1900;
                    // Each window runs from its start date to its end date, both inclusive and
                    // compared by date only. The windows are tested in order: 40F to 45F, 25F to
                    // 30F, 175F to 180F, 175RF to 180RF, and then, when Dominio_Inscripcion is
                    // false, DA to DF and IA to IF. The first window that holds today wins.
                    if (Hoy.Date >= Convert.ToDateTime(DRs["FECHAVTO40F"].ToString()).Date && Hoy.Date <= Convert.ToDateTime(DRs["FECHAVTO45F"].ToString()).Date)
                    {
                        // Days left are counted from today at midnight to the end date. With today
                        // the 10th and FECHAVTO45F on the 12th, Resta.Days is 2, so the text reads
                        // "En 2 días vence plazo de inscripción de ENCAB".
                        var Resta = Convert.ToDateTime(DRs["FECHAVTO45F"].ToString()) - Convert.ToDateTime(Hoy.ToShortDateString());
                        Dias = Resta.Days;
                        Vto = 3;
                    }
                    else
                    {
                        if (Hoy.Date >= Convert.ToDateTime(DRs["FECHAVTO25F"].ToString()).Date && Hoy.Date <= Convert.ToDateTime(DRs["FECHAVTO30F"].ToString()).Date)
                        {
                            var Resta = Convert.ToDateTime(DRs["FECHAVTO30F"].ToString()) - Convert.ToDateTime(Hoy.ToShortDateString());
                            Dias = Resta.Days;
                            Vto = 3;
                        }
                        else
                        {
                            if (Hoy.Date >= Convert.ToDateTime(DRs["FECHAVTO175F"].ToString()).Date && Hoy.Date <= Convert.ToDateTime(DRs["FECHAVTO180F"].ToString()).Date)
                            {
                                var Resta = Convert.ToDateTime(DRs["FECHAVTO180F"].ToString()) - Convert.ToDateTime(Hoy.ToShortDateString());
                                Dias = Resta.Days;
                                Vto = 4;
                            }
                            else
                            {
                                if (Hoy.Date >= Convert.ToDateTime(DRs["FECHAVTO175RF"].ToString()).Date && Hoy.Date <= Convert.ToDateTime(DRs["FECHAVTO180RF"].ToString()).Date)
                                {
                                    var Resta = Convert.ToDateTime(DRs["FECHAVTO180RF"].ToString()) - Convert.ToDateTime(Hoy.ToShortDateString());
                                    Dias = Resta.Days;
                                    Vto = 4;
                                }
                                else
                                {
                                    if (!Dominio_Inscripcion)
                                    {
                                        if (Hoy.Date >= Convert.ToDateTime(DRs["FECHAVTODA"].ToString()).Date && Hoy.Date <= Convert.ToDateTime(DRs["FECHAVTODF"].ToString()).Date)
                                        {
                                            var Resta = Convert.ToDateTime(DRs["FECHAVTODF"].ToString()) - Convert.ToDateTime(Hoy.ToShortDateString());
                                            Dias = Resta.Days;
                                            Vto = 1;
                                        }
                                        else
                                        {
                                            if (Hoy.Date >= Convert.ToDateTime(DRs["FECHAVTOIA"].ToString()).Date && Hoy.Date <= Convert.ToDateTime(DRs["FECHAVTOIF"].ToString()).Date)
                                            {
                                                var Resta = Convert.ToDateTime(DRs["FECHAVTOIF"].ToString()) - Convert.ToDateTime(Hoy.ToShortDateString());
                                                Dias = Resta.Days;
                                                Vto = 2;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Dias is not reset between rows. It is read only when Vto is set, and every
                    // branch that sets Vto also sets Dias.
                    if (Vto != 0)
                    {
                        Fila = dtAsuntos.Rows.Add();
                        dtAsuntos.Rows[Fila].Cells["ABOTON"].Value = "Asunto N° " + DRs.GetInt32(DRs.GetOrdinal("C_ASUNTO"));
                        // The wording depends on the days left: 0 gives "Hoy", 1 gives "Mañana",
                        // and any other count gives "En N días".
                        if (Dias == 0) dtAsuntos.Rows[Fila].Cells["AMENSAJE"].Value = "Hoy vence plazo de " + Motivos_Plazos[Vto] + " de " + DRs.GetString(DRs.GetOrdinal("ENCAB"));
                        else if (Dias == 1) dtAsuntos.Rows[Fila].Cells["AMENSAJE"].Value = "Mañana vence plazo de " + Motivos_Plazos[Vto] + " de " + DRs.GetString(DRs.GetOrdinal("ENCAB"));
                        else dtAsuntos.Rows[Fila].Cells["AMENSAJE"].Value = "En " + Dias + " días vence plazo de " + Motivos_Plazos[Vto] + " de " +
                                                                DRs.GetString(DRs.GetOrdinal("ENCAB"));
                        // Stores the asunto number as an int in the hidden cell. Both tooltips
                        // point the user to a click on that asunto.
                        dtAsuntos.Rows[Fila].Cells["ID_ASUNTO"].Value = DRs.GetInt32(DRs.GetOrdinal("C_ASUNTO"));
                        dtAsuntos.Rows[Fila].Cells["ABOTON"].ToolTipText = "Hacer click para ingresar al Asunto N° " + DRs.GetInt32(DRs.GetOrdinal("C_ASUNTO"));
                        dtAsuntos.Rows[Fila].Cells["AMENSAJE"].ToolTipText = "Hacer click para ingresar al Asunto N° " + DRs.GetInt32(DRs.GetOrdinal("C_ASUNTO"));
                        // Vto is reset so the next asunto starts with no kind. Without this, an
                        // asunto that matched no window would repeat the previous row.
                        Vto = 0;
                    }
                }
            }
            } finally { Cn.Close(); }
        }
    }

    /// <summary>
    /// Extension methods for ProgressBar that talk to the native window through user32.
    /// </summary>
    public static class ModifyProgressBarColor
    {
        /// <summary>
        /// Native SendMessage import. The handle and both message parameters are passed as
        /// pointer-sized integers.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        static extern IntPtr SendMessage(
            [In] [MarshalAs(UnmanagedType.SysInt)]
            IntPtr hWnd,
            [In] uint Msg,
            [In] [MarshalAs(UnmanagedType.SysInt)]
            IntPtr w,
            [In] [MarshalAs(UnmanagedType.SysInt)]
            IntPtr l);

        /// <summary>
        /// Sends message 1040 to the bar's window handle, with state as the first parameter and
        /// zero as the second. Reading pBar.Handle creates the native window if it does not exist
        /// yet.
        /// </summary>
        public static void SetState(this ProgressBar pBar, int state)
        {
            SendMessage(pBar.Handle, 1040, (IntPtr) state, IntPtr.Zero);
        }
    }
}

using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;

namespace PririLio.Clases
{
    class EnviarCorreo
    {
        /// <summary>
        /// Looks up the mail server row for ID_SERVER and sends one message through it. The row's
        /// NOMBRE becomes the sender address.
        /// </summary>
        public static void Enviar_Mail(int ID_SERVER, string para, string asunto, string cuerpo, string adjunto)
        {
            SqlConnection Con = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand cmd = new SqlCommand("SELECT * FROM SERVER_INTERNET WHERE ID_SERVER = @ID_SERVER", Con);
            cmd.Parameters.AddWithValue("@ID_SERVER", ID_SERVER);
            SqlDataReader Registro;
            Con.Open(); Registro = cmd.ExecuteReader();
            // An unknown ID_SERVER returns silently: nothing is sent and the caller gets no error.
            if (!Registro.HasRows)
            {
                Con.Close();
                return;
            }
            Registro.Read();

            MailMessage Mensaje = new MailMessage(Registro["NOMBRE"].ToString(), para, asunto, cuerpo);
            // An empty adjunto sends without an attachment.
            if (adjunto != "") Mensaje.Attachments.Add(new Attachment(adjunto));

            SmtpClient Cliente = new SmtpClient(Registro["SMTP"].ToString(), Convert.ToInt32(Registro["PUERTO"].ToString()));
            if (Registro["USUARIO"].ToString() != "")
                Cliente.Credentials = new NetworkCredential(Registro["USUARIO"].ToString(), Registro["CLAVE"].ToString());
            // Every reader field is read before this close, because closing the connection also
            // ends the reader.
            Con.Close();

            try { Cliente.Send(Mensaje); }
            finally { Mensaje.Dispose(); Cliente.Dispose(); }
        }
    }
}

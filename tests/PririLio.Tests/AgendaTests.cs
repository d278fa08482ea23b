using System;
using System.Linq;
using System.Windows.Forms;
using PririLio.Clases;
using Xunit;

namespace PririLio.Tests
{
    /// <summary>
    /// Tests of how Mensajes_Agenda fills the agenda grids from the database, with the expected
    /// rows written out cell by cell.
    /// </summary>
    public class AgendaTests
    {
        /// <summary>
        /// Column names double as headers, so both the code under test and Filas can address cells
        /// by name.
        /// </summary>
        static DataGridView Grilla(params string[] columnas)
        {
            var grilla = new DataGridView { Width = 600 };
            foreach (string columna in columnas) grilla.Columns.Add(columna, columna);
            return grilla;
        }

        /// <summary>
        /// Joins the named cells of each row with " | " and skips the grid's new-row placeholder. A
        /// null cell becomes an empty string.
        /// </summary>
        static string[] Filas(DataGridView grilla, params string[] columnas)
        {
            return grilla.Rows.Cast<DataGridViewRow>().Where(f => !f.IsNewRow)
                .Select(f => string.Join(" | ", columnas.Select(c => Convert.ToString(f.Cells[c].Value)))).ToArray();
        }

        /// <summary>
        /// Seeds one agenda for 8 December 2026: two messages for user 1, a registry with three
        /// folio rows, a holiday and an asunto whose deadline falls that day.
        /// </summary>
        static void Agenda(BaseDePrueba db)
        {
            db.Sql("INSERT INTO USUARIOS(C_USUARIO, C_PERFIL, APYNOM) VALUES (1, 1, 'Ana Notaria')");
            db.Sql("INSERT INTO USUARIOS(C_USUARIO, C_PERFIL, APYNOM) VALUES (2, 1, 'Beto')");
            // '2026-08-12 10:30' is read year-day-month, as SQL Server reads it for this login: 8 December 2026, 10:30
            db.Sql("INSERT INTO MENSAJES(C_USUARIO, FECHA, ACTO, AGENDA) VALUES (1, '2026-08-12 10:30', 'Firma Perez', 1)");
            // Message 1 is user 1's own and is expected as "Editar". Message 2 comes from user 2
            // and is expected as "Leer", with the sender's name appended.
            db.Sql("INSERT INTO MENSAJES_USUARIOS(ID_MENSAJE, C_USUARIO, LEIDO, RECORDAR, EMAIL) VALUES (1, 1, 0, 0, 0)");
            db.Sql("INSERT INTO MENSAJES(C_USUARIO, FECHA, ACTO, AGENDA) VALUES (2, '2026-08-12 11:00', 'Llamar al banco', 1)");
            db.Sql("INSERT INTO MENSAJES_USUARIOS(ID_MENSAJE, C_USUARIO, LEIDO, RECORDAR, EMAIL) VALUES (2, 1, 0, 1, 0)");
            // Registry 5 has a folio level of 10 and three folio rows, hence "Cuenta con 3". Its
            // photocopy level of 0 yields no photocopy row.
            db.Sql("INSERT INTO REGISTROS(C_REGISTRO, HOJAS_AVISO_F_ACT_NOTARIAL, HOJAS_AVISO_F_FOTOCOPIAS) VALUES (5, 10, 0)");
            for (int folio = 1; folio <= 3; folio++)
                db.Sql("INSERT INTO CERTIFICADOS_F_ACT_NOTARIAL(F_ACT_NOTARIAL, C_REGISTRO, C_ACTA) VALUES (" + folio + ", 5, 0)");
            db.Sql("INSERT INTO FERIADOS(FECHA, DESCRIPCION) VALUES ('20261208', 'Inmaculada Concepción')");
            db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, BAJA, FECHAVTO45, FECHAVTO45F) VALUES (3, 'Díaz a Ruiz', 0, '20261208', '20261215')");
        }

        [Fact]
        public void AgendaDelDiaMuestraMensajesFoliosFeriadosYVencimientos()
        {
            using (var db = new BaseDePrueba())
            {
                Agenda(db);
                // Registry 6 has no folio rows, so both of its nonzero levels are reported with 0
                // folios.
                db.Sql("INSERT INTO REGISTROS(C_REGISTRO, HOJAS_AVISO_F_ACT_NOTARIAL, HOJAS_AVISO_F_FOTOCOPIAS) VALUES (6, 4, 2)");
                var grilla = Grilla("Hora", "Sobre", "Mensaje", "ID_MENSAJE");
                Mensajes_Agenda.Cargo_Mensajes(new DateTime(2026, 12, 8), grilla);

                // Expected order: messages by hour, then registries, then the holiday at 14:00,
                // then deadlines.
                Assert.Equal(new[]
                {
                    "10:30 | Editar | Firma Perez | 1",
                    "11:00 | Leer | Llamar al banco (Mensaje de Beto) | 2",
                    " | Registro 5 | Cuenta con 3 FOLIOS DE ACTUACIÓN | ",
                    " | Registro 6 | Cuenta con 0 FOLIOS DE ACTUACIÓN | ",
                    " | Registro 6 | Cuenta con 0 FOLIOS DE FOTOCOPIAS | ",
                    "14:00 |  | Inmaculada Concepción | ",
                    " | Asunto N° 3 | Vence plazo de inscripción de Díaz a Ruiz | 3"
                }, Filas(grilla, "Hora", "Sobre", "Mensaje", "ID_MENSAJE"));
            }
        }

        [Fact]
        public void VencimientosProximosDeLosAsuntos()
        {
            using (var db = new BaseDePrueba())
            {
                // SQL Server reads yyyyMMdd the same under any date format, unlike the dashed form
                // used above.
                string enDos = DateTime.Today.AddDays(2).ToString("yyyyMMdd"), hoy = DateTime.Today.ToString("yyyyMMdd");
                db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, BAJA, FECHAVTO45, FECHAVTO45F) VALUES (3, 'Díaz a Ruiz', 0, '" + enDos + "', '" + enDos + "')");
                db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, BAJA, FECHAVTODOMINIO, FECHAVTODF) VALUES (4, 'Sosa a Vera', 0, '" + hoy + "', '" + hoy + "')");
                // Asunto 5 is dropped (BAJA 1), so it must not appear even though its deadline is
                // today.
                db.Sql("INSERT INTO ASUNTOS(C_ASUNTO, ENCAB, BAJA, FECHAVTO45, FECHAVTO45F) VALUES (5, 'Dado de baja', 1, '" + hoy + "', '" + hoy + "')");
                var grilla = Grilla("ABOTON", "AMENSAJE", "ID_ASUNTO");
                Mensajes_Agenda.Cargo_Mensajes_Asuntos_dia(grilla);

                Assert.Equal(new[]
                {
                    "Asunto N° 3 | En 2 días vence plazo de inscripción de Díaz a Ruiz | 3",
                    "Asunto N° 4 | Hoy vence plazo de dominio de Sosa a Vera | 4"
                }, Filas(grilla, "ABOTON", "AMENSAJE", "ID_ASUNTO"));
            }
        }

        [Fact]
        public void MensajeConAvisoPorCorreoSeEnviaYLaAgendaSigueCargando()
        {
            using (var db = new BaseDePrueba())
            using (var correo = new ServidorCorreo())
            {
                Agenda(db);
                db.Sql("UPDATE MENSAJES_USUARIOS SET EMAIL = 1 WHERE ID_MENSAJE = 1");
                // The send is expected to go through the PRIORITARIO 1 entry; the other entry
                // points at port 1.
                db.Sql("INSERT INTO SERVER_INTERNET(C_USUARIO, NOMBRE, SMTP, PUERTO, USUARIO, CLAVE, PRIORITARIO) VALUES (1, 'otra@escribania.test', '127.0.0.1', 1, '', '', 0)");
                db.Sql("INSERT INTO SERVER_INTERNET(C_USUARIO, NOMBRE, SMTP, PUERTO, USUARIO, CLAVE, PRIORITARIO) VALUES (1, 'ana@escribania.test', '127.0.0.1', " + correo.Puerto + ", '', '', 1)");
                var grilla = Grilla("Hora", "Sobre", "Mensaje", "ID_MENSAJE");
                Mensajes_Agenda.Cargo_Mensajes(new DateTime(2026, 12, 8), grilla);

                string mensaje = correo.Recibidos().Single();
                Assert.Contains("Subject: Hoy a las 10:30", mensaje);
                Assert.Contains("To: ana@escribania.test", mensaje);
                Assert.Contains("Firma Perez", mensaje);
                // After a successful send, the EMAIL flag is expected back at 0.
                Assert.Equal(0, Convert.ToInt32(db.Valor("SELECT EMAIL FROM MENSAJES_USUARIOS WHERE ID_MENSAJE = 1")));
                // Five rows is the first test's seven less registry 6's two, so sending mail must
                // not cut the load short.
                Assert.Equal(5, Filas(grilla, "Mensaje").Length);
                Assert.Contains("Inmaculada Concepción", Filas(grilla, "Mensaje"));
            }
        }

        [Fact]
        public void CorreoQueNoSalePorQueElServidorNoAtiendeSeAvisa()
        {
            using (var db = new BaseDePrueba())
            {
                Agenda(db);
                db.Sql("UPDATE MENSAJES_USUARIOS SET EMAIL = 1 WHERE ID_MENSAJE = 1");
                db.Sql("INSERT INTO SERVER_INTERNET(C_USUARIO, NOMBRE, SMTP, PUERTO, USUARIO, CLAVE, PRIORITARIO) VALUES (1, 'ana@escribania.test', '127.0.0.1', " + BaseDePrueba.PuertoLibre() + ", '', '', 1)");
                // Clears earlier messages and queues one box-closing answer, so Single sees only
                // this error.
                Pantalla.Mensajes.Clear();
                Pantalla.Responder(Pantalla.Cerrar());
                Mensajes_Agenda.Cargo_Mensajes(new DateTime(2026, 12, 8), Grilla("Hora", "Sobre", "Mensaje", "ID_MENSAJE"));

                // The refused connection must surface as one message box rather than as an
                // exception out of Cargo_Mensajes.
                Assert.StartsWith("Error al cargar la agenda: ", Pantalla.Mensajes.Single());
            }
        }
    }
}

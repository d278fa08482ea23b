/*
 * Shared helpers for the tests: database and mail servers run as child processes, a command
 * runner, and a driver that answers modal dialogs. BaseDePrueba and ServidorCorreo each start a
 * python3 process on a port from PuertoLibre and stop it in Dispose, and Consola.Ejecutar runs
 * tools and throws on a non-zero exit. Program.Variables.WBaseMG, Pantalla.Mensajes, Pantalla's
 * timer and the environment variables are all shared state, which is why parallel test runs are
 * turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PririLio.Tests
{
    // The SQL Server stand-in of stubs/sqlserver on a fresh database file with the schema;
    // the program's classes reach it through Program.Variables.WBaseMG.
    public sealed class BaseDePrueba : IDisposable
    {
        /// <summary>
        /// Found once per run by walking up from the test binaries until a folder holds
        /// src/Database/MG.sql.
        /// </summary>
        public static readonly string Raiz = BuscarRaiz();
        readonly Process servidor;
        /// <summary>
        /// Each instance gets its own database file, which Dispose deletes.
        /// </summary>
        readonly string archivo = Path.Combine(Path.GetTempPath(), "mg-" + Guid.NewGuid().ToString("N") + ".db");

        public BaseDePrueba()
        {
            int puerto = PuertoLibre();
            // The script gets the port, the database file and the schema script to load.
            servidor = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" --port {1} --db \"{2}\" --schema \"{3}\"", Path.Combine(Raiz, "stubs/sqlserver/tds_server.py"),
                    puerto, archivo, Path.Combine(Raiz, "src/Database/MG.sql"))) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server process writes its first line of output, before the
            // connection string is set.
            servidor.StandardOutput.ReadLine();
            // Program classes and Sql and Valor all read this static string, so they reach the
            // most recently built BaseDePrueba.
            Program.Variables.WBaseMG = "Data Source=127.0.0.1," + puerto + ";Initial Catalog=MG;User ID=sa;Password=prueba";
        }

        public static int PuertoLibre()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the
            // caller can bind it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return puerto;
        }

        public void Sql(string sql)
        {
            // Each call opens and disposes its own connection, so seeding doesn't keep a pooled
            // connection that the code under test needs.
            using (var c = new SqlConnection(Program.Variables.WBaseMG))
            {
                c.Open();
                new SqlCommand(sql, c).ExecuteNonQuery();
            }
        }

        public object Valor(string sql)
        {
            using (var c = new SqlConnection(Program.Variables.WBaseMG))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Pooled connections to this server are dropped before it is killed, so none is left
            // pointing at a dead port.
            SqlConnection.ClearAllPools();
            servidor.Kill();
            servidor.WaitForExit();
            File.Delete(archivo);
        }

        static string BuscarRaiz()
        {
            var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "src/Database/MG.sql"))) d = d.Parent;
            return d.FullName;
        }
    }

    public static class Consola
    {
        // Runs a command (LANG=C.UTF-8: PostgreSQL's tools refuse a locale the system lacks) and returns what it printed.
        public static string Ejecutar(string programa, string argumentos)
        {
            // Standard error is read asynchronously while standard output is read to the end,
            // because reading the two pipes one after the other could block once the unread one
            // filled.
            var inicio = new ProcessStartInfo(programa, argumentos)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = System.Text.Encoding.UTF8
            };
            inicio.EnvironmentVariables["LANG"] = "C.UTF-8";
            var p = Process.Start(inicio);
            var error = p.StandardError.ReadToEndAsync();
            string salida = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // A failed command throws with its command line and what it wrote to standard error.
            if (p.ExitCode != 0) throw new InvalidOperationException(programa + " " + argumentos + ": " + error.Result);
            return salida;
        }
    }

    // A local SMTP server (Debian's python3-aiosmtpd) that keeps each message in a Maildir.
    public sealed class ServidorCorreo : IDisposable
    {
        public readonly int Puerto = BaseDePrueba.PuertoLibre();
        readonly string carpeta = Path.Combine(Path.GetTempPath(), "correo-" + Guid.NewGuid().ToString("N"));
        readonly Process servidor;

        public ServidorCorreo()
        {
            // aiosmtpd's Mailbox handler stores each message as a file under carpeta, which
            // Recibidos reads.
            servidor = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:" + Puerto + " -c aiosmtpd.handlers.Mailbox " + carpeta) { UseShellExecute = false });
            // Tries to connect every 100 ms for up to ten seconds; the constructor returns without
            // error even if the server never answers.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", Puerto).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public string[] Recibidos()
        {
            string nuevos = Path.Combine(carpeta, "new");
            // Delivered messages land in the Maildir's new folder; an empty array means none has
            // arrived or the folder isn't there yet.
            return Directory.Exists(nuevos) ? Directory.GetFiles(nuevos).Select(File.ReadAllText).ToArray() : new string[0];
        }

        public void Dispose()
        {
            servidor.Kill();
            servidor.WaitForExit();
        }
    }

    // Answers the dialogs that a screen opens with ShowDialog (and MessageBox), one step each,
    // from a timer that runs inside the dialog's own message loop (each step after the tick returns:
    // Mono does not tick a timer again while its handler runs).
    public static class Pantalla
    {
        /// <summary>
        /// Caption and text of each box closed by Cerrar, in order; tests clear it themselves.
        /// </summary>
        public static readonly List<string> Mensajes = new List<string>();

        /// <summary>
        /// One answer: Aplica decides whether the top modal form is the one this step waits for,
        /// and Accion acts on it.
        /// </summary>
        public class Paso
        {
            public Func<Form, bool> Aplica;
            public Action<Form> Accion;
        }

        /// <summary>
        /// Kept static so that a later Responder can stop the earlier timer.
        /// </summary>
        static System.Windows.Forms.Timer reloj;

        // A new answer drops what an earlier (failed) test left unanswered.
        public static void Responder(params Paso[] pasos)
        {
            // Step index captured by this call's tick handler, so each Responder call counts its
            // own steps.
            int i = 0;
            if (reloj != null) reloj.Stop();
            reloj = new System.Windows.Forms.Timer { Interval = 150 };
            reloj.Tick += (s, e) =>
            {
                // After the last step the timer stops itself.
                if (i >= pasos.Length) { reloj.Stop(); return; }
                // The top dialog is taken to be the last visible modal form in OpenForms.
                Form arriba = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                // A step that doesn't fit the current dialog isn't consumed; the next tick, 150 ms
                // later, tries again.
                if (arriba == null || !pasos[i].Aplica(arriba)) return;
                // The index advances before the action is posted, so the next tick moves on to the
                // following step.
                Paso paso = pasos[i++];
                arriba.BeginInvoke(new Action(() => paso.Accion(arriba)));
            };
            reloj.Start();
        }

        // Closes a MessageBox, keeping its caption and text in Mensajes.
        public static Paso Cerrar(DialogResult respuesta = DialogResult.OK)
        {
            return new Paso
            {
                Aplica = f => f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null,
                Accion = f =>
                {
                    // Stored as caption, colon and text, so a box captioned Error N° de Folio
                    // gives Error N° de Folio: followed by its text.
                    Mensajes.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    // Setting DialogResult before Close makes ShowDialog return the chosen answer,
                    // such as Yes or No.
                    f.DialogResult = respuesta;
                    f.Close();
                }
            };
        }

        public static Paso En<T>(Action<T> accion) where T : Form
        {
            // Matches a modal form of type T and hands it to the action already cast.
            return new Paso { Aplica = f => f is T, Accion = f => accion((T)f) };
        }

        public static T Campo<T>(object objeto, string nombre)
        {
            // Reads a private instance field by name, such as a form's control.
            return (T)objeto.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objeto);
        }

        public static void Llamar(object objeto, string metodo, EventArgs e = null)
        {
            // Calls a private handler with the object as sender and the given arguments or
            // EventArgs.Empty, the usual shape of an event handler.
            objeto.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objeto, new object[] { objeto, e ?? EventArgs.Empty });
        }

        public static void Clic(object form, string boton)
        {
            // The named field may hold a tool strip item or a button; anything else fails the
            // cast.
            object control = form.GetType().GetField(boton, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            if (control is ToolStripItem) ((ToolStripItem)control).PerformClick();
            else ((Button)control).PerformClick();
        }
    }
}

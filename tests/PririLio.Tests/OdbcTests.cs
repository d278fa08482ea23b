/*
 * Runs AccesoDatosOdbc against a real PostgreSQL server through an ODBC data source: function
 * calls, readers, tables, data sets, transactions and the error on a null command.
 * ServidorPostgres is an xUnit class fixture, so one server is built before the first OdbcTests
 * test and disposed after the last. Its constructor writes an odbc.ini and points ODBCINI at it,
 * which is how the DSN name used by each test resolves. Each test's constructor empties personas
 * and restarts its id sequence, so ids in every test start at 1.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using Xunit;

namespace PririLio.Tests
{
    // A PostgreSQL server of the tests' own, reached through unixODBC and Debian's psqlODBC
    // (SQL Server with Windows' sign-in can't be had here), with a table and the functions that
    // stand for a caller's procedures.
    public sealed class ServidorPostgres : IDisposable
    {
        /// <summary>
        /// The DSN name written to odbc.ini and passed by each test to AccesoDatosOdbc.
        /// </summary>
        public const string Dsn = "PririLioPrueba";
        /// <summary>
        /// A fresh temporary folder holds the data directory, the server log, the Unix socket and
        /// odbc.ini.
        /// </summary>
        readonly string carpeta = Path.Combine(Path.GetTempPath(), "pg-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Takes the first PostgreSQL version folder found for initdb and pg_ctl.
        /// </summary>
        readonly string binarios = Directory.GetDirectories("/usr/lib/postgresql")[0] + "/bin/";
        readonly int puerto = BaseDePrueba.PuertoLibre();

        public ServidorPostgres()
        {
            Directory.CreateDirectory(carpeta);
            // initdb and pg_ctl run as the postgres user through runuser, so that user must own
            // the folder.
            Consola.Ejecutar("chown", "postgres " + carpeta);
            // Trust authentication lets psql and the DSN connect as postgres with an empty
            // password.
            Consola.Ejecutar("runuser", "-u postgres -- " + binarios + "initdb -A trust -U postgres -D " + carpeta + "/datos");
            // -w makes pg_ctl wait until the server accepts connections; a free port on loopback
            // and a socket in the private folder keep it apart from any other server.
            Consola.Ejecutar("runuser", "-u postgres -- " + binarios + "pg_ctl -D " + carpeta + "/datos -l " + carpeta + "/log -w start -o \"-p " + puerto +
                " -c listen_addresses=127.0.0.1 -c unix_socket_directories=" + carpeta + "\"");
            Psql("postgres", "CREATE DATABASE pririlio");
            // alta_persona inserts a name and hands back the new id as its OUT parameter;
            // personas_desde returns rows whose id is at or above its argument, ordered by id.
            Psql("pririlio",
                "CREATE TABLE personas (id serial PRIMARY KEY, nombre varchar(100));" +
                "CREATE FUNCTION alta_persona(OUT p_id integer, p_nombre varchar) AS $$ INSERT INTO personas(nombre) VALUES (p_nombre) RETURNING id $$ LANGUAGE sql;" +
                "CREATE FUNCTION personas_desde(p_id integer) RETURNS TABLE(id integer, nombre varchar) AS $$ SELECT id, nombre FROM personas WHERE id >= p_id ORDER BY id $$ LANGUAGE sql;");
            string ini = Path.Combine(carpeta, "odbc.ini");
            File.WriteAllText(ini, "[" + Dsn + "]\nDriver = PostgreSQL Unicode\nServername = 127.0.0.1\nPort = " + puerto +
                "\nDatabase = pririlio\nUsername = postgres\nPassword =\nSSLmode = disable\n");
            // unixODBC reads user data sources from the file named by ODBCINI, so this must be set
            // before any test opens the DSN.
            Environment.SetEnvironmentVariable("ODBCINI", ini);
        }

        public string Psql(string baseDeDatos, string sql)
        {
            // Quiet, tuples-only, unaligned output leaves just the values, so a count comes back
            // as its digits and a newline; ON_ERROR_STOP makes a failing statement exit non-zero,
            // which Ejecutar turns into an exception.
            return Consola.Ejecutar("runuser", "-u postgres -- psql -q -t -A -v ON_ERROR_STOP=1 -h " + carpeta + " -p " + puerto + " -d " + baseDeDatos + " -c \"" + sql.Replace("$", "\\$") + "\"");
        }

        public void Dispose()
        {
            // Immediate shutdown doesn't wait for open sessions to end before the folder is
            // removed.
            Consola.Ejecutar("runuser", "-u postgres -- " + binarios + "pg_ctl -D " + carpeta + "/datos -m immediate -w stop");
            Directory.Delete(carpeta, true);
        }
    }

    public class OdbcTests : IClassFixture<ServidorPostgres>
    {
        readonly ServidorPostgres servidor;

        public OdbcTests(ServidorPostgres servidor)
        {
            this.servidor = servidor;
            // xUnit builds a new OdbcTests for every test, so this runs before each one.
            servidor.Psql("pririlio", "TRUNCATE personas RESTART IDENTITY");
        }

        static int Alta(AccesoDatosOdbc datos, string nombre)
        {
            // The call has two markers, one for the function's OUT id and one for the name, but
            // only the name is bound; the int returned is what the tests take as the new id.
            return datos.ExecuteNonQuerySP(new OdbcCommand("{ call alta_persona(?, ?) }"), new[] { new OdbcParameter("@p_nombre", nombre) }, true);
        }

        [Fact]
        public void ExecuteNonQuerySPDevuelveElIdNuevoYExecuteReaderLoLee()
        {
            using (var datos = new AccesoDatosOdbc(ServidorPostgres.Dsn))
            {
                int id = 0;
                for (int i = 1; i <= 12; i++) id = Alta(datos, "Persona " + i);
                // Twelve inserts on an emptied table give id 12.
                Assert.Equal(12, id);
                // Counting from the postgres database keeps psql's own session out of the pririlio
                // count; 1 means only one session on pririlio is open after the twelve calls.
                Assert.Equal("1", servidor.Psql("postgres", "SELECT count(*) FROM pg_stat_activity WHERE datname = 'pririlio'").Trim());

                var lector = datos.ExecuteReader(new OdbcCommand("SELECT nombre FROM personas WHERE id = 12"));
                Assert.True(lector.Read());
                Assert.Equal("Persona 12", lector.GetString(0));
                lector.Close();
                datos.DesConectar();
            }
        }

        [Fact]
        public void ProcedimientoDevuelveSusFilasComoLectorTablaYDataSet()
        {
            using (var datos = new AccesoDatosOdbc(ServidorPostgres.Dsn))
            {
                foreach (string nombre in new[] { "Ana", "Beto", "Carla" }) Alta(datos, nombre);

                // With argument 2 the first row is the second person inserted.
                var lector = datos.ExecuteSP(new OdbcCommand("{ call personas_desde(?) }"), new[] { new OdbcParameter("@p_id", 2) }, false);
                Assert.True(lector.Read());
                Assert.Equal("Beto", lector["nombre"]);
                lector.Close();

                // Here the id is written into the call text, with no parameter bound.
                var tabla = datos.ExecuteSPTable(new OdbcCommand("{ call personas_desde(1) }"), false);
                Assert.Equal(3, tabla.Rows.Count);

                DataSet conjunto = datos.ExecuteDataSet(new OdbcCommand("{ call personas_desde(?) }"), new[] { new OdbcParameter("@p_id", 3) });
                Assert.Equal("Carla", conjunto.Tables[0].Rows[0]["nombre"]);
                Assert.Equal(1, conjunto.Tables[0].Rows.Count);
                datos.DesConectar();
            }
        }

        [Fact]
        public void TransaccionDeshechaNoDejaFilasYConfirmadaLaGuarda()
        {
            using (var datos = new AccesoDatosOdbc(ServidorPostgres.Dsn))
            {
                datos.Conectar();
                datos.BeginTran();
                // A PostgreSQL sequence isn't rolled back, so the confirmed row gets id 2; the
                // check compares with the returned id rather than a fixed number.
                datos.ExecuteNonQuerySPTran(new OdbcCommand("{ call alta_persona(?, ?) }"), new[] { new OdbcParameter("@p_nombre", "Deshecha") });
                datos.RollbackTran();
                datos.BeginTran();
                int id = datos.ExecuteNonQuerySPTran(new OdbcCommand("{ call alta_persona(?, ?) }"), new[] { new OdbcParameter("@p_nombre", "Confirmada") });
                datos.CommitTran();

                var tabla = datos.ExecuteSPTable(new OdbcCommand("{ call personas_desde(1) }"), false);
                Assert.Equal(1, tabla.Rows.Count);
                Assert.Equal("Confirmada", tabla.Rows[0]["nombre"]);
                Assert.Equal(id, Convert.ToInt32(tabla.Rows[0]["id"]));
                datos.DesConectar();
            }
        }

        [Fact]
        public void DataSetSinComandoEsErrorDeLaAplicacion()
        {
            using (var datos = new AccesoDatosOdbc(ServidorPostgres.Dsn))
                Assert.Throws<ExcepcionAplicacion>(() => datos.ExecuteDataSet(null));
        }
    }
}

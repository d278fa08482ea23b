/*
 * Wraps a single ODBC connection reached through a DSN, plus an optional transaction, and runs
 * commands and stored procedures on it. Conectar replaces any current connection with a freshly
 * opened one, and the Execute methods attach that shared connection to the caller's command.
 * ExecuteReader connects by itself, and several others connect when ConConexion is true.
 * ExecuteNonQuery, ExecuteNonQuerySPJ, the Tran variants and ExecuteDataSet instead expect
 * Conectar to have run already. Transactional work follows Conectar, BeginTran, the Tran execute
 * methods, then CommitTran or RollbackTran. Readers come back with the connection still open, so
 * the caller closes them and then calls DesConectar or Dispose.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Globalization;

namespace PririLio
{
	public class AccesoDatosOdbc: IDisposable
	{
		/// <summary>
		/// Shared by every Execute method and replaced on each Conectar, which closes the
		/// connection that any reader returned earlier depends on.
		/// </summary>
		private OdbcConnection myConnection = null;
		/// <summary>
		/// Set only by BeginTran and read only by the Tran methods; it keeps pointing at the
		/// finished transaction after Commit or Rollback, so each new batch needs another
		/// BeginTran.
		/// </summary>
		private OdbcTransaction transaction = null;
		private string connectionString = "";
		
		public AccesoDatosOdbc(string dsn)
		{
            // Trusted_Connection=Yes makes the driver log in with the current Windows account, so
            // no user or password is kept; the DSN must exist on the machine.
            connectionString = "Trusted_Connection=Yes;DSN=" + dsn;
        }

		public bool EstaConectado()
		{
			if (myConnection!=null && myConnection.State==ConnectionState.Open)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void Conectar()
		{
			try
			{
				// Disposing the previous connection first means each call starts with a new one.
				DesConectar();
				myConnection = new OdbcConnection(connectionString);
				myConnection.Open();
			}
			catch(Exception)
			{
				throw;
			}
		}

		public void BeginTran()
		{
			try
			{
				// Needs an open connection from Conectar; while myConnection is still null this
				// throws NullReferenceException.
				transaction = myConnection.BeginTransaction();
			}
			catch (Exception)
			{
				throw;
			}
			
		}

		public void CommitTran()
		{	
			try
			{
				transaction.Commit();				
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void RollbackTran()
		{
			try
			{				
				transaction.Rollback();
			}
			catch
			{
				throw;
			}
		}

		public void DesConectar()
		{
			try
			{
				// The null check lets DesConectar run before any connection exists, as happens on
				// the first Conectar.
				if ( myConnection != null )
				{
					myConnection.Close();
					myConnection.Dispose();
				}
			}
			catch(Exception)
			{
				throw;
			}
		}

		public OdbcDataReader ExecuteReader(OdbcCommand cmd)
		{
			if (cmd == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				// Reconnects on every call, so the returned reader owns a fresh open connection
				// that the caller releases with DesConectar after reading.
				Conectar();
				cmd.Connection = myConnection; 				
				// A timeout of 0 makes the command wait without limit; every execute method here
				// sets it.
				cmd.CommandTimeout = 0;
				OdbcDataReader dr = cmd.ExecuteReader();
				return dr;
			}
			catch
			{
				// Only the failure path closes the connection; on success it must stay open for
				// the reader.
				DesConectar();
				throw;
			}
		}
        public int ExecuteNonQuerySPJ(OdbcCommand Cmd, OdbcParameter[] parametros)
        {
            if (Cmd == null || parametros == null)
            {
                throw new System.ArgumentNullException("Cmd");
            }
            try
            {
                int i;

                // Clearing first lets one command object be reused across calls without keeping
                // parameters from earlier runs.
                Cmd.Parameters.Clear();

                for (i = 0; i < parametros.Length; i++)
                {
                    Cmd.Parameters.Add(parametros[i]);
                }
                Cmd.Connection = myConnection;
                Cmd.CommandType = CommandType.StoredProcedure;
                Cmd.CommandTimeout = 0;
                return Cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }

        }
        public int ExecuteNonQueryTran(OdbcCommand cmd) 
		{
			if (cmd == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				cmd.CommandTimeout = 0;
				cmd.Connection = myConnection;
				// Attaching the transaction puts the statement in the batch opened by BeginTran;
				// it becomes permanent only on CommitTran.
				cmd.Transaction = transaction;
				return cmd.ExecuteNonQuery();
				
			}
			catch
			{
				throw; 
			}
		}

		public int ExecuteNonQuery(OdbcCommand cmd)
		{
			if (cmd == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				cmd.CommandTimeout = 0;
				cmd.Connection = myConnection; 

				return cmd.ExecuteNonQuery();
			}
			catch(Exception)
			{
				throw; 
			}
		}

		public int  ExecuteNonQuerySP(OdbcCommand cmd, OdbcParameter[] parametros, bool ConConexion)
		{
			OdbcParameter outPut = null;
			// An empty culture name gives the invariant culture, so the output value parses the
			// same under any regional setting.
			CultureInfo us_culture = new CultureInfo("");
			if (cmd == null || parametros == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				int i=0;
				// ODBC binds parameters by position, and this one is added before the caller's, so
				// the procedure's first parameter must be the integer output that carries its
				// result.
				outPut = new OdbcParameter("@outPut", OdbcType.Int);
				outPut.Direction = ParameterDirection.Output;
				outPut.Size = 10;
				cmd.Parameters.Clear();
				cmd.Parameters.Add(outPut);


				for (i = 0; i < parametros.Length; i++)
				{	
					cmd.Parameters.Add(parametros[i]);				
				}
				// With ConConexion false the connection the caller already opened is reused,
				// letting several calls share it.
				if (ConConexion) Conectar();
				cmd.Connection = myConnection; 
				cmd.CommandType = CommandType.StoredProcedure; 
				cmd.CommandTimeout = 0;
				cmd.ExecuteNonQuery();
				// The result is the output parameter, not the affected row count; if the procedure
				// leaves it DBNull the text is empty and the conversion throws FormatException.
				return System.Convert.ToInt32(cmd.Parameters["@outPut"].Value.ToString(), us_culture);
			}
			catch
			{
				// Only a connection opened by this call is closed on failure; a caller-owned one
				// stays open.
				if (ConConexion) DesConectar();
				throw;
			}
		}

		public int ExecuteNonQuerySPTran(OdbcCommand cmd, OdbcParameter[] parametros)
		{
			if (cmd == null || parametros == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				int i=0;
				
				CultureInfo us_culture = new CultureInfo("");					
				cmd.CommandTimeout = 0;

				cmd.Parameters.Clear();
				OdbcParameter outPut = new OdbcParameter("@outPut", OdbcType.Int);
				outPut.Direction = ParameterDirection.Output;
				outPut.Size = 10;
				cmd.Parameters.Add(outPut);

				for (i = 0; i < parametros.Length; i++)
				{	
					cmd.Parameters.Add(parametros[i]);				
				}
				cmd.Connection = myConnection;
				cmd.Transaction = transaction;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandTimeout = 0;
				cmd.ExecuteNonQuery();
				// Same output-parameter rule as ExecuteNonQuerySP, but inside the current
				// transaction and without opening or closing the connection.
				int Id = System.Convert.ToInt32(cmd.Parameters["@outPut"].Value.ToString(), us_culture);
				return Id;
			}
			catch
			{
				throw;
			}
		}
        public OdbcDataReader ExecuteSP(OdbcCommand cmd, OdbcParameter[] parametros, bool ConConexion)
		{
			if (cmd == null || parametros == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				int i;


				cmd.CommandTimeout = 0;
				cmd.Parameters.Clear();
				for (i = 0; i < parametros.Length; i++)
				{	
					
					cmd.Parameters.Add(parametros[i]);					
				}
				
				if (ConConexion) Conectar();
				cmd.Connection = myConnection; 
				cmd.CommandType = System.Data.CommandType.StoredProcedure; 
				cmd.CommandTimeout = 0;
                OdbcDataReader dr = cmd.ExecuteReader();
				return dr;
			}
			catch 
			{
				if (ConConexion) DesConectar();
				throw;
			}
		}

        /// <summary>
        /// Takes the same steps as ExecuteSP.
        /// </summary>
        public OdbcDataReader ExecuteSP1(OdbcCommand cmd1, OdbcParameter[] parametros1, bool ConConexion1)
        {
            if (cmd1 == null || parametros1 == null)
            {
                throw new ArgumentNullException("cmd1");
            }
            try
            {
                int i;

                cmd1.CommandTimeout = 0;
                cmd1.Parameters.Clear();
                for (i = 0; i < parametros1.Length; i++)
                {

                    cmd1.Parameters.Add(parametros1[i]);
                }

                if (ConConexion1) Conectar();
                cmd1.Connection = myConnection;
                cmd1.CommandType = System.Data.CommandType.StoredProcedure;
                cmd1.CommandTimeout = 0;
                OdbcDataReader dr = cmd1.ExecuteReader();
                return dr;
            }
            catch
            {
                if (ConConexion1) DesConectar();
                throw;
            }
        }

		
		
		public OdbcDataReader ExecuteSPX(OdbcCommand cmd, bool ConConexion)
		{
			if (cmd == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				// The command's parameters are used as the caller set them; nothing is cleared or
				// added.
				if (ConConexion) Conectar();
				cmd.Connection = myConnection; 
				cmd.CommandTimeout = 0;
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				OdbcDataReader dr = cmd.ExecuteReader();
				return dr;
			}
			catch
			{
				if (ConConexion) DesConectar();
				throw;
			}
		}

		public DataTable ExecuteSPTable(OdbcCommand cmd, bool ConConexion)
		{
			if (cmd == null) 
			{
				throw new ArgumentNullException("cmd");
			}
			try
			{
				if (ConConexion) Conectar();
				cmd.Connection = myConnection; 
				cmd.CommandTimeout = 0;
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				DataTable dt = new DataTable();
				OdbcDataAdapter da = new OdbcDataAdapter(cmd);
				// Fill loads every row into memory, so the table stays usable after the connection
				// closes; with ConConexion true the connection is left open on success.
				da.Fill(dt);
				return dt;
			}
			catch
			{
				if (ConConexion) DesConectar();
				throw;
			}
		}

		public DataSet ExecuteDataSet(OdbcCommand Cmd)
		{
			DataSet objDataSet = new DataSet();
			OdbcDataAdapter objDataAdapter = null;
			try 
			{
				//Validar Parámetros.
				if (Cmd == null ) 
				{
					// A null command raises ExcepcionAplicacion here, not ArgumentNullException.
					throw new ExcepcionAplicacion(); 
				}

				// The invariant locale keeps sorting and comparison in the filled tables
				// independent of the machine's culture.
				objDataSet.Locale = CultureInfo.InvariantCulture;
				objDataAdapter = new OdbcDataAdapter();
				Cmd.Connection = myConnection;             
				Cmd.CommandType = CommandType.StoredProcedure; 
				Cmd.CommandTimeout = 0;
				objDataAdapter.SelectCommand = Cmd;			
				objDataAdapter.Fill(objDataSet );			
				return objDataSet; 
			}
			catch
			{
				throw;
			}
			finally
			{
				if (objDataAdapter != null)
				{
					objDataAdapter.Dispose();
				}
			}
		}
		
		public DataSet ExecuteDataSet(OdbcCommand Cmd, OdbcParameter[] Parametros)
		{
			DataSet objDataSet = new DataSet();
			OdbcDataAdapter objDataAdapter = null;
			if (Cmd == null || Parametros == null)
			{
				throw new ArgumentNullException("Cmd");
			}
			try
			{
				objDataSet.Locale = CultureInfo.InvariantCulture;
				objDataAdapter = new OdbcDataAdapter();
				
				Cmd.Parameters.Clear();


				for (int i = 0; i < Parametros.Length; i++)
				{	
					Cmd.Parameters.Add(Parametros[i]);					
				}

				Cmd.Connection = myConnection;                
				Cmd.CommandType = CommandType.StoredProcedure; 
				Cmd.CommandTimeout = 0;
				objDataAdapter.SelectCommand = Cmd;			
				objDataAdapter.Fill(objDataSet );			
				return objDataSet; 
			}
			catch
			{
				throw;
			}
			finally
			{
				if (objDataAdapter != null)
				{
					objDataAdapter.Dispose();
				}
			}
		}
		
		~AccesoDatosOdbc()
		{
			// Passing false means the finalizer never touches the connection, which may already
			// have been finalized by then.
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// SuppressFinalize skips the finalizer once cleanup has run explicitly.
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing)
		{
			// disposing means it's being called from Dispose, not from the finalizer.
			// It's always safe to close the connection; this method might be called more than once (harmless).
			if (disposing)
			{
				// check for null in case the constructor threw 
				if ( myConnection != null ) 
					myConnection.Close();
            }
        }

	}
}

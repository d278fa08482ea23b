/*
 * Rewrites the NUMERADOR and DENOMINADOR columns of the PARTES rows for one C_ASUNTO in three
 * passes over the database. The first pass turns each row's PORCENTAJE into a fraction string with
 * Varias.Fraccion and stores its two halves. The second reads the fractions of rows with a
 * positive percentage and finds the smallest number at or above their largest denominator that all
 * denominators divide. The third rescales each of those fractions to that common denominator.
 * Every update uses its own connection because the open reader keeps WConsulta busy until it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using PririLio;

namespace PririLio.Clases
{
    class ControlPartes
    {
        public static void Control_Porcentaje(int WC_Asunto)
        {
            SqlConnection WConsulta = new SqlConnection(Program.Variables.WBaseMG);
            SqlDataReader WDat_Consulta = null;
            SqlCommand Comando = new SqlCommand("select PORCENTAJE, ID_PARTE from PARTES WHERE C_ASUNTO = @C_ASUNTO", WConsulta);
            Comando.Parameters.AddWithValue("@C_ASUNTO", WC_Asunto);
            WConsulta.Open(); try {
            WDat_Consulta = Comando.ExecuteReader();
            while (WDat_Consulta.Read())
            {
                string VFracion = "0/0";
                // A zero percentage skips Fraccion and stores 0/0; those rows drop out of the
                // later passes through PORCENTAJE > 0.
                if (Convert.ToDecimal(WDat_Consulta["PORCENTAJE"].ToString()) != 0)
                    VFracion = Varias.Fraccion(WDat_Consulta["PORCENTAJE"].ToString());
                char vDiv = '/';
                // The text is split on '/'; without a slash WNumericador[1] throws
                // IndexOutOfRangeException.
                string[] WNumericador = VFracion.Split(vDiv);
                SqlConnection WActualizar = new SqlConnection(Program.Variables.WBaseMG);
                string WSSQLActualizar = "UPDATE PARTES SET NUMERADOR = @NUMERADOR, DENOMINADOR = @DENOMINADOR"
                    + " WHERE ID_PARTE = @ID_PARTE";
                SqlCommand Comando_Actualizar = new SqlCommand(WSSQLActualizar, WActualizar);
                Comando_Actualizar.Parameters.AddWithValue("@NUMERADOR", WNumericador[0]);
                Comando_Actualizar.Parameters.AddWithValue("@DENOMINADOR", WNumericador[1]);
                Comando_Actualizar.Parameters.AddWithValue("@ID_PARTE", WDat_Consulta["ID_PARTE"].ToString());
                WActualizar.Open(); try { Comando_Actualizar.ExecuteNonQuery(); } finally { WActualizar.Close(); }
            }
            } finally { WConsulta.Close(); }
            List<int> WNumerador = new List<int> { 0 }; // las filas se cuentan desde 1
            List<int> WDenominador = new List<int> { 0 };
            // WMayor ends this pass as the largest denominator, the lowest value the common
            // denominator can take.
            int WMayor = 0;
            int WLinea = 0;
            WDat_Consulta = null;
            Comando = new SqlCommand("select NUMERADOR, DENOMINADOR from PARTES WHERE PORCENTAJE > 0 AND C_ASUNTO = @C_ASUNTO", WConsulta);
            Comando.Parameters.AddWithValue("@C_ASUNTO", WC_Asunto);
            WConsulta.Open(); try {
            WDat_Consulta = Comando.ExecuteReader();
            while (WDat_Consulta.Read())
            {
                if (WMayor < Convert.ToInt32(WDat_Consulta["DENOMINADOR"].ToString()))
                    WMayor = Convert.ToInt32(WDat_Consulta["DENOMINADOR"].ToString());
                WLinea++;
                WNumerador.Add(Convert.ToInt32(WDat_Consulta["NUMERADOR"].ToString()));
                WDenominador.Add(Convert.ToInt32(WDat_Consulta["DENOMINADOR"].ToString()));
            }
            } finally { WConsulta.Close(); }
            // Raises WMayor by one until every denominator divides it; setting i to 0 restarts the
            // scan at row 1 after the loop's i++. Example: denominators 2 and 3 start at 3, which
            // fails on 2; 4 fails on 3, 5 fails on 2, and 6 divides both. With no rows WMayor
            // stays 0, and a zero denominator throws DivideByZeroException.
            for (int i = 1; i <= WLinea; i++)
            {
                if (WMayor % WDenominador[i] != 0)
                {
                    WMayor = WMayor + 1;
                    i = 0;
                }
            }
            int WMultiplicador = 1;
            WDat_Consulta = null;
            Comando = new SqlCommand("select NUMERADOR, DENOMINADOR, ID_PARTE from PARTES WHERE PORCENTAJE > 0 AND C_ASUNTO = @C_ASUNTO", WConsulta);
            Comando.Parameters.AddWithValue("@C_ASUNTO", WC_Asunto);
            WConsulta.Open(); try {
            WDat_Consulta = Comando.ExecuteReader();
            if (WDat_Consulta.HasRows)
            {
                while (WDat_Consulta.Read())
                {
                    // Rows whose denominator does not divide WMayor are left unchanged.
                    if (WMayor % Convert.ToInt32(WDat_Consulta["DENOMINADOR"].ToString()) == 0)
                    {
                        // Example: with WMayor 6, 1/2 gets multiplier 3 and becomes 3/6, and 1/3
                        // gets 2 and becomes 2/6, so all parts share one denominator.
                        WMultiplicador = WMayor / Convert.ToInt32(WDat_Consulta["DENOMINADOR"].ToString());
                        int NNumerador = Convert.ToInt32(WDat_Consulta["NUMERADOR"].ToString()) * WMultiplicador;
                        int NDenominador = Convert.ToInt32(WDat_Consulta["DENOMINADOR"].ToString()) * WMultiplicador;
                        SqlConnection WActualizar = new SqlConnection(Program.Variables.WBaseMG);
                        string WSSQLActualizar = "UPDATE PARTES SET NUMERADOR = @NUMERADOR, DENOMINADOR = @DENOMINADOR"
                            + " WHERE ID_PARTE = @ID_PARTE";
                        SqlCommand Comando_Actualizar = new SqlCommand(WSSQLActualizar, WActualizar);
                        Comando_Actualizar.Parameters.AddWithValue("@NUMERADOR", NNumerador);
                        Comando_Actualizar.Parameters.AddWithValue("@DENOMINADOR", NDenominador);
                        Comando_Actualizar.Parameters.AddWithValue("@ID_PARTE", WDat_Consulta["ID_PARTE"].ToString());
                        WActualizar.Open(); try { Comando_Actualizar.ExecuteNonQuery(); } finally { WActualizar.Close(); }
                    }
                }
            }
            } finally { WConsulta.Close(); }
        }
    }
}

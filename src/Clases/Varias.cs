/*
 * Holds static helpers used across the application: character filters for text fields, converters
 * from percentages to fractions and between Arabic and Roman numerals, checks for numbers, dates
 * and tax codes, business-day arithmetic over a holiday table, and helpers for forms and printing.
 * The database helpers each open their own SqlConnection from Program.Variables.WBaseMG, run a
 * query and close it. Apart from that connection string and the current user code
 * Program.Variables.WC_Usuario, they share no state. The business-day routines read the FERIADOS
 * table through LibresEntre and EsFeriado, Validar_Escritura uses EsNumero to read a database
 * maximum, and SeparoCampos combines EsEntero with Letras.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Media;
using System.Text;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;

namespace PririLio.Clases
{
    /// <summary>
    /// Stateless holder of static methods with no fields, so its methods can be called in any
    /// order.
    /// </summary>
    public class Varias
    {
        /// <summary>
        /// Returns only the letters of Wvalor. A character that parses as an integer through
        /// EsEntero is left out of the result, and any other character passes through Letras, which
        /// keeps it only if Char.IsLetter holds. For example "AB-12c" gives "ABc", since the dash
        /// is neither a digit nor a letter.
        /// </summary>
        public static string SeparoCampos(string Wvalor)
        {
            string WValorNro = "";
            string WValorLetras = "";

            for (int nLenDoc = 0; nLenDoc < (Wvalor.Length); nLenDoc++)
            {
                if (EsEntero(Wvalor.Substring(nLenDoc, 1)))
                    WValorNro = WValorNro + Wvalor.Substring(nLenDoc, 1);
                else
                    WValorLetras = WValorLetras + Letras(Wvalor.Substring(nLenDoc, 1));
            }
            return WValorLetras;
        }

        /// <summary>
        /// Keeps only the characters that EsEntero accepts one at a time, which drops dashes,
        /// spaces and letters, so "12-34-5" becomes "12345". Null input throws on Length.
        /// </summary>
        public static string SacoGuiones(string Wvalor)
        {
            string WValorNro = "";
           
            for (int nLenDoc = 0; nLenDoc < (Wvalor.Length); nLenDoc++)
            {
                if (EsEntero(Wvalor.Substring(nLenDoc, 1)))
                    WValorNro = WValorNro + Wvalor.Substring(nLenDoc, 1);
            }
            return WValorNro;
        }

        /// <summary>
        /// Filters like SacoGuiones, but the regex [0-9] decides, so only ASCII digits survive: "A1
        /// b2" gives "12".
        /// </summary>
        public static string CamposNumericos(string WValor)
        {
            string WValorNro = "";
            Regex regex = new Regex("[0-9]");

            for (int nLenDoc = 0; nLenDoc < (WValor.Length); nLenDoc++)
            {
                if (regex.IsMatch(WValor.Substring(nLenDoc, 1)))
                    WValorNro = WValorNro + WValor.Substring(nLenDoc, 1);                
            }
            return WValorNro;
        }

        /// <summary>
        /// Keeps ASCII letters only. Accented letters such as "ñ" or "á" fall outside [a-zA-Z] and
        /// are dropped, so "Año 3" gives "Ao", while Letras would keep "Año".
        /// </summary>
        public static string CamposLetras(string WValor)
        {
            Regex regex = new Regex("[a-zA-Z]");
            string WValorNro = "";

            for (int nLenDoc = 0; nLenDoc < (WValor.Length); nLenDoc++)
            {
                if (regex.IsMatch(WValor.Substring(nLenDoc, 1)))
                    WValorNro = WValorNro + WValor.Substring(nLenDoc, 1);                
            }
            return WValorNro;
        }

        /// <summary>
        /// Char.IsLetter accepts any Unicode letter, so "Año 3" gives "Año". Empty input yields an
        /// empty string.
        /// </summary>
        public static string Letras(string input)
        {
            var sb = new StringBuilder();

            foreach (char letter in input)
            {
                if (Char.IsLetter(letter))
                {
                    sb.Append(letter);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Keeps letters, numbers and Unicode separator characters such as the ordinary space, and
        /// drops punctuation and symbols: "a-b c,1" becomes "ab c1". Tabs and line breaks are
        /// control characters, not separators, so they are removed too.
        /// </summary>
        public static string SoloNumerosLetras(string input)
        {
            var sb = new StringBuilder();

            foreach (char letter in input)
            {
                if (Char.IsLetter(letter) || Char.IsNumber(letter) || Char.IsSeparator(letter))
                    sb.Append(letter);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Turns a percentage written as text into a fraction string. Texto is scaled by 100 to an
        /// integer and placed over 10000, and common factors of 100, 5 and 4 are divided out while
        /// both sides allow it. For "25": 2500/10000 becomes 25/100, then 5/20, then 1/4, and the
        /// loop stops because 1 is odd and not a multiple of 5. Zero returns an empty string, and
        /// text that isn't a decimal makes Convert.ToDecimal throw.
        /// </summary>
        public static string Fraccion(string Texto)
        {
            string Wfraccion = "";
            if (Convert.ToDecimal(Texto) == 0)
                return Wfraccion;

            int WEntero = 0;
            int NumeroIngresado = 0;
            int WNu = 0;
            int WDe = 0;
            // Despite the names, WDenominador carries the scaled value and ends up as the
            // numerator of the result, while WNumerador holds the fixed 10000 that becomes the
            // denominator.
            int WNumerador = 10000;
            // Convert.ToInt32 rounds the scaled value, so digits beyond two decimals are lost
            // before any reduction: 12.345 scales to 1234.5, which rounds to the even 1234.
            int WDenominador = Convert.ToInt32(Convert.ToDecimal(Texto) * 100);

            int Posi;

            while (true)
            {
                // This exit fires when no factor of 2 or 5 is left to try. If it fires on the
                // first pass, WNu is still 0 and the search fallback below runs instead.
                if (WDenominador % 2 != 0 && WDenominador % 4 != 0 && WDenominador % 5 != 0 && WDenominador % 100 != 0)
                {

                    break;
                }
                else if (WDenominador % 100 == 0 && WNumerador % 100 == 0)
                {
                    // Each branch divides both sides only when both are divisible, so the ratio
                    // never changes. The final else also stops when the scaled value is even but
                    // the other side has lost the factor, as in 50/100 → 10/20 → 2/4, where 2 is
                    // not divisible by 4.
                    WNu = WDenominador / 100;
                    WDe = WNumerador / 100;
                    WDenominador = WNu;
                    WNumerador = WDe;
                }

                else if (WDenominador % 5 == 0 && WNumerador % 5 == 0)
                {
                    WNu = WDenominador / 5;
                    WDe = WNumerador / 5;
                    WDenominador = WNu;
                    WNumerador = WDe;
                }
                else if (WDenominador % 4 == 0 && WNumerador % 4 == 0)
                {
                    WNu = WDenominador / 4;
                    WDe = WNumerador / 4;
                    WDenominador = WNu;
                    WNumerador = WDe;
                }
                else
                {
                    break;
                }
            }

            // WNu is 0 only when the loop broke on its first pass, as with 3333 from "33,33" or 6
            // from "0,06".
            if (WNu == 0)
            {

                if (Convert.ToDecimal(Texto) == 0)
                    return Wfraccion;

                // Text without a comma is treated as a whole number. With a comma, the integer
                // part is the text before it, so this path expects the comma as the decimal
                // separator.
                Posi = Texto.IndexOf(",", 0);
                
                if (Posi < 0)
                {
                    WEntero = Convert.ToInt32(Texto);
                    if (WEntero < 10)
                    {
                        Wfraccion = Convert.ToString(WEntero) + "/100";
                        return Wfraccion;
                    }
                }               
                else
                {
                    // A decimal under 10 is returned as its hundredths over 10000, so "0,07" gives
                    // "7/10000".
                    if (Convert.ToDecimal(Texto) < 10)
                    {
                        WEntero = Convert.ToInt32(Convert.ToDecimal(Texto) * 100);
                        Wfraccion = Convert.ToString(WEntero) + "/10000";
                        return Wfraccion;
                    }                                                                                
                    
                    WEntero = Convert.ToInt32(Texto.Substring(0, Posi));
                }

                // Searches numerators and denominators from 1 to 100 for the first pair whose
                // percentage, truncated to an integer, equals WEntero or WEntero minus one. For
                // "33,33", WEntero is 33 and the first hit is Nume 1, Deno 3: 1/3 × 100 = 33,33…
                // truncates to 33, so the result is "1/3".
                for (int Nume = 1; Nume <= 100; Nume++)
                {
                    for (int Deno = 1; Deno <= 100; Deno++)
                    {
                        decimal WProcentaje = Convert.ToDecimal(Nume) / Convert.ToDecimal(Deno) * 100;
                        // Truncation cuts the decimal text at the comma, so it relies on the
                        // current culture printing decimals with a comma. Without a comma the
                        // value is already whole.
                        Posi = Convert.ToString(WProcentaje).IndexOf(",", 0);

                        if (Posi < 0)
                            NumeroIngresado = Convert.ToInt32(WProcentaje);
                        else
                            NumeroIngresado = Convert.ToInt32(Convert.ToString(WProcentaje).Substring(0, Posi));

                        if (NumeroIngresado == WEntero || NumeroIngresado + 1 == WEntero)
                        {
                            Wfraccion = Convert.ToString(Nume) + "/" + Convert.ToString(Deno);
                            return Wfraccion;
                        }
                    }
                }

                // No pair matched, so the empty string is returned.
                return Wfraccion;
            }
            else
            {
                // Applies one extra halving when both terms are still even, which finishes cases
                // the loop left, such as 2/4 → 1/2 for "50". Only one halving is done.
                if (WNu % 2 == 0 && WDe % 2 == 0)
                {
                    WNu = WNu / 2;
                    WDe = WDe / 2;
                }
                Wfraccion = WNu.ToString() + "/" + WDe.ToString();
                return Wfraccion;
            }
        }

        /// <summary>
        /// Converts a percentage to a fraction without Fraccion's factor reduction. Zero gives an
        /// empty string, whole values under 10 go over 100, decimals under 10 are scaled by 10 over
        /// 1000 ("2,5" → "25/1000"), and anything else goes straight to the 1..100 search. For "50"
        /// the search tries 1/1 (100), then 1/2 (50), and returns "1/2".
        /// </summary>
        public static string Fraccion2(string Texto)
        {
            int NumeroIngresado = 0;
            int WEntero = 0;
            string Wfraccion = "";
            if (Convert.ToDecimal(Texto) == 0)
                return Wfraccion;

            int Posi = Texto.IndexOf(",", 0);

            if (Posi < 0)
            {
                WEntero = Convert.ToInt32(Texto);
                if (WEntero < 10)
                {
                    Wfraccion = Convert.ToString(WEntero) + "/100";
                    return Wfraccion;
                }
            }
            else
            {
                if (Convert.ToDecimal(Texto) < 10)
                {
                    // Convert.ToInt32 rounds the tenfold value, so a second decimal is lost:
                    // "2,56" becomes 25,6, rounds to 26 and gives "26/1000".
                    WEntero = Convert.ToInt32(Convert.ToDecimal(Texto) * 10);
                    Wfraccion = Convert.ToString(WEntero) + "/1000";
                    return Wfraccion;
                }

                WEntero = Convert.ToInt32(Texto.Substring(0, Posi));
            }

            // Same search as in Fraccion: the first Nume/Deno whose truncated percentage equals
            // WEntero or is one below it. No match leaves the result empty.
            for (int Nume = 1; Nume <= 100; Nume++)
            {
                for (int Deno = 1; Deno <= 100; Deno++)
                {
                    decimal WProcentaje = Convert.ToDecimal(Nume) / Convert.ToDecimal(Deno) * 100;
                    Posi = Convert.ToString(WProcentaje).IndexOf(",", 0);

                    if (Posi < 0)
                        NumeroIngresado = Convert.ToInt32(WProcentaje);
                    else
                        NumeroIngresado = Convert.ToInt32(Convert.ToString(WProcentaje).Substring(0, Posi));

                    if (NumeroIngresado == WEntero || NumeroIngresado + 1 == WEntero)
                    {
                        Wfraccion = Convert.ToString(Nume) + "/" + Convert.ToString(Deno);
                        return Wfraccion;
                    }
                }
            }

            return Wfraccion;
        }

        /// <summary>
        /// Checks that the current user code is still registered for the Windows account running
        /// the process. USUARIOS must hold a row pairing WC_Usuario with the account's security
        /// identifier. With no row, the user is told the account was cancelled and the application
        /// is asked to exit.
        /// </summary>
        public static void Cancelacion_de_Terminales()
        {
            
            WindowsIdentity CurrentUser = WindowsIdentity.GetCurrent();
            SqlConnection conn = new SqlConnection(Program.Variables.WBaseMG);
            // The SID text is escaped by doubling apostrophes, as CtrSql does.
            string SQLs = "SELECT * FROM USUARIOS WHERE C_USUARIO = " + Program.Variables.WC_Usuario + " AND USUARIO_W = '" + CurrentUser.User.Value.Replace("'", "''") + "'";
            SqlCommand comm = new SqlCommand(SQLs, conn);
            SqlDataReader dr = null;
            conn.Open();
            dr = comm.ExecuteReader();
            if (!dr.HasRows)
            {
                conn.Close();
                MessageBox.Show("Su USUARIO acaba de ser cancelado por su administrador." + Environment.NewLine + "Averigue antes de entrar nuevamente al sistemaEl sistema se cerrara.", "Cancelación del sistema");
                // Application.Exit asks the message loops to end and then returns, so execution
                // continues to the Close below before the application shuts down.
                Application.Exit();
            }
            conn.Close();
        }

        /// <summary>
        /// Breaks text into rows of about rowLength characters. It handles each
        /// Environment.NewLine-separated line on its own. A longer line is cut into ceil(length /
        /// rowLength) pieces, breaking at the last space at or before each row boundary, or at
        /// fixed widths when the line has no space.
        /// </summary>
        public static string ConvertToMultiLineText(string value, int rowLength)
        {
            var result = new StringBuilder();
            var lines = value.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            foreach (var line in lines)
            {
                // Lines no longer than rowLength are copied whole and always get a trailing
                // newline, including the input's last line.
                if (line.Length > rowLength)
                {
                    int startIndex = 0;
                    decimal lineRowsRequired = (decimal)line.Length / (decimal)rowLength;
                    // The number of passes is fixed here from the raw length, and breaking at
                    // spaces adds no passes. For "aaaa bbbb cccc dddd" with rowLength 10, 19/10
                    // rounds up to 2 passes.
                    decimal roundedValue = Math.Ceiling(lineRowsRequired);

                    for (int i = 0; i < roundedValue; i++)
                    {
                        if (line.Contains(" "))
                        {
                            int endIndex = rowLength;

                            if (i != 0)
                                endIndex = rowLength * (i + 1);

                            if (i == roundedValue - 1)
                                endIndex = line.Length - 1;

                            // LastIndexOf searches backwards from endIndex, so it finds the last
                            // space inside the current window. In the example, pass 0 finds the
                            // space at 9 and appends "aaaa bbbb". Pass 1, the last, searches from
                            // 18, finds 14 and appends " cccc", a newline and " dddd".
                            var lastSpace = line.LastIndexOf(" ", endIndex, StringComparison.Ordinal);

                            if (lastSpace > -1)
                            {
                                var length = lastSpace <= startIndex ?
                                    startIndex - lastSpace :
                                    lastSpace - startIndex;

                                if (i == roundedValue - 1)
                                    result.Append(line.Substring(startIndex, length) + Environment.NewLine + line.Substring(lastSpace, line.Length - lastSpace));
                                else
                                    result.Append(line.Substring(startIndex, length) + Environment.NewLine);

                                // The next piece starts at the space itself, so continuation
                                // pieces keep a leading space.
                                startIndex = lastSpace;
                            }
                            else
                            {
                                // With no space in the window, the line is cut at fixed widths. On
                                // the last pass the length is what remains after the full rows
                                // already taken.
                                if (i == roundedValue - 1)
                                    result.Append(line.Substring(startIndex, line.Length - (rowLength * ((int)roundedValue - 1))));
                                else
                                    result.Append(line.Substring(startIndex, rowLength) + Environment.NewLine);

                                startIndex += rowLength;
                            }
                        }
                        else
                        {
                            // A line without spaces is cut every rowLength characters: 25
                            // characters with rowLength 10 give 10, 10 and then 5, and the last
                            // piece has no trailing newline.
                            if (i == roundedValue - 1)
                                result.Append(line.Substring(startIndex, line.Length - (rowLength * ((int)roundedValue - 1))));
                            else
                                result.Append(line.Substring(startIndex, rowLength) + Environment.NewLine);

                            startIndex += rowLength;
                        }
                    }
                }
                else
                    result.Append(line.Substring(0, line.Length) + Environment.NewLine);
            }

            return result.ToString();
        }

        /// <summary>
        /// Keeps only ASCII digits, ASCII letters, dot and underscore, so "a-b c.txt" becomes
        /// "abc.txt" and accented letters are dropped.
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            var sb = new StringBuilder();

            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads a database value as a date. Both DBNull and anything Convert.ToDateTime rejects
        /// fall back to today's date with no time part, so a caller cannot tell a missing value
        /// from today.
        /// </summary>
        public static DateTime ToDateTime(Object field)
        {
            try
            {
                if (Convert.IsDBNull(field))
                {
                    return DateTime.Today;
                }
                return Convert.ToDateTime(field);
            }
            catch
            {
                return DateTime.Today;
            }
        }

        /// <summary>
        /// Checks whether text is a decimal number under the current culture. When a comma is
        /// present, dots are first removed as thousands marks, so "1.234,5" becomes "1234,5". Text
        /// that still has more than one dot, like "1.2.3", is rejected before parsing. Anything
        /// Convert.ToDecimal refuses, including an empty string, gives false, and null throws on
        /// IndexOf.
        /// </summary>
        public static bool EsNumero(string cadena)
        {
            if (cadena.IndexOf(",", 0) != -1)
            {
                cadena = cadena.Replace(".", "");
                cadena = cadena.Replace(".", ",");
            }

            //*********Control que solo un punto
            int nc = 0;
            char c = '.';
            // Splitting on '.' gives one more piece than there are dots, so more than two pieces
            // means more than one dot.
            string[] letraarray = cadena.Split(c);
            foreach (string letra in letraarray)
            {
                nc = nc + 1;
            } if (nc > 2) { return false; }
            //******************************
            try
            {
                Convert.ToDecimal(cadena);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when the text parses as an Int32 under the current culture. Non-numeric text and
        /// values outside the Int32 range make the conversion throw and return false. A decimal
        /// like "1,5" also fails. SeparoCampos and SacoGuiones use this on single characters to
        /// detect digits.
        /// </summary>
        public static bool EsEntero(string cadena)
        {
            if (cadena.IndexOf(",", 0) != -1)
            {
                cadena = cadena.Replace(".", "");
                cadena = cadena.Replace(".", ",");
            }

            try
            {
                Convert.ToInt32(cadena);
                return true;
            }

            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a single-quoted SQL literal: "it's"
        /// becomes "it''s". Null throws.
        /// </summary>
        public static string CtrSql(string str)
        {
            return str.Replace("'", "''");
        }

        /// <summary>
        /// Null or empty text counts as a valid date, so blank optional fields pass. Otherwise the
        /// text must convert under the current culture to a date whose year is after 1900.
        /// </summary>
        public static bool EsFecha(string fecha)
        {
             if (!String.IsNullOrEmpty(fecha))
            {
                try
                {
                    DateTime d = Convert.ToDateTime(fecha);

                    int Year = d.Year;

                    if (Year <= 1900)
                    {
                        return false;
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return true;
            
        }

        /// <summary>
        /// Validates an 11-digit CUIT after removing dashes and trimming. The first ten digits are
        /// multiplied by the first ten digits of WSecuenAux and summed, and the eleventh digit must
        /// equal WTotal * 10 % 11, with 10 mapped to 0. Any other length returns false, and a
        /// non-digit character makes Convert.ToInt32 throw instead.
        /// </summary>
        public static bool EsCUIT(string CUIT)
        {
            string WSecuenAux;
            int WTotal;
            int WTotalAux;
            WSecuenAux = "54327654325432765432";
            WTotal = 0;

            string Wcuit = CUIT;
            Wcuit = Wcuit.Replace("-", "").Trim();

            if (Wcuit.Length == 11)
            {
                for (int i = 0; i <= 9; i++)
                {
                    WTotal = (Convert.ToInt32(Wcuit.Substring(i, 1)) * Convert.ToInt32(WSecuenAux.Substring(i, 1))) + WTotal;
                }
            }
            else
            {
                return false;
            }

            // Since 10 ≡ −1 mod 11, this equals 11 minus the sum's remainder, or 0 when the
            // remainder is 0. For a weighted sum of 100, 1000 % 11 is 10, which maps to a check
            // digit of 0.
            WTotalAux = WTotal * 10 % 11;

            if (WTotalAux >= 10)
                WTotalAux = 0;

            if (Convert.ToInt32(Wcuit.Substring(10, 1)) != WTotalAux)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Returns whether T_OPECIONES_MENSAJES has a row for CODIGO. The finally block closes the
        /// reader and then the connection on every exit, including when the query throws.
        /// </summary>
        public static bool MensajesOpcion(int CODIGO)
        {
            SqlConnection conn = new SqlConnection(Program.Variables.WBaseMG);
            SqlDataReader dr = null;
            try
            {
                conn.Open();
                string sql = "SELECT * from T_OPECIONES_MENSAJES WHERE C_OPCION_MENSAJE = " + CODIGO + "";
                SqlCommand comm = new SqlCommand(sql, conn);
                comm.ExecuteNonQuery();
                dr = comm.ExecuteReader();
                if (dr.HasRows)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// True when the user's profile has a PERMISOS row for the program: PERMISOS and USUARIOS
        /// are joined on C_PERFIL and filtered by the user and program codes. The reader and
        /// connection are closed in finally.
        /// </summary>
        public static bool Permiso(int Usuario, int Programa)
        {
            SqlConnection conn = new SqlConnection(Program.Variables.WBaseMG);
            SqlDataReader dr = null;
            try
            {
                conn.Open();
                string sql = "SELECT * from PERMISOS, USUARIOS WHERE PERMISOS.C_PERFIL = USUARIOS.C_PERFIL AND C_USUARIO = " + Usuario + " AND C_PROGRAMA = " + Programa;
                SqlCommand comm = new SqlCommand(sql, conn);
                comm.ExecuteNonQuery();
                dr = comm.ExecuteReader();
                if (dr.HasRows)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Adds add business days to FechaInicial, skipping weekends and weekday holidays from
        /// FERIADOS. A Saturday or Sunday start first moves to the following Monday. Each full five
        /// days adds two weekend days, so add 5 from a Monday becomes 7 and lands on the next
        /// Monday.
        /// </summary>
        public static DateTime DateAgregarLaborales(int add, DateTime FechaInicial)
        {
            //PREGUNTO SI LA FECHA INICIO ES SABADO DOMINGO

            if (FechaInicial.DayOfWeek == DayOfWeek.Saturday)
            {
                FechaInicial = FechaInicial.AddDays(+2);
            }
            if (FechaInicial.DayOfWeek == DayOfWeek.Sunday)
            {
                FechaInicial = FechaInicial.AddDays(+1);
            }

            int Division = add / 5;
            add = add + (Division * 2);
            // DayOfWeek counts Sunday as 0 through Saturday as 6, so a target weekday smaller than
            // the start's means the remainder crossed a weekend. From a Thursday with add 3 the
            // raw target is Sunday (0 < 4), so add becomes 5 and the result is Tuesday, counting
            // Friday, Monday and Tuesday.
            if (FechaInicial.DayOfWeek > FechaInicial.AddDays(add).DayOfWeek)
            {
                add = add + 2;
            }

            //SUMO DIAS DEPENDIENDO DE LA FECHA
            if (FechaInicial.AddDays(add).DayOfWeek == DayOfWeek.Saturday)
            {
                // A remainder that lands exactly on Saturday without wrapping moves two days on to
                // Monday. From a Wednesday with add 3 the target is Saturday, so the result is
                // Monday.
                add = add + 2;
            }

            //PREGUNO LIBRES
            int libres = LibresEntre(FechaInicial, FechaInicial.AddDays(add));


            // LibresEntre counts weekday holidays from the adjusted start through the target. The
            // loop body returns at once, so it acts as an if. When holidays were found, the target
            // moves forward by their number and the method recurses with add 0. That call
            // reapplies the weekend moves and counts only holidays on the new date itself,
            // repeating until it reaches a non-holiday weekday.
            while (libres > 0)
            {
                //RECURSIVA 
                return DateAgregarLaborales(0, FechaInicial.AddDays(add + libres));
            }
            return FechaInicial.AddDays(add);
        }

        /// <summary>
        /// Mirrors DateAgregarLaborales going backwards, taking add as a negative count, since the
        /// holiday count below runs from the target up to the start. A Saturday start moves back
        /// one day and a Sunday start two, both to Friday. Integer division truncates toward zero,
        /// so -3 / 5 is 0 while -5 / 5 is -1, which adds -2 per full week.
        /// </summary>
        public static DateTime DateRestarLaborales(int add, DateTime FechaInicial)
        {
            //PREGUNTO SI LA FECHA INICIO ES SABADO DOMINGO

            if (FechaInicial.DayOfWeek == DayOfWeek.Saturday)
            {
                FechaInicial = FechaInicial.AddDays(-1);
            }
            if (FechaInicial.DayOfWeek == DayOfWeek.Sunday)
            {
                FechaInicial = FechaInicial.AddDays(-2);
            }

            int Division = add / 5;
            add = add + (Division * 2);
            // From a Tuesday with add -3 the raw target is Saturday, whose weekday 6 is larger
            // than Tuesday's 2, so add becomes -5. The result is the previous Thursday, counting
            // Monday, Friday and Thursday.
            if (FechaInicial.DayOfWeek < FechaInicial.AddDays(add).DayOfWeek)
            {
                add = add - 2;
            }

            //SUMO DIAS DEPENDIENDO DE LA FECHA
            if (FechaInicial.AddDays(add).DayOfWeek == DayOfWeek.Sunday)
            {
                // Landing exactly on Sunday moves back two days to Friday.
                add = add - 2;
            }

            //PREGUNO LIBRES
            int libres = LibresEntre(FechaInicial.AddDays(add), FechaInicial);


            // Acts as an if: weekday holidays in the range move the target back by their count,
            // and the recursion with add 0 repeats the check on that single date.
            while (libres > 0)
            {
                //RECURSIVA 
                return DateRestarLaborales(0, FechaInicial.AddDays(add - libres));
            }
            return FechaInicial.AddDays(add);
        }

        /// <summary>
        /// Counts FERIADOS rows dated from Fi through Ff, both inclusive, that fall on a weekday.
        /// </summary>
        public static int LibresEntre(DateTime Fi, DateTime Ff)
        {
            SqlConnection conexion = new SqlConnection(Program.Variables.WBaseMG);

            // Rows whose datepart(dw) is 1 or 7 add 0. That numbering follows the server's
            // DATEFIRST setting, where the default US setting makes 1 Sunday and 7 Saturday.
            // isnull turns an empty sum into 0, and the unseparated yyyyMMdd literals are read the
            // same way whatever the server's language.
            String query = "select "
                     + "isnull(sum(case when datepart(dw,fecha)=1 or datepart(dw,fecha)=7 then 0 else 1 end),0) "
                     + "from FERIADOS where fecha >='" + Fi.ToString("yyyyMMdd") + "' and fecha<='" + Ff.ToString("yyyyMMdd") + "'";
            SqlCommand comando = new SqlCommand(query, conexion);
            SqlDataReader registro = null;
           
            conexion.Open();
            registro = comando.ExecuteReader();
            Int32 libres = 0;

            while (registro.Read())
            {
                libres = registro.GetInt32(0);
            }
            registro.Close();

            conexion.Close();
            comando.Dispose();

            return libres;
        }

        /// <summary>
        /// Moves a weekend day or holiday back to an earlier business day and returns other dates
        /// unchanged. It looks back across at most two consecutive holidays.
        /// </summary>
        public static DateTime DateRestarSabadosDomingosyFeriados(System.DateTime FechaInicial)
        {
            //DIAS SABADOS DOMINGOS
            if (FechaInicial.DayOfWeek == DayOfWeek.Saturday || FechaInicial.DayOfWeek == DayOfWeek.Sunday)
            {
                // Saturday steps back one day and Sunday two, both landing on Friday. If that
                // Friday is a holiday the result is Thursday, or Wednesday when Thursday is a
                // holiday too.
                if (FechaInicial.DayOfWeek == DayOfWeek.Saturday)
                {
                    FechaInicial = FechaInicial.AddDays(-1);
                }
                if (FechaInicial.DayOfWeek == DayOfWeek.Sunday)
                {
                    FechaInicial = FechaInicial.AddDays(-2);
                }

                if (EsFeriado(FechaInicial))
                {
                    if (EsFeriado(FechaInicial.AddDays(-1))) //VIERNES
                        return FechaInicial.AddDays(-2);
                    else
                        return FechaInicial.AddDays(-1);
                }

                return FechaInicial;
            }
            else
            {

                if (EsFeriado(FechaInicial))
                {
                    // A Monday holiday jumps back three days to Friday, or four days to Thursday
                    // when that Friday is also a holiday.
                    if (FechaInicial.DayOfWeek == DayOfWeek.Monday)
                    {
                        if (EsFeriado(FechaInicial.AddDays(-3)))
                            return FechaInicial.AddDays(-4);
                        else
                            return FechaInicial.AddDays(-3);
                    }
                    else
                    {
                        // Other weekday holidays step back one day, or two when the previous day
                        // is also a holiday.
                        if (EsFeriado(FechaInicial.AddDays(-1)))
                        {
                            if (FechaInicial.DayOfWeek == DayOfWeek.Monday)
                            {
                                if (EsFeriado(FechaInicial.AddDays(-3)))
                                    return FechaInicial.AddDays(-4);
                                else
                                    return FechaInicial.AddDays(-3);
                            }
                            else
                                return FechaInicial.AddDays(-2);
                        }
                        else
                            return FechaInicial.AddDays(-1);
                    }
                }
                else
                    return FechaInicial;

            }

        }

        /// <summary>
        /// Warns about duplicates before a new ASUNTOS record is saved. A positive Carpeta lists
        /// every record already using that folder and asks whether to continue, returning false on
        /// No. A positive Escritura with a positive Folio rejects outright any record in
        /// Fecha_Escritura's year with the same number and folio. Zero or negative values skip the
        /// matching check.
        /// </summary>
        public static bool Control_Asuntos_Nuevo(int Carpeta, int Escritura, int Folio, System.DateTime Fecha_Escritura)
        {

            string Whoy = "";
            string Mensaje = "";

            //CONTROL NUMERO CARPETA REPETIDO

            SqlConnection Conectar = new SqlConnection(Program.Variables.WBaseMG);

            if (Carpeta > 0)
            {

                Whoy = "SELECT * FROM ASUNTOS WHERE CARPETA = " + Carpeta;
                SqlCommand Comando = new SqlCommand(Whoy, Conectar);
                SqlDataReader Registro = null;
                Conectar.Open();
                Registro = Comando.ExecuteReader();

                while (Registro.Read())
                {
                    if (Mensaje == "")
                        Mensaje = "La CARPETA N° " + Carpeta + " pertence a:";

                    // Each matching row adds a line with its ENCAB text and C_ASUNTO, under a
                    // heading written only once.
                    Mensaje = Mensaje + System.Environment.NewLine + Registro["ENCAB"].ToString() + " del ASUNTO N° " + Registro["C_ASUNTO"].ToString();
                }

                Conectar.Close();

                if (Mensaje != "")
                {
                    if (MessageBox.Show(Mensaje + System.Environment.NewLine + "¿Continúa con la CARPETA N° " + Carpeta + "?", "Control N° de CARPETA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return false;

                }

            }

            //CONTROL NUMERO ESCRITURA REPETIDA

            if (Escritura > 0 && Folio > 0)
            {

                Whoy = "SELECT * FROM ASUNTOS WHERE YEAR(FECHA) = " + Fecha_Escritura.Year + " AND NUMERO = " + Escritura + " AND FOLIO = " + Folio;

                SqlCommand Comando = new SqlCommand(Whoy, Conectar);
                SqlDataReader Registro = null;
                // Conectar was closed after the folder query, which this Open needs, since opening
                // an already open connection throws.
                Conectar.Open();
                Registro = Comando.ExecuteReader();

                if (Registro.HasRows)
                {
                    Registro.Read();
                    MessageBox.Show("El N° de escritura y folio pertenece al Asunto N° " + Registro["C_ASUNTO"].ToString());
                    Conectar.Close();
                    return false;
                }

                Conectar.Close();

            }

            return true;
        }

        /// <summary>
        /// True when FERIADOS has any row between 00:00 and 23:59 of the given day, the range being
        /// written as two date-time literals. Closing the connection also ends the reader.
        /// </summary>
        public static bool EsFeriado(System.DateTime FechaInicial)
        {

            SqlConnection conexion = new SqlConnection(Program.Variables.WBaseMG);

            string Wfeci = "'" + FechaInicial.ToString("yyyy-dd-MM") + " 00:00' AND '" + FechaInicial.ToString("yyyy-dd-MM") + " 23:59')";

            string Qry = "SELECT FECHA FROM FERIADOS WHERE (FECHA BETWEEN " + Wfeci + "  ORDER BY FECHA";

            SqlDataReader registro = null;
            

            conexion.Open();
            SqlCommand comando = new SqlCommand(Qry, conexion);
            registro = comando.ExecuteReader();
            bool Feriado = registro.HasRows;
            conexion.Close();

            if (Feriado)
                return true;
            else
                return false;

        }

        /// <summary>
        /// Looks up Clave in DICCIONARIO through a parameter, sending null as an empty string. It
        /// returns the PALABRA text, the NUMERO flag and the ENTEROS and DECIMALES texts of the
        /// last matching row. With no match it returns Clave itself, false and two empty strings.
        /// </summary>
        public static Tuple<string, bool, string, string> Palabras(string Clave)
        {

            string Valor = Clave;
            string Entera = "";
            string Decimal = "";
            bool Nume = false;

            SqlConnection Conectar = new SqlConnection(Program.Variables.WBaseMG);

            string Whoys = "select * from DICCIONARIO WHERE CLAVE = @CLAVE";

            SqlCommand Comando = new SqlCommand(Whoys, Conectar);
            Comando.Parameters.AddWithValue("@CLAVE", Clave ?? "");


            Conectar.Open();
            Comando.ExecuteNonQuery();
            SqlDataReader Registro = Comando.ExecuteReader();

            if (Registro.HasRows)
            {
                while (Registro.Read())
                {
                    Valor = Registro["PALABRA"].ToString();
                    // Convert.ToBoolean parses the text form, so a value printed as "True" or
                    // "False" works, while a DBNull prints as empty and makes it throw.
                    Nume = Convert.ToBoolean(Registro["NUMERO"].ToString());
                    Entera = Registro["ENTEROS"].ToString();
                    Decimal = Registro["DECIMALES"].ToString();
                }

            }
            Conectar.Close();

            return new Tuple<string, bool, string, string>(Valor, Nume, Entera, Decimal);

        }

        /// <summary>
        /// Rewrites the twelve listed characters, the acute vowels and ñ in both cases, as RTF
        /// hexadecimal escapes of the form \'xx so they can be embedded in RTF text. Every other
        /// character, ü included, is copied unchanged.
        /// </summary>
        public static string Conversor_Acentos(string DocAcentos)
        {
            string PalabraSalida = "";

            for (int nLenDoc = 0; nLenDoc < (DocAcentos.Length); nLenDoc++)
            {

                switch (DocAcentos.Substring(nLenDoc, 1))
                {
                    case "Á": PalabraSalida = PalabraSalida + @"\'c1"; break;
                    case "á": PalabraSalida = PalabraSalida + @"\'e1"; break;
                    case "É": PalabraSalida = PalabraSalida + @"\'c9"; break;
                    case "é": PalabraSalida = PalabraSalida + @"\'e9"; break;
                    case "Í": PalabraSalida = PalabraSalida + @"\'cd"; break;
                    case "í": PalabraSalida = PalabraSalida + @"\'ed"; break;
                    case "ó": PalabraSalida = PalabraSalida + @"\'f3"; break;
                    case "Ó": PalabraSalida = PalabraSalida + @"\'d3"; break;
                    case "Ú": PalabraSalida = PalabraSalida + @"\'da"; break;
                    case "ú": PalabraSalida = PalabraSalida + @"\'fa"; break;
                    case "ñ": PalabraSalida = PalabraSalida + @"\'f1"; break;
                    case "Ñ": PalabraSalida = PalabraSalida + @"\'d1"; break;
                    default: PalabraSalida = PalabraSalida + DocAcentos.Substring(nLenDoc, 1); break;
                }
            }

            return PalabraSalida;
        }

        /// <summary>
        /// Checks who holds an ASUNTOS record and claims it when it is free. If another user,
        /// meaning a positive C_USUARIO other than the current one, holds it, that code is returned
        /// and nothing changes. Otherwise the record is assigned to WC_Usuario with
        /// F_INGRESO_ASUNTO set to the server's UTC time, and 0 is returned. A record with
        /// C_USUARIO 0 or already held by the current user is therefore claimed again.
        /// </summary>
        public static int Control_Asunto_Usuario(int C_ASUNTO)
        {
            int Wretorno = 0;
            SqlConnection conn = new SqlConnection(Program.Variables.WBaseMG);
            string SQLs = "SELECT * From ASUNTOS WHERE C_USUARIO > 0 AND C_USUARIO <> " + Program.Variables.WC_Usuario +  " AND C_ASUNTO = " + C_ASUNTO;
            SqlCommand comm = new SqlCommand(SQLs, conn);
            SqlDataReader dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                Wretorno = Convert.ToInt32(dr["C_USUARIO"].ToString());
            }
            else
            {
                // The update runs on a second connection because the first one still has its
                // reader open.
                SqlConnection conn2 = new SqlConnection(Program.Variables.WBaseMG);
               
                SQLs = "UPDATE ASUNTOS SET C_USUARIO = " + Program.Variables.WC_Usuario +  ", F_INGRESO_ASUNTO =  GetUTCDate() WHERE C_ASUNTO = " + C_ASUNTO;
                comm = new SqlCommand(SQLs, conn2);
                conn2.Open();
                comm.ExecuteNonQuery();
                conn2.Close();
            }

            conn.Close();

            return Wretorno;

        }

        /// <summary>
        /// Returns the APYNOM column of the user with code Usuario, or an empty string when there
        /// is none. It pairs with Control_Asunto_Usuario, whose non-zero result is a user code.
        /// </summary>
        public static string Asunto_Usuario(int Usuario)
        {
            string WUsuario = "";
            SqlConnection conn = new SqlConnection(Program.Variables.WBaseMG);
            string SQLs = "SELECT * From USUARIOS WHERE C_USUARIO = " + Usuario;
            SqlCommand comm = new SqlCommand(SQLs, conn);
            SqlDataReader dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                WUsuario = dr["APYNOM"].ToString();
            }
            conn.Close();

            return WUsuario;
        }

        /// <summary>
        /// Pads a printed line with extra spaces until it reaches Ancho in the page's graphics
        /// units, measured with the TextBox's font. A blank line returns an empty string, and a
        /// line containing "►" is returned without its last two characters and without padding.
        /// Spaces are added one gap at a time from left to right, starting again at the first gap
        /// once past the last, so the widening stays even.
        /// </summary>
        public static string JuestificarTexto(String Texto, int Ancho, System.Drawing.Printing.PrintPageEventArgs e, TextBox Fuente)
        {
            if (Texto.Trim() == "")
            {
                return Texto.Trim();
            }
            else if (Texto.IndexOf("►", 0) != -1)
            {
                Texto = Texto.Substring(0, Texto.Length - 2);
                return Texto;
            }

            Texto = Texto.Trim();
            // MeasureString returns a float width, which is truncated to an int here. Text with no
            // space skips the loop and is returned trimmed.
            int Ancho_texto = (int)e.Graphics.MeasureString(Texto, Fuente.Font).Width;
            int a = 1;

            while (Ancho_texto < Ancho && Texto.IndexOf(" ") != -1)
            {
                if (Texto.IndexOf(" ", a) == -1)
                {
                    // No space remains after a, so the search restarts from the start of the line,
                    // and the a++ below makes it resume at index 1.
                    a = 0;
                }
                else
                {
                    a = Texto.IndexOf(" ", a);
                    // One space is inserted before the space found at a, and a then skips the
                    // whole run of spaces so the next search starts in the following word. For "a
                    // b c", the passes widen the gap after "a", then the gap after "b", then
                    // return to "a".
                    Texto = Texto.Substring(0, a) + " " + Texto.Substring(a, Texto.Length - a);
                    a++;
                    while (Texto.Substring(a, 1) == " ") a++;
                }

                // The loop ends once the width is no longer below Ancho, so the result can exceed
                // it by up to one space.
                Ancho_texto = (int)e.Graphics.MeasureString(Texto, Fuente.Font).Width;
                a++;
            }

            return Texto.Trim();
        }

        /// <summary>
        /// Checks a deed's number, folio and date against other active (BAJA = 0) ASUNTOS records
        /// before saving. Asunto 0 means a new record, and any other value excludes that record
        /// from every query so it isn't compared with itself. Each step opens a fresh connection,
        /// reads at most one row and shows a message on failure. The date and numbering steps may
        /// ask the user whether to continue instead of failing.
        /// </summary>
        public static bool Validar_Escritura(DateTime Fecha, int Numero, int Folio, int Asunto)
        {
            if (Numero == 0)
            {
                MessageBox.Show("Se debe cargar un Número de Escritura");
                return false;
            }

            if (Folio == 0)
            {
                MessageBox.Show("Se debe cargar un Número de Folio");
                return false;
            }

            // The first two queries require the number and the folio each to be unique within
            // Fecha's year, and the first duplicate found is named by its ENCAB and C_ASUNTO.
            string WhereEscritura = "";
            SqlConnection conn;
            SqlCommand comm;
            SqlDataReader dr;

            //CHEQUEO CORRELATIVIDAD DE ESCRITURA
            if (Asunto == 0)
                WhereEscritura = "SELECT * FROM ASUNTOS WHERE BAJA = 0 AND NUMERO = " + Numero + " AND YEAR(FECHA) = " + Fecha.Year;
            else
                WhereEscritura = "SELECT * FROM ASUNTOS WHERE BAJA = 0 AND NUMERO = " + Numero + " AND YEAR(FECHA) = " + Fecha.Year + " AND C_ASUNTO <> " + Asunto;


            conn = new SqlConnection(Program.Variables.WBaseMG);
            comm = new SqlCommand(WhereEscritura, conn);
            dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                MessageBox.Show("El número de escritura pertenece a " + dr["ENCAB"].ToString() + " del Asunto N° " + dr["C_ASUNTO"].ToString(), "Error N° de Escritura");
                conn.Close();
                return false;
            }
            conn.Close();

            // CHEQUEO CORRELATIVIDAD FOLIO
            if (Asunto == 0)
                WhereEscritura = "SELECT * FROM ASUNTOS WHERE BAJA = 0 AND FOLIO = " + Folio + " AND YEAR(FECHA) = " + Fecha.Year;
            else
                WhereEscritura = "SELECT * FROM ASUNTOS WHERE BAJA = 0 AND FOLIO = " + Folio + " AND YEAR(FECHA) = " + Fecha.Year + " AND C_ASUNTO <> " + Asunto;


            conn = new SqlConnection(Program.Variables.WBaseMG);
            comm = new SqlCommand(WhereEscritura, conn);
            dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                MessageBox.Show("El número de folio pertenece a " + dr["ENCAB"].ToString() + " del Asunto N° " + dr["C_ASUNTO"].ToString(), "Error N° de Folio");
                conn.Close();
                return false;
            }

            conn.Close();

            //Valide fecha como numero de escritura
            DateTime FechaActual = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
            // The date window defaults to 1 January 1900 through today at midnight, the upper
            // bound being made by printing today's date and parsing it back.
            DateTime Fecha_Menor = Convert.ToDateTime("1900-01-01");

            // The lower bound becomes the latest date among same-year deeds with a smaller number:
            // the rows are ordered by FECHA DESC and the first is read.
            if (Asunto == 0)
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND NUMERO <> 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO < " + Numero + " ORDER BY FECHA DESC, NUMERO DESC, FOLIO DESC";
            else
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND NUMERO <> 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO < " + Numero + "AND C_ASUNTO <> " + Asunto + "ORDER BY FECHA DESC, NUMERO DESC, FOLIO DESC";

            conn = new SqlConnection(Program.Variables.WBaseMG);
            comm = new SqlCommand(WhereEscritura, conn);
            dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                Fecha_Menor = Convert.ToDateTime(dr["FECHA"].ToString());
            }

            conn.Close();

            // The upper bound becomes the earliest date among same-year deeds with a larger
            // number, replacing today when such a deed exists.
            if (Asunto == 0)
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND NUMERO <> 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO > " + Numero + " ORDER BY FECHA, NUMERO, FOLIO";
            else
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND NUMERO <> 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO > " + Numero + " AND C_ASUNTO <> " + Asunto + " ORDER BY FECHA, NUMERO, FOLIO";

            conn = new SqlConnection(Program.Variables.WBaseMG);
            comm = new SqlCommand(WhereEscritura, conn);
            dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                FechaActual = Convert.ToDateTime(dr["FECHA"].ToString());
            }
            conn.Close();

            // A date outside the window is reported. A date later than the upper bound can still
            // pass if the user answers Yes, while one earlier than the lower bound always fails.
            if ((Fecha < Fecha_Menor) || (Fecha > FechaActual))
            {

                MessageBox.Show("Número de escritura debe estar comprendido entre las fechas " + Fecha_Menor.ToString("dd/MM/yyyy") + " - " + FechaActual.ToString("dd/MM/yyyy"), "Error Fecha Escritura");
                if (FechaActual < Fecha)
                {
                    if (MessageBox.Show("La fecha de escritura que está ingresando es mayor a la que corresponde." + Environment.NewLine + "¿Continúa?", "Control fecha de escritura FUTURA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return false;
                }
                else
                    return false;
            }


            // CONTROL SECUENCIA DE ESCRITURA MENOR
            int WEscrPosible = 1;

            // The expected number is one more than the highest active number below Numero dated
            // inside the window. For a new record, MAX returns a single NULL row when nothing
            // qualifies, EsNumero rejects its empty text, and the expectation stays 1. For an
            // existing record, the top row of a descending list gives the same number, and with no
            // row the check is skipped.
            if (Asunto == 0)
                WhereEscritura = "SELECT MAX(NUMERO) AS NRO FROM ASUNTOS WHERE BAJA = 0 AND NUMERO <> 0 AND NUMERO < " + Numero + " AND FECHA >='" + Fecha_Menor.ToString("yyyyMMdd") + "' and FECHA <= '" + FechaActual.ToString("yyyyMMdd") + "'";
            else
                WhereEscritura = "SELECT NUMERO AS NRO FROM ASUNTOS WHERE BAJA = 0 AND NUMERO <" + Numero + " AND FECHA >='" + Fecha_Menor.ToString("yyyyMMdd") + "' and FECHA <= '" + FechaActual.ToString("yyyyMMdd") + "' AND C_ASUNTO <> " + Asunto + " order by numero desc";
            


            conn = new SqlConnection(Program.Variables.WBaseMG);
            comm = new SqlCommand(WhereEscritura, conn);
            dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                if (Varias.EsNumero(dr["NRO"].ToString()))
                    WEscrPosible = Convert.ToInt32(dr["NRO"].ToString()) + 1;
                conn.Close();

                // If 41 is the highest number and 43 is entered, 42 is expected, so the user is
                // asked to confirm.
                if (WEscrPosible != Numero)
                    if (MessageBox.Show("Número de escritura no correlativa." + Environment.NewLine + "¿Continúa?", "Control número de escritura", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return false;
            }
            conn.Close();


            // CONTROL SECUENCIA DE FOLIO 

            int Menor_Folio = 999999;
            // 999999 and 0 act as markers for no later deed and no earlier deed respectively.
            int Mayor_Folio = 0;

            // Mayor_Folio comes from the deed with the largest number below Numero in the same
            // year, taking its highest folio first.
            if (Asunto == 0)
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO < " + Numero + " ORDER BY NUMERO DESC, FOLIO DESC";
            else
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO < " + Numero + "  AND C_ASUNTO <> " + Asunto + "ORDER BY NUMERO DESC, FOLIO DESC";

            conn = new SqlConnection(Program.Variables.WBaseMG);
            comm = new SqlCommand(WhereEscritura, conn);
            dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                Mayor_Folio = Convert.ToInt32(dr["FOLIO"].ToString());
            }

            conn.Close();

            // Menor_Folio comes from the deed with the smallest number above Numero in the same
            // year.
            if (Asunto == 0)
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO > " + Numero + " ORDER BY NUMERO, FOLIO";
            else
                WhereEscritura = "SELECT C_ASUNTO, FECHA, NUMERO, FOLIO FROM ASUNTOS WHERE BAJA = 0 AND YEAR(FECHA) = " + Fecha.Year + " AND NUMERO > " + Numero + "  AND C_ASUNTO <> " + Asunto + "ORDER BY NUMERO, FOLIO";

            conn = new SqlConnection(Program.Variables.WBaseMG);
            comm = new SqlCommand(WhereEscritura, conn);
            dr = null;
            conn.Open();
            dr = comm.ExecuteReader();

            if (dr.HasRows)
            {
                dr.Read();
                Menor_Folio = Convert.ToInt32(dr["FOLIO"].ToString());
            }

            conn.Close();

            // The folio must lie strictly between its neighbours: with the previous deed on folio
            // 120 and the next on 130, folios 121 to 129 pass and 120 or 130 fail. When there is
            // no later deed, 999999 remains and the message says the last folio used is greater
            // than the one entered.
            if ((Folio <= Mayor_Folio) || (Folio >= Menor_Folio))
            {
                if (Menor_Folio >= 999999)
                    MessageBox.Show("El último folio utilizado es mayor al ingresado", "Error N° de Folio");
                else
                    MessageBox.Show("Número de folio debe estar entre " + Mayor_Folio + " - " + Menor_Folio, "Error N° de Folio");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Plays the alert sound chosen for the current user. Tipo 0, 1 and 2 select the
        /// ALARMA_SISTEMA_GESTION, ALARMA_MENSAJE_P and ALARMA_MENSAJE_O columns of the user's
        /// T_MENU row, falling back to the C_USUARIO 0 row when the user has none. The file is
        /// looked up in a RINGTONES folder beside the executable.
        /// </summary>
        public static void Sonidos(int Tipo)
        {
            string Wsonido = "";

            SqlConnection conn = new SqlConnection(Program.Variables.WBaseMG);
            SqlCommand comm = new SqlCommand("select * from T_MENU WHERE C_USUARIO = " + Program.Variables.WC_Usuario, conn);
            SqlDataReader dr = null;
            conn.Open();
            dr = comm.ExecuteReader();
            if (dr.HasRows)
            {
                dr.Read();
                switch (Tipo)
                {
                    // Any other Tipo leaves the file name empty.
                    case 0:
                        Wsonido = dr["ALARMA_SISTEMA_GESTION"].ToString();
                        break;
                    case 1:
                        Wsonido = dr["ALARMA_MENSAJE_P"].ToString();
                        break;
                    case 2:
                        Wsonido = dr["ALARMA_MENSAJE_O"].ToString();
                        break;
                }
            }
            else
            {
                // The connection is closed and reopened so the fallback query can run on it.
                conn.Close();
                comm = new SqlCommand("select * from T_MENU WHERE C_USUARIO = 0",conn);
                dr = null;
                conn.Open();
                dr = comm.ExecuteReader();
                if (dr.HasRows)
                {
                    dr.Read();
                    switch (Tipo)
                    {
                        case 0:
                            Wsonido = dr["ALARMA_SISTEMA_GESTION"].ToString();
                            break;
                        case 1:
                            Wsonido = dr["ALARMA_MENSAJE_P"].ToString();
                            break;
                        case 2:
                            Wsonido = dr["ALARMA_MENSAJE_O"].ToString();
                            break;
                    }
                }
            }

            conn.Close();

            // SoundPlayer.Play plays on a separate thread and returns at once. Exceptions raised
            // while locating or loading the file are caught and ignored, so a missing sound stays
            // silent.
            try
            {
                SoundPlayer player = new SoundPlayer(Path.GetDirectoryName(Application.ExecutablePath) + @"\RINGTONES\" + Wsonido);
                player.Play();
            }
            catch
            {
                // ignored
            }
            finally
            {

            }

        }

        /// <summary>
        /// Fills a ComboBox from the rows of SQL, which must return DESCRIPCION and C_ID columns.
        /// DESCRIPCION is shown and offered for autocompletion, and C_ID becomes the selected
        /// value. SqlDataAdapter.Fill opens and closes the connection itself.
        /// </summary>
        public static void Cargo_Combo(ComboBox ComboB, string SQL, string DescTabla)
        {
            // DataSource is cleared first because Items cannot be changed while a data source is
            // bound.
            ComboB.DataSource = null;
            ComboB.Items.Clear();

            ComboB.AutoCompleteSource = AutoCompleteSource.CustomSource;

            AutoCompleteStringCollection items = new AutoCompleteStringCollection();
            SqlConnection Conectar = new SqlConnection(Program.Variables.WBaseMG);
            SqlDataAdapter DaTablas = new SqlDataAdapter(SQL, Conectar);

            DataTable Datab = new DataTable();
            DaTablas.Fill(Datab);

            for (int i = 0; i < Datab.Rows.Count; i++)
            {
                DataRow Datar = Datab.Rows[i];

                //AGREGO ELEMENTOS AL AUTOCOMPLETE
                items.Add(Datar["DESCRIPCION"].ToString());

                // Binding happens inside the loop, so it runs only when at least one row came
                // back. An empty result leaves the combo unbound and empty.
                ComboB.DataSource = Datab;
                //DESCRIPCION DE LA TABLA A VISUALIZAR
                ComboB.DisplayMember = "DESCRIPCION";
                ComboB.ValueMember = "C_ID";
            }

            //SETEO AUTOCOMPLETE
            ComboB.AutoCompleteCustomSource = items;
            Conectar.Close();

        }

        /// <summary>
        /// Replaces acute-accented vowels with plain ones in both cases and keeps ñ, ü and other
        /// marks: "Canción" becomes "Cancion".
        /// </summary>
        public static string SacoAcentos(string Campo)
        {

            Campo = Campo.Replace("Á", "A");
            Campo = Campo.Replace("á", "a");
            Campo = Campo.Replace("É", "E");
            Campo = Campo.Replace("é", "e");
            Campo = Campo.Replace("Í", "I");
            Campo = Campo.Replace("í", "i");
            Campo = Campo.Replace("Ó", "O");
            Campo = Campo.Replace("ó", "o");
            Campo = Campo.Replace("Ú", "U");
            Campo = Campo.Replace("ú", "u");

            return Campo;

        }
        /// <summary>
        /// Converts a whole number given as text to Roman numerals by greedy subtraction over the
        /// value table, largest first: 49 takes XL, then IX, giving "XLIX". Blank input and values
        /// of 4000 or more are returned unchanged. Zero or negative values give an empty string,
        /// and non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        public static string Arabigo_a_Romano(string Campo)
        {
            if (Campo.Trim().Length == 0)
                return Campo;

            int NumeroC = Convert.ToInt32(Campo);

            if (NumeroC >= 4000)
                return Campo;
            string[] symbol = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            int[] value = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string ret = String.Empty;

            for (int i = 0; i < value.Length; i++)
            {
                while (NumeroC >= value[i])
                {
                    NumeroC -= value[i];
                    ret += symbol[i];
                }
            }

            return ret;

        }

        /// <summary>
        /// Converts an upper-case Roman numeral to an integer, subtracting a symbol's value when
        /// the next symbol is larger and adding it otherwise: "XIV" gives 10 − 1 + 5 = 14. Any
        /// character outside M, D, C, L, X, V and I, lower case included, returns 0, as does an
        /// empty string. Sequences such as "IIII" are simply summed.
        /// </summary>
        public static int Romano_a_Arabigo(string roman)
        {
            var RomanNumeralToValueDict = new Dictionary<Char, Int16>();
            RomanNumeralToValueDict.Add('M', 1000);
            RomanNumeralToValueDict.Add('D', 500);
            RomanNumeralToValueDict.Add('C', 100);
            RomanNumeralToValueDict.Add('L', 50);
            RomanNumeralToValueDict.Add('X', 10);
            RomanNumeralToValueDict.Add('V', 5);
            RomanNumeralToValueDict.Add('I', 1);

            int returnInt = 0;
            for (int i = 0; i < roman.Count(); i++)
            {
                if (!RomanNumeralToValueDict.ContainsKey(roman[i]))
                    return 0;

                if (i == roman.Count() - 1)
                {
                    returnInt += RomanNumeralToValueDict[roman[i]];
                }
                else
                {
                    if (RomanNumeralToValueDict.ContainsKey(roman[i + 1]) && RomanNumeralToValueDict[roman[i + 1]] > RomanNumeralToValueDict[roman[i]])
                        returnInt -= RomanNumeralToValueDict[roman[i]];
                    else
                        returnInt += RomanNumeralToValueDict[roman[i]];
                }
            }
            return returnInt;
        }

    }
    
}

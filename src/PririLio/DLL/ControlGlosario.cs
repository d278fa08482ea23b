/*
 * Launches GlosariosMG.exe from the running application's folder when no process named GlosariosMG
 * exists, and can terminate it. The lookup uses a case-sensitive match on ProcessName, which
 * leaves out the .exe extension.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PririLio;
namespace PririLio.Clases
{
    class ControlGlosario
    {
        public static void Apertura_Glosario()
        {
            try
            {
                Process[] p = Process.GetProcesses();
                foreach (Process pr in p)
                {
                    if (pr.ProcessName == "GlosariosMG")
                        return;
                }
                Process proceso;
                proceso = new Process();
                proceso.EnableRaisingEvents = false;
                proceso.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\GlosariosMG.exe";
                proceso.Start();
            }
            catch (System.Exception ex)
            {
                // Failures to start, such as a missing file, are reported in a message box rather
                // than thrown.
                MessageBox.Show("No se pudo abrir Glosario: " + ex.Message, "Mensaje de error");
            }
        }

        public static void Cierre_Glosario()
        {
            Process[] p = Process.GetProcesses();
            foreach (Process pr in p)
            {
                if (pr.ProcessName == "GlosariosMG")
                {
                    // Only the first matching process is killed, immediately and without saving;
                    // exceptions from Kill are not caught.
                    pr.Kill();
                    return;
                }
            }
        }
    }
}

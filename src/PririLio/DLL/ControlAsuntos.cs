/*
 * Starts PririLio.exe from the running application's folder, but only when no process named
 * PririLio is already running, and can also end that process. Names are compared with
 * case-sensitive equality against ProcessName, which has no .exe extension.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PririLio;
namespace PririLio.Clases
{
    class ControlAsuntos
    {
        public static void Apertura_Asuntos()
        {
            try
            {
                Process[] p = Process.GetProcesses();
                foreach (Process pr in p)
                {
                    if (pr.ProcessName == "PririLio")
                        return;
                }
                Process proceso;
                proceso = new Process();
                proceso.EnableRaisingEvents = false;
                proceso.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\PririLio.exe";
                proceso.Start();
            }
            catch (System.Exception ex)
            {
                // Start failures, such as a missing executable, appear in a message box instead of
                // being thrown.
                MessageBox.Show("No se pudo abrir Asuntos: " + ex.Message, "Mensaje de error");
            }
        }

        public static void Cierre_Asuntos()
        {
            Process[] p = Process.GetProcesses();
            foreach (Process pr in p)
            {
                if (pr.ProcessName == "PririLio")
                {
                    // Kill ends only the first match, at once and without letting it save; its
                    // exceptions reach the caller.
                    pr.Kill();
                    return;
                }
            }
        }
    }
}

/*
 * Starts ModelosWord.exe from the folder of the running application unless a process called
 * ModelosWord is already running, and can stop that process. Matching is a case-sensitive
 * comparison with ProcessName, which excludes the .exe extension.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PririLio;
namespace PririLio.Clases
{
    class ControlModelos
    {
        public static void Apertura_Modelos()
        {
            try
            {
                Process[] p = Process.GetProcesses();
                foreach (Process pr in p)
                {
                    if (pr.ProcessName == "ModelosWord")
                        return;
                }
                Process proceso;
                proceso = new Process();
                proceso.EnableRaisingEvents = false;
                proceso.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\ModelosWord.exe";
                proceso.Start();
            }
            catch (System.Exception ex)
            {
                // A failed start, for example a missing executable, is shown to the user instead
                // of propagating.
                MessageBox.Show("No se pudo abrir Modelos: " + ex.Message, "Mensaje de error");
            }
        }

        public static void Cierre_Modelos()
        {
            Process[] p = Process.GetProcesses();
            foreach (Process pr in p)
            {
                if (pr.ProcessName == "ModelosWord")
                {
                    // Terminates just the first match at once, without letting it save; Kill's
                    // exceptions go to the caller.
                    pr.Kill();
                    return;
                }
            }
        }
    }
}

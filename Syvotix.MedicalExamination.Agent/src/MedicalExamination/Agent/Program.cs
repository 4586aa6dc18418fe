using System;
using System.Threading;
using System.Windows.Forms;

namespace Syvotix.MedicalExamination.Agent
{
    static class Program
    {
        /// <summary>
        /// Uygulamanın ana girdi noktası.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            bool isFirstInstance;
            using (var mutex = new Mutex(true, "Syvotix.eRecete.Agent", out isFirstInstance))
            {
                // Outside Windows (Mono) a named mutex is seen by its own process only: there the
                // agent's web server port tells whether the agent already runs.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    isFirstInstance = !WebServer.IsPortAlreadyHost();
                if (isFirstInstance)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    try
                    {


                      Application.Run(new TaskTrayApplicationContext(args?.Length > 0 && !string.IsNullOrEmpty(args[0])  && args[0].Substring(1)=="u"));

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show($"Uygulama Kapatılacaktır! {ex.Message }\n{ex.InnerException?.Message}", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                    }
                }
                else
                {
                    MessageBox.Show("Program bilgisayarınızda çalışmaktadır.");
                    Application.Exit();
                }
            }
        }
    }
}

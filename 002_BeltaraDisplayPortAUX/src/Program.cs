using System;
using System.Windows.Forms;

namespace Beltara.DisplayPort.AUX
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both settings must be applied before the first window is created, so they come
            // before Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormDPAuxController());
        }
    }
}

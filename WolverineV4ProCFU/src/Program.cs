using System;
using System.Windows.Forms;

namespace WolverineV4ProCFU
{
    internal static class Program
    {
        /// <summary>
        /// The wizard runs as one application context that opens each page when the one before it
        /// closes.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new appContextDevice());
        }
    }
}

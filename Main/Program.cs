using System;
using System.Windows.Forms;

namespace Main
{
    public static class Program
    {
        /// <summary>
        /// Runs the main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}

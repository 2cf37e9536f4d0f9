using System;
using System.Windows.Forms;

namespace Populous_IDE
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs and clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // This must run before any form exists so controls draw themed.
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}

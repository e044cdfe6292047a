/*
 * Starts the Windows Forms message loop with visual styles and GDI-based text rendering, running
 * frmAppSta as the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmAppSta());
        }
    }
}

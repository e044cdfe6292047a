/*
 * Shows a borderless, topmost start-up picture, then closes it on the first timer tick. Load picks
 * the delay, which is half a second if a debug file exists and five seconds otherwise, and then
 * starts the timer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    /// <summary>Form03frmAppStaUppDsp, 
    /// Start up display plus process debug # time delay</summary>
	public partial class F03frmAppStaUppDsp : System.Windows.Forms.Form
	{
		public F03frmAppStaUppDsp()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        private void F03frmAppStaUppDsp_Load(object sender, System.EventArgs e)
        {
            // The relative path resolves against the process working directory, not the program
            // folder.
            if (System.IO.File.Exists(@".\hvw.dbg")) this.tmrStaUppFrmShwTim.Interval = 500;
            else this.tmrStaUppFrmShwTim.Interval = 5000;
            this.tmrStaUppFrmShwTim.Enabled = true;
        }

        private void tmrStaUppFrmShwTim_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped before closing so it does not tick again.
            tmrStaUppFrmShwTim.Enabled = false;
            this.Close();
        }


    }
}

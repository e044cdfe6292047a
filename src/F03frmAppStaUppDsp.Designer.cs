namespace nspEasyAsuro2p0
{
    partial class F03frmAppStaUppDsp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStaUppFrmShwTim = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrStaUppFrmShwTim
            // 
            this.tmrStaUppFrmShwTim.Tick += new System.EventHandler(this.tmrStaUppFrmShwTim_Tick);
            // 
            // F03frmAppStaUppDsp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::nspEasyAsuro2p0.Properties.Resources.Daldavik_Intro_V2_0;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(387, 320);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "F03frmAppStaUppDsp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "F03frmAppStaUppDsp";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.F03frmAppStaUppDsp_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer tmrStaUppFrmShwTim;
    }
}

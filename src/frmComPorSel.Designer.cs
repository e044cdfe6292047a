namespace nspEasyAsuro2p0
{
    partial class frmComPorSel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbxComPorSel = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbxComPorSel
            // 
            this.cbxComPorSel.FormattingEnabled = true;
            this.cbxComPorSel.Location = new System.Drawing.Point(1, 3);
            this.cbxComPorSel.Name = "cbxComPorSel";
            this.cbxComPorSel.Size = new System.Drawing.Size(87, 21);
            this.cbxComPorSel.TabIndex = 0;
            this.cbxComPorSel.SelectedIndexChanged += new System.EventHandler(this.cbxComPorSel_SelectedIndexChanged);
            // 
            // frmComPorSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(88, 29);
            this.Controls.Add(this.cbxComPorSel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmComPorSel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Comport";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cbxComPorSel;
    }
}

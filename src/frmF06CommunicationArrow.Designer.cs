namespace nspEasyAsuro2p0
{
    partial class frmF06CommunicationArrow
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
            this.pbxComArrUpp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxComArrUpp)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxComArrUpp
            // 
            this.pbxComArrUpp.BackgroundImage = global::nspEasyAsuro2p0.Properties.Resources.MyArrow_01_Black__320x200_;
            this.pbxComArrUpp.Location = new System.Drawing.Point(12, 12);
            this.pbxComArrUpp.Name = "pbxComArrUpp";
            this.pbxComArrUpp.Size = new System.Drawing.Size(203, 143);
            this.pbxComArrUpp.TabIndex = 1;
            this.pbxComArrUpp.TabStop = false;
            // 
            // frmF06CommunicationArrow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 211);
            this.Controls.Add(this.pbxComArrUpp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmF06CommunicationArrow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "F06frmCommunicationArrow";
            this.TransparencyKey = System.Drawing.Color.Black;
            ((System.ComponentModel.ISupportInitialize)(this.pbxComArrUpp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pbxComArrUpp;




    }
}

using AlvoNex.Theme;

namespace WelteTix.Forms
{
    partial class frmShowText
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Label lblText;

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
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblText.Font = BlackSharpTheme.TextFont;
            this.lblText.ForeColor = BlackSharpTheme.ForeColor;
            this.lblText.Name = "lblText";
            // 
            // frmShowText
            // 
            this.BackColor = BlackSharpTheme.BackColor;
            this.ClientSize = new System.Drawing.Size(200, 40);
            this.Controls.Add(this.lblText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmShowText";
            this.Padding = new System.Windows.Forms.Padding(BlackSharpTheme.PaddingLeft, 8, BlackSharpTheme.PaddingRight, 8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

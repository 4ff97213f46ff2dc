using AlvoNex.Theme;

namespace WelteTix.Forms
{
    partial class frmCopy
    {
        private System.Windows.Forms.Button btnCopy;

        private void InitializeComponent()
        {
            this.btnCopy = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCopy
            // 
            this.btnCopy.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.ForeColor = BlackSharpTheme.ForeColor;
            this.btnCopy.Image = global::WelteTix.Properties.Resources.copy;
            this.btnCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(80, 24);
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // frmCopy
            // 
            this.Controls.Add(this.btnCopy);
            this.MinimumSize = new System.Drawing.Size(120, 0);
            this.Name = "frmCopy";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

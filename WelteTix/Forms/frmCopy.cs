using System;
using System.Windows.Forms;

namespace WelteTix.Forms
{
    /// <summary>
    /// The text panel with a Copy button that puts the text on the clipboard.
    /// </summary>
    public partial class frmCopy : frmShowText
    {
        public frmCopy()
        {
            InitializeComponent();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(lblText.Text);
        }
    }
}

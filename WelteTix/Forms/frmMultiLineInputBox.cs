using System.Drawing;
using System.Windows.Forms;

namespace WelteTix.Forms
{
    /// <summary>
    /// Modal editor for a text to share, optionally held to a number of characters.
    /// </summary>
    public partial class frmMultiLineInputBox : Form
    {
        public frmMultiLineInputBox()
        {
            InitializeComponent();
        }

        public string EditedText
        {
            get { return txtText.Text; }
        }

        public void SetText(string text)
        {
            txtText.Text = text;
        }

        /// <summary>
        /// Cuts a longer text already set and stops typing past limit characters.
        /// </summary>
        public void SetTextLimit(int limit)
        {
            if (txtText.TextLength > limit)
                txtText.Text = txtText.Text.Substring(0, limit);
            txtText.MaxLength = limit;
        }

        public void ResetTextLimit()
        {
            txtText.MaxLength = 32767;
        }

        public void PrepareFormLocation(Point location)
        {
            StartPosition = FormStartPosition.Manual;
            Location = location;
        }
    }
}

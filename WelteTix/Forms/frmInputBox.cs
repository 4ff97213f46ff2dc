using System.Windows.Forms;

namespace WelteTix.Forms
{
    /// <summary>
    /// Modal one-line prompt: LabelText asks, Value is what was typed.
    /// </summary>
    public partial class frmInputBox : Form
    {
        public frmInputBox()
        {
            InitializeComponent();
        }

        public string LabelText
        {
            get { return lblPrompt.Text; }
            set { lblPrompt.Text = value; }
        }

        public string Value
        {
            get { return txtValue.Text; }
        }
    }
}

using System.Windows.Forms;

namespace WelteTix.Forms
{
    /// <summary>
    /// Modal sign-in page of a share service; OK and Cancel only when ShowButtons is set.
    /// </summary>
    public partial class frmShareLogin : Form
    {
        public frmShareLogin()
        {
            InitializeComponent();
        }

        public bool ShowButtons
        {
            get { return pnlButtons.Visible; }
            set { pnlButtons.Visible = value; }
        }

        /// <summary>
        /// Shows url and returns how the window was closed.
        /// </summary>
        public DialogResult Login(string url)
        {
            webBrowser.Navigate(url);
            return ShowDialog();
        }
    }
}

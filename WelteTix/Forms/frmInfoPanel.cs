using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelteTix.Forms
{
    /// <summary>
    /// Borderless top-most web panel shown beside the menu.
    /// </summary>
    public partial class frmInfoPanel : Form
    {
        public frmInfoPanel()
        {
            InitializeComponent();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Takes its size from parameters "width" and "height" and shows parameters "url".
        /// </summary>
        public void Show(int x, int y, int menuWidth, Dictionary<string, string> parameters)
        {
            ClientSize = new Size(int.Parse(parameters["width"]), int.Parse(parameters["height"]));
            webBrowser.Navigate(parameters["url"]);
            frmShowText.ShowBeside(this, x, y, menuWidth);
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace WelteTix.Forms
{
    /// <summary>
    /// Borderless top-most panel that shows a text beside the menu without taking the focus.
    /// </summary>
    public partial class frmShowText : Form
    {
        const int MaxTextWidth = 400;

        public frmShowText()
        {
            InitializeComponent();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Sizes the panel to the text, wrapped at MaxTextWidth, and shows it beside the menu.
        /// </summary>
        public void ShowText(int x, int y, int menuWidth, string text)
        {
            lblText.Text = text;
            Size size = TextRenderer.MeasureText(text, lblText.Font, new Size(MaxTextWidth, 0), TextFormatFlags.WordBreak);
            ClientSize = new Size(size.Width + Padding.Horizontal, size.Height + ClientSize.Height - lblText.Height);
            ShowBeside(this, x, y, menuWidth);
        }

        /// <summary>
        /// Right of the menu, or left of x where the primary screen's working area ends, as
        /// frmShowSearch places itself; y is kept within the working height.
        /// </summary>
        internal static void ShowBeside(Form form, int x, int y, int menuWidth)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            x = area.Width < x + form.Width + menuWidth ? x - form.Width : x + menuWidth;
            if (area.Height < y + form.Height)
                y = area.Height - form.Height;
            form.Location = new Point(x, y);
            form.Visible = true;
        }
    }
}

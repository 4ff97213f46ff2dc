/*
 * Holds one fixed set of static read-only colours, font, opacity, corner and padding sizes that
 * other code reads to style a dark menu.
 */
using System.Windows.Forms;
using System.Drawing;

namespace AlvoNex.Theme
{
    public static class BlackSharpTheme
    {
        public static readonly Color BackColor = Color.FromArgb(0, 0, 0);
        public static readonly Color ForeColor = Color.FromArgb(204, 204, 204);
        /// <summary>
        /// The size is given in pixels rather than points, so the text stays 12 pixels high at any
        /// screen DPI setting.
        /// </summary>
        public static readonly Font TextFont = new Font("Verdana", 12, FontStyle.Bold,GraphicsUnit.Pixel);
        public static readonly double Opacity = 1;
        /// <summary>
        /// Selection swaps to a white background with black text, the reverse of the normal black
        /// background with light grey text.
        /// </summary>
        public static readonly Color SelectedBackColor = Color.White;
        public static readonly Color SelectedForeColor = Color.Black;
        public static readonly int EllipseWidth = 12;
        public static readonly int EllipseHeight = 12;
        public static readonly int Menu_PaddingTop = 8;
        public static readonly int Menu_PaddingBottom = 8;
        public static readonly int PaddingLeft = 13;
        public static readonly int PaddingTop = 0;
        public static readonly int PaddingRight = 8;
        public static readonly int PaddingBottom = 0;
    }
}

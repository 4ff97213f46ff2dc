using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlvoNex.Theme
{
    /// <summary>
    /// Paints the menus in BlackSharpTheme's colours with rounded corners.
    /// </summary>
    public class CustomMenuStripRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Rectangle bounds = new Rectangle(Point.Empty, e.ToolStrip.Size);
            if (e.ToolStrip is ToolStripDropDown && (e.ToolStrip.Region == null || Rectangle.Round(e.ToolStrip.Region.GetBounds(e.Graphics)).Size != bounds.Size))
            {
                e.ToolStrip.Region = new Region(RoundedRectangle(bounds));
            }
            using (SolidBrush brush = new SolidBrush(BlackSharpTheme.BackColor))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            if (e.Item.Selected && e.Item.Enabled)
            {
                using (GraphicsPath path = RoundedRectangle(new Rectangle(0, 0, e.Item.Width - 1, e.Item.Height - 1)))
                using (SolidBrush brush = new SolidBrush(BlackSharpTheme.SelectedBackColor))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    e.Graphics.FillPath(brush, path);
                }
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.TextColor = e.Item.Selected ? BlackSharpTheme.SelectedForeColor : BlackSharpTheme.ForeColor;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = e.Item.Selected ? BlackSharpTheme.SelectedForeColor : BlackSharpTheme.ForeColor;
            base.OnRenderArrow(e);
        }

        private static GraphicsPath RoundedRectangle(Rectangle r)
        {
            int w = BlackSharpTheme.EllipseWidth;
            int h = BlackSharpTheme.EllipseHeight;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(r.X, r.Y, w, h, 180, 90);
            path.AddArc(r.Right - w, r.Y, w, h, 270, 90);
            path.AddArc(r.Right - w, r.Bottom - h, w, h, 0, 90);
            path.AddArc(r.X, r.Bottom - h, w, h, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}

/*
 * Shows a small borderless, always-on-top icon window at a given point and opens a context menu
 * from it, filled with the items MenuController builds for a piece of text. Show places the
 * window, picks the icon and adds the menu items. It then either fades the icon in on tmrShow or
 * opens the menu straight away. Resting the pointer on the icon for 250 ms fires timer, which
 * opens the menu beside it. The icon is drawn through UpdateLayeredWindow with per-pixel alpha,
 * and its current alpha is kept in imageOpacity. Closing the menu, clicking the icon or a
 * HideFormNeeded event hides both the icon and the menu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using WelteTix;
using WelteTix.Menu;
using AlvoNex.Properties;
using AlvoNex.Theme;

namespace AlvoNex
{
    internal partial class MainForm : Form
    {
        /// <summary>
        /// Extended window style that keeps the window from being activated when it is shown.
        /// CreateParams adds it, and code that needs focus calls Activate explicitly.
        /// </summary>
        private const int WS_EX_NOACTIVATE = 0x08000000;
        /// <summary>
        /// Layered window style, which UpdateLayeredWindow in SetBitmap requires.
        /// </summary>
        private const int WS_EX_LAYERED = 0x00080000;
        private Bitmap iconBitmap;
        /// <summary>
        /// Constant alpha of the icon, from 0 to 255, as last set by ChangeImageOpacity. tmrShow
        /// adds to it from this value.
        /// </summary>
        private byte imageOpacity = 255;
        private ToolStripProfessionalRenderer render;

        /// <summary>
        /// Both visible items share one pair of enter and leave handlers, so
        /// MenuController.IsMouseOverMenu is true while the pointer is over either of them. The
        /// renderer is set on ToolStripManager, which is global to the application, not just to
        /// this menu.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            mnuMain.MouseEnter += mnuMain_MouseEnter;
            test2ToolStripMenuItem.MouseEnter += test2ToolStripMenuItem_MouseEnter;
            test2ToolStripMenuItem.MouseLeave += test2ToolStripMenuItem_MouseLeave;
            testToolStripMenuItem.MouseEnter += test2ToolStripMenuItem_MouseEnter;
            testToolStripMenuItem.MouseLeave += test2ToolStripMenuItem_MouseLeave;
            ToolStripManager.Renderer = new CustomMenuStripRenderer();
            mnuMain.Opacity = BlackSharpTheme.Opacity;
        }

        private void mnuMain_MouseEnter(object sender, EventArgs e)
        {
            Activate();
            mnuMain.Focus();
        }

        private void test2ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            MenuController.IsMouseOverMenu = false;
        }

        private void test2ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            MenuController.IsMouseOverMenu = true;
        }

        /// <summary>
        /// An opacity of 0 hides the whole window through Form.Opacity and skips redrawing. Any
        /// other value shows the window and redraws the icon with that value as the constant alpha,
        /// so fading is done by SetBitmap, not by Form.Opacity.
        /// </summary>
        private void ChangeImageOpacity(byte opacity)
        {
            imageOpacity = opacity;

            if (opacity > 0)
            {
                Opacity = 1.0;

                if (iconBitmap != null)
                {
                    SetBitmap(iconBitmap, opacity);
                }
            }
            else
            {
                Opacity = 0.0;
            }
        }

        /// <summary>
        /// Location is set before any drawing because SetBitmap positions the layered window at
        /// Left and Top.
        /// </summary>
        public void Show(int x, int y, string text)
        {
            mnuMain.Hide();

            if (!MenuController.Configuration.UseHighContrastIcon)
            {
                iconBitmap = Resources.hw_icon_mo;
            }
            else
            {
                iconBitmap = Resources.hypersphere_6_highviz;
            }
            mnuMain.ShowImageMargin = false;
            mnuMain.Items.AddRange(MenuController.GetMenu(text).OfType<ToolStripItem>().ToArray());

            // Taken off first, so each Show leaves one subscription of each.
            MenuController.BringToTopNeeded -= MenuController_BringToTopNeeded;
            MenuController.HideFormNeeded -= MenuController_HideFormNeeded;
            MenuController.BringToTopNeeded += MenuController_BringToTopNeeded;
            MenuController.HideFormNeeded += MenuController_HideFormNeeded;

            tmrShow.Stop();
            Location = new Point(x, y);

            // The configuration chooses between showing the icon first and opening the menu at
            // once.
            if (MenuController.Configuration.SelectTextAndPointToIcon)
            {
                // The icon fades in from nothing, 50 at each tick of tmrShow.
                ChangeImageOpacity(0);
                tmrShow.Start();
                
                base.Show();
                // The window takes the icon's size, so the mouse events that open or close the
                // menu cover the icon.
                Width = iconBitmap.Width;
                Height = iconBitmap.Height;
            }
            else
            {
                // The icon stays invisible at opacity 0, and the menu opens at the window's
                // top-left corner and takes activation.
                ChangeImageOpacity(0);
                base.Show();
                ShowMenu(true, true);
            }
        }

        /// <summary>
        /// With menuClosed false, the window stays up while the pointer is over a menu item.
        /// </summary>
        public void Hide(bool menuClosed)
        {
            if (menuClosed)
            {
                ChangeImageOpacity(0);
                mnuMain.Hide();
                base.Hide();
            }
            else
            {
                if (!MenuController.IsMouseOverMenu)
                {
                    ChangeImageOpacity(0);
                    mnuMain.Hide();
                    base.Hide();
                }
            }
        }

        /// <summary>
        /// Without justMenuShowing, the menu is raised by y, based on the height of the first
        /// visible HyperwordMenuItem. For example, with a padding of 4, a row height of 22 and a
        /// window height of 22, y is 4 + 22 + 11 - 11 = 26. If no such item is visible, the row
        /// height stays 0.
        /// </summary>
        private void ShowMenu(bool justMenuShowing, bool activateMenu)
        {
            TopMost = true;
            Focus();

            if (justMenuShowing)
            {
                mnuMain.Show(Left, Top);
            }
            else
            {
                var line1height = 0;
                foreach (ToolStripMenuItem mi in mnuMain.Items)
                {
                    var hyperMi = mi as HyperwordMenuItem;

                    if (hyperMi != null)
                    {
                        if (line1height == 0 && hyperMi.VisibleState)
                        {
                            line1height = mi.Height;
                            break;
                        }
                    }
                }

                var y = BlackSharpTheme.Menu_PaddingTop + line1height + line1height / 2 - Height / 2;
                mnuMain.Show(Left, Top - y);
            }

            // The hover path passes false, so the menu gets focus without the window being
            // activated.
            if (activateMenu)
            {
                Activate();
            }
            mnuMain.Focus();
        }

        /// <summary>
        /// The bitmap must be 32 bpp ARGB, or an ApplicationException is thrown. Its per-pixel
        /// alpha is multiplied by opacity and pushed to the screen at the window's position.
        /// </summary>
        public void SetBitmap(Bitmap bitmap, byte opacity)
        {
            if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
            {
                throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");
            }

            var screenDc = Win32.GetDC(IntPtr.Zero);
            var memDc = Win32.CreateCompatibleDC(screenDc);
            var hBitmap = IntPtr.Zero;
            var hOldBitmap = IntPtr.Zero;

            try
            {
                // GetHbitmap creates a new GDI bitmap on each call, which the finally block
                // deletes after reselecting the old object.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                hOldBitmap = Win32.SelectObject(memDc, hBitmap);

                Win32.Size size = new Win32.Size(bitmap.Width, bitmap.Height);
                Win32.Point pointSource = new Win32.Point(0, 0);
                Win32.Point topPos = new Win32.Point(Left, Top);
                Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
                blend.BlendOp = Win32.AC_SRC_OVER;
                blend.BlendFlags = 0;
                blend.SourceConstantAlpha = opacity;
                blend.AlphaFormat = Win32.AC_SRC_ALPHA;

                Win32.UpdateLayeredWindow(Handle, screenDc, ref topPos, ref size, memDc, ref pointSource, 0, ref blend, Win32.ULW_ALPHA);
            }
            finally
            {
                // Releasing both DCs and deleting the bitmap in finally stops GDI handles from
                // leaking on each fade step, even if the update throws.
                Win32.ReleaseDC(IntPtr.Zero, screenDc);

                if (hBitmap != IntPtr.Zero)
                {
                    Win32.SelectObject(memDc, hOldBitmap);
                    Win32.DeleteObject(hBitmap);
                }

                Win32.DeleteDC(memDc);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var baseParams = base.CreateParams;
                baseParams.ExStyle |= WS_EX_LAYERED;
                baseParams.ExStyle |= WS_EX_NOACTIVATE;
                return baseParams;
            }
        }


        private void MenuController_HideFormNeeded()
        {
            Hide(true);
        }

        /// <summary>
        /// Reasserts topmost placement and repaints when MenuController asks for it.
        /// </summary>
        private void MenuController_BringToTopNeeded()
        {
            TopMost = true;
            Invalidate();
        }

        /// <summary>
        /// The menu opens only after the pointer rests on the icon for 250 ms. Leaving earlier
        /// stops the timer.
        /// </summary>
        private void MainForm_MouseEnter(object sender, EventArgs e)
        {
            timer.Interval = 250;
            timer.Start();
        }

        private void MainForm_MouseLeave(object sender, EventArgs e)
        {
            timer.Stop();
        }

        /// <summary>
        /// timer keeps ticking while the pointer stays on the icon. The visibility check makes
        /// later ticks do nothing once the menu is open. The fade stops here and the icon jumps to
        /// full opacity.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            tmrShow.Stop();

            if (!mnuMain.Visible && Visible)
            {
                ChangeImageOpacity(255);
                ShowMenu(false, false);
            }
        }

        private void MainForm_MouseClick(object sender, MouseEventArgs e)
        {
            Hide(true);
        }

        private void mnuMain_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            HyperwordMenuItem.DropDown_Opening(mnuMain);
        }

        /// <summary>
        /// The menu refuses to close while MenuController.CanCloseMenu is false.
        /// </summary>
        private void mnuMain_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            e.Cancel = !MenuController.CanCloseMenu;
        }

        private void mnuMain_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            Hide(true);
        }

        private void mnuMain_VisibleChanged(object sender, EventArgs e)
        {
            TopMost = true;
        }

        /// <summary>
        /// Starting from 0, the steps are 50, 100, 150, 200 and 250. The next tick sees 250, which
        /// is above 200, and stops, so a fade alone ends at 250. The hover timer later sets 255.
        /// </summary>
        private void tmrShow_Tick_1(object sender, EventArgs e)
        {
            if (imageOpacity > 200)
            {
                tmrShow.Stop();
            }
            else
            {
                var currentOpacity = imageOpacity + 50;

                if (currentOpacity > 255)
                {
                    currentOpacity = 255;
                }

                ChangeImageOpacity((byte)currentOpacity);
                TopMost = true;
            }
        }

        /// <summary>
        /// Reports a Paste result with fixed text to MenuController.OnCallBack.
        /// </summary>
        private void testToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            var result = new CallBackResult();
            result.Code = (int) WelteTix.Menu.MenuItem.eMenuItemResult.Paste;
            result.Text = " (pasted text)";

            MenuController.OnCallBack(result);
        }

        /// <summary>
        /// Reports an Exit result, carrying a confirmation question as its text.
        /// </summary>
        private void test2ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            var result = new CallBackResult();
            result.Code = (int)WelteTix.Menu.MenuItem.eMenuItemResult.Exit;
            result.Text = "Do you want to quit Mellanix?";
            MenuController.OnCallBack(result);
        }

        /// <summary>
        /// Gives callers the same menu instance that this window shows and hides.
        /// </summary>
        public ContextMenuStrip GetContextMenuStrip
        {
            get
            {
                return mnuMain;
            }
        }
    }
}

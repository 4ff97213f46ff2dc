/*
 * Shows a topmost tool window that lists search results in two columns, Name and Description, and
 * places it beside a menu. ShowSearch fills the list, positions the window and makes it visible.
 * The Description column is read as a file path: a left double-click starts that file, and a
 * right-click opens the shell context menu for it. Closing the window only hides it and invokes
 * Search.StopSearching, so the same instance is reused by later ShowSearch calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using WelteTix.Commands;
using AlvoNex.Shell;

namespace WelteTix.Forms
{
    public partial class frmShowSearch : Form
    {
        /// <summary>
        /// These two message ids are dropped in WndProc.
        /// </summary>
        const uint WM_SETFOCUS   = 0x0007;
	    const uint WM_ACTIVATE   = 0x0006;

        public frmShowSearch()
        {
            InitializeComponent();
            listViewSearch.View = System.Windows.Forms.View.Details;

            this.FormClosing += frmShowSearch_FormClosing;
        }

        private void frmShowSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Invoke runs StopSearching synchronously on the current thread's dispatcher before
            // the window is hidden.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(new Search.StopSearchingDelegate(Search.StopSearching));
            // Cancelling the close keeps the form and its items alive for reuse.
            e.Cancel = true;
            this.Hide();

        }

        public void ShowSearch(Int32 x, Int32 y, Int32 menuWidth, ListSearchItems SearchItems, bool IsClearListView, string Caption, bool IsAbsoluteLocation)     
        {
            // When false, the new results are appended after the ones already listed.
            if (IsClearListView)
            {
                listViewSearch.Items.Clear();
            }

            foreach (SearchItem si in SearchItems)
            {
                // Results with an empty name are skipped.
                if (si.Name.Length > 0)
                {
                    ListViewItem it = new ListViewItem(si.Name);
                    it.SubItems.Add(si.Description);
                    listViewSearch.Items.Add(it);
                }

            }

            // Example: working width 1920, x 1700, form width 436, menuWidth 200 gives 2336 >
            // 1920, so x becomes 1264 and the form sits left of the menu. Otherwise x + menuWidth
            // puts it to the right. If the form would pass the bottom edge, it is aligned with the
            // bottom of the working area. Only the primary screen is checked.
            if (!IsAbsoluteLocation) { 
                if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width < x + this.Width + menuWidth)
                    x = x - this.Width;
                else
                    x = x + menuWidth;

                if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height < y + this.Height)
                    y = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            }


            // With an absolute location, x and y are used unchanged.
            Location = new Point(x, y);

            this.Text = Caption;
            this.Visible = true;                        
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // All messages except WM_ACTIVATE and WM_SETFOCUS are passed to the base handler.
            if (m.Msg != WM_ACTIVATE && m.Msg != WM_SETFOCUS)
            {
                base.WndProc(ref m);
            }
        }

        private void listViewSearch_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                ListView lv = sender as ListView;
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    if (lv != null && lv.SelectedItems.Count > 0)
                    {                        
                        // SubItems[1] is the Description column, which holds the path.
                        string sPath = lv.SelectedItems[0].SubItems[1].Text;
                        // Make sure the file still exists.
                        if (File.Exists(sPath))
                        {
                            // Open a shell context menu for the selected file.
                            ShellContextMenu scm = new ShellContextMenu();
                            FileInfo[] arrFI = new FileInfo[] { new FileInfo(sPath) };
                            scm.ShowContextMenu(arrFI, this.PointToScreen(new Point(e.X, e.Y)));
                        }
                        else
                        {
                            // The empty catch below swallows this, so a missing file on
                            // right-click shows nothing.
                            throw new FileNotFoundException(new FileNotFoundException().Message + " " + sPath, sPath);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void listViewSearch_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                ListView lv = sender as ListView;
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (lv != null && lv.SelectedItems.Count > 0)
                    {
                        string sPath = lv.SelectedItems[0].SubItems[1].Text;
                        if (File.Exists(sPath))
                        {
                            // Disposing the Process frees only its handle; the started program
                            // keeps running.
                            using (Process p = new Process())
                            {
                                p.StartInfo.FileName = sPath;
                                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                                p.Start();
                            }
                        }
                        else
                        {
                            // Here the exception reaches the message box below.
                            throw new FileNotFoundException(new FileNotFoundException().Message + " " + sPath, sPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Fills the settings dialog from MenuController.Configuration and writes it back. RefreshData must
 * run before the form is shown, because the constructor fills only the letter list. The menu tree
 * shows the configuration's CommandItem objects, each kept in its node's Tag, and drag and drop
 * moves nodes after asking before, after or inside. OK copies every control back, rebuilds the
 * item hierarchy from the tree, saves, rebuilds the menu and sends a hotkey update. Closing by the
 * user only hides the form, so it can be refreshed and shown again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelteTix.Settings;
using WelteTix.Shortcut;

namespace WelteTix.Forms
{
    /// <summary>
    /// Edits the settings and the menu. The tree edits nothing until OK writes it back, so Cancel
    /// only hides the form.
    /// </summary>
    public partial class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();
            // Each letter is stored as a VirtualKeys value with the letter's character code, so
            // RefreshData and OK can match ShortcutLetterKey against the items directly.
            for (char c = 'A'; c <= 'Z'; c++)
            {
                cbLetter.Items.Add((VirtualKeys)c);
            }
            this.FormClosing += frmSettings_FormClosing;
        }

        private void frmSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is turned into a hide; other close reasons, such as application
            // exit, still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        public void RefreshData()
        {
            Configuration c = MenuController.Configuration;
            Fill(cbGoogle, c.Googleurls, c.GoogleLocale);
            Fill(cbWiki, c.Wikilangs, c.WikiLanguage);
            Fill(cbCountry, c.Countries, c.GoogleMapsCountry);
            chkQuotes.Checked = c.GoogleAddQuotesArroundSearch;
            chkHighContrast.Checked = c.UseHighContrastIcon;
            txtHome.Text = c.GoogleMapsHome;
            txtWork.Text = c.GoogleMapsWork;
            cbLetter.SelectedItem = c.ShortcutLetterKey;
            // Clearing first stops repeated RefreshData calls from adding the menu a second time.
            treeMenu.Nodes.Clear();
            AddNodes(treeMenu.Nodes, c.Menu.Nodes);
        }

        /// <summary>
        /// Items are the dictionary's pairs, shown by value; the setting holds the key. The blank
        /// first pair stands for "not set".
        /// </summary>
        private static void Fill(ComboBox cb, Dictionary<string, string> items, string key)
        {
            cb.Items.Clear();
            // The blank pair is added and selected first, so it stays selected when no key
            // matches. For example, a stored key missing from items leaves index 0 selected, and
            // OK then saves "".
            cb.SelectedIndex = cb.Items.Add(new KeyValuePair<string, string>(string.Empty, string.Empty));
            foreach (var item in items)
            {
                int i = cb.Items.Add(item);
                if (item.Key == key)
                    cb.SelectedIndex = i;
            }
        }

        private static string Key(ComboBox cb)
        {
            // With nothing selected, this returns "", the same as the blank pair.
            return cb.SelectedItem == null ? string.Empty : ((KeyValuePair<string, string>)cb.SelectedItem).Key;
        }

        private static void AddNodes(TreeNodeCollection nodes, List<CommandItem> items)
        {
            foreach (CommandItem item in items)
            {
                // An item with no label is shown by its Id.
                TreeNode node = nodes.Add(string.IsNullOrEmpty(item.Label) ? item.Id : item.Label);
                node.Tag = item;
                node.Checked = item.Show_default;
                AddNodes(node.Nodes, item.Childs);
            }
        }

        private static List<CommandItem> Collect(TreeNodeCollection nodes, CommandItem parent)
        {
            List<CommandItem> items = new List<CommandItem>();
            foreach (TreeNode node in nodes)
            {
                // The Tag holds the CommandItem object that AddNodes attached, so OK reuses those
                // objects. Parent, Show_default and Childs are set again to match the tree, and
                // top-level items get a null parent.
                CommandItem item = (CommandItem)node.Tag;
                item.Parent = parent;
                item.Show_default = node.Checked;
                item.Childs = Collect(node.Nodes, item);
                items.Add(item);
            }
            return items;
        }

        private void treeMenu_ItemDrag(object sender, ItemDragEventArgs e)
        {
            treeMenu.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void treeMenu_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Asks where the dragged item goes relative to the item under the pointer and moves it
        /// there. A drop on the item itself or inside its own branch does nothing.
        /// </summary>
        private void treeMenu_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
            // The drag event gives screen coordinates, so they are converted to client coordinates
            // before the hit test.
            TreeNode target = treeMenu.GetNodeAt(treeMenu.PointToClient(new Point(e.X, e.Y)));
            // Walks from the target up to the root. If the dragged node is found, the drop is on
            // the node itself or inside its own branch.
            for (TreeNode n = target; n != null; n = n.Parent)
            {
                if (n == node)
                    return;
            }
            if (target == null)
                return;

            frmItemInsertTargetAsker asker = new frmItemInsertTargetAsker();
            asker.SetText(target.Text);
            // A target that has a command function cannot hold children, so the "insert into"
            // choice is turned off.
            if (!string.IsNullOrEmpty(((CommandItem)target.Tag).Command_function))
            {
                asker.DisableInsertIntoButton();
            }
            asker.Location = new Point(e.X, e.Y);
            // The asker only hides itself; closing it too lets Mono enable the windows the dialog
            // disabled.
            asker.VisibleChanged += delegate { if (!asker.Visible) asker.Close(); };
            asker.ShowDialog(this);
            InsertAction action = asker.ChoosenInsertAction;
            asker.Dispose();
            if (action == InsertAction.Cancel)
                return;

            // The target's index is read after this removal. For siblings A, B, C, dragging A
            // after C gives C index 1, so A is inserted at 2, giving B, C, A.
            node.Remove();
            if (action == InsertAction.Inside)
            {
                target.Nodes.Add(node);
            }
            else
            {
                (target.Parent == null ? treeMenu.Nodes : target.Parent.Nodes).Insert(target.Index + (action == InsertAction.After ? 1 : 0), node);
            }
            treeMenu.SelectedNode = node;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Configuration c = MenuController.Configuration;
            c.GoogleLocale = Key(cbGoogle);
            c.WikiLanguage = Key(cbWiki);
            c.GoogleMapsCountry = Key(cbCountry);
            c.GoogleAddQuotesArroundSearch = chkQuotes.Checked;
            c.UseHighContrastIcon = chkHighContrast.Checked;
            c.GoogleMapsHome = txtHome.Text;
            c.GoogleMapsWork = txtWork.Text;
            c.ShortcutLetterKey = (VirtualKeys)cbLetter.SelectedItem;
            c.Menu.Nodes = Collect(treeMenu.Nodes, null);
            c.SaveSettings();
            MenuController.RebuildMenu();
            // ShortcutEnabled and ShortcutSpecialKey are not edited in this form; they are
            // combined with the newly chosen letter.
            MenuController.OnCallBack(new CallBackResult { Code = (int)EventCode.UpdateHotKey, Text = HotKey.CreateInstance(c.ShortcutEnabled, c.ShortcutSpecialKey, c.ShortcutLetterKey).Serialize() });
            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}

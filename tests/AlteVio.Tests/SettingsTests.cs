/*
 * Opens frmSettings on a configuration made in code, works its controls and clicks OK, then checks
 * that the change reached the menu or its commands. Drag and drop in the menu tree is driven by
 * calling OnDragDrop by reflection, and a timer answers the asker that the drop opens.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelteTix;
using WelteTix.ConfigInterup;
using WelteTix.Forms;
using WelteTix.Settings;
using Xunit;

namespace AlteVio.Tests
{
    public class SettingsTests
    {
        static CommandItem Item(string label, string command, params CommandItem[] childs)
        {
            // The label also serves as Id.
            return new CommandItem { Id = label, Label = label, Command_function = command, Childs = childs.ToList() };
        }

        static frmSettings Open(params CommandItem[] items)
        {
            Configuration c = new Configuration();
            // Two Google locales for the cbGoogle choice.
            c.Googleurls.Add("GB", "www.google.co.uk");
            c.Googleurls.Add("DE", "www.google.de");
            c.Menu.Nodes.AddRange(items);
            MenuController.BuildMenu(c);
            frmSettings f = new frmSettings();
            // RefreshData fills the form from the configuration before it is shown.
            f.RefreshData();
            f.Show();
            return f;
        }

        static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested controls too; indexing [0] throws when no control has that name.
            return (T)f.Controls.Find(name, true)[0];
        }

        static string Describe(List<CommandItem> items)
        {
            // Nested children in parentheses, e.g. "C(D),A,B".
            return string.Join(",", items.Select(i => i.Label + (i.Childs.Count > 0 ? "(" + Describe(i.Childs) + ")" : "")));
        }

        [Fact]
        public void ChosenGoogleLocaleReachesTheSearchLink()
        {
            using (frmSettings f = Open())
            {
                ComboBox cb = Find<ComboBox>(f, "cbGoogle");
                // The combo's items are key-value pairs, picked by key.
                cb.SelectedItem = cb.Items.Cast<KeyValuePair<string, string>>().First(p => p.Key == "DE");
                Find<Button>(f, "btnOK").PerformClick();
            }
            CommandItem link = Item("Search", "show_link");
            link.Urls.Add("default", new ItemUrl("http://%googleurl%/search?q=%selectedText%", "GET"));
            CallBackResult r = (CallBackResult)CommandFacade.ExecuteCommand("word", link, false, false);
            Assert.Equal("http://www.google.de/search?q=word", r.Text);
        }

        [Fact]
        public void UncheckedItemIsGoneFromTheRebuiltMenu()
        {
            using (frmSettings f = Open(Item("Alpha", "settings"), Item("Beta", "settings")))
            {
                // Unchecking B and clicking OK rebuilds the menu without it.
                Find<TreeView>(f, "treeMenu").Nodes[1].Checked = false;
                Find<Button>(f, "btnOK").PerformClick();
            }
            Assert.Equal(new[] { "Alpha" }, MenuController.GetMenu("word").OfType<ToolStripItem>().Select(i => i.Text));
        }

        [Theory]
        [InlineData(2, 0, "btnDoBefore", false, "C(D),A,B")]
        [InlineData(0, 1, "btnDoAfter", false, "B,A,C(D)")]
        [InlineData(0, 2, "btnDoInside", true, "B,C(D,A)")]
        public void DroppedItemGoesWhereTheAskerSays(int source, int target, string button, bool insideEnabled, string menu)
        {
            using (frmSettings f = Open(Item("A", "settings"), Item("B", "settings"), Item("C", null, Item("D", "settings"))))
            {
                TreeView tree = Find<TreeView>(f, "treeMenu");
                Rectangle b = tree.Nodes[target].Bounds;
                // DragEventArgs takes screen coordinates, so the center of the target node is
                // converted.
                Point p = tree.PointToScreen(new Point(b.X + b.Width / 2, b.Y + b.Height / 2));
                bool? enabled = null;
                // The asker opens while the drop is handled, so only a timer tick during that
                // handling can read it and click.
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    Form asker = Application.OpenForms.OfType<frmItemInsertTargetAsker>().FirstOrDefault();
                    if (asker != null && asker.Visible)
                    {
                        timer.Stop();
                        // In these rows, btnDoInside is enabled only for C, the target with a
                        // child.
                        enabled = asker.Controls["btnDoInside"].Enabled;
                        ((Button)asker.Controls[button]).PerformClick();
                    }
                };
                timer.Start();
                // OnDragDrop is protected, so it is called by reflection with a DataObject holding
                // the source node, without a real mouse drag.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree,
                    new object[] { new DragEventArgs(new DataObject(tree.Nodes[source]), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move) });
                Assert.Equal(insideEnabled, enabled);
                Find<Button>(f, "btnOK").PerformClick();
            }
            // The order saved in the configuration after OK.
            Assert.Equal(menu, Describe(MenuController.Configuration.Menu.Nodes));
        }
    }
}

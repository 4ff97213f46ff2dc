/*
 * Builds menus from small JSON configurations through MenuController.BuildMenu and GetMenu, and
 * checks how HyperwordMenuItem shows, hides, labels and runs its items. Submenus must be opened
 * level by level, as each opening calls SetValue on the children with the parent's text. Menus are
 * shown in a Shown strip so that each test's menu is closed when disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WelteTix;
using WelteTix.Menu;
using WelteTix.Settings;
using Xunit;

namespace AlteVio.Tests
{
    public class MenuItemTests
    {
        static Configuration Load(string commands, string special = "{}")
        {
            // BuildMenu replaces MenuController's menu; the configuration is returned so a test
            // can change its nodes later.
            Configuration config = new ConfigReader().LoadConfiguration("{\"commands\": " + commands + ", \"specialcommandids\": " + special + "}");
            MenuController.BuildMenu(config);
            return config;
        }

        /// <summary>
        /// Puts the items for the text in a shown menu, as MainForm does.
        /// </summary>
        static ContextMenuStrip Show(string text)
        {
            ContextMenuStrip strip = new Shown();
            strip.Items.AddRange(MenuController.GetMenu(text).OfType<ToolStripItem>().ToArray());
            // Shown at a point, so that its items' drop-downs can open.
            strip.Show(0, 0);
            return strip;
        }

        /// <summary>
        /// Closed before it goes, so no menu of a test stays open for the next.
        /// </summary>
        class Shown : ContextMenuStrip
        {
            protected override void Dispose(bool disposing)
            {
                // Close runs before the base Dispose.
                Close();
                base.Dispose(disposing);
            }
        }

        static HyperwordMenuItem Open(ToolStripItemCollection items, params string[] path)
        {
            HyperwordMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<HyperwordMenuItem>().First(i => i.Text == text);
                // Opening runs OnDropDownShow, which gives each child the parent's text; until
                // then the children's texts are not yet computed, so the next level's lookup must
                // come after it.
                item.ShowDropDown();
                items = item.DropDownItems;
            }
            return item;
        }

        const string ConvertMenu = "{\"1\": {\"label\": \"Convert\", \"condition\": \"[0-9]\"}}";
        const string ConvertIds = "{\"convert\": \"1\"}";

        [Fact]
        public void SetValue_ShowsByConditionAndShowDefault()
        {
            Configuration config = Load("{\"1\": {\"label\": \"Number\", \"condition\": \"^[0-9]+$\", \"command_function\": \"show_link\"}, \"2\": {\"label\": \"Any\", \"command_function\": \"show_link\"}}");
            // " 12 " matches ^[0-9]+$, so the condition is checked without the spaces.
            HyperwordMenuItem[] items = MenuController.GetMenu(" 12 ").OfType<HyperwordMenuItem>().ToArray();
            Assert.True(items[0].VisibleState && items[1].VisibleState);

            // GetMenu reuses the same item objects and sets their value again, so the array from
            // the first call shows the new state.
            MenuController.GetMenu("twelve");
            Assert.False(items[0].VisibleState);
            Assert.True(items[1].VisibleState);

            // Show_default is ANDed into visibility, so an item with no condition hides too.
            config.Menu.Nodes[1].Show_default = false;
            MenuController.GetMenu("twelve");
            Assert.False(items[1].VisibleState);
        }

        [Fact]
        public void ConversionLeaf_ReadsItsResult()
        {
            Load(ConvertMenu, ConvertIds);
            using (ContextMenuStrip strip = Show("12"))
            {
                HyperwordMenuItem from = Open(strip.Items, "Convert", "Weight", "From Kilograms");
                // The leaf's text comes from its command when it is set, as 12 kg gives
                // 26.4554714621853 Pounds.
                Assert.Contains("26.4554714621853 Pounds", from.DropDownItems.OfType<HyperwordMenuItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void Click_ResultReachesCallBack_AndDefaultRepeatsThePair()
        {
            Load(ConvertMenu, ConvertIds);
            List<CallBackResult> results = new List<CallBackResult>();
            CallBackInvokeDelegate subscriber = results.Add;
            MenuController.CallBack += subscriber;
            try
            {
                using (ContextMenuStrip strip = Show("12"))
                {
                    HyperwordMenuItem from = Open(strip.Items, "Convert", "Weight", "From Kilograms");
                    // The click runs Execute, which passes the insertion result to
                    // MenuController.OnCallBack and so to CallBack.
                    from.DropDownItems.OfType<HyperwordMenuItem>().First(i => i.Text.EndsWith(" Pounds")).PerformClick();
                }
            }
            finally
            {
                MenuController.CallBack -= subscriber;
            }
            Assert.Equal(1, results.Single().Code);
            Assert.Equal(" (26.4554714621853 Pounds)", results[0].Text);

            using (ContextMenuStrip strip = Show("12"))
            {
                HyperwordMenuItem convert = Open(strip.Items, "Convert");
                // A new menu for "12": its Default entry now repeats the pair just clicked.
                Assert.Equal("12 Kilograms = 26.4554714621853 Pounds", convert.DropDownItems[0].Text);
            }
        }

        [Fact]
        public void InfoPane_EnabledWhenAvailable_AndListAnswerFillsSubmenu()
        {
            Load("{\"1\": {\"label\": \"Shares\", \"command_function\": \"infopane\", \"command_params\": {\"infopane\": \"share\", \"type\": \"share\"}}, "
                + "\"2\": {\"label\": \"None\", \"command_function\": \"infopane\", \"command_params\": {\"infopane\": \"none\", \"type\": \"share\"}}}");
            using (ContextMenuStrip strip = Show("ACME"))
            {
                HyperwordMenuItem shares = (HyperwordMenuItem)strip.Items[0];
                // SetValue disables an infopane item while StockChecker runs; up to 100 × 100 ms =
                // 10 s of event pumping lets its answer reach the item.
                for (int i = 0; i < 100 && !shares.Enabled; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                Assert.True(shares.Enabled);
                // The "none" pane stays disabled.
                Assert.False(strip.Items[1].Enabled);

                // The answer is a list of items, so Execute fills the submenu, and the strip stays
                // open.
                shares.PerformClick();
                Assert.Equal(new[] { "Share by e-mail", "Share on Twitter", "Share on Facebook" }, shares.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.True(strip.Visible);
            }
        }
    }
}

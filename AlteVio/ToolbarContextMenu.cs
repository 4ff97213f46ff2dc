/*
 * Builds a fixed menu whose positions the Opening handler relies on: 0 Disabled, 1 Select text, 2
 * shortcut, 3 select-then-point, 4 separator, 5 startup, 6 toolbar toggle, 7 Exit. Each time the
 * menu opens, the checks and labels are rebuilt from MenuController.Configuration. The mode and
 * startup items change configuration on a new thread and save it. The mode items then report
 * through the registered callback. The toggle and Exit items report to the callback, which decides
 * what follows.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WelteTix;

namespace AlteVio
{
    class ToolbarContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// Items 2 and 6 get no text here, because Opening sets their labels every time the menu
        /// appears. Adding or reordering items shifts the indices Opening uses.
        /// </summary>
        public ToolbarContextMenu()
        {
            ToolStripMenuItem tsDisabled = new ToolStripMenuItem();
            tsDisabled.Text = "Disabled";
            tsDisabled.Click += new EventHandler(tsDisabled_Click);
            this.Items.Add(tsDisabled);

            ToolStripMenuItem tsSelectText = new ToolStripMenuItem();
            tsSelectText.Text = "Select text";
            tsSelectText.Click += new EventHandler(tsSelectText_Click);
            this.Items.Add(tsSelectText);

            ToolStripMenuItem tsShortcut = new ToolStripMenuItem();
            tsShortcut.Click += new EventHandler(tsShortcut_Click);
            this.Items.Add(tsShortcut);

            ToolStripMenuItem tsSelectTextAndPointToIcon = new ToolStripMenuItem();
            tsSelectTextAndPointToIcon.Text = "Select text, then point to icon";
            tsSelectTextAndPointToIcon.Click += new System.EventHandler(tsSelectTextAndPointToIcon_Click);
            this.Items.Add(tsSelectTextAndPointToIcon);

            this.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem tsRunAtSystemStartUp = new ToolStripMenuItem();
            tsRunAtSystemStartUp.Text = "Run at Windows Startup";
            tsRunAtSystemStartUp.Click += new EventHandler(tsRunAtSystemStartUp_Click);
            this.Items.Add(tsRunAtSystemStartUp);

            ToolStripMenuItem tsShowToolbar = new ToolStripMenuItem();
            tsShowToolbar.Click += new EventHandler(tsToggleToolbar_Click);
            this.Items.Add(tsShowToolbar);

            ToolStripMenuItem tsExit = new ToolStripMenuItem();
            tsExit.Text = "Exit";
            tsExit.Click += new EventHandler(tsExit_Click);
            this.Items.Add(tsExit);

            this.Opening += new CancelEventHandler(contextMenu_Opening);
        }




        /// <summary>
        /// Stays null until SetDelegate is called. UpdateMode, the toolbar toggle and Exit do
        /// nothing visible while it is null.
        /// </summary>
        CallBackInvokeDelegate _delegate;
        public void SetDelegate(CallBackInvokeDelegate callBackDelegate)
        {
            _delegate = callBackDelegate;
        }

        /// <summary>
        /// Clears every check, then marks the current state. The as-cast in the loop skips the
        /// separator at index 4. The shortcut label shows the configured letter, and item 6 reads
        /// Hide or Show depending on ShowToolbar.
        /// </summary>
        void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip menu = sender as ContextMenuStrip;
            for (int i = 0; i < menu.Items.Count; i++)
            {
                ToolStripMenuItem item = menu.Items[i] as ToolStripMenuItem;
                if (item != null)
                {
                    item.Checked = false;
                }
            }
            ((ToolStripMenuItem)menu.Items[2]).Text = "Only by shortcut: CTRL + " + MenuController.Configuration.ShortcutLetterKey;

            ((ToolStripMenuItem)menu.Items[0]).Checked = !MenuController.Configuration.Enabled;
            // Only one mode item is checked when enabled, by priority: select-then-point, then
            // shortcut, then plain select text. Example: with both SelectTextAndPointToIcon and
            // ShortcutEnabled true, only item 3 is checked.
            if (MenuController.Configuration.Enabled)
            {
                if (MenuController.Configuration.SelectTextAndPointToIcon)
                {
                    ((ToolStripMenuItem)menu.Items[3]).Checked = true;
                }
                else if (MenuController.Configuration.ShortcutEnabled)
                {
                    ((ToolStripMenuItem)menu.Items[2]).Checked = true;
                }
                else
                {
                    ((ToolStripMenuItem)menu.Items[1]).Checked = true;
                }
            }
            ((ToolStripMenuItem)menu.Items[5]).Checked = MenuController.Configuration.RunAtSystemStartup;
            ((ToolStripMenuItem)menu.Items[6]).Text = (MenuController.Configuration.ShowToolbar ? "Hide" : "Show" ) + " Toolbar";
        }

        /// <summary>
        /// Each mode handler does its work on a new thread, so saving and the callbacks in
        /// UpdateMode run off the UI thread.
        /// </summary>
        void tsDisabled_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadStart ts = delegate
            {
                // SelectTextAndPointToIcon keeps its value here. Opening ignores it while Enabled
                // is false, and every re-enabling item sets it explicitly.
                MenuController.Configuration.Enabled = false;
                MenuController.Configuration.ShortcutEnabled = false;

                // Settings are saved before the callback is told about the new mode.
                MenuController.Configuration.SaveSettings();
                UpdateMode();
            };
            System.Threading.Thread thr = new System.Threading.Thread(ts);
            thr.Start();
        }

        void tsSelectText_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadStart ts = delegate
            {
                MenuController.Configuration.Enabled = true;
                MenuController.Configuration.SelectTextAndPointToIcon = false;
                MenuController.Configuration.ShortcutEnabled = false;
                MenuController.Configuration.SaveSettings();
                UpdateMode();
            };
            System.Threading.Thread thr = new System.Threading.Thread(ts);
            thr.Start();
        }

        void tsShortcut_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadStart ts = delegate
            {
                MenuController.Configuration.Enabled = true;
                MenuController.Configuration.SelectTextAndPointToIcon = false;
                MenuController.Configuration.ShortcutEnabled = true;
                MenuController.Configuration.SaveSettings();
                UpdateMode();
            };
            System.Threading.Thread thr = new System.Threading.Thread(ts);
            thr.Start();
        }

        void tsSelectTextAndPointToIcon_Click(object sender, System.EventArgs e)
        {
            System.Threading.ThreadStart ts = delegate
            {
                MenuController.Configuration.Enabled = true;
                MenuController.Configuration.SelectTextAndPointToIcon = true;
                MenuController.Configuration.ShortcutEnabled = false;
                MenuController.Configuration.SaveSettings();
                UpdateMode();
            };
            System.Threading.Thread thr = new System.Threading.Thread(ts);
            thr.Start();
        }

        /// <summary>
        /// Sends two callbacks in order. The first carries the UpdateMode code with Enabled as
        /// "True" or "False". The second carries UpdateHotKey with the serialized hotkey built from
        /// the shortcut settings.
        /// </summary>
        private void UpdateMode()
        {
            if (_delegate != null)
            {
                CallBackResult res = new CallBackResult();
                res.Code = (int)EventCode.UpdateMode;
                res.Text = MenuController.Configuration.Enabled.ToString();
                _delegate(res);

                var hotKey = new WelteTix.Shortcut.HotKey { Enabled = MenuController.Configuration.ShortcutEnabled, SpecialKey = MenuController.Configuration.ShortcutSpecialKey, LetterKey = MenuController.Configuration.ShortcutLetterKey };
                CallBackResult hotKeyResult = new CallBackResult();
                hotKeyResult.Code = (int)EventCode.UpdateHotKey;
                hotKeyResult.Text = hotKey.Serialize();
                _delegate(hotKeyResult);
            }
        }

        /// <summary>
        /// Reads the item's current check on the UI thread before starting the worker. The check
        /// changes and settings are saved only when UpdateRunAtSystemStartUp returns true.
        /// Otherwise both stay as they were.
        /// </summary>
        void tsRunAtSystemStartUp_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ts = (ToolStripMenuItem)sender;
            var newValue = !ts.Checked;
            System.Threading.ThreadStart thrst = delegate
            {
                if (MenuController.Configuration.UpdateRunAtSystemStartUp(newValue))
                {
                    ts.Checked = newValue;
                    MenuController.Configuration.SaveSettings();
                }
            };
            System.Threading.Thread thr = new System.Threading.Thread(thrst);
            thr.Start();
        }

        /// <summary>
        /// Runs only when a callback is registered and the user confirms. It then flips
        /// ShowToolbar, saves it, and sends the ShowToolbar code with empty text on a new thread.
        /// </summary>
        void tsToggleToolbar_Click(object sender, EventArgs e)
        {
            if (_delegate != null)
            {
                if (MessageBox.Show("Application will be restarted. Are you sure?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    System.Threading.ThreadStart thrst = delegate
                    {
                        MenuController.Configuration.ShowToolbar = !MenuController.Configuration.ShowToolbar;
                        MenuController.Configuration.SaveSettings();
                        CallBackResult res = new CallBackResult();
                        res.Code = (int)EventCode.ShowToolbar;
                        res.Text = "";
                        _delegate(res);
                    };
                    System.Threading.Thread thr = new System.Threading.Thread(thrst);
                    thr.Start();
                }
            }
        }

        /// <summary>
        /// Sends ExitRequest with a confirmation question as text, leaving the receiver to ask the
        /// user and quit.
        /// </summary>
        void tsExit_Click(object sender, EventArgs e)
        {
            if (_delegate != null)
            {
                CallBackResult res = new CallBackResult();
                res.Code = (int)EventCode.ExitRequest;
                res.Text = "Do you want to quit Mellanix?";
                _delegate(res);
            }
        }
    }
}

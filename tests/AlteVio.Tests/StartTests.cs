/*
 * Starts one Controller with the shipped config.json on a background thread that runs a message
 * loop. XDG_DATA_HOME points at a fresh temporary folder, so config.hw files saved by earlier runs
 * are not read. Tests drive the controller by passing CallBackResult codes to OnCallBack, mostly
 * inside OnUi, which resets the menu on that thread and then waits a second for queued work. The
 * fixture's Dispose switches the clipboard watcher off and clears MenuController's static event
 * fields. StartLast sorts this class's collection after every other one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlvoNex;
using WelteTix;
using WelteTix.Forms;
using WelteTix.Menu;
using WelteTix.Settings;
using WelteTix.Shortcut;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("AlteVio.Tests.StartLast", "AlteVio.Tests")]

namespace AlteVio.Tests
{
    /// <summary>
    /// Runs the start's tests after all others: their controller keeps a UI thread of its own, and
    /// while two threads read Mono's X events, a window of the other thread can wait forever for
    /// an event that the first one took.
    /// </summary>
    public class StartLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy on a bool puts false before true, so a collection whose name ends in
            // .StartTests comes last. OrderBy is stable, so the other collections keep their
            // order.
            return testCollections.OrderBy(c => c.DisplayName.EndsWith("." + nameof(StartTests)));
        }
    }

    /// <summary>
    /// The start as Main joins it: one controller on a UI thread of its own. config.hw goes to a
    /// new data folder (Mono's XDG_DATA_HOME).
    /// </summary>
    public class StartTests : IClassFixture<StartTests.Program>
    {
        /// <summary>
        /// LoadConfiguration reads this file next to the test assembly, and settings saved later go
        /// to config.hw in the data folder.
        /// </summary>
        static readonly string Shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
        /// <summary>
        /// Created on the controller's thread, so Ui.Invoke runs work on the thread that owns the
        /// controller's windows.
        /// </summary>
        static Control Ui;
        static Controller controller;

        public class Program : IDisposable
        {
            public Program()
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
                // The constructor blocks until Start has finished, so no test sees a null
                // controller or Ui.
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    Ui = new Control();
                    Ui.CreateControl();
                    controller = new Controller();
                    controller.Start(Shipped);
                    ready.Set();
                    // Keeps pumping messages for the controller's windows and for every Ui.Invoke
                    // until the process ends.
                    Application.Run();
                });
                // Background, so the endless message loop does not keep the test process alive.
                thread.IsBackground = true;
                thread.Start();
                ready.WaitOne();
            }

            /// <summary>
            /// Turns the watcher off and detaches the UI thread's forms from MenuController, whose
            /// events the other tests raise from their own threads.
            /// </summary>
            public void Dispose()
            {
                Ui.Invoke((MethodInvoker)delegate
                {
                    MenuController.InvokeHideForm();
                    Send(EventCode.UpdateMode, "False");
                });
                foreach (string name in new[] { "_callBack", "_hideFormNeeded", "_bringToTopNeeded" })
                {
                    // Nulling the private static delegates drops every subscriber, including the
                    // controller's own. If a name no longer matches a field, GetField returns null
                    // and SetValue throws.
                    typeof(MenuController).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread with the shipped menu and the menu closed, then lets it work.
        /// </summary>
        static void OnUi(Action action)
        {
            Ui.Invoke((MethodInvoker)delegate
            {
                // Hiding the menu and rebuilding it from the shipped file undoes whatever an
                // earlier test changed in it.
                MenuController.InvokeHideForm();
                MenuController.BuildMenu(Controller.LoadConfiguration(Shipped));
                action();
            });
            // Invoke returns once action finishes, but work that action posted to the UI thread
            // runs afterwards, so this sleep gives it a second.
            Thread.Sleep(1000);
        }

        static bool MenuShown()
        {
            return (bool)Ui.Invoke((Func<bool>)(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MainForm" && f.Visible)));
        }

        static void Send(Enum code, string text)
        {
            // Convert.ToInt32 turns either enum, EventCode or ResultCodes, into the numeric code
            // that OnCallBack dispatches on.
            controller.OnCallBack(new CallBackResult { Code = Convert.ToInt32(code), Text = text });
        }

        [Fact]
        public void ConfigurationComesFromShippedMenuThenFromConfigHw()
        {
            // Three stages: the shipped file, then saved settings that override it, then a
            // config.hw stamped with LastProgramVersion 1.0. After that last stage, the reload
            // keeps the saved locale but brings back the removed Convert node.
            Configuration first = Controller.LoadConfiguration(Shipped);
            Assert.Contains(first.Menu.Nodes, n => n.Label == "Convert");
            Assert.Equal("www.google.de", first.Googleurls["DE"]);

            first.GoogleLocale = "DE";
            first.Menu.Nodes.RemoveAt(0);
            first.SaveSettings();
            Configuration saved = Controller.LoadConfiguration(Shipped);
            Assert.Equal("DE", saved.GoogleLocale);
            Assert.DoesNotContain(saved.Menu.Nodes, n => n.Label == "Convert");

            saved.LastProgramVersion = new Version(1, 0);
            // The file name is appended directly, so AppDataFolder.Path has to carry its trailing
            // separator.
            using (Stream stream = File.Create(AppDataFolder.Path + "config.hw"))
            {
                // SerializeConfig takes the stream by ref, and a using variable is read-only and
                // cannot be passed by ref, hence the copy.
                Stream s = stream;
                saved.SerializeConfig(ref s);
            }
            Configuration updated = Controller.LoadConfiguration(Shipped);
            Assert.Equal("DE", updated.GoogleLocale);
            Assert.Contains(updated.Menu.Nodes, n => n.Label == "Convert");
        }

        [Fact]
        public void InsertTextLeavesTextAndResultOnClipboard()
        {
            // Opening results for 12 kg sets the selection that InsertText appends to.
            OnUi(() => Send(EventCode.OpenSearchResults, "12 kg"));

            // Sent outside OnUi, so the half-second sleep lets the clipboard update land. The
            // expected clipboard text is the selection followed by this result.
            Send(ResultCodes.InsertText, " (26.4554714621853 Pounds)");
            Thread.Sleep(500);

            Assert.Equal("12 kg (26.4554714621853 Pounds)", Ui.Invoke((Func<string>)Clipboard.GetText));
        }

        [Fact]
        public void CopyToClipboardFromShippedMenu()
        {
            OnUi(() =>
            {
                // Seeding the clipboard with different text makes the assertion prove that the
                // click copied the selection.
                Clipboard.SetText("other");
                Send(EventCode.OpenSearchResults, "12 kg");
                CommandItem copy = MenuController.Configuration.Menu.Nodes.First(n => n.Label == "Copy");
                copy.CurrentMenuItem.ShowDropDown();
                copy.Childs.First(c => c.Command_function.EndsWith("to Clipboard")).CurrentMenuItem.PerformClick();
            });

            Assert.Equal("12 kg", Ui.Invoke((Func<string>)Clipboard.GetText));
        }

        [Fact]
        public void SettingsOkRebuildsTheShownMenuAndTheHotKey()
        {
            CallBackResult hotKey = null;
            // Keeps only the latest UpdateHotKey result; any other callback leaves hotKey
            // unchanged.
            CallBackInvokeDelegate listen = r => hotKey = r.Code == (int)EventCode.UpdateHotKey ? r : hotKey;
            MenuController.CallBack += listen;
            OnUi(() =>
            {
                Send(EventCode.OpenSearchResults, "Berlin wall");
                Send(ResultCodes.ShowSettings, null);
                // Send returns with the settings form open, so the form can be found and edited in
                // place before OK is clicked.
                Form f = Application.OpenForms.OfType<frmSettings>().Single();
                ((TreeView)f.Controls.Find("treeMenu", true)[0]).Nodes.Cast<TreeNode>().Single(n => n.Text == "Encyclopedia").Checked = false;
                ((ComboBox)f.Controls.Find("cbLetter", true)[0]).SelectedItem = VirtualKeys.Q;
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                // The second open shows the menu that OK rebuilt, which the assertions below read.
                Send(EventCode.OpenSearchResults, "Berlin wall");
            });
            MenuController.CallBack -= listen;

            string[] shown = (string[])Ui.Invoke((Func<string[]>)(() =>
            {
                Form main = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "MainForm");
                // The menu strip is read through MainForm's GetContextMenuStrip property by
                // reflection.
                ContextMenuStrip menu = (ContextMenuStrip)main.GetType().GetProperty("GetContextMenuStrip").GetValue(main);
                return menu.Items.OfType<HyperwordMenuItem>().Select(i => i.Text).ToArray();
            }));
            // The list equals its distinct items only if OK did not add any item twice.
            Assert.Equal(shown.Distinct(), shown);
            Assert.Contains("Search the web", shown);
            Assert.DoesNotContain("Encyclopedia", shown);
            Assert.Equal(VirtualKeys.Q, HotKey.Deserialize(hotKey.Text).LetterKey);
        }

        [Fact]
        public void WatcherFollowsUpdateMode()
        {
            OnUi(() =>
            {
                Send(EventCode.UpdateMode, "False");
                Clipboard.SetText("12 kg");
            });
            // With update mode off, a clipboard change must not show the menu; turned back on, the
            // next change must show it.
            Assert.False(MenuShown());

            OnUi(() =>
            {
                Send(EventCode.UpdateMode, "True");
                Clipboard.SetText("13 kg");
            });
            Assert.True(MenuShown());
        }

        [Fact]
        public void OpenSearchResultsWithEmptyTextDoesNothing()
        {
            // Text that is only whitespace must not open the menu.
            OnUi(() => Send(EventCode.OpenSearchResults, " "));

            Assert.False(MenuShown());
        }

        [Fact]
        public void ResizedToolbarShowsExpiryNotice()
        {
            // Built without the controller or its UI thread: setting Size alone is expected to
            // fill the txt control.
            HyperToolbar toolbar = new HyperToolbar();

            toolbar.Size = new System.Drawing.Size(200, 30);

            Assert.Equal("Beta Expired", toolbar.Controls.Find("txt", true).Single().Text);
        }
    }
}

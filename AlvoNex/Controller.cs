using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WelteTix;
using WelteTix.Commands;
using WelteTix.Commands.Updaters;
using WelteTix.Settings;
using WelteTix.Shortcut;

namespace AlvoNex
{
    /// <summary>
    /// Runs the program: loads the configuration, watches the clipboard for copied text, opens
    /// the menu for it and carries out the results of the menu, the toolbar and the tray on the UI
    /// thread. Each toolbar makes one, so the constructor does no work.
    /// </summary>
    public class Controller
    {
        private const int HotKeyId = 1;
        private const int WM_HOTKEY = 0x0312;
        private const uint MOD_CONTROL = 0x0002;

        /// <summary>
        /// The beta ends with the copyright period that GlobalVersion names.
        /// </summary>
        private static readonly DateTime ExpiryDate = new DateTime(2011, 12, 31);

        private MainForm _mainForm;
        private HotKeyWindow _hotKeyWindow;
        private Timer _clipboardTimer;
        private string _lastText;
        private string _selectedText = string.Empty;

        public Controller()
        {
        }

        public static bool IsExpiredDate()
        {
            return DateTime.Now.Date > ExpiryDate;
        }

        /// <summary>
        /// The saved config.hw, or else the menu that ships at menuPath, saved as config.hw. A
        /// config.hw of an older version takes the shipped menu.
        /// </summary>
        public static Configuration LoadConfiguration(string menuPath)
        {
            string path = AppDataFolder.Path + "config.hw";
            if (!File.Exists(path))
            {
                Configuration shipped = new ConfigReader().ReadConfiguration(menuPath);
                shipped.SaveSettings();
                return shipped;
            }

            Configuration config;
            using (Stream stream = File.OpenRead(path))
            {
                config = Configuration.Desirialize(stream);
            }
            if (config.LastProgramVersion < new Version(Base.PROGRAM_VERSION))
            {
                config = new ConfigReader().UpdateWithNewVersion(config, new ConfigReader().ReadConfiguration(menuPath));
                config.SaveSettings();
            }
            return config;
        }

        public void Start(string menuPath)
        {
            MenuController.BuildMenu(LoadConfiguration(menuPath));
            MenuController.CallBack += OnCallBack;
            _mainForm = new MainForm();
            // Made now, so that InvokeRequired answers for the menus' worker threads.
            var handle = _mainForm.Handle;
            _hotKeyWindow = new HotKeyWindow(this);
            _hotKeyWindow.CreateHandle(new CreateParams { Caption = string.Empty });
            ApplyHotKey(HotKey.CreateInstance(MenuController.Configuration.ShortcutEnabled, MenuController.Configuration.ShortcutSpecialKey, MenuController.Configuration.ShortcutLetterKey));

            GoogleDesktopHelper.Initialization();
            // The updater asks through WPF's MessageBox and downloads a Windows installer.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                ProgramUpdater.Run();
            }

            _lastText = ClipboardText();
            _clipboardTimer = new Timer { Interval = 300 };
            _clipboardTimer.Tick += ClipboardTimer_Tick;
            _clipboardTimer.Enabled = MenuController.Configuration.Enabled;
        }

        private static string ClipboardText()
        {
            return Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
        }

        private void ClipboardTimer_Tick(object sender, EventArgs e)
        {
            string text = ClipboardText();
            if (text == _lastText)
            {
                return;
            }
            _lastText = text;
            if (!MenuController.Configuration.ShortcutEnabled && text.Trim().Length > 0)
            {
                ShowMenu(text);
            }
        }

        private void ShowMenu(string text)
        {
            _selectedText = text;
            StringBuilder title = new StringBuilder(256);
            Win32.GetWindowText(Win32.GetForegroundWindow(), title, title.Capacity);
            MenuController.CurrentWindowTitle = title.ToString();
            _mainForm.Show(Cursor.Position.X, Cursor.Position.Y, text);
        }

        private void ApplyHotKey(HotKey hotKey)
        {
            Win32.UnregisterHotKey(_hotKeyWindow.Handle, HotKeyId);
            if (hotKey.Enabled)
            {
                Win32.RegisterHotKey(_hotKeyWindow.Handle, HotKeyId, MOD_CONTROL, (uint)hotKey.LetterKey);
            }
        }

        /// <summary>
        /// Handles the results of the menu (MenuController.CallBack) and the EventCode requests of
        /// the toolbar and the tray; calls from other threads are carried to the UI thread.
        /// </summary>
        public void OnCallBack(CallBackResult result)
        {
            if (_mainForm.InvokeRequired)
            {
                _mainForm.BeginInvoke(new CallBackInvokeDelegate(OnCallBack), result);
                return;
            }

            switch (result.Code)
            {
                case (int)ResultCodes.InsertText:
                case (int)ResultCodes.TranslateInsertText:
                    _lastText = _selectedText + result.Text;
                    Clipboard.SetText(_lastText);
                    SendKeys.SendWait("^v");
                    break;
                case (int)ResultCodes.ShowLink:
                    if (result.Parameters != null && result.Parameters["method"] == "POST")
                    {
                        CommandFacade.MiniBrowser.Navigate(result.Text, result.Parameters);
                    }
                    else
                    {
                        new BrowserThreadChecker().Run(CommandContainer.SW_SHOWMAXIMIZED, 0, 0, result.Text, 0, 0);
                    }
                    break;
                case (int)ResultCodes.ShowSettings:
                    MenuController.ShowSettings();
                    break;
                case (int)ResultCodes.ExitWithoutConfirm:
                    Application.Exit();
                    break;
                case (int)EventCode.OpenSearchResults:
                    if (result.Text.Trim().Length > 0)
                    {
                        ShowMenu(result.Text);
                    }
                    break;
                case (int)EventCode.UpdateMode:
                    // Text copied while the watcher is off is not new when it starts again.
                    _lastText = ClipboardText();
                    _clipboardTimer.Enabled = bool.Parse(result.Text);
                    break;
                case (int)EventCode.UpdateHotKey:
                    ApplyHotKey(HotKey.Deserialize(result.Text));
                    break;
                case (int)EventCode.ShowToolbar:
                    Application.Restart();
                    break;
                case (int)EventCode.ExitRequest:
                    if (MessageBox.Show(result.Text, GlobalVersion.Company, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Application.Exit();
                    }
                    break;
            }
        }

        /// <summary>
        /// Receives the hot key and opens the menu for the clipboard's text.
        /// </summary>
        private class HotKeyWindow : NativeWindow
        {
            private Controller _controller;

            public HotKeyWindow(Controller controller)
            {
                _controller = controller;
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_HOTKEY)
                {
                    _controller.ShowMenu(ClipboardText());
                }
                base.WndProc(ref m);
            }
        }
    }
}

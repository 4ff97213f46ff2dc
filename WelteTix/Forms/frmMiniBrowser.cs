using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WelteTix.Forms
{
    /// <summary>
    /// Small browser for links that must be posted; its static members open links in the default
    /// browser.
    /// </summary>
    public partial class frmMiniBrowser : Form
    {
        public frmMiniBrowser()
        {
            InitializeComponent();
            this.FormClosing += frmMiniBrowser_FormClosing;
        }

        /// <summary>
        /// Only hidden, so CommandFacade's single instance stays usable.
        /// </summary>
        private void frmMiniBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Posts the parameters (all but "method", values as they come) to url as a form body.
        /// </summary>
        public void Navigate(string url, Dictionary<string, string> parameters)
        {
            string body = string.Join("&", parameters.Where(p => p.Key != "method").Select(p => p.Key + "=" + p.Value));
            webBrowser.Navigate(url, null, Encoding.UTF8.GetBytes(body), "Content-Type: application/x-www-form-urlencoded\r\n");
            this.Visible = true;
        }

        /// <summary>
        /// The program name (no extension) of the default http handler, or "" where the registry
        /// names none.
        /// </summary>
        public static string getDefaultBrowser()
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
            {
                string command = key == null ? null : key.GetValue(null) as string;
                if (string.IsNullOrEmpty(command))
                    return string.Empty;
                command = command.Trim();
                string exe = command.StartsWith("\"") ? command.Substring(1, command.IndexOf('"', 1) - 1) : command.Split(' ')[0];
                return Path.GetFileNameWithoutExtension(exe);
            }
        }

        public static void StartBrowser(string url)
        {
            Process.Start(url);
        }

        /// <summary>
        /// The main window of a running process named browser, or IntPtr.Zero.
        /// </summary>
        public static IntPtr GetBrowserHWND(string browser)
        {
            foreach (Process p in Process.GetProcessesByName(browser))
            {
                if (p.MainWindowHandle != IntPtr.Zero)
                    return p.MainWindowHandle;
            }
            return IntPtr.Zero;
        }
    }
}

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WelteTix;

namespace AlteVio
{
    static class Program
    {
        /// <summary>
        /// Starts the controller with the menu that ships beside the program, the tray icon and,
        /// when the configuration asks for it, the toolbar at the top right of the screen.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            AlvoNex.Controller controller = new AlvoNex.Controller();
            controller.Start(Path.Combine(Application.StartupPath, "config.json"));

            NotifyIconHelper.NotifyIconHelperEntity.SetDelegate(controller.OnCallBack);
            Application.ApplicationExit += delegate { NotifyIconHelper.NotifyIconHelperEntity.Hide(); };

            if (MenuController.Configuration.ShowToolbar)
            {
                HyperToolbar toolbar = new HyperToolbar();
                toolbar.Dock = DockStyle.Fill;
                toolbar.SetDelegate(controller.OnCallBack);
                Form band = new Form();
                band.FormBorderStyle = FormBorderStyle.None;
                band.ShowInTaskbar = false;
                band.TopMost = true;
                band.StartPosition = FormStartPosition.Manual;
                band.Size = new Size(200, 30);
                band.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - band.Width, Screen.PrimaryScreen.WorkingArea.Top);
                band.Show();
                band.Controls.Add(toolbar);
            }

            Application.Run();
        }
    }
}

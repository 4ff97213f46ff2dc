/*
 * Checks a remote version file on a background thread and, when it names a newer version than
 * Base.PROGRAM_VERSION, asks the user, downloads the matching setup executable, starts it and asks
 * the menu controller to exit. Each check re-arms a one-shot timer, so checks repeat once a day
 * while the program runs.
 */
using System;
using System.Threading;
using System.IO;
using System.Windows;
using WelteTix.RequestHelpers;

namespace WelteTix.Commands.Updaters
{
    public static class ProgramUpdater
    {
        private const string VERSION_URL = "http://www.wordmenu.example/hwwin/update/version.txt";
        // The program that is run comes over TLS, so no one on the way can put another in its place.
        private const string FILE_URL = "https://www.wordmenu.example/hwwin/update/update_{0}.exe";

        private static Thread updateThread;
        private static System.Threading.Timer tmrUpdateTimer;

        public static void Run()
        {
            CheckNewVersion();
        }

        private static void CheckNewVersion()
        {

            try
            {
                updateThread = new Thread(new ThreadStart(StartCheckNewVersion));

                updateThread.Name = "UpdateVersionThread";
                updateThread.IsBackground = true;
                updateThread.Start();
                
            }
            finally
            {
                // Runs even if the thread fails to start, so the schedule is kept. The timer is
                // created once and only rescheduled after that; 86400000 ms is 24 hours, and a
                // period of Timeout.Infinite makes it fire once per arming.
                if (tmrUpdateTimer == null)
                {
                    tmrUpdateTimer = new System.Threading.Timer(UpdateTimerCallBack, null, 86400000, System.Threading.Timeout.Infinite);
                }
                else
                {
                    tmrUpdateTimer.Change(86400000, System.Threading.Timeout.Infinite);
                }
            }
            
        }

        private static void UpdateTimerCallBack(object o)
        {
            CheckNewVersion();
        }

        private static void StartCheckNewVersion()
        {

            string versionValue = DownloadVersionValue();
            if (!string.IsNullOrEmpty(versionValue))
            {
                // The downloaded text must parse as a Version. Version compares component by
                // component, so remote 1.2.0 is newer than local 1.1.9 because its minor number 2
                // beats 1.
                Version remoteVersion = new Version(versionValue);
                Version localVersion = new Version(Base.PROGRAM_VERSION);
                if (remoteVersion > localVersion)
                {
                    
                    MessageBoxResult result = MessageBox.Show("New version available. \n Do you want to download?", "Norvotos", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                    if (result == MessageBoxResult.Yes)
                    {
                        DownloadSetupFile(remoteVersion);
                    }
                }
            }
        }

        private static string DownloadVersionValue()
        {
            HttpGetRequestHelper request = new HttpGetRequestHelper();
            using (TextReader stream=request.SendRequest(VERSION_URL, null))
            {
                if (stream != null)
                {
                    // A null stream falls through to the empty string, which the caller treats as
                    // no update available.
                    return stream.ReadToEnd();
                }
            }
            return string.Empty;
        }

        private static void DownloadSetupFile(Version v)
        {
            HttpGetRequestHelper request = new HttpGetRequestHelper();
            // The file name carries the version exactly as Version.ToString renders it, so version
            // 1.2.0 asks for update_1.2.0.exe.
            string url =string.Format(FILE_URL,v.ToString());
            using (TextReader stream = request.SendRequest(url, null))
            {
                if (stream != null)
                {
                    // Reads the raw bytes under the reader so the binary setup is copied without
                    // text decoding; the helper must return a StreamReader here.
                    Stream content = ((StreamReader)stream).BaseStream;
                    // The name is appended to AppDataFolder.Path with no separator added, and
                    // FileMode.Create overwrites any earlier download.
                    string uploadPath=AppDataFolder.Path+"update.exe";
                    using (FileStream sw = new FileStream(uploadPath, FileMode.Create, FileAccess.Write))
                    {
                        int bytesSize = 0;
                        byte[] downBuffer = new byte[256];

                        while ((bytesSize = content.Read(downBuffer, 0, 256)) > 0)
                        {
                            sw.Write(downBuffer, 0, bytesSize);
                        }
                    }
                    // The setup starts only after the using block has closed the file, so it runs
                    // from a fully written file.
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = uploadPath;
                    process.Start();

                    MenuController.OnCallBack(new CallBackResult() { Code = (int)ResultCodes.ExitWithoutConfirm, Text = string.Empty });
                }
            }
        }       
    }
}

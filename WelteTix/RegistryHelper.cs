/*
 * Adds or removes a value named MellaNix under the machine-wide Run key, so that Windows starts
 * this executable at logon. Any failure is shown in a message box and the method returns false.
 * Writing under HKEY_LOCAL_MACHINE needs administrator rights, and without them the error goes to
 * the catch block.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Forms;

namespace WelteTix
{
    class RegistryHelper
    {
        private const String _startupPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        private const String _registryApplicationKey = "MellaNix";

        public static bool SetRunAtSystemStartup(bool isRun)
        {
            try
            {
                String applicationPath = System.Windows.Forms.Application.ExecutablePath;

                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(_startupPath, true))
                {
                    if (registryKey == null)
                    {
                        System.Windows.MessageBox.Show("Windows Startup registry path was not found.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);

                        return false;
                    }

                    if (isRun)
                    {
                        // The path is quoted so that a path with spaces is read as one command.
                        registryKey.SetValue(_registryApplicationKey, "\""+applicationPath+"\"", RegistryValueKind.String);
                    }
                    else
                    {
                        // DeleteValue throws if the value does not exist, so turning startup off
                        // twice ends in the catch block and returns false.
                        registryKey.DeleteValue(_registryApplicationKey);
                    }

                    return true;
                }
            }

            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                return false;
            }
        }
    }
}

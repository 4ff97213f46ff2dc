/*
 * Returns the Hyperwords folder under the user's local application data, creating it on first
 * access so callers can write into it straight away.
 */
using System;


namespace WelteTix
{
    public static class AppDataFolder
    {
        public static String Path
        {
            get
            {

                String path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Hyperwords\";

                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
    }
}

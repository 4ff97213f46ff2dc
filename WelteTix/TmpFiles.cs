/*
 * Writes text into uniquely named files in the application data folder and hands back their paths.
 * One static private instance records every file it writes in a TempFileCollection, and the
 * finalizer of that instance deletes them all together.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Text.RegularExpressions;

namespace WelteTix
{
    public static class TmpFiles
    {
        private class TmpFiles_
        {
            private TempFileCollection tempFileCollection = new TempFileCollection(AppDataFolder.Path);
            public String GetTempFileName(String fileName, String fileText)
            {
                // Characters that Windows rejects in file names are each replaced by an
                // underscore.
                Regex re = new Regex(@"[\\/:*?""<>|]");

                fileName = re.Replace(fileName, "_");

                // The current time as a file-time tick count goes before the extension, so
                // report.txt becomes report_<ticks>.txt and repeated calls rarely collide.
                String tempFileName = AppDataFolder.Path + Path.GetFileNameWithoutExtension(fileName) + @"_" + DateTime.Now.ToFileTime().ToString() + Path.GetExtension(fileName);

                tempFileCollection.AddFile(tempFileName, false);

                
                using (FileStream fileStream = File.OpenWrite(tempFileName))
                {
                    using (TextWriter tw = new StreamWriter(fileStream))
                    {
                        tw.Write(fileText);
                    }
                }
                return tempFileName;
            }
            ~TmpFiles_()
            {
                tempFileCollection.Delete();
            }
        }


        private static TmpFiles_ tmpFiles_ = new TmpFiles_();

        public static String GetTempFileName(String fileName, String fileText)
        {
            return tmpFiles_.GetTempFileName(fileName, fileText);
        }
    }
}

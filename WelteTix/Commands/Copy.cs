/*
 * Sends a menu value to Notepad, a text file, a printer or the clipboard, depending on which
 * submenu item was chosen. GetSubMenu creates the four items with Command_function set to Copy_
 * plus the target name, and Execute picks the action by matching that ending. The value is kept in
 * _value so the print handler can reach it, and printedChars carries the print position from one
 * page event to the next.
 */
using System;
using WelteTix.Settings;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

namespace WelteTix.Commands
{
    public class Copy : IMellanixSpecialMenuCommand, IMellanixCommand
    {
        /// <summary>
        /// Text from the last Execute call; document_PrintPage reads it here because the print
        /// thread is started without an argument.
        /// </summary>
        private string _value;
        /// <summary>
        /// Offset into _value where the next printed page starts; set back to 0 after the last
        /// page.
        /// </summary>
        private int printedChars = 0;

        public Copy()
        {

        }

        public object Execute(string value, CommandItem commandData, bool valueChanged, bool mouseHover)
        {
            this._value = value;

            // Hover does nothing, and every path returns null.
            if (!mouseHover)
            {
                if (commandData.Command_function.EndsWith("to Notepad"))
                {
                    ProcessStartInfo p = new ProcessStartInfo();
                    // The path comes from TmpFiles.GetTempFileName, given the current window title
                    // plus .txt and the value. Disposing the Process object afterwards releases
                    // only its handle, not the started program.
                    p.FileName = TmpFiles.GetTempFileName(MenuController.CurrentWindowTitle + ".txt", value);
                    
                    using (Process process = new Process())
                    {
                        process.StartInfo = p;
                        process.Start();
                    }
                }

                if (commandData.Command_function.EndsWith("to File"))
                {

                    // File, printer and clipboard work each run on a new STA thread, which Windows
                    // Forms dialogs and the clipboard require; Execute does not wait for these
                    // threads.
                    Thread t = new Thread(new ParameterizedThreadStart(CopyToFile));
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start(value);
                }

                if (commandData.Command_function.EndsWith("to Printer"))
                {
                    Thread t = new Thread(new ThreadStart(CopyToPrinter));
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start();
                }

                if (commandData.Command_function.EndsWith("to Clipboard"))
                {
                    Thread t = new Thread(new ParameterizedThreadStart(CopyToClipboard));
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start(value);
                }
            }

            return null;
        }

        private void CopyToFile(object value)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = "txt";
            dialog.Filter = "Text file (*.txt)|*.txt";
            dialog.AddExtension = true;
            dialog.RestoreDirectory = true;
            dialog.Title = "Where do you want to save the file?";
            dialog.InitialDirectory = @"C:/";

            // The dialog has no owner window; nothing is written unless the user confirms.
            if (dialog.ShowDialog() == DialogResult.OK)
                File.WriteAllText(dialog.FileName, value.ToString());

            dialog.Dispose();
            dialog = null;
        }

        private void CopyToPrinter()
        {
            PrintDialog printDialog = new PrintDialog();
            PrintDocument printDocument = new PrintDocument();
            printDialog.Document = printDocument;
            // Each page request is served by document_PrintPage, which prints _value from
            // printedChars onward.
            printDocument.PrintPage += new PrintPageEventHandler(document_PrintPage);

            DialogResult result = printDialog.ShowDialog();
            if (result == DialogResult.OK)
                printDocument.Print();
        }

        private void CopyToClipboard(object value)
        {
            // A null value is ignored; anything else must be a string or the cast throws.
            if(value !=null)
                Clipboard.SetText((string)value);
        }

        void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            int linesPerPage = 0;
            float yPos = 0;
            int charactersOnPage = 0;
            int bottomMargin = 0;
            int leftMargin = e.MarginBounds.Left;
            int topMargin = e.MarginBounds.Top;
            int pageHight = e.PageSettings.Bounds.Height;
            int pageWidth = e.PageSettings.Bounds.Width;
            int rightMargin = e.PageSettings.Margins.Right;
            int leftMargin2 = e.PageSettings.Margins.Left;
            int topMargin2 = e.PageSettings.Margins.Top;
            bottomMargin = e.PageSettings.Margins.Bottom;

            Brush brushOnPrint = Brushes.Black;
            using (StringFormat drawFormat = new StringFormat(StringFormatFlags.LineLimit))
            using (Font printFont = new Font("Microsoft Sans Serif", 8))
            {
                // The text area starts at the left and top margins and is narrowed by twice the
                // right margin and twice the top margin; a page 850 wide with a right margin of
                // 100 gives a width of 650.
                RectangleF drawRect = new RectangleF(leftMargin2, topMargin2, pageWidth - rightMargin*2, 
                                                     pageHight - topMargin2*2);

                // LineLimit keeps partial lines out of both the measure and the draw, so
                // charactersOnPage counts exactly the text placed on this page.
                e.Graphics.MeasureString(_value.Substring(printedChars), printFont,
                                         new SizeF(pageWidth - rightMargin*2, pageHight - topMargin2*2), 
                                         drawFormat, out charactersOnPage, out linesPerPage);

                e.Graphics.DrawString(_value.Substring(printedChars), printFont, brushOnPrint, drawRect, drawFormat);
            }
            printedChars += charactersOnPage;

            // More pages are requested until the whole string is consumed; resetting printedChars
            // lets the same object print again from the start.
            if (printedChars < _value.Length)
                e.HasMorePages = true;
            else
            {
                e.HasMorePages = false;
                printedChars = 0;
            }
        }

        #region IMellanixSpecialMenuCommand

        /// <summary>
        /// Appends four children to parent, each pointing back to it and inheriting its Condition.
        /// The labels must keep these endings for Execute to match them.
        /// </summary>
        public void GetSubMenu(ref CommandItem parent)
        {
            List<CommandItem> childs = new List<CommandItem>();

            string[] names = new string[] { "to Notepad", "to File", "to Printer", "to Clipboard" };
            foreach (string name in names)
            {
                CommandItem item = new CommandItem();
                item.Command_function = "Copy_" + name;
                item.Label = name;
                item.Parent = parent;
                item.Condition = parent.Condition;
                
                childs.Add(item);
            }
            parent.Childs.AddRange(childs);
        }

        #endregion
    }
}

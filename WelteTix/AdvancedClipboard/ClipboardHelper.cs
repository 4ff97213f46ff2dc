using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Security.Permissions;
using System.Windows;

namespace AdvancedClipboard
{
    // This class manages the clipboard 
    public class ClipboardHelper
    {
        public static bool EmptyClipboard()
        {
            return Win32ClipboardAPI.EmptyClipboard();
        }
        // Take an array of DataClip structures and place them on the clipboard
        public static bool SetClipboard(ReadOnlyCollection<DataClip> clipData)
        {
            bool ret = false;
            if (Win32ClipboardAPI.OpenClipboard(IntPtr.Zero))
            {
                ret = true;
                // Clear the clipboard so that it will be in a known state
                EmptyClipboard();

                // For each DataClip, place it in an HGLOBAL and place that on the clipboard
                IEnumerator x = clipData.GetEnumerator();
                while (x.MoveNext())
                {
                    DataClip data = (DataClip)x.Current;
                    // Get some moveable, shareable global memory
                    IntPtr hGlobal = Win32MemoryAPI.GlobalAlloc(0x2002, data.Size);
                    IntPtr hMem = Win32MemoryAPI.GlobalLock(hGlobal);
                    // Don't copy any bytes if there weren't any bytes to copy
                    if (data.Size.ToUInt32() > 0)
                    {
                        // Copies the whole buffer, so Size must be at least the buffer length.
                        Marshal.Copy(data.Buffer, 0, hMem, data.Buffer.GetLength(0));
                    }
                    Win32MemoryAPI.GlobalUnlock(hGlobal);
                    // And place the memory on the clipboard
                    Win32ClipboardAPI.SetClipboardData(data.Format, hGlobal);
                }
                // Must be closed after every format is set, or other applications cannot reach the
                // clipboard.
                Win32ClipboardAPI.CloseClipboard();
                return true;

            }
            return ret;

        }

        // Get a ReadOnlyCollection of DataClips from the clipboard, this is a ReadOnlyCollection
        // because this function should never add things directly to the clipboard, instead SetClipboard should be used
        public static ReadOnlyCollection<DataClip> GetClipboard()
        {
            List<DataClip> clipData = new List<DataClip>();
            if (Win32ClipboardAPI.OpenClipboard(IntPtr.Zero))
            { 
                uint format = 0;
                // Passing 0 starts the enumeration, and each returned format fetches the next; 0
                // ends the list.
                while ((format = Win32ClipboardAPI.EnumClipboardFormats(format)) != 0)
                {
                    // If we have a custom format get its name
                    string strClipboardFormat = "0";
                    // Anything up to the last standard format is builtin, don't try to query them
                    if (format > 14)
                    {
                        // Names longer than 100 characters are truncated.
                        StringBuilder strCustomFormat = new StringBuilder(100);
                        // Never let the Win32 ptrs hit the managed code, hide the dangerous parts
                        if (Win32ClipboardAPI.GetClipboardFormatName(format, strCustomFormat, 100) > 0)
                        {
                            strClipboardFormat = strCustomFormat.ToString();
                        }
                    }

                    // Now get some data
                    IntPtr hClip = Win32ClipboardAPI.GetClipboardData(format);
                    // Formats whose data cannot be rendered are skipped rather than stored empty.
                    if (hClip != IntPtr.Zero)
                    {
                        // Size of the data
                        UIntPtr size = Win32MemoryAPI.GlobalSize(hClip);
                        // The actual data
                        IntPtr hMem = Win32MemoryAPI.GlobalLock(hClip);
                        // Since I treat the data as raw bytes, I'll create a managed array to hold data
                        byte[] buffer = new byte[size.ToUInt32()];
                        if (size.ToUInt32() > 0)
                        {
                            // Converts to int for Marshal.Copy, so blocks of 2 GB or more throw
                            // here.
                            int sz = System.Convert.ToInt32(size.ToString());
                            Marshal.Copy(hMem, buffer, 0, sz);
                        }
                        Win32MemoryAPI.GlobalUnlock(hClip);

                        // Created a carbon copy of the clipboard format
                        DataClip data = new DataClip(format, strClipboardFormat, buffer);
                        // Cache a copy of the clipboard format, in case we can't look it up later
                        data.FormatName = strClipboardFormat;
                        clipData.Add(data);
                    }

                }
                Win32ClipboardAPI.CloseClipboard();
                // Return the ReadOnly version of the collection
                return new ReadOnlyCollection<DataClip>(clipData);
            }

            // An empty collection means the clipboard could not be opened or held no data.
            return new ReadOnlyCollection<DataClip>(clipData);
        }

        /// <summary>
        /// Places Unicode text on the clipboard from a separate STA thread,
        /// waiting at most three seconds for it to finish.
        /// </summary>
        /// <param name="text"></param>
        public static void SetText(string text)
        {
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(setText));
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start(text);
            // The caller waits at most 3000 ms; after that the STA thread keeps running on its
            // own.
            thread.Join(3000);
        }
        private static void setText(Object obj)
        {
            // A WPF clipboard call needs an STA thread, which is why it runs here rather than on
            // the caller's thread.
            System.Windows.Clipboard.SetText(obj as string, TextDataFormat.UnicodeText);
        }
    }
}

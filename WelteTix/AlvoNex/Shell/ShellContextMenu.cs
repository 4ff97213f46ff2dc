using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlvoNex.Shell
{
    /// <summary>
    /// The Windows shell's own context menu for files of one folder. Windows only.
    /// </summary>
    public class ShellContextMenu
    {
        #region Shell interfaces
        [ComImport, Guid("000214E6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IShellFolder
        {
            void ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, out uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);
            void EnumObjects();
            void BindToObject(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppv);
            void BindToStorage();
            void CompareIDs();
            void CreateViewObject();
            void GetAttributesOf();
            void GetUIObjectOf(IntPtr hwndOwner, uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl, [In] ref Guid riid, IntPtr rgfReserved, [MarshalAs(UnmanagedType.Interface)] out object ppv);
        }

        [ComImport, Guid("000214E4-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IContextMenu
        {
            [PreserveSig]
            int QueryContextMenu(IntPtr hmenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);
            void InvokeCommand(ref CMINVOKECOMMANDINFO pici);
        }

        [StructLayout(LayoutKind.Sequential)]
        struct CMINVOKECOMMANDINFO
        {
            public int cbSize;
            public int fMask;
            public IntPtr hwnd;
            public IntPtr lpVerb;
            public IntPtr lpParameters;
            public IntPtr lpDirectory;
            public int nShow;
            public int dwHotKey;
            public IntPtr hIcon;
        }

        static Guid IID_IShellFolder = new Guid("000214E6-0000-0000-C000-000000000046");
        static Guid IID_IContextMenu = new Guid("000214E4-0000-0000-C000-000000000046");
        const uint CMD_FIRST = 1;
        const uint CMD_LAST = 0x7FFF;
        const uint TPM_RETURNCMD = 0x0100;
        const int SW_SHOWNORMAL = 1;

        [DllImport("shell32.dll")]
        static extern int SHGetDesktopFolder(out IShellFolder ppshf);

        [DllImport("user32.dll")]
        static extern IntPtr CreatePopupMenu();

        [DllImport("user32.dll")]
        static extern bool DestroyMenu(IntPtr hMenu);

        [DllImport("user32.dll")]
        static extern uint TrackPopupMenuEx(IntPtr hmenu, uint fuFlags, int x, int y, IntPtr hwnd, IntPtr lptpm);
        #endregion

        /// <summary>
        /// Shows the menu at screenPoint and runs the chosen command. All files are taken from the
        /// folder of the first one.
        /// </summary>
        public void ShowContextMenu(FileInfo[] files, Point screenPoint)
        {
            NativeWindow owner = new NativeWindow();
            owner.CreateHandle(new CreateParams());
            IntPtr menu = CreatePopupMenu();
            IntPtr[] pidls = new IntPtr[files.Length];
            try
            {
                IShellFolder desktop;
                SHGetDesktopFolder(out desktop);
                uint eaten, attributes = 0;
                IntPtr folderPidl;
                desktop.ParseDisplayName(owner.Handle, IntPtr.Zero, files[0].DirectoryName, out eaten, out folderPidl, ref attributes);
                object folder;
                desktop.BindToObject(folderPidl, IntPtr.Zero, ref IID_IShellFolder, out folder);
                Marshal.FreeCoTaskMem(folderPidl);
                for (int i = 0; i < files.Length; i++)
                {
                    ((IShellFolder)folder).ParseDisplayName(owner.Handle, IntPtr.Zero, files[i].Name, out eaten, out pidls[i], ref attributes);
                }
                object menuObject;
                ((IShellFolder)folder).GetUIObjectOf(owner.Handle, (uint)pidls.Length, pidls, ref IID_IContextMenu, IntPtr.Zero, out menuObject);
                IContextMenu contextMenu = (IContextMenu)menuObject;
                contextMenu.QueryContextMenu(menu, 0, CMD_FIRST, CMD_LAST, 0);
                uint command = TrackPopupMenuEx(menu, TPM_RETURNCMD, screenPoint.X, screenPoint.Y, owner.Handle, IntPtr.Zero);
                if (command >= CMD_FIRST)
                {
                    CMINVOKECOMMANDINFO info = new CMINVOKECOMMANDINFO();
                    info.cbSize = Marshal.SizeOf(typeof(CMINVOKECOMMANDINFO));
                    info.hwnd = owner.Handle;
                    info.lpVerb = (IntPtr)(command - CMD_FIRST);
                    info.nShow = SW_SHOWNORMAL;
                    contextMenu.InvokeCommand(ref info);
                }
            }
            finally
            {
                foreach (IntPtr pidl in pidls)
                {
                    Marshal.FreeCoTaskMem(pidl);
                }
                DestroyMenu(menu);
                owner.DestroyHandle();
            }
        }
    }
}

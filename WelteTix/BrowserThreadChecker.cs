/*
 * Opens a destination in the default browser on a background thread, then shows, minimizes,
 * maximizes or places that browser's window. BrowserThreadChecker wraps the arguments in a
 * CommandContainer and hands it to its own thread, whose Check entry point just calls the
 * container's Run. Run starts the browser, looks up its window handle and passes that handle to
 * the user32 calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using WelteTix.Forms;

namespace WelteTix
{
	public class BrowserThreadChecker
	{
		/// <summary>
		/// Private members
		/// </summary>
		private Thread _checkerThread = new Thread(Check);


		public BrowserThreadChecker()
		{
			// As a background thread it does not keep the process alive on exit.
			_checkerThread.IsBackground = true;
			_checkerThread.Priority = ThreadPriority.BelowNormal;
		}

		public void Run(int command, int X, int Y, string dest, int width, int height)
		{
			CommandContainer cmd = new CommandContainer(command, X, Y, dest, width, height);
			_checkerThread.Start(cmd);
		}

		static void Check(object data)
		{
			CommandContainer cmd = data as CommandContainer;
			cmd.Run();
		}
	}

	public class CommandContainer
	{
		/// <summary>
		/// Command
		/// </summary>
		#region Command
		public const int SW_NONE = -1;
		public const int SW_SHOWMINIMIZED = 2;
		public const int SW_SHOWMAXIMIZED = 3;
		#endregion

		/// <summary>
		/// Private members
		/// </summary>
		#region Private members
		private string _dest;
		private int _command;
		private int _X;
		private int _Y;
		private int _Width;
		private int _Height;
		#endregion

		#region MoveCursors
		[DllImport("user32.dll")]
		private static extern bool MoveWindow(IntPtr hWnd, int X, int Y,
			 int nWidth, int nHeight, bool bRepaint);

		[DllImport("user32.dll")]
		private static extern bool UpdateWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		#endregion

		public CommandContainer(int command, int X, int Y, string dest, int width, int height)
		{
			_command = command;
			_Width = width;
			_Height = height;
			_X = X;
			_Y = Y;
			_dest = dest;
		}


		public void Run()
		{
			IntPtr browserHandle = IntPtr.Zero;
			string browser = frmMiniBrowser.getDefaultBrowser();

			frmMiniBrowser.StartBrowser(_dest);
			browserHandle = frmMiniBrowser.GetBrowserHWND(browser);

			// SW_NONE means restore the window to normal (show flag 1), then move and resize it to
			// the stored bounds. Any other command is used as the ShowWindow flag itself, and the
			// bounds are ignored.
			if (_command == SW_NONE)
			{
				if (browserHandle != IntPtr.Zero)
				{
					ShowWindow(browserHandle, 1);
					MoveWindow(browserHandle, _X, _Y, _Width, _Height, true);
					UpdateWindow(browserHandle);
				}
			}
			else
			{
				if (browserHandle != IntPtr.Zero)
				{
					ShowWindow(browserHandle, _command);
				}
			}
		}
	}


}

using System;
using System.Windows.Forms;

namespace Priveren.InstallUtils
{
	/// <summary>
	/// Wraps the setup script's window handle so a page can be shown modal to it.
	/// </summary>
	public class Win32Window : IWin32Window
	{
		private IntPtr m_hWnd;

		public Win32Window(IntPtr hWnd)
		{
			m_hWnd = hWnd;
		}

		public IntPtr Handle
		{
			get { return m_hWnd; }
		}
	}
}

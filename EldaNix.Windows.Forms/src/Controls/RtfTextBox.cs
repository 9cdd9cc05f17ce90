using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.Controls
{
	/// <summary>
	/// RichTextBox that uses the RichEdit 5.0 window class when it is available.
	/// </summary>
	public class RtfTextBox : RichTextBox
	{
		private const int WS_EX_TRANSPARENT = 0x20;

		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto)]
		private static extern IntPtr LoadLibrary(string lpFileName);

		/// <summary>
		/// Constructor
		/// </summary>
		public RtfTextBox()
		{
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				try
				{
					// RICHEDIT50W is used only when msftedit.dll loads. Otherwise, or if loading
					// throws, the base window class is kept.
					if (LoadLibrary("msftedit.dll") != IntPtr.Zero)
					{
						cp.ClassName = "RICHEDIT50W";
						cp.ExStyle = WS_EX_TRANSPARENT;
					}
				}
				catch
				{ }
				return cp;
			}
		}
	}
}

/*
 * A TextBox that carries a control definition plus minimum value, maximum value and minimum length
 * settings for other code to read; it applies none of them itself.
 */
using System.Windows.Forms;
using Lormevan.OXE.Dialogs;

namespace Lormevan.OXE.Controls.OxeWindow
{
	public class TextBoxOxe : TextBox
	{
		private int minValue;

		private int maxValue;

		private int minLength;

		public frmOxeWindow.OxeWindowDefinition.OxeWindowsControlDefinition.TextBoxControlInfo Definition { get; set; }

		public int MinValue
		{
			get
			{
				return minValue;
			}
			set
			{
				minValue = value;
			}
		}

		public int MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				maxValue = value;
			}
		}

		public int MinLength
		{
			get
			{
				return minLength;
			}
			set
			{
				minLength = value;
			}
		}

		/// <summary>
		/// -1 is the value each limit holds until a caller assigns one.
		/// </summary>
		public TextBoxOxe()
		{
			minValue = -1;
			maxValue = -1;
			minLength = -1;
		}
	}
}

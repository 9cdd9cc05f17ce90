using System.Drawing;
using EldaNix.Types.Enums;

namespace EldaNix.Graphics.Calendar
{
	/// <summary>
	/// Defines an structure allowing to link a legend text to a customized cell format.
	/// </summary>
	public struct DaysSelectedTexts
	{
		/// <summary>
		/// The behaviour of the cell when selected.
		/// </summary>
		public DaysSelected Day;
		/// <summary>
		/// The text linked to the day behaviour.
		/// </summary>
		public string       Text;
	}
}

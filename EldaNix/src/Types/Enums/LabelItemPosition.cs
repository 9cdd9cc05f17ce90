using System;
namespace EldaNix.Types.Enums
{
	/// <summary>
	/// Names where an item sits on a label, from Top at 1 to Bottom at 5, with None as zero.
	/// </summary>
	[Serializable()]
	public enum LabelItemPosition
	{
		None = 0x00,
		Top = 0x01,
		Upper = 0x02,
		Center = 0x03,
		Lower = 0x04,
		Bottom = 0x05
	}
}

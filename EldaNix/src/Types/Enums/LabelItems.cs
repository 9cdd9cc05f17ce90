/*
 * Serializable flags that pick which items are printed on a label.
 */
using System;
namespace EldaNix.Types.Enums
{
	[Serializable()]
	[Flags()]
	public enum LabelItems
	{
		/// <summary>
		/// The eight items take one bit each from 0x01 to 0x80, so all of them together make 0xFF.
		/// </summary>
		None                        = 0x0000,
		Date                        = 0x0001,
		Logo                        = 0x0002,
		VisitorName                 = 0x0004,
		VisitorCompany              = 0x0008,
		VisitorCategory             = 0x0010,
		RecipientName               = 0x0020,
		RecipientCompany            = 0x0040,
		Barcode                     = 0x0080,
	}
}

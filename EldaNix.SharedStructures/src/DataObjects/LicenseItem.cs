/*
 * Holds one licence item type with its maximum and current values; the default is Undefined with
 * both values at 0, and nothing compares current against maximum.
 */
using System;

namespace EldaNix.SharedStructures.DataObjects
{
	using EldaNix.Types.Enums;

	[System.Serializable()]
	public class LicenseItem
	{
		public LicenseItemType ItemType;
		public int MaxValue;
		public int CurrentValue;

		public LicenseItem() : this(LicenseItemType.Undefined, 0, 0) { }

		public LicenseItem(LicenseItemType type,
		  int maxValue,
		  int currentValue)
		{
			ItemType = type;
			MaxValue = maxValue;
			CurrentValue = currentValue;
		}
	}
}

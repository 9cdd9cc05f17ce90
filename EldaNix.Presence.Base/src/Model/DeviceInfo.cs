namespace EldaNix.Presence.Base.Model
{
	/// <summary>
	/// Simple container class to hold information about a device profile item.
	/// </summary>
	public class DeviceInfo
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <remarks>
		/// Initializes instance using the defaults for each constructor property.
		/// </remarks>
		public DeviceInfo() : this(Enums.StatusType.None, Enums.DeviceActions.None) { }

		/// <summary>
		/// Initialized constructor.
		/// </summary>
		/// <param name="type">The device type want to define this as.</param>
		/// <param name="action">Any actions the endpoint should take on this type of device.</param>
		public DeviceInfo(Enums.StatusType type, Enums.DeviceActions action)
		{
			// The parameterless constructor passes None for both values.
			DeviceType = type;
			DeviceActions = action;
		}

		/// <summary>
		/// Type and actions are independent; either may be None.
		/// </summary>
		public Enums.StatusType DeviceType { get; set; }
		public Enums.DeviceActions DeviceActions { get; set; }

		public override string ToString()
		{
			return string.Format("DeviceInfo:{0}/{1}", DeviceType, DeviceActions);
		}
	}
}

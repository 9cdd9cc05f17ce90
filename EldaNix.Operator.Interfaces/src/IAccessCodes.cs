namespace EldaNix.Operator.Interfaces
{
	/// <summary>
	/// Specifies a natural phone number (Area, Trunk, etc.)
	/// </summary>
	public interface IAccessCodes
	{
		/// <summary>
		/// Gets or sets the international code for the location of the call origin.
		/// </summary>
		string International
		{
		  // These codes are plain strings, so leading zeros and plus signs are kept as entered.
		  get; set;
		}
		/// <summary>
		/// Gets or sets the country call origin numer.
		/// </summary>
		string Country
		{
		  get; set;
		}
		/// <summary>
		/// Gets or sets the area call origin numer.
		/// </summary>
		string Area
		{
		  get; set;
		}
		/// <summary>
		/// Gets or sets the trunk call origin numer.
		/// </summary>
		string Trunk
		{
		  get; set;
		}
	}

	/// <summary>
	/// Specifies information about configured contact-element toggle.
	/// </summary>
	public interface IContactCenterAgentState
	{
		/// <summary>
		/// Gets or sets the current preset of available actions for inbound calls.
		/// </summary>
		Enums.ContactCenterAgentState Inbound
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the current preset of available actions for outbound calls.
		/// </summary>
		Enums.ContactCenterAgentState Outbound
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the identifier of the current inbound call.
		/// </summary>
		int InboundCallId
		{
			// Call IDs follow the same -1-for-unset convention as elsewhere where callers use it.
			// Nothing here enforces it.
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the identifier of the current outbound call.
		/// </summary>
		int OutboundCallId
		{
			get;
			set;
		}
	}
}

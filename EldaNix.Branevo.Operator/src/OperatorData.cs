/*
 * Exposes a PresenceUser as IOperatorData, and returns fallback values while no user is attached.
 */
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.SharedStructures.DataObjects;
using EldaNix.SystemInfo;
using EldaNix.Branevo.Operator;
using EldaNix.Diagnostics;

internal class OperatorData : IOperatorData
{
	#region variables / constructor

	/// <summary>
	/// The constructor leaves this null. Until it is set, the text properties return empty strings
	/// and TellusID returns -1.
	/// </summary>
	internal PresenceUser Data;

	#region Public variables

	public string Email => Data != null ? Data.Email : "";

	public string FirstName => Data != null ? Data.FirstName : "";

	public string LastName => Data != null ? Data.LastName : "";

	public long TellusID => Data != null ? Data.UserID : -1;

	public string Timezone => Data != null ? Data.TimezoneName : "";

	public string Username => Data != null ? Data.Username : "";

	#endregion

	public OperatorData()
	{
	}

    #endregion
}

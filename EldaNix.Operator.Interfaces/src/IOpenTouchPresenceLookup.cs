namespace EldaNix.Operator.Interfaces
{
    using Enums;

    /*
     * Declaration and properties of the EventSink.RequestPresenceStateByNumber Event
     */ 
    
	/// <summary>
	/// Allows the lookup (as a command) for the presence state of a given number during telephony
	/// </summary>
	public interface IOpenTouchPresenceLookup
	{
		/// <summary>
		/// Phone number to determine the presence state for. This can be a phone number or a common phone number, 
		/// so there is no restriction on the format. Servers normalizing the number to E.164 and comparing it to the S0-values
		/// in the database will be diadvantaged since the phone may send "69" (prefix for outgoing calls on telephone systems) and this might fail!
		/// </summary>
		string Number
		{ 
			// The number is passed on unnormalized, including any trunk or outside-line prefix the
			// phone added.
			get;
			set;
		}

		/// <summary>
		/// Call action this request is for. This can either be a simple lookup for a a call (default) or a lookup in-conversion with a call (user state = on the phone)
		/// </summary>
		PresenceLookupPurpose Purpose
		{
			get;
			set;
		}

		/// <summary>
		/// Identifier for the call (only needed if the event is used to determine the presence state for a call and not arbitrary queries)! 
		/// Set to -1 to have no identifier assigned!
		/// </summary>
		int CallId
		{
			// -1 means the lookup is not tied to a call.
			get;
			set;
		}
	}

}

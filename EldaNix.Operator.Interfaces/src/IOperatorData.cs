namespace EldaNix.Operator.Interfaces
{
	/*
	 * Struktur, um den Daten über den Operator, für den der TapMap gestartet ist zu kapseln
	 */ 

	/// <summary>
	/// Struktur, die die wichtigsten Infos, die der NIMacUser (ITelephoneEvent-Implementation) by default zurückgibt anzeigt (für SMS Templates im Configurator)
	/// </summary>
    /// <remarks>
    /// Used to read the operator details for the configuration of messages
    /// </remarks>
	public interface IOperatorData
    {
        string Email { get; }
        string FirstName { get; }
        /// <summary>
        /// The numeric user ID, kept separate from the login name in Username.
        /// </summary>
        long TellusID { get; }
        string LastName { get; }
        string Username { get; }
        string Timezone { get; }
    }
}

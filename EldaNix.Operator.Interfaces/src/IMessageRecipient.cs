namespace EldaNix.Operator.Interfaces
{
	/// <summary>
	/// Base interface for recipient details
	/// </summary>
	public interface IMessageRecipient
	{
		/// <summary>
		/// Recipients UserID
		/// </summary>
		long UserId
		{
			// Recipients are identified by ID. The name is for display only.
			get;
			set;
		}

		/// <summary>
		/// Name of the recipient
		/// </summary>
		string Name
		{
			get;
			set;
		}
	}
}

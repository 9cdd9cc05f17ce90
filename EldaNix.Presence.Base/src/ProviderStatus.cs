namespace EldaNix.Presence.Base
{
	/// <summary>
	/// Status a presence provider reports to its host. With <see cref="Custom"/> the status
	/// text travels in the custom message.
	/// </summary>
	public enum ProviderStatus
	{
		Custom
	}
}

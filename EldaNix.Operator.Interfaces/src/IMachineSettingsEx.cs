using EldaNix.Operator.Interfaces.Enums;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EldaNix.Operator.Interfaces
{
	/// <summary>
	/// Describes the extended Machine Settings (as a struct)
	/// </summary>
	public interface IMachineSettingsEx : System.ICloneable
	{
		/// <summary>
		/// Gets or sets the debug log level (global option)
		/// </summary>
		LogLevels LogLevel
		{
			// This level applies globally, not per plugin.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a flag that indicates whether switching to call or to contact instead should be used (number or identifier only) on the phone
		/// </summary>
		bool EnableCallTo
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a flag that indicates whether the plugin chain should be handled on the client or on the PAM
		/// </summary>
		bool EnablePamTo
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the url of the presence service to support presence server athentication
		/// </summary>
		string PresenceServiceHost
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the contact card items
		/// </summary>
		List<IContactCardItem> ContactCardItems
		{
			// The list reference can be replaced as a whole. Clone implementations decide whether
			// the items are copied.
			get;
			set;
		}

	}

}

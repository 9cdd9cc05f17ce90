using System.Collections.Generic;

namespace EldaNix.Operator.Interfaces
{
	/*
	 * Beschreibung aller Eigenschaften, die vom NIMacConfigurator/MacChannel_Telephony dem MX verfügbar gemacht werden müssen 
	 * (die MachineSettings)
	 */ 

	/// <summary>
	/// Beschreibt die MachineSettings
	/// </summary>
	public interface IMachineSettings
	{
		#region Common Properties

		/// <summary>
		/// Der letzte Calldata-Handler, den diese Maschine geladen hat (file://channel/TelephonyOnTopp.dll etc.)
		/// </summary>
		string LastLoadedCallhandler
		{
			// Read-only, so consumers can inspect the last loaded handler but not replace it.
			get;
		}

		/// <summary>
		/// Flag, das festlegt, ob der Benutzer auf dem Arbeitsplatz mehrere Applikationen starten darf
		/// </summary>
		bool AllowMultipleInstances
		{
			get;
		}

		/// <summary>
		/// Flag, das angibt, ob der PAM verwendet wird
		/// </summary>
		bool PAMEnabled
		{
			get;
			set;
		}

		/// <summary>
		/// Adresse des PAM-Servers
		/// </summary>
		string PAMServer
		{
			get;
			set;
		}

		/// <summary>
		/// Flag, ob der PAM zwingend über HTTPS erreichbar sein muss
		/// </summary>
		bool PAMRequiresHTTPS
		{
			get;
			set;
		}

		/// <summary>
		/// -Host wird nicht mehr geladen!
		/// </summary>
		string PCXHost
		{
			// Kept on the interface so implementations still compile, even though the value is not
			// loaded anymore.
			get;
			set;
		}

		/// <summary>
		/// -Port wird nicht mehr geladen!
		/// </summary>
		int PCXPort
		{
			get;
			set;
		}

		/// <summary>
		/// Gibt an, ob der PAM beim Suchen den Vornamen vor dem Nachnamen durchsuchen soll
		/// </summary>
		bool SearchByFirstnameFirst
		{
			get;
			set;
		}

		/// <summary>
		/// Adresse des Servers, auf dem der läuft (Der Port wird vom Channel_Presence auf Basis des Protokolls ermittelt!)
		/// </summary>
		string PresenceServerHost
		{
			get;
			set;
		}

		/// <summary>
		/// Enumeration, enthält die vorhandenen Message-Vorlagen
		/// </summary>
		List<IMessageTemplate> MessageTemplates
		{
			get;
			set;
		}

		/// <summary>
		/// Dictionary, das die Zuordnungen der Result-Zuordnungen (analog UDResultColumn-Element/TApplication.UDResultColumn) enthält
		/// </summary>
		Dictionary<int, int> UDResultColumns
		{
			// Maps one result column index to another. Keys are unique, so each source column has
			// exactly one target.
			get;
			set;
		}
		#endregion
	}
}

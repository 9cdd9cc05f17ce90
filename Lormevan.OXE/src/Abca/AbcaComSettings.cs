using System;
using System.Collections.Generic;

namespace Lormevan.OXE.Abca
{
	/// <summary>
	/// Implements the methods associated with the abcacom settings management.
	/// </summary>
	public class AbcaComSettings : ICloneable
	{
		/// <summary>
		/// L2 protocol state read from the primary access registry key.
		/// default value = Off
		/// </summary>
		internal AbcaComRegistry.L2ProtocolState L2Protocol { get; set; }

		/// <summary>
		/// <para>Trace Niveaux</para>
		/// <para>AbcaComTraceLevels.None,</para>
		/// <para>AbcaComTraceLevels.UA_Debug,</para>
		/// <para>AbcaComTraceLevels.Out_Buffer,</para>
		/// <para>AbcaComTraceLevels.Inc_Buffer,</para>
		/// <para>AbcaComTraceLevels.Abca_Funct,</para>
		/// <para>AbcaComTraceLevels.Abca_RxTxMsg,</para>
		/// <para>AbcaComTraceLevels.Ethernet,</para>
		/// <para>AbcaComTraceLevels.UA_RxTxMsg,</para>
		/// <para>AbcaComTraceLevels.IP_Msg
		/// </para>
		/// </summary>
		internal AbcaComRegistry.AbcaComTraceLevels TraceLevels { get; set; }

		/// <summary>
		/// Filled from the TFTP Address value; the two optional hosts come from Opt1 and Opt2.
		/// </summary>
		public string LegacyHostName { get; set; }
		public string LegacyHostnameOptional1 { get; set; }
		public string LegacyHostnameOptional2 { get; set; }

		/// <summary>
		/// Kept as a string because Convert.ToString accepts whatever registry type the value has.
		/// </summary>
		public string LegacyDeviceNumber { get; set; }


		/// <summary>
		/// Not read or written by the registry code; the constructor starts it empty rather than
		/// null.
		/// </summary>
		public List<SettingsDeviceInfo> Devices { get; set; }

		/// <summary>
		/// Initialize a new instance of the <see cref="AbcaComSettings"/> class.
		/// </summary>
		public AbcaComSettings()
		{
			TraceLevels = AbcaComRegistry.AbcaComTraceLevels.None;

			L2Protocol = AbcaComRegistry.L2ProtocolState.Off;

			Devices = new List<SettingsDeviceInfo>();

			LegacyHostName = string.Empty;
			LegacyHostnameOptional1 = string.Empty;
			LegacyHostnameOptional2 = string.Empty;
			LegacyDeviceNumber = string.Empty;
			ComportIndex = 0;
            AbcaComPath = string.Empty;
        }

		/// <summary>
		/// Taken from the Port value; zero when absent.
		/// </summary>
		public int ComportIndex { get; set; }

        public string AbcaComPath { get; set; }
        #region ICloneable Members

        object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Summary description for Clone.
		/// </summary>
		/// <returns></returns>
		public AbcaComSettings Clone()
		{
			// Shallow copy: the clone shares the same Devices list, so adding or removing devices
			// on either object affects both. Strings and enums are unaffected.
			return (AbcaComSettings) this.MemberwiseClone();
		}

		#endregion
	}
}

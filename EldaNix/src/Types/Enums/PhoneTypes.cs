namespace EldaNix.Types.Enums
{
    /// <summary>
    /// Ranges group devices: PCX below 1000, public 1000 to 1999, voicemail groups at 2000, netcams
    /// at 3000. A range check on the number classifies a device, so new values must fall in their
    /// group's range.
    /// </summary>
    public enum PhoneTypes
    {
        None = 0,

        #region Telephony (0 - 2999)

        #region PCX Devices (0 - 999)
        PcxOther = 1,
        Other = PcxOther,
        PcxExtension = 2,
        PcxDect = 3,
        PcxMobileExtension = 4,
        #endregion

        #region PCX Devices (100 - 199)
        PcxFax = 100,
        PcxModem = 101,
        PcxPager = 102, // Generic pagers
        #endregion

        #region PCX Devices (200 - 299)
        PcxCallCenterAgent = 200,
        #endregion

        #region PCX Devices (300 - 399)
        PcxHuntingGroup = 300,
        #endregion

        /// <summary>
        /// Last PCX value: numbers of types below it are shown as dialled, from it up they are formatted.
        /// </summary>
        TransferCode = 999,

        #region Public Devices (1000 - 1999)
        PubOther = 1000,
        External = PubOther,
        PubHome = 1001,
        PubMobile = 1002,
        Cellphone = PubMobile,
        #endregion

        #region Public Voice Devices (1100 - 1199)
        PubFax = 1100,
        Fax = PubFax,
        PubModem = 1101,
        PubPager = 1102, // Generic pagers
        #endregion

        /// <summary>
        /// Sits outside both PCX and public ranges but still in the telephony block below 3000.
        /// </summary>
        VoicemailGroupNb = 2000,

        #endregion

        Netcam = 3000
    }
}

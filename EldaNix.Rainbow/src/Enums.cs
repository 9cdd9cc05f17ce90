namespace EldaNix.Rainbow.Enums
{
    // The Converter parses the SDK's texts into these by member name, ignoring case; None is the
    // fallback for an empty or unknown text.

    public enum ContactType
    {
        None,
        Home,
        Rainbow,
        Work,
        Other,
        Professional
    }

    public enum DeviceType
    {
        None,
        Fax,
        LandLine,
        Mobile,
        Other,
        Desk,
        MobilePersonal,
        MobileProfessional
    }

    public enum PresenceLevel
    {
        None,
        Online,
        Away,
        Busy,
        Dnd,
        DoNotDisturb,
        Invisible,
        Offline
    }

    public enum PresenceDetails
    {
        None,
        Undefined,
        Away,
        Invisible,
        BusyPhone,
        BusyMeeting,
        BusyDoNotDisturb,
        BusyOther,
        OfflineRestrictVC
    }

    public enum PhonePresence
    {
        None,
        ServiceInitiated,
        ConnectionCleared,
        Established,
        NotAvailable,
        OnTelephony,
        InMeeting,
        OnMobilephone
    }

    public enum FavoriteType
    {
        None,
        User,
        Room
    }

    public enum ConversationType
    {
        None,
        User,
        Room
    }

    public enum CallState
    {
        None,
        Active
    }

    public enum CallType
    {
        None,
        WebRtcConference,
        Phone,
        WebRtcP2P
    }

    public enum LogState
    {
        None,
        Answered,
        Failed,
        Missed
    }

    public enum ReceiptType
    {
        None,
        ClientRead,
        ClientReceived,
        ServerReceived
    }

    /// <summary>
    /// What a directory search looks in (RainbowHandler.Search): Device the names, Bot the phone numbers,
    /// CompanyContact the company, Room the job title, Bubble the contact id, Channel the tags.
    /// </summary>
    public enum SearchType
    {
        SearchTypeDevice,
        SearchTypeBot,
        SearchTypeCompanyContact,
        SearchTypeRoom,
        SearchTypeBubble,
        SearchTypeChannel
    }

    /// <summary>
    /// How a search value matches: Partial anywhere, Exact whole, Prefix at the start, Tokenized every word
    /// of the value anywhere.
    /// </summary>
    public enum SearchFilter
    {
        SearchFilterPartial,
        SearchFilterExact,
        SearchFilterPrefix,
        SearchFilterTokenized
    }
}

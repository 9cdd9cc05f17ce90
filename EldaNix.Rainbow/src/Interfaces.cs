using EldaNix.Rainbow.Enums;
using System;
using System.Collections.Generic;
using System.Net;

namespace EldaNix.Rainbow.Interfaces
{
    /// <summary>
    /// Host, ApplicationId and ApplicationKey open the SDK session; a null Credentials signs in
    /// with no user name or password.
    /// </summary>
    public interface IRainbowSettings
    {
        string Host { get; set; }
        string ApplicationId { get; set; }
        string ApplicationKey { get; set; }
        NetworkCredential Credentials { get; set; }
        /// <summary>
        /// A null or empty ProxyUrl means no proxy, and ProxyCredentials is then not used.
        /// </summary>
        string ProxyUrl { get; set; }
        NetworkCredential ProxyCredentials { get; set; }
    }

    public interface IRainbowContact
    {
        /// <summary>
        /// RainbowHandler keys its last-known presences by this Id; a contact with a null Id never
        /// gets a presence on search results.
        /// </summary>
        string Id { get; }
        string DisplayName { get; }
        string Title { get; }
        string FirstName { get; }
        string LastName { get; }
        string NickName { get; }
        string JobTitle { get; }
        /// <summary>
        /// Compared with the signed-in user's CompanyId to decide whether urgent messages are
        /// allowed.
        /// </summary>
        string CompanyId { get; }
        string CompanyName { get; }
        string Country { get; }
        string Language { get; }
        string State { get; }
        string Timezone { get; }
        /// <summary>
        /// The handler finds a contact by LoginEmail or by any Emails entry, ignoring case.
        /// </summary>
        string LoginEmail { get; }
        string Jid_im { get; }
        string Jid_tel { get; }
        string Jid_password { get; }
        bool GuestMode { get; }
        bool IsADSearchAvailable { get; }
        bool IsInDefaultCompany { get; }
        bool IsTerminated { get; }
        bool ShowPresence { get; }
        DateTime LastAvatarUpdateDate { get; }
        DateTime LastOfflineMailReceivedDate { get; }
        DateTime LastUpdateDate { get; }
        List<IRainbowPhoneNumberInfo> PhoneNumbers { get; }
        List<IRainbowCalendar> Calendars { get; }
        List<IRainbowEmailInfo> Emails { get; }
        List<string> Tags { get; }
        /// <summary>The last known presence (set on search results), or null.</summary>
        IRainbowPresence Presence { get; }
        byte[] Avatar { get; }
    }

    public interface IRainbowPhoneNumberInfo
    {
        string PhoneNumberId { get; }
        string Number { get; }
        string NumberE164 { get; }
        string ShortNumber { get; }
        string InternalNumber { get; }
        string VoiceMailNumber { get; }
        string Country { get; }
        string DeviceName { get; }
        DeviceType DeviceType { get; }
        string PbxId { get; }
        string SystemId { get; }
        bool IsVisibleByOthers { get; }
        bool IsFromSystem { get; }
    }

    public interface IRainbowEmailInfo
    {
        string Email { get; }
        ContactType Type { get; }
    }

    public interface IRainbowCalendar
    {
        string Email { get; }
        bool Enabled { get; }
    }

    public interface IRainbowPresence
    {
        /// <summary>
        /// The contact this presence belongs to; the handler stores presences per contact Id, the
        /// latest replacing the one before.
        /// </summary>
        IRainbowContact Contact { get; }
        string Resource { get; }
        DateTime Date { get; }
        PresenceLevel PresenceLevel { get; }
        PresenceDetails PresenceDetails { get; }
        PhonePresence PhonePresence { get; }
        /// <summary>A level set until a given time, or null.</summary>
        IRainbowPresenceCalendar PresenceCalendar { get; }
    }

    public interface IRainbowPresenceCalendar
    {
        DateTime Until { get; }
        PresenceLevel PresenceLevel { get; }
        PresenceDetails PresenceDetails { get; }
    }

    public interface IRainbowMessage
    {
        IRainbowContact Contact { get; }
        string Id { get; }
        DateTime Date { get; }
        string FromJid { get; }
        string FromResource { get; }
        string FromBubbleJid { get; }
        string ToJid { get; }
        string Subject { get; }
        string Lang { get; }
        string Content { get; }
        List<IRainbowMessageAlternativeContent> AlternativeContent { get; }
        string BubbleEvent { get; }
        IRainbowCallLogAttachment CallLogAttachment { get; }
        IRainbowFileAttachment FileAttachment { get; }
        ReceiptType Receipt { get; }
        string ReplaceId { get; }
        IRainbowReplyMessage ReplyMessage { get; }
    }

    public interface IRainbowMessageAlternativeContent
    {
        string Type { get; }
        string Content { get; }
    }

    public interface IRainbowCallLogAttachment
    {
        CallType Type { get; }
        LogState State { get; }
        int Duration { get; }
        string Caller { get; }
        string Callee { get; }
    }

    public interface IRainbowFileAttachment
    {
        string Id { get; }
        string Name { get; }
        string MimeType { get; }
        long Size { get; }
    }

    public interface IRainbowReplyMessage
    {
        string Id { get; }
        string Stamp { get; }
    }

    public interface IRainbowUserTyping
    {
        IRainbowContact Contact { get; }
        IRainbowConversation Conversation { get; }
        bool IsTyping { get; }
    }

    public interface IRainbowConversation
    {
        string Id { get; }
        ConversationType Type { get; }
        string PeerId { get; }
        string Jid_im { get; }
        string Name { get; }
        string Topic { get; }
        string LastMessageText { get; }
        DateTime LastAvatarUpdateDate { get; }
        DateTime CreationDate { get; }
        DateTime LastMessageDate { get; }
        IRainbowCallInfo Call { get; }
        bool Mute { get; }
        int UnreadMessageNumber { get; }
        int UnreceivedMessageNumber { get; }
    }

    public interface IRainbowCallInfo
    {
        CallState State { get; }
        int Duration { get; }
    }

    public interface IRainbowFavorite
    {
        string Id { get; }
        FavoriteType Type { get; }
        string PeerId { get; }
        int Position { get; }
    }

    /// <summary>
    /// Optional location sent along with a message; null sends none.
    /// </summary>
    public interface IRainbowGeolocation
    {
        double Altitude { get; }
        string Datum { get; }
        double Latitude { get; }
        double Longitude { get; }
    }

    /// <summary>
    /// Of the four lists, only entries of Contacts get a presence attached by
    /// RainbowHandler.Search.
    /// </summary>
    public interface IRainbowContactSearchResponse
    {
        List<IRainbowContact> Contacts { get; }
        List<IRainbowDirectoryContact> DirectoryContacts { get; }
        List<IRainbowO365Contact> O365Contacts { get; }
        List<IRainbowPhoneBookContact> PhoneBookContacts { get; }
    }

    public interface IRainbowDirectoryContact
    {
        string Id { get; }
        string Type { get; }
        string UserId { get; }
        string CompanyId { get; }
        string CompanyName { get; }
        string Department { get; }
        string FirstName { get; }
        string LastName { get; }
        string JobTitle { get; }
        string Email { get; }
        List<string> WorkPhoneNumbers { get; }
        List<string> MobilePhoneNumbers { get; }
        List<string> OtherPhoneNumbers { get; }
        string Street { get; }
        string PostalCode { get; }
        string City { get; }
        string State { get; }
        string Country { get; }
        string Custom1 { get; }
        string Custom2 { get; }
        List<string> Tags { get; }
    }

    public interface IRainbowO365Contact
    {
        string Oid { get; }
        string FirstName { get; }
        string LastName { get; }
        string JobTitle { get; }
        string Mail { get; }
        string Number { get; }
        List<string> BusinessPhonesE164 { get; }
        List<string> MobilePhonesE164 { get; }
    }

    public interface IRainbowPhoneBookContact
    {
        string Id { get; }
        string FirstName { get; }
        string LastName { get; }
        string Number { get; }
    }
}

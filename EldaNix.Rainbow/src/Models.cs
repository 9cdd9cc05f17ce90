using EldaNix.Rainbow.Enums;
using EldaNix.Rainbow.Interfaces;
using System;
using System.Collections.Generic;

namespace EldaNix.Rainbow.Models
{
    // Settable implementations of the EldaNix.Rainbow.Interfaces, filled by the Converter. A new one is an
    // empty object whose lists are empty, so readers need no null checks on them.

    public class RainbowContact : IRainbowContact
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string JobTitle { get; set; }
        public string CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Country { get; set; }
        public string Language { get; set; }
        public string State { get; set; }
        public string Timezone { get; set; }
        public string LoginEmail { get; set; }
        public string Jid_im { get; set; }
        public string Jid_tel { get; set; }
        public string Jid_password { get; set; }
        public bool GuestMode { get; set; }
        public bool IsADSearchAvailable { get; set; }
        public bool IsInDefaultCompany { get; set; }
        public bool IsTerminated { get; set; }
        public bool ShowPresence { get; set; }
        public DateTime LastAvatarUpdateDate { get; set; }
        public DateTime LastOfflineMailReceivedDate { get; set; }
        public DateTime LastUpdateDate { get; set; }
        /// <summary>
        /// Starts as an empty list; a setter can still put null here.
        /// </summary>
        public List<IRainbowPhoneNumberInfo> PhoneNumbers { get; set; } = new List<IRainbowPhoneNumberInfo>();
        public List<IRainbowCalendar> Calendars { get; set; } = new List<IRainbowCalendar>();
        public List<IRainbowEmailInfo> Emails { get; set; } = new List<IRainbowEmailInfo>();
        public List<string> Tags { get; set; }
        /// <summary>
        /// Set by RainbowHandler.Search, under its lock, from the presences seen so far; a contact
        /// with no stored presence gets null.
        /// </summary>
        public IRainbowPresence Presence { get; set; }
        public byte[] Avatar { get; set; }
    }

    public class RainbowPhoneNumberInfo : IRainbowPhoneNumberInfo
    {
        public string PhoneNumberId { get; set; }
        public string Number { get; set; }
        public string NumberE164 { get; set; }
        public string ShortNumber { get; set; }
        public string InternalNumber { get; set; }
        public string VoiceMailNumber { get; set; }
        public string Country { get; set; }
        public string DeviceName { get; set; }
        public DeviceType DeviceType { get; set; }
        public string PbxId { get; set; }
        public string SystemId { get; set; }
        public bool IsVisibleByOthers { get; set; }
        public bool IsFromSystem { get; set; }
    }

    public class RainbowEmailInfo : IRainbowEmailInfo
    {
        public string Email { get; set; }
        public ContactType Type { get; set; }
    }

    public class RainbowCalendar : IRainbowCalendar
    {
        public string Email { get; set; }
        public bool Enabled { get; set; }
    }

    public class RainbowPresence : IRainbowPresence
    {
        public IRainbowContact Contact { get; set; }
        public string Resource { get; set; }
        public DateTime Date { get; set; }
        public PresenceLevel PresenceLevel { get; set; }
        public PresenceDetails PresenceDetails { get; set; }
        public PhonePresence PhonePresence { get; set; }
        public IRainbowPresenceCalendar PresenceCalendar { get; set; }
    }

    public class RainbowPresenceCalendar : IRainbowPresenceCalendar
    {
        /// <summary>
        /// The time up to which PresenceLevel and PresenceDetails hold.
        /// </summary>
        public DateTime Until { get; set; }
        public PresenceLevel PresenceLevel { get; set; }
        public PresenceDetails PresenceDetails { get; set; }
    }

    public class RainbowMessage : IRainbowMessage
    {
        public IRainbowContact Contact { get; set; }
        public string Id { get; set; }
        public DateTime Date { get; set; }
        public string FromJid { get; set; }
        public string FromResource { get; set; }
        public string FromBubbleJid { get; set; }
        public string ToJid { get; set; }
        public string Subject { get; set; }
        public string Lang { get; set; }
        public string Content { get; set; }
        public List<IRainbowMessageAlternativeContent> AlternativeContent { get; set; } = new List<IRainbowMessageAlternativeContent>();
        public string BubbleEvent { get; set; }
        public IRainbowCallLogAttachment CallLogAttachment { get; set; }
        public IRainbowFileAttachment FileAttachment { get; set; }
        public ReceiptType Receipt { get; set; }
        public string ReplaceId { get; set; }
        public IRainbowReplyMessage ReplyMessage { get; set; }
    }

    public class RainbowMessageAlternativeContent : IRainbowMessageAlternativeContent
    {
        public string Type { get; set; }
        public string Content { get; set; }
    }

    public class RainbowCallLogAttachment : IRainbowCallLogAttachment
    {
        public CallType Type { get; set; }
        public LogState State { get; set; }
        public int Duration { get; set; }
        public string Caller { get; set; }
        public string Callee { get; set; }
    }

    public class RainbowFileAttachment : IRainbowFileAttachment
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MimeType { get; set; }
        public long Size { get; set; }
    }

    public class RainbowReplyMessage : IRainbowReplyMessage
    {
        public string Id { get; set; }
        public string Stamp { get; set; }
    }

    public class RainbowConversation : IRainbowConversation
    {
        public string Id { get; set; }
        public ConversationType Type { get; set; }
        public string PeerId { get; set; }
        public string Jid_im { get; set; }
        public string Name { get; set; }
        public string Topic { get; set; }
        public string LastMessageText { get; set; }
        public DateTime LastAvatarUpdateDate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastMessageDate { get; set; }
        public IRainbowCallInfo Call { get; set; }
        public bool Mute { get; set; }
        public int UnreadMessageNumber { get; set; }
        public int UnreceivedMessageNumber { get; set; }
    }

    public class RainbowCallInfo : IRainbowCallInfo
    {
        public CallState State { get; set; }
        public int Duration { get; set; }
    }

    public class RainbowFavorite : IRainbowFavorite
    {
        public string Id { get; set; }
        public FavoriteType Type { get; set; }
        public string PeerId { get; set; }
        public int Position { get; set; }
    }

    public class RainbowGeolocation : IRainbowGeolocation
    {
        /// <summary>
        /// Turned into the SDK's form only when a message is sent with it.
        /// </summary>
        public double Altitude { get; set; }
        public string Datum { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class RainbowContactSearchResponse : IRainbowContactSearchResponse
    {
        /// <summary>
        /// A new response, with all four lists empty, is what Search hands out when it fails or
        /// times out.
        /// </summary>
        public List<IRainbowContact> Contacts { get; set; } = new List<IRainbowContact>();
        public List<IRainbowDirectoryContact> DirectoryContacts { get; set; } = new List<IRainbowDirectoryContact>();
        public List<IRainbowO365Contact> O365Contacts { get; set; } = new List<IRainbowO365Contact>();
        public List<IRainbowPhoneBookContact> PhoneBookContacts { get; set; } = new List<IRainbowPhoneBookContact>();
    }

    public class RainbowDirectoryContact : IRainbowDirectoryContact
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string UserId { get; set; }
        public string CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string JobTitle { get; set; }
        public string Email { get; set; }
        public List<string> WorkPhoneNumbers { get; set; }
        public List<string> MobilePhoneNumbers { get; set; }
        public List<string> OtherPhoneNumbers { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public List<string> Tags { get; set; }
    }

    public class RainbowO365Contact : IRainbowO365Contact
    {
        public string Oid { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string JobTitle { get; set; }
        public string Mail { get; set; }
        public string Number { get; set; }
        public List<string> BusinessPhonesE164 { get; set; }
        public List<string> MobilePhonesE164 { get; set; }
    }

    public class RainbowPhonebookContact : IRainbowPhoneBookContact
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Number { get; set; }
    }

    /// <summary>The outcome of RainbowHandler.SendMessage, handed to its callback.</summary>
    public class RainbowMessageResult
    {
        /// <summary>
        /// False unless set, so any path that does not reach the send reports failure.
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// Empty on success; otherwise the reason: not logged in, not a contact, or the exception
        /// message.
        /// </summary>
        public string Message { get; set; } = string.Empty;
    }
}

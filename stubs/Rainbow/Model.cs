// Stand-in for the Rainbow SDK's data model (namespace Rainbow.Model): only the types and members that
// 022 EldaNix.Rainbow (Converter, RainbowHandler) uses, written from those callers. Session.cs fills them
// from the stand-in cloud's JSON file.
using System;
using System.Collections.Generic;

namespace Rainbow.Model
{
    public class Contact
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
        public List<PhoneNumber> PhoneNumbers { get; set; }
        public List<Calendar> Calendars { get; set; }
        public List<EmailObject> Emails { get; set; }
        public List<string> Tags { get; set; }
    }

    public class PhoneNumber
    {
        public string PhoneNumberId { get; set; }
        public string Number { get; set; }
        public string NumberE164 { get; set; }
        public string ShortNumber { get; set; }
        public string InternalNumber { get; set; }
        public string VoiceMailNumber { get; set; }
        public string Country { get; set; }
        public string DeviceName { get; set; }
        /// <summary>Device kind as text, e.g. "desk", "landline", "mobileProfessional".</summary>
        public string DeviceType { get; set; }
        public string PbxId { get; set; }
        public string SystemId { get; set; }
        public bool IsVisibleByOthers { get; set; }
        public bool IsFromSystem { get; set; }
    }

    public class EmailObject
    {
        public string Email { get; set; }
        /// <summary>Kind as text, e.g. "professional", "home", "work".</summary>
        public string Type { get; set; }
    }

    public class Calendar
    {
        public string Email { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The presence of one resource (client) of a contact. Level and details are text, e.g. "online",
    /// "busy", "dnd"; Until is a manually set end time (DateTime.MinValue when none).
    /// </summary>
    public class Presence
    {
        public Presence(string jid, string resource, bool manual, string presenceLevel, string presenceDetails)
        {
            Jid = jid;
            Resource = resource;
            Manual = manual;
            PresenceLevel = presenceLevel;
            PresenceDetails = presenceDetails;
        }

        public string Jid { get; set; }
        public string Resource { get; set; }
        public bool Manual { get; set; }
        public DateTime Date { get; set; }
        public string PresenceLevel { get; set; }
        public string PresenceDetails { get; set; }
        /// <summary>One of the <see cref="Model.PresencePhoneState"/> texts, or empty.</summary>
        public string PresencePhoneState { get; set; }
        public DateTime Until { get; set; }
    }

    public static class PresencePhoneState
    {
        public const string EVT_SERVICE_INITIATED = "EVT_SERVICE_INITIATED";
        public const string EVT_CONNECTION_CLEARED = "EVT_CONNECTION_CLEARED";
        public const string EVT_ESTABLISHED = "EVT_ESTABLISHED";
        public const string NOT_AVAILABLE = "NOT_AVAILABLE";
    }

    public class Conversation
    {
        public string Id { get; set; }
        /// <summary>Kind as text, e.g. "user", "room".</summary>
        public string Type { get; set; }
        public string PeerId { get; set; }
        public string Jid_im { get; set; }
        public string Name { get; set; }
        public string Topic { get; set; }
        public string LastMessageText { get; set; }
        public DateTime LastAvatarUpdateDate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastMessageDate { get; set; }
        public CallInfo Call { get; set; }
        public bool Mute { get; set; }
        public int UnreadMessageNumber { get; set; }
        public int UnreceivedMessageNumber { get; set; }
    }

    public class CallInfo
    {
        public string State { get; set; }
        public int Duration { get; set; }
    }

    public class Favorite
    {
        public string Id { get; set; }
        /// <summary>Kind as text, e.g. "user", "room".</summary>
        public string Type { get; set; }
        public string PeerId { get; set; }
        public int Position { get; set; }
    }

    public class Geolocation
    {
        public double Altitude { get; set; }
        public string Datum { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public enum ReceiptType
    {
        ServerReceived,
        ClientReceived,
        ClientRead
    }

    public class Message
    {
        public string Id { get; set; }
        public DateTime Date { get; set; }
        public string FromJid { get; set; }
        public string FromResource { get; set; }
        public string FromBubbleJid { get; set; }
        public string ToJid { get; set; }
        public string Subject { get; set; }
        public string Lang { get; set; }
        public string Content { get; set; }
        public List<MessageAlternativeContent> AlternativeContent { get; set; }
        public string BubbleEvent { get; set; }
        public CallLogAttachment CallLogAttachment { get; set; }
        public FileAttachment FileAttachment { get; set; }
        public ReceiptType Receipt { get; set; }
        public string ReplaceId { get; set; }
        public ReplyMessage ReplyMessage { get; set; }
    }

    public class MessageAlternativeContent
    {
        public string Type { get; set; }
        public string Content { get; set; }
    }

    public class Call
    {
        public enum Type
        {
            Phone,
            WebRtcP2P,
            WebRtcConference
        }
    }

    public class CallLog
    {
        public enum LogState
        {
            Answered,
            Missed,
            Failed
        }
    }

    public class CallLogAttachment
    {
        public Call.Type Type { get; set; }
        public CallLog.LogState State { get; set; }
        public int Duration { get; set; }
        public string Caller { get; set; }
        public string Callee { get; set; }
    }

    public class FileAttachment
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string MimeType { get; set; }
        public long Size { get; set; }
    }

    public class ReplyMessage
    {
        public string Id { get; set; }
        public string Stamp { get; set; }
    }

    /// <summary>
    /// A directory search's answer: Rainbow users, company directory entries, and the (here always
    /// empty) Office 365 and phone book hits.
    /// </summary>
    public class SearchContactsResult
    {
        public List<Contact> ContactsList { get; set; }
        public List<DirectoryContact> DirectoryContactsList { get; set; }
        public List<O365AdContact> O365AdContactsList { get; set; }
        public List<Phonebook> PhonebooksList { get; set; }
    }

    public class DirectoryContact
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
        public string EMail { get; set; }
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

    public class O365AdContact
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

    public class Phonebook
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Number { get; set; }
    }
}

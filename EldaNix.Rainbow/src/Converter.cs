/*
 * Maps data between the Rainbow SDK model types and this library's own interface types. Contacts,
 * presence, calendars, emails, phone numbers and geolocation go both ways; messages,
 * conversations, favorites, search results and call data go only from the SDK side. Every member
 * is a static overload named Convert or a Parse/To helper, so the compiler picks the Convert to
 * run from the static type of its argument. List overloads loop over their items and call the
 * single-item overload, and object overloads call the Parse and To helpers to turn SDK strings and
 * enums into this library's enums and back. Most single-object overloads return a new empty object
 * for null input, and all list overloads return an empty list for a null list, so callers can read
 * nested results without null checks.
 */
using Rainbow.Model;
using EldaNix.Rainbow.Enums;
using EldaNix.Rainbow.Interfaces;
using EldaNix.Rainbow.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PhonePresence = EldaNix.Rainbow.Enums.PhonePresence;
using PresenceLevel = EldaNix.Rainbow.Enums.PresenceLevel;
using PresenceDetails = EldaNix.Rainbow.Enums.PresenceDetails;
using DeviceType = EldaNix.Rainbow.Enums.DeviceType;
using ContactType = EldaNix.Rainbow.Enums.ContactType;
using FavoriteType = EldaNix.Rainbow.Enums.FavoriteType;
using ConversationType = EldaNix.Rainbow.Enums.ConversationType;
using CallState = EldaNix.Rainbow.Enums.CallState;
using CallType = EldaNix.Rainbow.Enums.CallType;
using LogState = EldaNix.Rainbow.Enums.LogState;
using ReceiptType = EldaNix.Rainbow.Enums.ReceiptType;

namespace EldaNix.Rainbow
{
    /// <summary>
    /// A simple converter used to convert the responses from Rainbow into usable interfaces
    /// </summary>
    internal class Converter
    {
        /// <summary>
        /// Converts a presence into a Rainbow.Model.Presence
        /// </summary>
        /// <param name="presence"></param>
        /// <returns></returns>
        internal static Presence Convert(IRainbowPresence presence)
        {
            // Builds an SDK presence from only the level and details. Each enum becomes its member
            // name through ToString, so PresenceLevel.Busy becomes "Busy", which
            // ParsePresenceLevel reads back case-insensitively to the same member. The two empty
            // strings and the false flag are passed as fixed values, so no resource, date or
            // contact from the input is carried over. There is no null check, so a null presence
            // throws NullReferenceException here.
            return new global::Rainbow.Model.Presence(string.Empty, string.Empty, false, presence.PresenceLevel.ToString(), presence.PresenceDetails.ToString());
        }

        /// <summary>
        /// Converts list of Rainbow.Model.Contact into a list of IRainbowContact
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        internal static List<IRainbowContact> Convert(List<Contact> contacts)
        {
            // Each contact goes through Convert(Contact), so a null entry in the list becomes an
            // empty RainbowContact rather than null, and the result keeps the input's count and
            // order.
            List<IRainbowContact> ret = new List<IRainbowContact>();
            // A null input list yields an empty list, never null.
            if(contacts != null)
            {
                foreach(Contact c in contacts)
                {
                    ret.Add(Convert(c));
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a list of Rainbow.Model.Conversation into a list of IRainbowConversation
        /// </summary>
        /// <param name="conversations"></param>
        /// <returns></returns>
        internal static List<IRainbowConversation> Convert(List<Conversation> conversations)
        {
            // Same pattern as the contact list: null entries become empty RainbowConversation
            // objects and a null list gives an empty list.
            List<IRainbowConversation> ret = new List<IRainbowConversation>();
            if (conversations != null)
            {
                foreach (Conversation c in conversations)
                {
                    ret.Add(Convert(c));
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a Rainbow.Model.Presence into a IRainbowPresence using the given IRainbowContact
        /// </summary>
        /// <param name="presence"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static IRainbowPresence Convert(Presence presence, IRainbowContact contact)
        {
            // Without a presence the result is an empty RainbowPresence, and the given contact is
            // not attached to it.
            if(presence == null)
            {
                return new RainbowPresence();
            }
            // Level, details and phone state arrive as strings and are parsed case-insensitively.
            // Unknown or missing values fall back to the None member of each enum rather than
            // throwing.
            var ret = new RainbowPresence()
            {
                Resource = presence.Resource,
                Date = presence.Date,
                Contact = contact,
                PhonePresence = ParsePhonePresenceState(presence.PresencePhoneState),
                PresenceDetails = ParsePresenceDetails(presence.PresenceDetails),
                PresenceLevel = ParsePresenceLevel(presence.PresenceLevel)
            };

            // A calendar entry is added only when Until is later than midnight at the start of
            // today in local time. For example, an Until of today 15:00 qualifies, one of
            // yesterday does not, and a default DateTime.MinValue never does. The calendar reuses
            // the already parsed level and details, so it carries the same values as the presence
            // itself.
            if (presence.Until.CompareTo(DateTime.Today) > 0)
            {
                ret.PresenceCalendar = new RainbowPresenceCalendar()
                {
                    Until = presence.Until,
                    PresenceDetails = ret.PresenceDetails,
                    PresenceLevel = ret.PresenceLevel
                };
            }

            return ret;
        }

        /// <summary>
        /// Converts a Rainbow.Model.Presence with the list of all presences for a contact int a IRainbowPresence using the given IRainbowContact
        /// </summary>
        /// <param name="presence"></param>
        /// <param name="presences"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static IRainbowPresence Convert(Presence presence, Dictionary<string, Presence> presences, Contact contact)
        {
            // Unlike the overload above, this one converts the SDK contact itself and looks for a
            // calendar entry across all of the contact's presences rather than in the given one.
            if (presence == null)
            {
                return new RainbowPresence();
            }
            var ret = new RainbowPresence()
            {
                Resource = presence.Resource,
                Date = presence.Date,
                Contact = Convert(contact),
                PhonePresence = ParsePhonePresenceState(presence.PresencePhoneState),
                PresenceDetails = ParsePresenceDetails(presence.PresenceDetails),
                PresenceLevel = ParsePresenceLevel(presence.PresenceLevel)
            };

            // When no entry matches, FirstOrDefault on the dictionary returns a default
            // KeyValuePair whose Value is null. So manualPresence is null both for a null
            // dictionary and for one where every Until is DateTime.MinValue. When several entries
            // have an Until set, the one taken depends on the dictionary's enumeration order,
            // which the collection does not define.
            Presence manualPresence = presences?.FirstOrDefault(x => x.Value.Until != DateTime.MinValue).Value;
            if (manualPresence != null)
            {
                PresenceLevel manaualPresence = ParsePresenceLevel(manualPresence.PresenceLevel);
                PresenceDetails manaualDetails = ParsePresenceDetails(manualPresence.PresenceDetails);

                // Only Busy and Dnd produce a calendar; any other level, including None from an
                // unparsable string, leaves PresenceCalendar unset even though an Until date
                // exists. Here the Until date is not compared with today, so an earlier date is
                // still reported.
                switch (manaualPresence)
                {
                    case PresenceLevel.Busy:
                    case PresenceLevel.Dnd:
                        ret.PresenceCalendar = new Models.RainbowPresenceCalendar()
                        {
                            PresenceDetails = manaualDetails,
                            PresenceLevel = manaualPresence,
                            Until = manualPresence.Until
                        };
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a presence state string into PhonePresence
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private static PhonePresence ParsePhonePresenceState(string state)
        {
            // Null and empty strings map to None before any comparison. Strings matching none of
            // the four SDK constants below also end as None.
            if (string.IsNullOrEmpty(state))
            {
                return PhonePresence.None;
            }
            else if (state == PresencePhoneState.EVT_SERVICE_INITIATED) return PhonePresence.ServiceInitiated; 
            else if (state == PresencePhoneState.EVT_CONNECTION_CLEARED) return PhonePresence.ConnectionCleared;
            else if (state == PresencePhoneState.EVT_ESTABLISHED) return PhonePresence.Established;
            else if (state == PresencePhoneState.NOT_AVAILABLE) return PhonePresence.NotAvailable;
            return PhonePresence.None;
        }

        /// <summary>
        /// Converts a Rainbow.Model.Message into a IRainbowMessage
        /// </summary>
        /// <param name="message"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static IRainbowMessage Convert(Message message, Contact contact)
        {
            // A null message gives an empty RainbowMessage, and the contact argument is then
            // ignored.
            if (message == null)
            {
                return new RainbowMessage();
            }
            // Each nested SDK object goes through its own Convert overload, and those overloads
            // return empty objects or empty lists for null. So the contact, alternative content,
            // attachments and reply message of the result are never null, even when the SDK
            // message lacks them. The contact comes from the argument, not from the message.
            return new RainbowMessage()
            {
                Contact = Convert(contact),
                Id = message.Id,
                Date = message.Date,
                Content = message.Content,
                AlternativeContent = Convert(message.AlternativeContent),
                BubbleEvent = message.BubbleEvent,
                CallLogAttachment = Convert(message.CallLogAttachment),
                FileAttachment = Convert(message.FileAttachment),
                FromBubbleJid = message.FromBubbleJid,
                FromJid = message.FromJid,
                FromResource = message.FromResource,
                Lang = message.Lang,
                Receipt = ParseReceipt(message.Receipt),
                ReplaceId = message.ReplaceId,
                ReplyMessage = Convert(message.ReplyMessage),
                Subject = message.Subject,
                ToJid = message.ToJid
            };
        }

        /// <summary>
        /// Converts a list of Rainbow.Model.Favorite into a list of IRainbowFavorite
        /// </summary>
        /// <param name="favorites"></param>
        /// <returns></returns>
        internal static List<IRainbowFavorite> Convert(List<Favorite> favorites)
        {
            // A null list gives an empty list, and each favorite, including a null one, goes
            // through Convert(Favorite).
            List<IRainbowFavorite> ret = new List<IRainbowFavorite>();
            if(favorites != null)
            {
                foreach(Favorite f in favorites)
                {
                    ret.Add(Convert(f));
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a Rainbow.Model.Favorite into a IRainbowFavorite
        /// </summary>
        /// <param name="favorite"></param>
        /// <returns></returns>
        internal static IRainbowFavorite Convert(Favorite favorite)
        {
            // A null favorite becomes an empty RainbowFavorite, so the list overload never adds
            // null.
            if(favorite == null)
            {
                return new RainbowFavorite();
            }
            // The SDK type string is parsed case-insensitively into FavoriteType, and an unknown
            // or missing string becomes FavoriteType.None. The other fields are copied as they
            // are.
            return new RainbowFavorite()
            {
                Type = ParseFavoriteType(favorite.Type),
                Id = favorite.Id,
                PeerId = favorite.PeerId,
                Position = favorite.Position
            };
        }

        /// <summary>
        /// Converts Rainbow.Model.Contact into IRainbowContact
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static IRainbowContact Convert(Contact contact)
        {
            // A null contact gives an empty RainbowContact, so the message, presence and search
            // converters always get an object back.
            if(contact == null)
            {
                return new RainbowContact();
            }
            // Phone numbers, calendars and emails go through their list overloads, which return
            // empty lists for null, while Tags is assigned directly without conversion.
            // Jid_password is copied along with the other identifiers.
            return new RainbowContact()
            {
                PhoneNumbers = Convert(contact.PhoneNumbers),
                DisplayName = contact.DisplayName,
                Id = contact.Id,
                Country = contact.Country,
                Title = contact.Title,
                JobTitle = contact.JobTitle,
                CompanyId = contact.CompanyId,
                CompanyName = contact.CompanyName,
                FirstName = contact.FirstName,
                GuestMode = contact.GuestMode,
                IsADSearchAvailable = contact.IsADSearchAvailable,
                IsInDefaultCompany = contact.IsInDefaultCompany,
                IsTerminated = contact.IsTerminated,
                Jid_im = contact.Jid_im,
                Jid_tel = contact.Jid_tel,
                Jid_password = contact.Jid_password,
                Language = contact.Language,
                LastAvatarUpdateDate = contact.LastAvatarUpdateDate,
                LastName = contact.LastName,
                LastOfflineMailReceivedDate = contact.LastOfflineMailReceivedDate,
                LastUpdateDate = contact.LastUpdateDate,
                LoginEmail = contact.LoginEmail,
                NickName = contact.NickName,
                ShowPresence = contact.ShowPresence,
                State = contact.State,
                Timezone = contact.Timezone,
                Calendars = Convert(contact.Calendars),
                Emails = Convert(contact.Emails),
                Tags = contact.Tags
            };
        }

        /// <summary>
        /// Converts IRainbowContact into Rainbow.Model.Contact
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        internal static Contact Convert(IRainbowContact contact)
        {
            // This reverse mapping returns an SDK Contact and, for null input, a new empty one.
            if(contact == null)
            {
                return new Contact();
            }
            // The field list mirrors the forward conversion except that Tags is not set, so tags
            // on the interface contact do not reach the SDK object. Nested lists use the reverse
            // overloads, which copy fewer fields than the forward ones, so converting an SDK
            // contact to the interface and back does not restore every nested value.
            return new Contact()
            {
                PhoneNumbers = Convert(contact.PhoneNumbers),
                DisplayName = contact.DisplayName,
                Id = contact.Id,
                Country = contact.Country,
                Title = contact.Title,
                JobTitle = contact.JobTitle,
                CompanyId = contact.CompanyId,
                CompanyName = contact.CompanyName,
                FirstName = contact.FirstName,
                GuestMode = contact.GuestMode,
                IsADSearchAvailable = contact.IsADSearchAvailable,
                IsInDefaultCompany = contact.IsInDefaultCompany,
                IsTerminated = contact.IsTerminated,
                Jid_im = contact.Jid_im,
                Jid_tel = contact.Jid_tel,
                Jid_password = contact.Jid_password,
                Language = contact.Language,
                LastAvatarUpdateDate = contact.LastAvatarUpdateDate,
                LastName = contact.LastName,
                LastOfflineMailReceivedDate = contact.LastOfflineMailReceivedDate,
                LastUpdateDate = contact.LastUpdateDate,
                LoginEmail = contact.LoginEmail,
                NickName = contact.NickName,
                ShowPresence = contact.ShowPresence,
                State = contact.State,
                Timezone = contact.Timezone,
                Calendars = Convert(contact.Calendars),
                Emails = Convert(contact.Emails)
            };
        }

        /// <summary>
        /// Converts Rainbow.Model.Conversation into IRainbowConversation
        /// </summary>
        /// <param name="conversation"></param>
        /// <returns></returns>
        internal static IRainbowConversation Convert(Conversation conversation)
        {
            // A null conversation becomes an empty RainbowConversation so list conversions never
            // hold null.
            if(conversation == null)
            {
                return new RainbowConversation();
            }
            // The type string is parsed case-insensitively with a None fallback. The call goes
            // through Convert(CallInfo), which yields an empty RainbowCallInfo when the
            // conversation has no call.
            return new RainbowConversation()
            {
                Type = ParseConversationType(conversation.Type),
                Id = conversation.Id,
                LastAvatarUpdateDate = conversation.LastAvatarUpdateDate,
                PeerId = conversation.PeerId,
                Jid_im = conversation.Jid_im,
                Call = Convert(conversation.Call),
                CreationDate = conversation.CreationDate,
                LastMessageDate = conversation.LastMessageDate,
                LastMessageText = conversation.LastMessageText,
                Mute = conversation.Mute,
                Name = conversation.Name,
                Topic = conversation.Topic,
                UnreadMessageNumber = conversation.UnreadMessageNumber,
                UnreceivedMessageNumber = conversation.UnreceivedMessageNumber
            };
        }

        /// <summary>
        /// Copies the four coordinate fields into a new RainbowGeolocation. There is no null check,
        /// so the argument must not be null or a NullReferenceException is thrown.
        /// </summary>
        internal static IRainbowGeolocation Convert(Geolocation geolocation)
        {
            return new RainbowGeolocation() { Altitude = geolocation.Altitude, Datum = geolocation.Datum, Latitude = geolocation.Latitude, Longitude = geolocation.Longitude };
        }

        /// <summary>
        /// Reverse of the overload above, with the same four fields and the same non-null
        /// requirement.
        /// </summary>
        internal static Geolocation Convert(IRainbowGeolocation geolocation)
        {
            return new Geolocation() { Altitude = geolocation.Altitude, Datum = geolocation.Datum, Latitude = geolocation.Latitude, Longitude = geolocation.Longitude };
        }

        /// <summary>
        /// Converts a Rainbow.Model.SearchContactsResult into IRainbowContactSearchResponse
        /// </summary>
        /// <param name="result"></param>
        /// <param name="contacts"></param>
        /// <returns></returns>
        public static IRainbowContactSearchResponse Convert(SearchContactsResult result, List<Contact> contacts)
        {
            // Each of the four result lists goes through its own overload, and each returns an
            // empty list for null, so all four are set even when a source found nothing. The
            // result argument itself must not be null.
            RainbowContactSearchResponse ret = new RainbowContactSearchResponse()
            {
                Contacts = Convert(result.ContactsList),
                DirectoryContacts = Convert(result.DirectoryContactsList),
                O365Contacts = Convert(result.O365AdContactsList),
                PhoneBookContacts = Convert(result.PhonebooksList)
            };

            // When a contact list is given, search hits are replaced by the matching full contact
            // from that list, matched by Id; hits with no match keep the search data. For example,
            // if the search returns Id "a" and the list holds a contact with Id "a", that index
            // becomes the conversion of the listed contact.
            if(contacts != null)
            {
                // Replacing by index keeps the count and order of the search hits. The lookup
                // scans the whole list for each hit, so the work grows with the product of both
                // sizes.
                for(int i = 0; i < ret.Contacts.Count; i++)
                {
                    // Equals is called on each listed contact's Id, so a listed contact with a
                    // null Id throws if it is reached before a match.
                    Contact c = contacts.FirstOrDefault(x => x.Id.Equals(ret.Contacts[i].Id));
                    if (c != null)
                    {
                        ret.Contacts[i] = Convert(c);
                    }
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Converts a list of Rainbow.Model.Phonebook into a list of IRainbowPhoneBookContact
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        private static List<IRainbowPhoneBookContact> Convert(List<Phonebook> contacts)
        {
            // Each phonebook entry keeps only its Id, number and names. Entries are read without a
            // check, so they must not be null.
            List<IRainbowPhoneBookContact> ret = new List<IRainbowPhoneBookContact>();
            if(contacts != null)
            {
                foreach(Phonebook p in contacts)
                {
                    ret.Add(new RainbowPhonebookContact() { Id = p.Id, Number = p.Number, FirstName = p.FirstName, LastName = p.LastName });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a List of Rainbow.Model.O365AdContact into a list of IRainbowO365Contact
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        private static List<IRainbowO365Contact> Convert(List<O365AdContact> contacts)
        {
            // O365 entries are copied field by field with no enum parsing, and the E.164 phone
            // lists are assigned as they are.
            List<IRainbowO365Contact> ret = new List<IRainbowO365Contact>();
            if(contacts != null)
            {
                foreach(O365AdContact o in contacts)
                {
                    ret.Add(new RainbowO365Contact()
                    {
                        Number = o.Number,
                        FirstName = o.FirstName,
                        LastName = o.LastName,
                        JobTitle = o.JobTitle,
                        BusinessPhonesE164 = o.BusinessPhonesE164,
                        Mail = o.Mail,
                        MobilePhonesE164 = o.MobilePhonesE164,
                        Oid = o.Oid
                    });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a list of Rainbow.Model.DirectoryContact into a list of IRainbowDirectoryContact
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        private static List<IRainbowDirectoryContact> Convert(List<DirectoryContact> contacts)
        {
            // Directory entries are copied as they are: Type keeps the SDK value rather than being
            // parsed, and the SDK EMail field feeds Email.
            List<IRainbowDirectoryContact> ret = new List<IRainbowDirectoryContact>();
            if(contacts != null)
            {
                foreach(DirectoryContact d in contacts)
                {
                    ret.Add(new RainbowDirectoryContact()
                    {   
                        Type = d.Type,
                        Id = d.Id,
                        UserId = d.UserId,
                        CompanyId = d.CompanyId,
                        City = d.City,
                        CompanyName = d.CompanyName,
                        Country = d.Country,
                        Custom1 = d.Custom1,
                        Custom2 = d.Custom2,
                        FirstName = d.FirstName,
                        Email = d.EMail,
                        LastName = d.LastName,
                        JobTitle = d.JobTitle,
                        MobilePhoneNumbers = d.MobilePhoneNumbers,
                        WorkPhoneNumbers = d.WorkPhoneNumbers,
                        OtherPhoneNumbers = d.OtherPhoneNumbers,
                        Department = d.Department,
                        PostalCode = d.PostalCode,
                        State = d.State,
                        Street = d.Street,
                        Tags = d.Tags
                    });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a Rainbow.Model.ReplyMessage into IRainbowReplyMessage
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static IRainbowReplyMessage Convert(ReplyMessage message)
        {
            // The result is never null. For a null message or missing fields, Id and Stamp become
            // empty strings rather than null, so callers can compare them without a null check.
            RainbowReplyMessage ret = new RainbowReplyMessage();
            ret.Id = message?.Id ?? string.Empty;
            ret.Stamp = message?.Stamp ?? string.Empty;
            return ret;
        }

        /// <summary>
        /// Converts Rainbow.Model.CallLogAttachment into IRainbowCallLogAttachment
        /// </summary>
        /// <param name="attachment"></param>
        /// <returns></returns>
        private static IRainbowCallLogAttachment Convert(CallLogAttachment attachment)
        {
            // A missing attachment gives an empty object. Otherwise the SDK call type and log
            // state enums are mapped member by member, and any value outside the mapped ones
            // becomes None.
            if(attachment == null)
            {
                return new RainbowCallLogAttachment();
            }
            return new RainbowCallLogAttachment()
            {
                Type = ParseCallType(attachment.Type),
                State = ParseLogState(attachment.State),
                Duration = attachment.Duration,
                Callee = attachment.Callee,
                Caller = attachment.Caller
            };
        }

        /// <summary>
        /// Converts Rainbow.Model.FileAttachment into IRainbowFileAttachment
        /// </summary>
        /// <param name="attachment"></param>
        /// <returns></returns>
        private static IRainbowFileAttachment Convert(FileAttachment attachment)
        {
            // A null attachment gives an empty RainbowFileAttachment; otherwise the four file
            // fields are copied unchanged.
            if(attachment == null)
            {
                return new RainbowFileAttachment();
            }
            return new RainbowFileAttachment()
            {
                Id = attachment.Id,
                Name = attachment.Name,
                MimeType = attachment.MimeType,
                Size = attachment.Size
            };
        }

        /// <summary>
        /// Converts list of Rainbow.Model.MessageAlternativeContent into list of IRainbowMessageAlternativeContent
        /// </summary>
        /// <param name="contentList"></param>
        /// <returns></returns>
        private static List<IRainbowMessageAlternativeContent> Convert(List<MessageAlternativeContent> contentList)
        {
            // Each alternative content keeps its Type and Content as given.
            List<IRainbowMessageAlternativeContent> ret = new List<IRainbowMessageAlternativeContent>();
            if(contentList != null)
            {
                foreach(MessageAlternativeContent m in contentList)
                {
                    ret.Add(new RainbowMessageAlternativeContent() { Type = m.Type, Content = m.Content });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts Rainbow.Model.CallInfo into IRainbowCallInfo
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        private static IRainbowCallInfo Convert(CallInfo call)
        {
            // Without call info the result is an empty RainbowCallInfo. Otherwise the state string
            // is parsed case-insensitively, with None for unknown values.
            if(call == null)
            {
                return new RainbowCallInfo();
            }
            return new RainbowCallInfo()
            {
                State = ParseCallState(call.State),
                Duration = call.Duration
            };
        }

        /// <summary>
        /// Converts list of Rainbow.Model.Calendar into list of IRainbowCalendar
        /// </summary>
        /// <param name="calendars"></param>
        /// <returns></returns>
        private static List<IRainbowCalendar> Convert(List<Calendar> calendars)
        {
            // Both Email and Enabled are carried over to the interface calendar.
            List<IRainbowCalendar> ret = new List<IRainbowCalendar>();
            if(calendars != null)
            {
                foreach(Calendar c in calendars)
                {
                    ret.Add(new RainbowCalendar() { Email = c.Email, Enabled = c.Enabled });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a list of IRainbowCalendar into a list of Rainbow.Model.Calendar
        /// </summary>
        /// <param name="calendars"></param>
        /// <returns></returns>
        private static List<Calendar> Convert(List<IRainbowCalendar> calendars)
        {
            // Only Email is set on the SDK calendar, so the Enabled flag of the interface calendar
            // is not carried back.
            List<Calendar> ret = new List<Calendar>();
            if (calendars != null)
            {
                foreach (IRainbowCalendar c in calendars)
                {
                    ret.Add(new Calendar() { Email = c.Email});
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a list of Rainbow.Model.EmailObject into a list of IRainbowEmailInfo
        /// </summary>
        /// <param name="emails"></param>
        /// <returns></returns>
        private static List<IRainbowEmailInfo> Convert(List<EmailObject> emails)
        {
            // The email type string is parsed case-insensitively into ContactType, so "work" or
            // "Work" both become ContactType.Work and an unknown string becomes None.
            List<IRainbowEmailInfo> ret = new List<IRainbowEmailInfo>();
            if(emails != null)
            {
                foreach(EmailObject e in emails)
                {
                    ret.Add(new RainbowEmailInfo() { Email = e.Email, Type = ParseContactType(e.Type) });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a list of IRainbowEmailInfo into a list of Rainbow.Model.EmailObject
        /// </summary>
        /// <param name="emails"></param>
        /// <returns></returns>
        private static List<EmailObject> Convert(List<IRainbowEmailInfo> emails)
        {
            // ToContactTypeString writes lowercase names that ParseContactType reads back to the
            // same member, so a work email round-trips as "work" and then ContactType.Work.
            List<EmailObject> ret = new List<EmailObject>();
            if (emails != null)
            {
                foreach (IRainbowEmailInfo e in emails)
                {
                    ret.Add(new EmailObject() { Email = e.Email, Type = ToContactTypeString(e.Type) });
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Converts a ContactType into the Rainbow sdk string
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string ToContactTypeString(ContactType type)
        {
            // Every member other than the four listed, including None, is written as "none".
            switch (type)
            {
                case ContactType.Home:
                    return "home";
                case ContactType.Rainbow:
                    return "rainbow";
                case ContactType.Work:
                    return "work";
                case ContactType.Other:
                    return "other";
                default:
                    return "none";
            }
        }

        /// <summary>
        /// Converts a list of Rainbow.Model.PhoneNumber into a list of IRainbowPhoneNumberInfo
        /// </summary>
        /// <param name="phones"></param>
        /// <returns></returns>
        private static List<IRainbowPhoneNumberInfo> Convert(List<PhoneNumber> phones)
        {
            // The device type string is parsed case-insensitively with None as the fallback. The
            // other phone fields, including the E.164 number and visibility flags, are copied as
            // they are.
            List<IRainbowPhoneNumberInfo> ret = new List<IRainbowPhoneNumberInfo>();
            if(phones != null)
            {
                foreach(PhoneNumber p in phones)
                {
                    ret.Add(new RainbowPhoneNumberInfo()
                    { 
                        Number  = p.Number,
                        Country = p.Country,
                        DeviceName = p.DeviceName,
                        DeviceType = ParseDeviceType(p.DeviceType),
                        InternalNumber = p.InternalNumber,
                        PbxId = p.PbxId,
                        ShortNumber = p.ShortNumber,
                        SystemId = p.SystemId,
                        VoiceMailNumber = p.VoiceMailNumber,
                        NumberE164 = p.NumberE164,
                        IsVisibleByOthers = p.IsVisibleByOthers,
                        IsFromSystem = p.IsFromSystem,
                        PhoneNumberId = p.PhoneNumberId
                    });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a list of IRainbowPhoneNumberInfo into a list of Rainbow.Model.PhoneNumber
        /// </summary>
        /// <param name="phones"></param>
        /// <returns></returns>
        private static List<PhoneNumber> Convert(List<IRainbowPhoneNumberInfo> phones)
        {
            // The reverse mapping writes the device type back as a lowercase string and sets nine
            // fields. NumberE164, IsVisibleByOthers, IsFromSystem and PhoneNumberId are not set on
            // the SDK object.
            List<PhoneNumber> ret = new List<PhoneNumber>();
            if (phones != null)
            {
                foreach (IRainbowPhoneNumberInfo p in phones)
                {
                    ret.Add(new PhoneNumber()
                    {
                        Number = p.Number,
                        Country = p.Country,
                        DeviceName = p.DeviceName,
                        DeviceType = ToDeviceTypeString(p.DeviceType),
                        InternalNumber = p.InternalNumber,
                        PbxId = p.PbxId,
                        ShortNumber = p.ShortNumber,
                        SystemId = p.SystemId,
                        VoiceMailNumber = p.VoiceMailNumber
                    });
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a device string into DeviceType
        /// </summary>
        /// <param name="deviceTypeString"></param>
        /// <returns></returns>
        private static DeviceType ParseDeviceType(string deviceTypeString)
        {
            // Enum.TryParse with ignoreCase true accepts any casing of a member name and also
            // numeric strings, so "2" parses to the value 2 even when no member has that value.
            // Null, empty or unknown names make TryParse return false, and the result is None.
            return Enum.TryParse(deviceTypeString, true, out DeviceType type) ? type : DeviceType.None;
        }

        /// <summary>
        /// Converts a DeviceType into the Rainbow sdk string
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private static string ToDeviceTypeString(DeviceType device)
        {
            // These lowercase strings read back through ParseDeviceType to the same member. None
            // and any unlisted member become "none".
            switch (device)
            {
                case DeviceType.Fax:
                    return "fax";
                case DeviceType.LandLine:
                    return "landline";
                case DeviceType.Mobile:
                    return "mobile";
                case DeviceType.Other:
                    return "other";
                default:
                    return "none";
            }
        }

        /// <summary>
        /// Converts a ContactType string into ContactType
        /// </summary>
        /// <param name="contactTypeString"></param>
        /// <returns></returns>
        private static ContactType ParseContactType(string contactTypeString)
        {
            // Same case-insensitive TryParse rule as ParseDeviceType, with None for null or
            // unknown input.
            return Enum.TryParse(contactTypeString, true, out ContactType type) ? type : ContactType.None;
        }

        /// <summary>
        /// Converts a FavoriteType string into FavoriteType
        /// </summary>
        /// <param name="favoriteTypeString"></param>
        /// <returns></returns>
        private static FavoriteType ParseFavoriteType(string favoriteTypeString)
        {
            // Feeds the Type of converted favorites, with the same None fallback as the other
            // Parse helpers.
            return Enum.TryParse(favoriteTypeString, true, out FavoriteType type) ? type : FavoriteType.None;
        }

        /// <summary>
        /// Converts a ConversationType string into ConversationType
        /// </summary>
        /// <param name="conversationTypeString"></param>
        /// <returns></returns>
        private static ConversationType ParseConversationType(string conversationTypeString)
        {
            // Feeds the Type of converted conversations; a null or unknown string gives
            // ConversationType.None.
            return Enum.TryParse(conversationTypeString, true, out ConversationType type) ? type : ConversationType.None;
        }

        /// <summary>
        /// Converts a CallState string into CallState
        /// </summary>
        /// <param name="callStateString"></param>
        /// <returns></returns>
        private static CallState ParseCallState(string callStateString)
        {
            // Feeds the State of converted call info; a conversation without a known state reads
            // as CallState.None.
            return Enum.TryParse(callStateString, true, out CallState type) ? type : CallState.None;
        }

        /// <summary>
        /// Converts a PresenceLevel string into PresenceLevel
        /// </summary>
        /// <param name="presenceLevelString"></param>
        /// <returns></returns>
        private static PresenceLevel ParsePresenceLevel(string presenceLevelString)
        {
            // Used by both presence overloads. In the manual presence check, a None result means
            // no calendar entry is created.
            return Enum.TryParse(presenceLevelString, true, out PresenceLevel type) ? type : PresenceLevel.None;
        }

        /// <summary>
        /// Converts a PresenceDetails string into PresenceDetails
        /// </summary>
        /// <param name="presenceDetailsString"></param>
        /// <returns></returns>
        private static PresenceDetails ParsePresenceDetails(string presenceDetailsString)
        {
            // Unparsable details become PresenceDetails.None, and that value is also what a
            // presence calendar inherits.
            return Enum.TryParse(presenceDetailsString, true, out PresenceDetails type) ? type : PresenceDetails.None;
        }

        /// <summary>
        /// Converts a Rainbow.Model.Call.Type into CallType
        /// </summary>
        /// <param name="callType"></param>
        /// <returns></returns>
        private static CallType ParseCallType(Call.Type callType)
        {
            // Maps the SDK call type member by member; any SDK value not listed becomes
            // CallType.None.
            switch (callType)
            {
                case Call.Type.WebRtcConference:
                    return CallType.WebRtcConference;
                case Call.Type.Phone:
                    return CallType.Phone;
                case Call.Type.WebRtcP2P:
                    return CallType.WebRtcP2P;
                default:
                    return CallType.None;
            }
        }

        /// <summary>
        /// Converts a Rainbow.Model.LogState into LogState
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private static LogState ParseLogState(CallLog.LogState state)
        {
            // Answered, Failed and Missed map to their namesakes, and every other SDK log state
            // becomes None.
            switch (state)
            {
                case CallLog.LogState.Answered:
                    return LogState.Answered;
                case CallLog.LogState.Failed:
                    return LogState.Failed;
                case CallLog.LogState.Missed:
                    return LogState.Missed;
                default:
                    return LogState.None;
            }
        }

        /// <summary>
        /// Converts a Rainbow.Model.Receipt into ReceiptType
        /// </summary>
        /// <param name="receipt"></param>
        /// <returns></returns>
        private static ReceiptType ParseReceipt(global::Rainbow.Model.ReceiptType receipt)
        {
            // The SDK receipt enum is fully qualified because the alias at the top of the file
            // makes ReceiptType mean this library's enum. Unmapped receipt values become None.
            switch (receipt)
            {
                case global::Rainbow.Model.ReceiptType.ClientRead:
                    return ReceiptType.ClientRead;
                case global::Rainbow.Model.ReceiptType.ClientReceived:
                    return ReceiptType.ClientReceived;
                case global::Rainbow.Model.ReceiptType.ServerReceived:
                    return ReceiptType.ServerReceived;
                default:
                    return ReceiptType.None;
            }
        }
    }
}

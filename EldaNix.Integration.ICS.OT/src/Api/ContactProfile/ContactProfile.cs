/*
 * Holds one contact's profile fields and maps a textual user type to the UserType enum. The
 * constructor starts every string at empty and Type at None. Both the SOAP-side and REST-side
 * lookups fill an instance from their own response formats.
 */
using System;

namespace EldaNix.Integration.ICS.OT.Api.ContactProfile
{
    public class ContactProfile
    {
      private const string ConnectionUser = "STANDARD";
      private const string ConversationUser = "MULTIMEDIA";

        #region PROPERTIES

        public string ContactId { get; set; }
        public string LoginName { get; set; }
        public string Salutation{ get; set; }
        public string FirstName { get; set; }
        public string SurName { get; set; }
        public string GuiLangage { get; set;}
        public string TuiLanguage { get; set;}
        public string Timezone { get; set;}
        public string OfficePhone { get; set;}
        public string Email { get; set;}
        public string CollaborationId { get; set;}
        /// <summary>
        /// Set through ParseUserType by the REST lookup, and from the service user type by the
        /// other lookup, where only ICM becomes Conversation.
        /// </summary>
        public UserType Type { get; set; }

        /// <summary>
        /// None is also the value for unrecognised or unspecified types.
        /// </summary>
        public enum UserType
        {
          None,
          Connection,
          Conversation
        }
        #endregion //Properties

        #region CONSTRUCTOR

        public ContactProfile()
        {
            ContactId = string.Empty;
            LoginName = string.Empty;
            Salutation = string.Empty;
            FirstName = String.Empty;
            SurName = String.Empty;
            GuiLangage = String.Empty;
            TuiLanguage = string.Empty;
            Timezone = string.Empty;
            OfficePhone = String.Empty;
            Email = String.Empty;
            CollaborationId = string.Empty;
            Type = UserType.None;
        }
        #endregion // Constructor

        #region Public methods

        /// <summary>
        /// Uses a case-insensitive invariant comparison: "standard" gives Connection and
        /// "Multimedia" gives Conversation. Null, empty or any other text gives None.
        /// </summary>
        public static UserType ParseUserType(string type)
        {
          if (string.IsNullOrEmpty(type)) return UserType.None;
          if (type.Equals(ConnectionUser, StringComparison.InvariantCultureIgnoreCase)) return UserType.Connection;
          return type.Equals(ConversationUser, StringComparison.InvariantCultureIgnoreCase) ? UserType.Conversation : UserType.None;
        }
        #endregion //Public methods

  }
}

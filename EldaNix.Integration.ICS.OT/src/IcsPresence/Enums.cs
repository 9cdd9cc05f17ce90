namespace EldaNix.Integration.ICS.OT.IcsPresence
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    /// <summary>
    /// IM presence. 0 is "not reported". The mixed-case members are the console's names for the
    /// same values; they are left out of the XML mapping, so only the upper-case names travel.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public enum PresenceState
    {
        NONE,
        ONLINE,
        OFFLINE,
        BUSY,
        AWAY,
        BE_RIGHT_BACK,
        OUT_TO_LUNCH,
        DO_NOT_DISTURB,
        IN_A_MEETING,
        ON_THE_PHONE,
        [XmlIgnore] Available = ONLINE,
        [XmlIgnore] Busy = BUSY,
        [XmlIgnore] Away = AWAY,
        [XmlIgnore] BeRightBack = BE_RIGHT_BACK,
        [XmlIgnore] DoNoDisturb = DO_NOT_DISTURB,
        [XmlIgnore] Meeting = IN_A_MEETING,
        [XmlIgnore] OnThePhone = ON_THE_PHONE
    }

    /// <summary>
    /// Telephonic availability; mixed-case members as in PresenceState.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public enum TelephonicAvailability
    {
        UNKNOWN,
        FREE,
        ON_THE_PHONE,
        DO_NOT_DISTURB,
        [XmlIgnore] Available = FREE,
        [XmlIgnore] InCall = ON_THE_PHONE,
        [XmlIgnore] DND = DO_NOT_DISTURB
    }

    /// <summary>
    /// Forward set on the contact's line; mixed-case members as in PresenceState.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public enum BasicForwardType
    {
        NO_FORWARD,
        IMMEDIATE,
        BUSY,
        NO_ANSWER,
        BUSY_OR_NO_ANSWER,
        UNKNOWN,
        [XmlIgnore] Always = IMMEDIATE,
        [XmlIgnore] Busy = BUSY,
        [XmlIgnore] NoAnswer = NO_ANSWER,
        [XmlIgnore] BusyOrNoAnswer = BUSY_OR_NO_ANSWER
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public enum ForwardTargetType
    {
        NONE,
        NUMBER,
        VOICEMAIL
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public enum ContactIdType
    {
        LOGIN_NAME,
        PHONE_NUMBER,
        EMAIL,
        COLLABORATION_ID
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/presenceServiceSchema")]
    public enum ResultCode
    {
        SUCCESS,
        NOT_FOUND,
        ERROR_BAD_FRAMEWORK_SESSION_IDENTIFIER,
        ERROR_SERVICE_UNAVAILABLE,
        ERROR_BAD_PARAMETER_VALUE,
        ERROR_UNAUTHORIZED,
        ERROR_SERVICE,
        ERROR_UNEXPECTED
    }
}

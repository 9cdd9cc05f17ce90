namespace EldaNix.Integration.ICS.OT.IcsApiFramework
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class loginRequest
    {
        public string loginName { get; set; }
        public string password { get; set; }
    }

    /// <summary>
    /// Answer to login and loginSupervisor: the session id to send with every later call.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class loginResponse
    {
        public ResultCode resultCode { get; set; }
        public string fwSessionId { get; set; }
        public string comment { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class loginSupervisorRequest
    {
        public string loginName { get; set; }
        public string password { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class loginSupervisorResponse : loginResponse
    {
    }

    /// <summary>
    /// Opens a session for another user under a supervisor session.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class openFrameworkSessionRequest
    {
        public string fwSessionId { get; set; }
        public UserIdType userIdType { get; set; }
        public string userId { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class openFrameworkSessionResponse : loginResponse
    {
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class logoutRequest
    {
        public string fwSessionId { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class logoutResponse
    {
        public ResultCode resultCode { get; set; }
        public string comment { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class getFrameworkAccountInfoRequest
    {
        public string fwSessionId { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class getFrameworkAccountInfoResponse : logoutResponse
    {
        public string loginName { get; set; }
        public UserType userType { get; set; }
        [XmlElement("deviceType")]
        public DeviceType[] deviceTypes { get; set; }
    }

    /// <summary>
    /// Sets the session lifetime; the unit is the server's.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class setSessionTimerValueRequest
    {
        public string fwSessionId { get; set; }
        public int value { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class setSessionTimerValueResponse : logoutResponse
    {
    }

    /// <summary>
    /// Keeps the session alive.
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class restartSessionTimerRequest
    {
        public string fwSessionId { get; set; }
    }

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2008/03/26/ics/frameworkSchema")]
    public class restartSessionTimerResponse : logoutResponse
    {
    }

    public class loginCompletedEventArgs : SoapCompletedEventArgs<loginResponse>
    {
        internal loginCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class loginSupervisorCompletedEventArgs : SoapCompletedEventArgs<loginSupervisorResponse>
    {
        internal loginSupervisorCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class openFrameworkSessionCompletedEventArgs : SoapCompletedEventArgs<openFrameworkSessionResponse>
    {
        internal openFrameworkSessionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class logoutCompletedEventArgs : SoapCompletedEventArgs<logoutResponse>
    {
        internal logoutCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class getFrameworkAccountInfoCompletedEventArgs : SoapCompletedEventArgs<getFrameworkAccountInfoResponse>
    {
        internal getFrameworkAccountInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class setSessionTimerValueCompletedEventArgs : SoapCompletedEventArgs<setSessionTimerValueResponse>
    {
        internal setSessionTimerValueCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class restartSessionTimerCompletedEventArgs : SoapCompletedEventArgs<restartSessionTimerResponse>
    {
        internal restartSessionTimerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Operations this client has no calls for; only their completion delegates are declared.
    /// </summary>
    public class changePasswordCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal changePasswordCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    public class getAvailableTuiLanguagesCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal getAvailableTuiLanguagesCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    public class setTuiLanguageCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal setTuiLanguageCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }
}

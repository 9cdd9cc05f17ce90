namespace EldaNix.Integration.ICS.OT.IcsLocatorService
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/locator")]
    public enum RequesterRole
    {
        SERVER,

        USER
    }
}

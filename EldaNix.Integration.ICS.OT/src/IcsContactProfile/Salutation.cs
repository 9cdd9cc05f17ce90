namespace EldaNix.Integration.ICS.OT.IcsContactProfile
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [Serializable]
    [XmlType(Namespace = "http://www.lormevan-lucent.com/wsp/ns/2009/10/01/ics/contactprofileServiceSchema")]
    public enum Salutation
    {
        MR,

        MRS,

        MISS
    }
}

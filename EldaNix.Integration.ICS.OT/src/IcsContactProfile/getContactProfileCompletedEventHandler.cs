namespace EldaNix.Integration.ICS.OT.IcsContactProfile
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void getContactProfileCompletedEventHandler(object sender, getContactProfileCompletedEventArgs e);
}

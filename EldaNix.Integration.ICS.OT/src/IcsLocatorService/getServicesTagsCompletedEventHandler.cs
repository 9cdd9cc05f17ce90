namespace EldaNix.Integration.ICS.OT.IcsLocatorService
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void getServicesTagsCompletedEventHandler(object sender, getServicesTagsCompletedEventArgs e);
}

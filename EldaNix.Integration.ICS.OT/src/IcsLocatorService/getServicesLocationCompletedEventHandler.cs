namespace EldaNix.Integration.ICS.OT.IcsLocatorService
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void getServicesLocationCompletedEventHandler(object sender, getServicesLocationCompletedEventArgs e);
}

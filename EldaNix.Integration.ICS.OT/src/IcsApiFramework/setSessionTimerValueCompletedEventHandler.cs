namespace EldaNix.Integration.ICS.OT.IcsApiFramework
{
    using System.CodeDom.Compiler;

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void setSessionTimerValueCompletedEventHandler(object sender, setSessionTimerValueCompletedEventArgs e);
}

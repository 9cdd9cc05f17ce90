/*
 * Details about a sending peer: the application name and version, the user, the machine, and a
 * host address and port.
 */
namespace EldaNix.Operator.ImportExport.Common.Interfaces
{
    public interface IPeerInformation
    {
        string ApplicationName { get; set; }

        string ApplicationVersion { get; set; }

        string Username { get; set; }

        string Machinename { get; set; }

        string HostAddress { get; set; }

        int HostPort { get; set; }
    }
}

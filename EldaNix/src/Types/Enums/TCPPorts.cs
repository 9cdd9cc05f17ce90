/*
 * Names the TCP port numbers used by the program.
 */
namespace EldaNix.Types.Enums
{
    public enum TCPPorts
    {
        /// <summary>
        /// The same 55000 number is UDPPorts.Debug, and 55200 is also UDPPorts.ExternalAPI.
        /// </summary>
        Debug = 55000,
        Operator = 55200
   }
}

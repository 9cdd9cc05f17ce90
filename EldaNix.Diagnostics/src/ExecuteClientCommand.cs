using System;

namespace EldaNix.Diagnostics
{
    /// <summary>
    /// Allow the logger to send commands back to the connect logger.
    /// </summary>
    /// <param name="command">The command to execute in the remote logger.</param>
    /// <param name="parameters">The parameters to send from remote logger.</param>
    /// <returns>Data recievd after executing command on client logger.</returns>
    [Serializable]
    public delegate byte[] ExecuteClientCommand(string command, params string[] parameters);

    /// <summary>
    /// A commands to execute locally.
    /// </summary>
    /// <param name="parameters">The parameters to send locally to execute the command.</param>
    /// <returns>Data recievd after executing command locally on client logger.</returns>
    [Serializable]
    public delegate byte[] ExecuteCommand(params string[] parameters);

    /// <summary>
    /// This delegate carries raw bytes together with the DebugClient they belong to.
    /// </summary>
    internal delegate void SendClientData(byte[] data, DebugClient client);
}

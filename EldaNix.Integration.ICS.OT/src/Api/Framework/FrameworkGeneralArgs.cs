using System;

namespace EldaNix.Integration.ICS.OT.Api.Framework
{
    /// <summary>
    /// Outcome of a framework call that returns only a result code and a comment.
    /// </summary>
    public class FrameworkGeneralArgs : EventArgs
    {
        public FrameworkGeneralArgs(string comment, bool success)
        {
            Comment = comment;
            Success = success;
        }

        public string Comment { get; }
        public bool Success { get; }
    }
}

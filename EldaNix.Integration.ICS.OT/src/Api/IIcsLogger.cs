/*
 * Logging contract taking a formatted message with arguments, or a message with an exception.
 */
using System;

namespace EldaNix.Integration.ICS.OT.Api
{
	public interface IIcsLogger
	{
		#region Methods
		void Log(string message, params object[] args);
		void LogException(string message, System.Exception exception);
		#endregion Methods
	}
}

using System;

namespace EldaNix.Operator.Interfaces.EventArgs
{
	/// <summary>
	/// Eventparameter mit Int32-Wert
	/// </summary>
	public class Int32EventArgs : System.EventArgs
	{
		/// <summary>
		/// Integer-Value (meist Startup-Index für das Event!)
		/// </summary>
		public int Value
		{
			get;
			set;
		}
		/// <summary>
		/// Initialisiert die EventArgs
		/// </summary>
		/// <param name="value">Zu kommunizierender Int32-Wert!</param>
		public Int32EventArgs(int value)
		{
		    // The meaning of Value depends on the event that raises these args.
		    Value = value;
		}
	}
}

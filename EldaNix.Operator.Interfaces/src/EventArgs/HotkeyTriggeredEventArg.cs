using System;

namespace EldaNix.Operator.Interfaces.EventArgs
{
	//Parameter für die verschiedenen Events des MacChannel_HotkeyEvent
	public class HotkeyTriggeredEventArg : System.EventArgs
	{
		/// <summary>
		/// Public mutable field carrying the virtual key of the triggered hotkey.
		/// </summary>
		public int VirtualKeyID;

		public HotkeyTriggeredEventArg(int virtualKey)
		{
			this.VirtualKeyID = virtualKey;
		}
	}
}

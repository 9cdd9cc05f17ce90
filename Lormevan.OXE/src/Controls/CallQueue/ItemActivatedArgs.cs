/*
 * Carries the activated call queue item, its row index and the target window to ItemActivated
 * handlers.
 */
using System;

namespace Lormevan.OXE.Controls.CallQueue
{
	public class ItemActivatedArgs : EventArgs
	{
		public CallQueueItem Item;

		public CallQueueTargets TargetWindow;

		public int Position;

		public ItemActivatedArgs(CallQueueItem item, int listPosition, CallQueueTargets targetWindow)
		{
			Item = item;
			Position = listPosition;
			TargetWindow = targetWindow;
		}
	}
}

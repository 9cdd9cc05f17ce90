using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using static Lormevan.OXE.Abca.Abca;

namespace Lormevan.OXE.Controls.CallQueue
{
    /// <summary>
    /// Represents all information regarding a CallQueueItem that is to be
    /// displayed on the OSO Call Queue
    /// </summary>
    public class CallQueueItem
    {
        private CallQueueTargets targetWindow;
        private string text;
        private System.Drawing.Color textColor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CallQueueControl parentList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ListViewItem parentListViewItem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AbcaWaitingCallMessage.TWAIT_LIST waitListItem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<EventArgs> updateParent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_OriginalWaitText;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVipOrEmergency;

        /// <summary>
        /// Gets or sets the parent queue
        /// </summary>
        internal CallQueueControl Queue
        {
            get { return parentList; }
            set { parentList = value; }
        }

        /// <summary>
        /// Gets or sets the parent ListViewItem
        /// </summary>
        internal ListViewItem ListItem
        {
            get { return parentListViewItem; }
            set { parentListViewItem = value; }
        }

        /// <summary>
        /// Gets the Wait List item associated with this CallQueueItem
        /// </summary>
        internal AbcaWaitingCallMessage.TWAIT_LIST WaitListItem
        {
            get { return waitListItem; }
        }

        /// <summary>
        /// The event handler raised when one of 
        /// the properties has changed
        /// </summary>
        internal event EventHandler<EventArgs> Changed
        {
            add
            {
                // The add accessor swaps in a combined delegate with a compare-and-swap loop, so
                // concurrent subscribers are not lost. If another thread changed the field between
                // the read and the exchange, the loop retries with the fresh value.
                EventHandler<EventArgs> localValue
                    = this.updateParent;
                EventHandler<EventArgs> observed;
                do
                {
                    observed = localValue;
                    EventHandler<EventArgs> newValue
                            = (EventHandler<EventArgs>)Delegate.Combine(
                                observed,
                                value);

                    localValue = System.Threading.Interlocked.CompareExchange(
                            ref this.updateParent,
                            newValue,
                            observed);
                }
                while (localValue != observed);
            }
            remove
            {
                // The remove accessor mirrors add. Delegate.Remove yields null once the last
                // handler is gone, which the setters below treat as "no subscriber".
                EventHandler<EventArgs> localValue
                    = this.updateParent;
                EventHandler<EventArgs> observed;
                do
                {
                    observed = localValue;
                    EventHandler<EventArgs> newValue
                        = (EventHandler<EventArgs>)Delegate.Remove(
                            observed,
                            value);

                    localValue = System.Threading.Interlocked.CompareExchange(ref
                        this.updateParent,
                        newValue,
                        observed);
                }
                while (localValue != observed);
            }
        }

        /// <summary>
        /// Creates a CallQueueItem
        /// </summary>
        /// <param name="text">Text to be displayed</param>
        public CallQueueItem(string text)
            : this(text, SystemColors.ControlText, null)
        {
        }

        /// <summary>
        /// Creates a CallQueueItem 
        /// </summary>
        /// <param name="text">Text to be displayed</param>
        /// <param name="textColor">Color of the text</param>
        /// <param name="waitListItem">The WaitListItem that maps 
        /// to this CallQueueItem</param>
        public CallQueueItem(string text, Color textColor, AbcaWaitingCallMessage.TWAIT_LIST waitListItem)
            : this(text, textColor, CallQueueTargets.None, null, waitListItem)
        {
        }

        /// <summary>
        /// Create a CallQUeueItem
        /// </summary>
        /// <param name="text">The text to be displayed.</param>
        /// <param name="textColor">The color to display.</param>
        /// <param name="targetWindow">The queue to add this to.</param>
        /// <param name="list">The queue that contains this item.</param>
        /// <param name="waitListItem">The WaitListItem that maps to this CallQueueItem</param>
        private CallQueueItem(string text, Color textColor, CallQueueTargets targetWindow, CallQueueControl list, AbcaWaitingCallMessage.TWAIT_LIST waitListItem)
        {
            this.text = text;
            this.textColor = textColor;
            this.targetWindow = targetWindow;
            // Only the public constructors call this, and they pass null. Queue therefore stays
            // unset until a CallQueueControl assigns it.
            this.Queue = list;
            // The wait list item is set only here and is readonly afterwards. The same item stays
            // tied to one waiting call for its whole lifetime.
            this.waitListItem = waitListItem;
        }

        /// <summary>
        /// Gets or sets the original wait text
        /// </summary>
        public string OriginalWaitText
        {
            get { return m_OriginalWaitText; }
            set
            {
                // Assigning this raises no Changed event, unlike Text, TextColor and TargetWindow,
                // so no redraw is requested.
                this.m_OriginalWaitText = value;
            }
        }
        /// <summary>
        /// Gets or sets the target window for this item
        /// </summary>
        public CallQueueTargets TargetWindow
        {
            get { return targetWindow; }
            set
            {
                this.targetWindow = value;
                // Changed is raised after every assignment, even when the new value equals the old
                // one. Subscribers see a notification on each set.
                if (updateParent != null)
                {
                    updateParent(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text to display
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                this.text = value;
                if (updateParent != null)
                {
                    updateParent(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the text color of the item
        /// </summary>
        public Color TextColor
        {
            get { return textColor; }
            set
            {
                this.textColor = value;
                if (updateParent != null)
                {
                    updateParent(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets if it is a VIP or Emergency call
        /// </summary>
        public bool IsVipOrEmergency
        {
            get { return this.isVipOrEmergency; }
            // This flag does not raise Changed either. A display that depends on it is not
            // refreshed through this setter.
            set { this.isVipOrEmergency = value; }
        }

        /// <summary>
        /// Returns the string to display this item
        /// </summary>
        public override string ToString()
        {
            // The list shows ToString, so this returns the same text as the Text property.
            return text;
        }
    }
}

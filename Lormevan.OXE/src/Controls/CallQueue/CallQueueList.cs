using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using static Lormevan.OXE.Abca.Abca;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.Rendering;

namespace Lormevan.OXE.Controls.CallQueue
{
    /// <summary>
    /// High level list of call queues containing 2 to 3 different
    /// queues inside of it
    /// </summary>
    public class CallQueueList : Control, IPage, IColorProfile
    {
        /// <summary>
        /// The list containing the queues to display
        /// </summary>
        private Dictionary<CallQueueTargets, CallQueueControl> callQueues;

        /// <summary>
        /// a constant str_border_width
        /// </summary>
        private const int str_border_width = 2;

        /// <summary>
        /// the first queue
        /// </summary>
        private CallQueueControl callQueue1;

        /// <summary>
        /// the second queue
        /// </summary>
        private CallQueueControl callQueue2;

        /// <summary>
        /// the hold queue
        /// </summary>
        private CallQueueControl holdQueue;

        /// <summary>
        /// ComponentResourceManager for localizable strings
        /// </summary>
        private readonly ComponentResourceManager resourceManager;

        /// <summary>
        /// The font point size.
        /// </summary>
        private decimal fontPointSize;

        /// <summary>
        /// callback for this callqueuelist
        /// </summary>
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private EventHandler<ItemActivatedArgs> onSelectedItemChanged;

        private ColorProfile colorProfile;

        /// <summary>
        /// the font 
        /// </summary>
        private Font font;

        /// <summary>
        /// Raised when an item in one of the queues is activated
        /// </summary>
        public event EventHandler<ItemActivatedArgs> OnSelectedItemChanged
        {
            add
            {
                EventHandler<ItemActivatedArgs> localValue
                    = this.onSelectedItemChanged;
                EventHandler<ItemActivatedArgs> observed;
                do
                {
                    observed = localValue;
                    EventHandler<ItemActivatedArgs> newValue
                        = (EventHandler<ItemActivatedArgs>)Delegate.Combine(
                            observed,
                            value);

                    localValue = System.Threading.Interlocked.CompareExchange(
                        ref this.onSelectedItemChanged,
                        newValue,
                        observed);
                }
                while (localValue != observed);
            }
            remove
            {
                EventHandler<ItemActivatedArgs> localValue
                    = this.onSelectedItemChanged;
                EventHandler<ItemActivatedArgs> observed;
                do
                {
                    observed = localValue;
                    EventHandler<ItemActivatedArgs> newValue
                        = (EventHandler<ItemActivatedArgs>)Delegate.Remove(
                            observed,
                            value);

                    localValue = System.Threading.Interlocked.CompareExchange(
                        ref this.onSelectedItemChanged,
                        newValue,
                        observed);
                }
                while (localValue != observed);
            }
        }

        /// <summary>
        /// Create the visual element
        /// </summary>
        /// <param name="resourceManager">The resource manager used for lookup against translatable strings</param>
        public CallQueueList(ref ComponentResourceManager resourceManager)
        {
            SetStyle(ControlStyles.ContainerControl | ControlStyles.OptimizedDoubleBuffer, true);
            this.Font = SystemFonts.MessageBoxFont;
            this.resourceManager = resourceManager;
            // The point size is captured from the message box font set just above, before the
            // child queues exist.
            fontPointSize = Convert.ToDecimal(this.Font.SizeInPoints);
            InitializeComponent();
        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        private void InitializeComponent()
        {
            callQueues = new Dictionary<CallQueueTargets, CallQueueControl>(str_border_width);

            callQueue1 = new CallQueueControl(this, this.resourceManager.GetString("CallQueue.LeftQueue"));
            callQueue2 = new CallQueueControl(this, this.resourceManager.GetString("CallQueue.RightQueue"));

            this.callQueue1.ItemActivated += Queue_ItemActivated;
            this.callQueue2.ItemActivated += Queue_ItemActivated;

            this.Controls.Add(this.callQueue1);
            this.Controls.Add(this.callQueue2);

            this.callQueues.Add(CallQueueTargets.Left, this.callQueue1);
            this.callQueues.Add(CallQueueTargets.Right, this.callQueue2);

            OnSizeChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Handles the ItemActivated event of the callQueue1,
        /// callQueue2 and holdQueue control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void Queue_ItemActivated(object sender, ItemActivatedArgs e)
        {
            // The event is raised only when a subscriber exists. TargetWindow is stamped from the
            // sending control so the handler learns which queue the activation came from.
            if (this.onSelectedItemChanged != null)
            {
                if (sender == this.callQueue1)
                {
                    e.TargetWindow = CallQueueTargets.Left;
                }
                else if (sender == this.callQueue2)
                {
                    e.TargetWindow = CallQueueTargets.Right;
                }
                else if (sender == this.holdQueue)
                {
                    e.TargetWindow = CallQueueTargets.Held;
                }
                this.onSelectedItemChanged(this, e);
            }
        }

        /// <summary>
        /// Gets the text of the next item that is
        /// scheduled to be displayed in the call queue
        /// </summary>
        public string GetNextCallItemText()
        {
            // The Left queue holds next calls, and this returns an empty string rather than null
            // when it has no first item.
            CallQueueItem callQueueItem = callQueues[CallQueueTargets.Left].GetFirstItem();
            return callQueueItem == null ? string.Empty : callQueueItem.Text;
        }

        /// <summary>
        /// Gets a CallQueueItem from the Call Queue that is internally represented 
        /// by its position
        /// </summary>
        /// <param name="waitList">The WaitList that the item is located in</param>
        /// <param name="position">The position that the item in the WaitList</param>
        public CallQueueItem GetItemAtPosition(AbcaWaitingCallMessage.TWAIT_LIST waitList, int position)
        {
            // Camp-on and routing lists both map onto the Right queue. Looking up Held throws
            // KeyNotFoundException when the held queue is not active, because the dictionary
            // lookup does not check for a missing key. Unknown list numbers return null.
            switch (waitList.ListNumber)
            {
                case T_LIST_NUMBER.E_LIST_NEXT_CALL:
                    return callQueues[CallQueueTargets.Left].GetItem(position);

                case T_LIST_NUMBER.E_LIST_CAMP_ON:
                case T_LIST_NUMBER.E_LIST_ROUTING:
                    return callQueues[CallQueueTargets.Right].GetItem(position);

                case T_LIST_NUMBER.E_LIST_HOLD:
                    return callQueues[CallQueueTargets.Held].GetItem(position);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the running state of the HeldQueue
        /// </summary>
        public bool HeldQueueActivated
        {
            get
            {
                // Activation state is defined solely by whether the held queue control exists.
                return holdQueue != null;
            }
            set
            {
                if (value)
                {
                    ActivateHeldQueue();
                }
                else
                {
                    DeActivateHeldQueue();
                }
            }
        }

        /// <summary>
        /// Sets the enabled state of a queue
        /// </summary>
        /// <param name="queue">The queue to enable/disable</param>
        /// <param name="enable">the enabled state</param>
        public void SetQueueEnabledState(CallQueueTargets queue, bool enable)
        {
            switch (queue)
            {
                case CallQueueTargets.Left:
                    callQueue1?.SetActive(enable);
                    break;

                case CallQueueTargets.Right:
                    callQueue2?.SetActive(enable);
                    break;

                case CallQueueTargets.Held:
                    holdQueue?.SetActive(enable);
                    break;
            }
        }

        /// <summary>
        /// Acivate the held queue
        /// </summary>
        private void ActivateHeldQueue()
        {
            // The held queue is created at most once. It takes the current colour profile, if one
            // is set, so it matches the other queues. It is then added to the dictionary last so
            // it lays out as the rightmost column.
            if (holdQueue == null)
            {
                holdQueue = new CallQueueControl(this, this.resourceManager.GetString("CallQueue.HeldQueue"));
                if (this.colorProfile != null)
                {
                    holdQueue.ColorProfileChanged(this.colorProfile);
                }

                holdQueue.ItemActivated += Queue_ItemActivated;

                this.Controls.Add(holdQueue);
                this.callQueues.Add(CallQueueTargets.Held, holdQueue);
                OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Deactivate the held queue
        /// </summary>
        private void DeActivateHeldQueue()
        {
            if (holdQueue != null)
            {
                // The queue is unregistered and removed from Controls before Dispose, so
                // OnSizeChanged never lays out a disposed control. Setting the field to null marks
                // the held queue as inactive.
                this.callQueues.Remove(CallQueueTargets.Held);
                this.Controls.Remove(holdQueue);
                holdQueue.Dispose();
                holdQueue = null;
                OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns if there are any calls still waiting in the held queue
        /// </summary>
        /// <returns>True if there are calls in the queue, false otherwise</returns>
        public bool HasCallsInHeldQueue()
        {
            return (holdQueue != null) && (holdQueue.ItemCount > 0);
        }

        /// <summary>
        /// Returns if there are any calls still waiting in any queue
        /// </summary>
        /// <returns>True if there are calls in any queue, false otherwise</returns>
        public bool HasCallsInQueues()
        {
            bool hasCall = false;
            if (callQueue1 != null)
                hasCall = hasCall || (callQueue1.ItemCount > 0);
            if (callQueue2 != null)
                hasCall = hasCall || (callQueue2.ItemCount > 0);

            // The held queue is checked only when it exists. The || operators stop at the first
            // queue that has a call.
            hasCall = hasCall || ((this.holdQueue != null) && (holdQueue.ItemCount > 0));
            return hasCall;
        }

        /// <summary>
        /// Gets or sets the application font
        /// </summary>
        public Font ApplicationFont
        {
            get { return font; }
            set
            {
                font = value;

                if (callQueue1 != null)
                {
                    callQueue1.ListFont = value;
                }

                if (callQueue2 != null)
                {
                    callQueue2.ListFont = value;
                }

                // Fonts set while the held queue is inactive are stored in the font field but not
                // applied to it. ActivateHeldQueue does not read the field, so a later held queue
                // keeps its default font.
                if (holdQueue == null)
                {
                    return;
                }

                holdQueue.ListFont = value;
            }
        }

        /// <summary>
        /// Forces a translation of the queue list
        /// </summary>
        public void TranslateGUI()
        {
            if (callQueue1 != null)
                callQueue1.SetHeaderText(this.resourceManager.GetString("CallQueue.LeftQueue"));
            if (callQueue2 != null)
                callQueue2.SetHeaderText(this.resourceManager.GetString("CallQueue.RightQueue"));
            if (holdQueue != null)
                holdQueue.SetHeaderText(this.resourceManager.GetString("CallQueue.HeldQueue"));
        }

        #region Events

        /// <summary>
        /// Raised when the size for this control has changed
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Layout is suspended around the reposition loop so child controls do not lay out once
            // per column. ResumeLayout(true) then performs a single pass.
            SuspendLayout();

            // The width is split evenly across the queues currently registered. For example, a
            // Width of 601 with three queues gives 200 per column. The dictionary is never empty
            // here, because Left and Right are added in InitializeComponent before the first call.
            int width = Width / callQueues.Count;
            const int borderWidth = 1;
            int xPos = 0;
            // Columns are laid out in dictionary enumeration order, which follows insertion order
            // while nothing has been removed. This keeps Left, Right and then Held from left to
            // right.
            foreach (KeyValuePair<CallQueueTargets, CallQueueControl> kvp in callQueues)
            {
                kvp.Value.Location = new System.Drawing.Point(xPos, 0);
                // One pixel is taken off each column, and xPos jumps by width plus that pixel, so
                // each next column starts two pixels further on. With width 200, columns start at
                // 0, 201 and 402. The rightmost may extend past Width.
                kvp.Value.Size = new System.Drawing.Size(width - borderWidth, Height);
                xPos += width + borderWidth;
            }
            ResumeLayout(true);
        }

        /// <summary>
        /// Checks if the item is attached to this list
        /// </summary>
        /// <param name="targetWindow">The queue to add this too</param>
        /// <param name="item">The item to add</param>
        public bool ContainsItem(CallQueueTargets targetWindow, CallQueueItem item)
        {
            // These wrappers index the dictionary directly, so passing Held while the held queue
            // is inactive, or passing None, throws KeyNotFoundException.
            return callQueues[targetWindow].ContainsItem(item);
        }

        /// <summary>
        /// Adds an item to the call queue 
        /// </summary>
        /// <param name="targetWindow">The queue to add this too</param>
        /// <param name="item">The item to add</param>
        public void AddItem(CallQueueTargets targetWindow, CallQueueItem item)
        {
            // TargetWindow is assigned before insertion, so the item records its queue, and raises
            // Changed, before it appears in the list.
            item.TargetWindow = targetWindow;
            callQueues[targetWindow].AddItem(item);
        }

        /// <summary>
        /// Adds an item to the call queue at a specified position
        /// </summary>
        /// <param name="targetWindow">The queue to add this too</param>
        /// <param name="item">The item to add</param>
        /// <param name="position">The position to add it too</param>
        public void AddItem(CallQueueTargets targetWindow, CallQueueItem item, int position)
        {
            item.TargetWindow = targetWindow;
            callQueues[targetWindow].AddItem(item, position);
        }

        /// <summary>
        /// Moves an item in the List from one position to another
        /// </summary>
        /// <param name="targetWindow">The queue to add this too</param>
        /// <param name="currentItemPosition">The position of the item</param>
        /// <param name="newItemPosition">The position of the item to be moved to</param>
        public void MoveItem(CallQueueTargets targetWindow, int currentItemPosition, int newItemPosition)
        {
            callQueues[targetWindow].MoveItem(currentItemPosition, newItemPosition);
        }

        /// <summary>
        /// Removes an item from the call queue 
        /// </summary>
        /// <param name="targetWindow">The queue to add this too</param>
        /// <param name="item">The item to remove</param>
        public void RemoveItem(CallQueueTargets targetWindow, CallQueueItem item)
        {
            callQueues[targetWindow].RemoveItem(item);
        }

        /// <summary>
        /// Removes an item from the call queue 
        /// </summary>
        /// <param name="targetWindow">The queue to add this too</param>
        /// <param name="index">The index of the item to remove</param>
        public void RemoveItemAt(CallQueueTargets targetWindow, int index)
        {
            callQueues[targetWindow].RemoveItemAt(index);
        }

        /// <summary>
        /// Clears all the items out of the list queue 
        /// </summary>
        public void ClearItems()
        {
            // Only Left and Right are cleared here. Held items stay in place and need
            // ClearItems(CallQueueTargets.Held).
            ClearItems(CallQueueTargets.Left);
            ClearItems(CallQueueTargets.Right);
        }

        /// <summary>
        /// Clears all the items out of the list queue 
        /// </summary>
        /// <param name="targetWindow">The queue to clear</param>
        public void ClearItems(CallQueueTargets targetWindow)
        {
            callQueues[targetWindow].ClearItems();
        }

        /// <summary>
        /// Gets the Text of a Call Queue item from a certain queue
        /// </summary>
        /// <param name="targetWindow">The queue to look into</param>
        /// <param name="index">The index in the queue to get</param>
        public string GetItemTextAt(CallQueueTargets targetWindow, int index)
        {
            return callQueues[targetWindow].GetItemText(index);
        }

        /// <summary>
        /// Called when the container is activated
        /// </summary>
        public void Activated()
        {
            // PageContainer is null unless the host assigns it. Calling Activated before that
            // throws NullReferenceException.
            PageContainer.SetTitleInformation(Title, Icon);
            Text = Title;
            isActive = true;
        }

        /// <summary>
        /// Called when the container begins activating
        /// </summary>
        public void BeginActivate()
        {
        }

        /// <summary>
        /// Called when the container begins deactivating
        /// </summary>
        public void BeginDeActivate()
        {
        }

        /// <summary>
        /// Called when the container is deactivated
        /// </summary>
        public void DeActivated()
        {
            isActive = false;
        }

        /// <summary>
        /// Called when the container ends activating
        /// </summary>
        public void EndActivate()
        {
        }

        /// <summary>
        /// Called when the container ends deactivating
        /// </summary>
        public void EndDeActivate()
        {
        }

        /// <summary>
        /// This page does not have a contatiner object
        /// </summary>
        private IPageContainer m_PageContainer = null;

        /// <summary>
        /// set to true when we are the active tab
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// Gets if the IPage is actually displayed
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
        }

        /// <summary>
        /// the default title
        /// </summary>
        private string m_Title = "Call Queues";

        /// <summary>
        /// Gets or sets the title of this IPage
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// The null icon
        /// </summary>
        private Image m_Icon = null;

        /// <summary>
        /// Gets or sets the icon this IPage
        /// </summary>
        public Image Icon
        {
            get { return m_Icon; }
            set { m_Icon = value; }
        }

        /// <summary>
        /// Gets or sets the PageContainer
        /// </summary>
        public IPageContainer PageContainer
        {
            get { return m_PageContainer; }
            set { m_PageContainer = value; }
        }

        /// <summary>
        /// Called when the color profile changes
        /// </summary>
        /// <param name="newProfile">The new color profile</param>
        public void ColorProfileChanged(ColorProfile newProfile)
        {
            // The profile is stored so a held queue created later can pick it up in
            // ActivateHeldQueue.
            this.BackColor = newProfile.CallQueueListBackColor;
            this.colorProfile = newProfile;

            callQueue1?.ColorProfileChanged(newProfile);
            callQueue2?.ColorProfileChanged(newProfile);

            holdQueue?.ColorProfileChanged(newProfile);
        }

        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool ignoreProfileChanges = false;
        public bool IgnoreProfileChanges
        {
            get => this.ignoreProfileChanges;
            private set => this.ignoreProfileChanges = value;
        }


        #endregion
    }
}

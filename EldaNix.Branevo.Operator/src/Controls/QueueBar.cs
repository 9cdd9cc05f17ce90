using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Branevo.Operator.Controls
{
    /// <summary>
    /// The bar above the main window's content: one view per call queue (next, camped, parked)
    /// showing the call at its head, and a counter of the waiting calls.
    /// </summary>
    public class QueueBar : FlowLayoutPanel
    {
        /// <summary>
        /// Keyed by the slot index UpdateCallInfo uses: 0 next, 1 camped, 2 parked. If a slot has
        /// no view, updates for its queues do nothing.
        /// </summary>
        private readonly SortedDictionary<int, QueueView> views = new SortedDictionary<int, QueueView>();
        private readonly ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(36, 36) };
        private QueueCounter counter;

        public QueueBar()
        {
            WrapContents = false;
        }

        public ImageList.ImageCollection Images => images.Images;

        /// <summary>
        /// The index is both the key UpdateCallInfo looks up and the view's position among the
        /// bar's children.
        /// </summary>
        public void AddQueueView(QueueView view, int index)
        {
            views[index] = view;
            // Every view shares the bar's image list, so icons added through Images reach all of
            // them.
            view.Images = images;
            Controls.Add(view);
            Controls.SetChildIndex(view, index);
        }

        public void AddQueueCounter(QueueCounter queueCounter)
        {
            counter = queueCounter;
            Controls.Add(queueCounter);
        }

        public void UpdateCounter(IQueueBarInfo state)
        {
            if (InvokeRequired)
            {
                // BeginInvoke returns at once and the counter is updated later on the UI thread.
                // Nothing happens until a counter has been added.
                BeginInvoke(new Action<IQueueBarInfo>(UpdateCounter), state);
                return;
            }
            counter?.SetCounts(state.Normal, state.Medium, state.Urgent);
        }

        public void UpdateCallInfo(IQueueBarCallInfo call)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<IQueueBarCallInfo>(UpdateCallInfo), call);
                return;
            }
            int index;
            string image;
            // Several queue values share one slot. Any other queue value is ignored.
            switch (call.Queue)
            {
                case CallQueue.Next:
                case CallQueue.ArrivalQueue:
                    index = 0; image = "QueueBar.Next"; break;
                case CallQueue.Camped:
                case CallQueue.CampOnQueue:
                case CallQueue.Routing:
                case CallQueue.RoutingQueue:
                    index = 1; image = "QueueBar.Camped"; break;
                case CallQueue.Parked:
                case CallQueue.HoldQueue:
                    index = 2; image = "QueueBar.Parked"; break;
                default:
                    return;
            }
            if (!views.TryGetValue(index, out var view))
                return;

            switch (call.Action)
            {
                // These actions empty the slot: no icon and no text.
                case CallQueueAction.Delete:
                case CallQueueAction.Clear:
                case CallQueueAction.ListDelete:
                case CallQueueAction.ListReset:
                    view.ShowCall(null, string.Empty);
                    break;
                default:
                    // Emergency and VIP calls replace the queue's icon, whatever queue they are
                    // in.
                    if (call.Type == CallQueueItemType.Emergency) image = "QueueBar.Emergency";
                    else if (call.Type == CallQueueItemType.Vip) image = "QueueBar.Vip";
                    view.ShowCall(image, call.Text);
                    break;
            }
        }
    }

    /// <summary>The call at the head of one queue: an icon and its text.</summary>
    public class QueueView : Label
    {
        public QueueView()
        {
            AutoSize = false;
            Size = new Size(200, 40);
            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = ContentAlignment.MiddleRight;
        }

        internal ImageList Images { get; set; }

        internal void ShowCall(string imageKey, string text)
        {
            // An unknown key or a missing image list shows no icon instead of throwing, and null
            // text shows as empty.
            Image = imageKey != null && Images != null && Images.Images.ContainsKey(imageKey) ? Images.Images[imageKey] : null;
            Text = text ?? string.Empty;
        }
    }

    /// <summary>Counts of waiting calls: normal, in the trunk queue, urgent.</summary>
    public class QueueCounter : Label
    {
        public QueueCounter()
        {
            AutoSize = true;
            Padding = new Padding(4, 12, 4, 0);
            SetCounts(0, 0, 0);
        }

        public void SetCounts(int normal, int medium, int urgent)
        {
            // For example, 3, 1 and 0 give "3 / 1 / 0".
            Text = string.Format("{0} / {1} / {2}", normal, medium, urgent);
        }
    }
}

/*
 * Nested types used by frmOxeWindow: delegates for window actions and tree-node events, a TVNode
 * part that decodes an integer flag word into an authorization level and an expanded state, a
 * per-window bookkeeping record, and a filter that matches action definitions by their first
 * value. TVNode's setters are private, so its state is filled from flags rather than assigned by
 * callers.
 */
using System.Diagnostics;
using System.Windows.Forms;

using Lormevan.OXE.Controls;

namespace Lormevan.OXE.Dialogs
{
    public partial class frmOxeWindow : Form
    {
        #region Public Types and Events

        public delegate void OxeWindowActionDelegate(object sender, ActionInformation e);

        public delegate void OxeWindowTreeViewActionDelegate(object sender, OxeWindowTreeNodeInfo e);

        public partial class TVNode
        {
            /// <summary>
            /// Undefined is the zero default; SetAuthorization never assigns it.
            /// </summary>
            public enum AuthorizationLevel
            {
                Undefined = 0,
                NeedPassword = 1,
                Forbidden = 2,
                OK = 3,
            }

            public enum TreeNodeExpandedState
            {
                Undefined = 0,
                Collapsed = 1,
                Expanded = 2,
            }

            /// <summary>
            /// Bit 2 outranks bit 1. Example: f = 3 gives Forbidden, f = 1 gives NeedPassword, and
            /// f = 0 or 256 gives OK. Other bits are ignored.
            /// </summary>
            private void SetAuthorization(int f)
            {
                bool hasPasswordBit = (f & 1) > 0;
                bool isForbiddenBit = (f & 2) > 0;

                if (isForbiddenBit)
                {
                    this.authorization = AuthorizationLevel.Forbidden;
                    return;

                }

                if (hasPasswordBit)
                {
                    this.authorization = AuthorizationLevel.NeedPassword;
                    return;
                }

                this.authorization = AuthorizationLevel.OK;
            }

            /// <summary>
            /// Only bit 256 counts: f = 257 gives Expanded and f = 1 gives Collapsed, so after this
            /// call the state is never Undefined.
            /// </summary>
            private void SetExpandedState(int f)
            {
                bool expandBit = (f & 256) > 0;

                if (expandBit)
                {
                    this.expandedState = TreeNodeExpandedState.Expanded;
                    return;

                }

                this.expandedState = TreeNodeExpandedState.Collapsed;
            }

            public AuthorizationLevel Authorization
            {
                get { return this.authorization; }
            }

            public TreeNodeExpandedState ExpandedState
            {
                get { return this.expandedState; }
            }

            public int Id
            {
                get { return this.id; }
            }

            /// <summary>
            /// Returns the nodeOrder field.
            /// </summary>
            public int ParentId
            {
                get { return this.nodeOrder; }
            }

            /// <summary>
            /// Reads and writes the nodeId field; this is the one settable property on TVNode.
            /// </summary>
            public int WindowId
            {
                get { return this.nodeId; }
                set { this.nodeId = value; }
            }

            /// <summary>
            /// Returns the numberPath field.
            /// </summary>
            public string TextIdentity
            {
                get { return this.numberPath; }
            }
        }
        #endregion

        #region Internal Types

        /// <summary>
        /// Holds the state kept for one window. The DebuggerBrowsable attributes hide the backing
        /// fields, so the debugger shows only the properties.
        /// </summary>
        internal class OxeWindowInfo
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
            private bool isSafeForDisposal;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
            private bool isDialog;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private bool isDirty;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
            private int previousTabIndex;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
            private int windowId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
            private Controls.OxeWindow.ControlContainer controlContainer;

            /// <summary>
            /// PreviousTabIndex and WindowId start at -1, not 0, so an unassigned value can be told
            /// apart from tab index 0 or window 0.
            /// </summary>
            public OxeWindowInfo()
            {
                 this.IsDirty                 = false; this.PreviousTabIndex = -1;
                 this.WindowId                = -1;
                 this.ControlContainer        = null;
                 this.IsSafeForDisposal       = false;
                 this.IsDialog                = false;
            }
            public bool IsSafeForDisposal
            {
                get { return this.isSafeForDisposal; }
                set { this.isSafeForDisposal = value; }
            }

            public bool IsDialog
            {
                get { return this.isDialog; }
                set { this.isDialog = value; }
            }

            public bool IsDirty
            {
                get { return this.isDirty; }
                set { this.isDirty = value; }
            }

            public int PreviousTabIndex
            {
                get { return this.previousTabIndex; }
                set { this.previousTabIndex = value; }
            }

            public int WindowId
            {
                get { return this.windowId; }
                set { this.windowId = value; }
            }

            public Controls.OxeWindow.ControlContainer ControlContainer
            {
                get { return this.controlContainer; }
                set { this.controlContainer = value; }
            }
        }
        #endregion

        /// <summary>
        /// Callers set expectedValue before matching; it starts at 0.
        /// </summary>
        private sealed class ActionFilter
        {
            public int expectedValue;

            /// <summary>
            /// Compares only ActionValues[0], so an action with no values throws on the index.
            /// </summary>
            internal bool MatchesAction(OxeWindowDefinition.OxeWindowActionDefinition action)
            {
                return action.ActionValues[0] == this.expectedValue;
            }
        }

    }
}

/*
 * Small view contract exposing the underlying control, docking, back color and the WinForms
 * InvokeRequired and Invoke pair for running calls on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EldaNix.Operator.UnifiedDirectory
{
    public interface IView
    {
        Control View { get; }

        event EventHandler ParentChanged;

        DockStyle Dock { get; set; }

        Color BackColor { get; set; }

        bool InvokeRequired { get; }

        object Invoke(Delegate method, params object[] args);
    }
}

/*
 * Hosts a BLF control in a separate window that reapplies the active color profile when notified
 * of profile changes. When the user closes the window, the close is cancelled and the Attach event
 * is raised instead. The window really closes only through CloseDialog or for close reasons other
 * than a user close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Presence.Base.Model;
using EldaNix.Sockets;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.BLF;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.PresenceHandler.Dialogs
{
    public partial class DetachedDialog : Form, IColorProfile
    {
        public event EventHandler Attach;
        private BLFControl<List<StatusData>> _blfControl = null;
        /// <summary>
        /// Set only by CloseDialog, so OnFormClosing can tell a requested close from a user close.
        /// </summary>
        private bool _isClosing = false;
            
        
        public DetachedDialog()
        {
            Font = SystemFonts.MessageBoxFont;
            InitializeComponent();
            Icon = Icon.FromHandle(EldaNix.PresenceHandler.Graphics.Graphics.Phone_32.GetHicon());
            ApplyColorProfile(ColorProfile.ActiveProfile);
        }

        void ApplyColorProfile(ColorProfile profile)
        {
            ColorProfile p = profile;
            ColorProfile.ApplyProfile(this, ref p);
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }

        public bool IgnoreProfileChanges => false;

        public BLFControl<List<StatusData>> BlfControl
        {
            get
            {
                return _blfControl;
            }
            set
            {
                _blfControl = value;
                Controls.Add(_blfControl);
                // Brings the control to the top of the z-order, above any other child controls.
                _blfControl.BringToFront();
            }
        }

        public void CloseDialog()
        {
            _isClosing = true;
            Close();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as Windows shutdown, are never cancelled.
            if (e.CloseReason == CloseReason.UserClosing && _isClosing == false)
            {
                e.Cancel = true;

                OnAttach();
            }
        }

        private void OnAttach()
        {
            // Copying to a local first keeps a concurrent unsubscribe from nulling the delegate
            // between the check and the call.
            EventHandler eh = Attach;
            eh?.Invoke(this, EventArgs.Empty);
        }
    }
}

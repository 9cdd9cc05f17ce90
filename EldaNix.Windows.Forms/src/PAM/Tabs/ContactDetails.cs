/*
 * A tab that hosts one ContactContainer built from the shared resources and passes Contact and
 * Contacts straight through to it. Assigning either property shows the container for a non-null
 * value and hides it for null, so the last assignment decides visibility.
 */
using System.ComponentModel;
using System.Windows.Forms;
using EldaNix.Windows.Forms.PAM.Specific;

namespace EldaNix.Windows.Forms.PAM.Tabs
{
    public class ContactDetails<T> : TabBase<T>
        where T : class
    {
        ContactContainer cContainer;

        public ContactDetails(ComponentResourceManager globalResources)
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            cContainer = new ContactContainer(globalResources);
            cContainer.Visible = true;
            this.Controls.Add(cContainer);
        }

        public void ClearAll()
        {
            // Both are set to null, so the container ends up hidden whichever setter runs last.
            Contacts = null;
            Contact = null;
        }

        #region PROPERTIES

        public ContactCard Contact
        {
            get { return cContainer.Contact; }
            set
            {
                // Visibility follows this assignment, even if Contacts still holds cards.
                cContainer.Visible = value != null;
                cContainer.Contact = value;                
            }
        }

        public ContactCard[] Contacts
        {
            get { return cContainer.Contacts; }
            set
            {
                cContainer.Visible = value != null;
                cContainer.Contacts = value;
            }
        }

        #endregion
    }
}

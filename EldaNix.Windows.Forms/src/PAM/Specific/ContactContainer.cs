using System.ComponentModel;
using System.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM.Specific
{
    /// <summary>
    /// Scrolling host for contact cards: Contact shows one card filling the container, Contacts
    /// stacks the cards from top to bottom at their own heights. Each assignment replaces the
    /// cards shown before.
    /// </summary>
    public class ContactContainer : Panel
    {
        private ContactCard _contact;
        private ContactCard[] _contacts;

        /// <summary>
        /// The cards arrive already localized, so the resources are not needed here.
        /// </summary>
        public ContactContainer(ComponentResourceManager globalResources)
        {
            Dock = DockStyle.Fill;
            AutoScroll = true;
        }

        public ContactCard Contact
        {
            get { return _contact; }
            set
            {
                _contact = value;
                _contacts = null;
                Controls.Clear();
                if (value == null) return;
                value.Dock = DockStyle.Fill;
                Controls.Add(value);
            }
        }

        public ContactCard[] Contacts
        {
            get { return _contacts; }
            set
            {
                _contacts = value;
                _contact = null;
                Controls.Clear();
                if (value == null) return;
                // Top-docked controls stack in reverse order of adding, so the first card is added
                // last to end up on top.
                for (int i = value.Length - 1; i >= 0; i--)
                {
                    value[i].Dock = DockStyle.Top;
                    value[i].Height = value[i].TotalHeight;
                    Controls.Add(value[i]);
                }
            }
        }
    }
}

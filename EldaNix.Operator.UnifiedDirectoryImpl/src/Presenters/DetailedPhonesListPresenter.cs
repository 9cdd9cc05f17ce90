/*
 * Builds a column of clickable phone buttons inside a WinForms panel and turns a click on any of
 * them into a ClickToCallRequest event carrying that phone. ApplyPhones sorts phones and picks an
 * icon per type, while ApplyOptionals adds phones with their own images below whatever the panel
 * already holds. Both stack buttons downward through the shared _nextY offset. Each button keeps
 * its phone in Tag, which MakeCallSelected reads to click the first callable one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectoryImpl.EventHandling;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Presenters
{
    public class DetailedPhonesListPresenter : IDetailedPhonesListPresenter
    {
        private readonly Panel _view;
        /// <summary>
        /// Y position for the next button, where zero means it is recomputed from the panel's
        /// existing controls; ApplyPhones resets it to zero when done, but ApplyOptionals leaves it
        /// at the end of its buttons.
        /// </summary>
        private int _nextY;

        public event EventHandler<ClickToCallEventArgs> ClickToCallRequest;

        public DetailedPhonesListPresenter(Panel view)
        {
            _view = view;
            _nextY = 0;
        }

        public void ApplyPhones(IEnumerable<UnifiedDirectoryPhone> phones)
        {
            // Button order, and so which phone MakeCallSelected clicks first, follows this sort by
            // numeric type and then by number.
            var orderedPhones = phones.OrderBy(p => (int)p.Type).ThenBy(p => p.Number);

            // Assumes 25 pixels per existing control, so three controls start the list at 75.
            if (_nextY == 0) _nextY = 25 * _view.Controls.Count;

            foreach (var phone in orderedPhones)
            {
            	// A Mobile phone "555" gets the name "UD_Phone_Mobile_555", and duplicate phones
            	// get duplicate names.
            	var accessibleName = "UD_Phone_" + phone.Type + "_" + phone.Number;
            
                var btnTemp = CreateButton(_nextY, accessibleName, phone, GetPhoneIcon(phone));

                // A fresh local per iteration gives each click handler its own phone instead of a
                // shared loop variable.
                var temp = phone;
                btnTemp.Click += (sender, e) =>
                {
                    // Copying the delegate before the null check stops a handler that unsubscribes
                    // in between from causing a call on null.
                    var ph = ClickToCallRequest; if (ph != null) ph(this, new ClickToCallEventArgs(temp, UnifiedDirectoryType.Phone));
                };

                // Buttons are 25 high plus a 2 pixel gap, so three buttons starting at 0 sit at 0,
                // 27 and 54.
                _nextY += (btnTemp.Height + 2);
                _view.Controls.Add(btnTemp);
                
            }
            _nextY = 0;
        }

        public void ApplyOptionals(IEnumerable<UnifiedDirectoryPhoneInfo> optionals)
        {
            // Uses the larger of the 25-per-control estimate and the lowest bottom plus 2, so
            // earlier 27-spaced buttons are not overlapped: three of them give max(75, 81) = 81.
            // An empty panel gives 0.
            if (_nextY == 0) _nextY = Math.Max(25 * _view.Controls.Count, _view.Controls.Cast<Control>().Select(c => c.Bottom + 2).DefaultIfEmpty(0).Max());

            foreach (var optional in optionals)
            {
            	var accessibleName = "UD_Phone_" + optional.Phone.Type + "_" + optional.Phone.Number;
            
                var btnTemp = CreateButton(_nextY, accessibleName, optional.Phone, optional.Image);

                var temp = optional.Phone;
                btnTemp.Click += (sender, e) =>
                                 {
                                     var ph = ClickToCallRequest; if (ph != null) ph(this, new ClickToCallEventArgs(temp, UnifiedDirectoryType.Phone));
                                 };

                _nextY += (btnTemp.Height + 2);
                _view.Controls.Add(btnTemp);
            }
        }

        /// <summary>
        /// Returns false when no button qualifies, including when the panel is empty.
        /// </summary>
        public bool MakeCallSelected()
        {
            foreach (var c in _view.Controls)
            {
                var bx = c as ButtonX;
                if (bx == null || bx.Tag == null || !(bx.Tag is UnifiedDirectoryPhone)) continue;
                var p = (UnifiedDirectoryPhone) bx.Tag;
                if (p.Type == PhoneType.Fax) continue;
                if (string.IsNullOrEmpty(p.Number)) continue;
                bx.PerformClick();
                return true;
            }
            return false;
        }

        private ButtonX CreateButton(int nextY, string accessibleName, UnifiedDirectoryPhone phone, Image image)
        {
            // The width matches the panel and the anchor stretches the button on resize.
            ButtonX btnTemp = new ButtonX
            {
                Name = accessibleName,
                Text = phone.Number,
                Style = eDotNetBarStyle.Office2007,
                TextAlignment = eButtonTextAlignment.Left,
                ImagePosition = eImagePosition.Left,
                Image = image,
                Location = new Point(0, nextY),
                Size = new Size(_view.Width, 25),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Cursor = Cursors.Hand,
                AccessibleRole = AccessibleRole.StaticText,
                BackColor = Color.Transparent,
                ColorTable = eButtonColor.Flat,
                Tag = phone
            };
            return btnTemp;
        }

        /// <summary>
        /// Office and Business share one icon, and any unlisted type gets the unknown icon;
        /// subclasses may override this.
        /// </summary>
        protected virtual Image GetPhoneIcon(UnifiedDirectoryPhone phone)
        {
            switch (phone.Type)
            {
                case PhoneType.Other:
                    return Properties.Resources.Details_Other_18;
                case PhoneType.Office:
                    return Properties.Resources.Details_OfficePhone_18;
                case PhoneType.Fax:
                    return Properties.Resources.Details_Fax_18;
                case PhoneType.Home:
                    return Properties.Resources.Details_Home_18;
                case PhoneType.Mobile:
                    return Properties.Resources.Details_Mobile_18;
                case PhoneType.Business:
                    return Properties.Resources.Details_OfficePhone_18;
                default:
                    return Properties.Resources.Details_Unknown_18;
            }
        }
    }
}

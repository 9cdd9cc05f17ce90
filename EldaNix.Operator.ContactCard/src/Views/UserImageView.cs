/*
 * Shows a user picture with an optional presence stripe on its left and two small overlay buttons,
 * for birthday and mood phrase, in the picture's bottom corners. The constructor wires up the
 * picture box and stripe, builds the overlays hidden, applies the active color profile and
 * collapses the stripe until presence support is turned on. A new picture is scaled to fit, and
 * the stripe is shortened to match it. The flag setters show or hide the overlays and the stripe
 * on the UI thread, and overlay clicks and hovers are passed on as events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EldaNix.Graphics;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Properties;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.ContactCard.Views
{
    public partial class UserImageView : UserControl, IUserImageView, IColorProfile
    {
        /// <summary>
        /// Backing values for the flags; each setter stores its value and then applies it to the
        /// matching control.
        /// </summary>
        private bool _isMoodPhraseDefined;
        private bool _isBirtdayDefined;
        private Button _birthDayContainer;
        private Button _moodPhraseContainer;
        private bool _hasPresenceSupport;

        public event EventHandler BirthdayClick;
        public event EventHandler MoodPhraseClick;
        public event EventHandler BirthdayMouseHover;
        public event EventHandler MoodPhraseMouseHover;

        public UserImageView()
        {
            InitializeComponent();

            IsDesignMode = false;

            // These must be set before the calls below: ApplyColorProfile reads PresenceIndicator,
            // and SetupOverlayContainers places its buttons inside UserImageContainer.
            PresenceIndicator = panelPresenceIndicator;
            UserImageContainer = pictureUserImage;

            // The overlay buttons copy these images once when they are created, so assigning
            // BirthdayImage or MoodPhraseImage later does not change the buttons.
            BirthdayImage = Resources.BirthdayInactive;
            MoodPhraseImage = Resources.MicroblogInactive;

            ApplyColorProfile(ColorProfile.ActiveProfile);
            SetupOverlayContainers();
            // _hasPresenceSupport is still false here, so the stripe starts collapsed and hidden.
            ApplyPresenceSupport();
        }

        private void ApplyPresenceSupport()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplyPresenceSupport));
                return;
            }

            // Column widths are percentages: with support the stripe gets 10 and the picture 90;
            // without it the stripe column drops to 0 and the picture fills 100.
            if (_hasPresenceSupport)
            {
                mainLayoutPanel.ColumnStyles[0].Width = 10;
                mainLayoutPanel.ColumnStyles[1].Width = 90;
                PresenceIndicator.Visible = true;
            }
            else
            {
                mainLayoutPanel.ColumnStyles[0].Width = 0;
                mainLayoutPanel.ColumnStyles[1].Width = 100;
                PresenceIndicator.Visible = false;
            }
        }

        private void ApplyMoodPhraseState()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplyMoodPhraseState));
                return;
            }

            _moodPhraseContainer.Visible = _isMoodPhraseDefined;
        }

        private void ApplyBirtdayState()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplyBirtdayState));
                return;
            }

            _birthDayContainer.Visible = _isBirtdayDefined;
        }

        private void SetupOverlayContainers()
        {
            // With the designer size of 158 by 173, y = 173 - (24 + 5) = 144. This puts the
            // birthday button at (5, 144) and the mood phrase button at x = 158 - (32 + 5) = 121.
            // The bottom anchors keep both in their corners when the box resizes.
            var containerSize = new Size(32, 24);
            const int offSet = 5;
            var containerY = UserImageContainer.Height - (containerSize.Height + offSet);
            // Parent is the picture box, so the button draws over the picture; the transparent
            // colors and zero border leave only the icon visible.
            _birthDayContainer = new Button
            {
                FlatStyle = FlatStyle.Flat,
                FlatAppearance =
                {
                    BorderSize = 0,
                    BorderColor = Color.FromArgb(0, Color.White),
                    MouseOverBackColor = Color.Transparent
                },
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left,
                Parent = UserImageContainer,
                Location = new Point(offSet, containerY),
                Size = containerSize,
                Image = BirthdayImage,
                BackColor = Color.Transparent,
                ImageAlign = ContentAlignment.MiddleCenter,
                TabStop = false,
                Cursor = Cursors.Hand,
                Visible = false
            };
            _birthDayContainer.Click += OnBirthDayContainerClick;
            _birthDayContainer.MouseHover += OnBirthDayContainerHover;

            _moodPhraseContainer = new Button
            {
                FlatStyle = FlatStyle.Flat,
                FlatAppearance =
                {
                    BorderSize = 0,
                    BorderColor = Color.FromArgb(0, Color.White),
                    MouseOverBackColor = Color.Transparent
                },
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                Parent = UserImageContainer,
                Location = new Point(UserImageContainer.Width - (containerSize.Width + offSet), containerY),
                Size = containerSize,
                Image = MoodPhraseImage,
                BackColor = Color.Transparent,
                ImageAlign = ContentAlignment.MiddleCenter,
                TabStop = false,
                Cursor = Cursors.Hand,
                Visible = false
            };
            _moodPhraseContainer.Click += OnMoodPhraseContainerClick;
            _moodPhraseContainer.MouseHover += OnMoodPhraseContainerHover;
        }

        private Image AdjustUserImage(Size containerSize, Image image)
        {
            // Scales by the smaller of the two ratios, so the whole image fits without distortion;
            // small images are enlarged as well. Example: a 316 by 200 image in a 158 by 173 box
            // gives ratios 0.5 and 0.865 and a 158 by 100 result. A 79 by 50 image gives ratio 2
            // and the same 158 by 100.
            var actualImageSize = image.Size;
            var widthRatio = (double)containerSize.Width / actualImageSize.Width;
            var heightRatio = (double)containerSize.Height / actualImageSize.Height;
            var ratio = Math.Min(widthRatio, heightRatio);
            return GraphicsBase.ResizeImage(image, Convert.ToInt32(actualImageSize.Width * ratio),
                Convert.ToInt32(actualImageSize.Height * ratio), Color.Transparent, true);
        }

        private void OnMoodPhraseContainerHover(object sender, EventArgs e)
        {
            // Handlers receive the overlay button as sender.
            MoodPhraseMouseHover?.Invoke(sender, e);
        }

        private void OnBirthDayContainerHover(object sender, EventArgs e)
        {
            BirthdayMouseHover?.Invoke(sender, e);
        }

        private void OnBirthDayContainerClick(object sender, EventArgs e)
        {
            BirthdayClick?.Invoke(sender, e);
        }

        private void OnMoodPhraseContainerClick(object sender, EventArgs e)
        {
            MoodPhraseClick?.Invoke(sender, e);
        }

        public void ColorProfileChanged(ColorProfile newProfile)
        {
            ApplyColorProfile(newProfile);
        }
        private void ApplyColorProfile(ColorProfile colorProfile)
        {
            pictureUserImage.BackColor = colorProfile.ContactCardItemBackColor;
            BackColor = colorProfile.ContactCardItemBackColor;
            ForeColor = colorProfile.ContactCardItemForeColor;
            // A stripe showing the idle, away or busy color keeps it across profile changes; any
            // other color, including the transparent one set by Clear, becomes the item back
            // color.
            if (!(PresenceIndicator.BackColor == ContactCardFactory.PresenceColorIdle) &&
               !(PresenceIndicator.BackColor == ContactCardFactory.PresenceColorAway) &&
               !(PresenceIndicator.BackColor == ContactCardFactory.PresenceColorBusy))
            {
                PresenceIndicator.BackColor = colorProfile.ContactCardItemBackColor;
            }
        }

        public bool IgnoreProfileChanges { get { return false; } }

        #region IUserImageView implementation

        #region Properties

        public Panel PresenceIndicator { get; }

        public Image BirthdayImage { get; set; }

        public Image MoodPhraseImage { get; set; }

        public Image UserImage
        {
            get => pictureUserImage.Image;
            set => ApplyUserImage(value);
        }

        private void ApplyUserImage(Image image)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Image>(ApplyUserImage), image);
                return;
            }

            // The picture box gets the result of AdjustUserImage, not the passed image; null skips
            // scaling and clears the picture.
            image = image != null ? AdjustUserImage(pictureUserImage.Size, image) : null;
            // Only a shorter picture changes the stripe; for example, a 158 by 100 result sets it
            // to 100. A taller or equal one leaves the earlier height, which only Clear restores.
            if (image != null && image.Height < Height)
            {
                panelPresenceIndicator.Height = image.Height;
            }
            pictureUserImage.Image = image;
        }

        public bool IsMoodPhraseDefined
        {
            get => _isMoodPhraseDefined;
            set
            {
                _isMoodPhraseDefined = value;
                ApplyMoodPhraseState();
            }
        }

        public bool IsBirtdayDefined
        {
            get => _isBirtdayDefined;
            set
            {
                _isBirtdayDefined = value;
                ApplyBirtdayState();
            }
        }

        public bool HasPresenceSupport
        {
            get => _hasPresenceSupport;
            set
            {
                _hasPresenceSupport = value;
                ApplyPresenceSupport();
            }
        }

        public bool IsDesignMode { get; set; }

        public PictureBox UserImageContainer { get; }

        #endregion

        public void Clear()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Clear));
                return;
            }

            // The stripe is made transparent so the next ApplyColorProfile repaints it, and its
            // full height is restored after any shortening by ApplyUserImage.
            UserImageContainer.Image = null;
            PresenceIndicator.BackColor = Color.Transparent;
            panelPresenceIndicator.Height = Height;
        }

        #endregion
    }
}

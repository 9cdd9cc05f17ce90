/*
 * Shows a contact's picture, a presence color, and mood phrase and birthday markers in a
 * user-image view, and keeps the contact's absence periods. ApplyPresence first moves to the
 * presence indicator's thread with BeginInvoke. It then caches the details and updates the markers
 * and color only when the presence identifier is in UserIdentifiers. UpdateAbsenceState builds a
 * synthetic status from the active absence and sends it through the same path without replacing
 * the cache. The view's click events open a popup from the cached details, and Clear resets the
 * view, the absences and the identifiers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using EldaNix.Operator.ContactCard.Dialogs;
using EldaNix.Operator.ContactCard.Factories;
using EldaNix.Operator.ContactCard.Interfaces;
using EldaNix.Operator.ContactCard.Events;
using EldaNix.Presence.Base.Enums;
using EldaNix.Presence.Base.Model;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Operator.ContactCard.Presenters
{
	public class UserImagePresenter : IDetailsPresenter
	{
		#region Member Delcarations

		public event EventHandler<GenericInfoEventArgs> Log;

		/// <summary>
		/// Holds the one popup this presenter keeps; each ShowPopup replaces the reference with a
		/// new dialog.
		/// </summary>
		private PopupDialog _popupDialog;
		
		private readonly IUserImageView _userImageView;
		private readonly List<IAbsenceListItem> _absenceItems;
		/// <summary>
		/// Last details passed to the public ApplyPresence; it stays null until then, so the click
		/// handlers do nothing before the first call.
		/// </summary>
		private IContactCardDetails _contactCardDetailsCache;

		#endregion

		#region Constructors

		public UserImagePresenter(IUserImageView userImageView)
		{
			_userImageView = userImageView;
			_userImageView.HasPresenceSupport = true;

			_userImageView.BirthdayClick += OnBirthdayClick;
			_userImageView.BirthdayMouseHover += OnBirthdayMouseHover;
			_userImageView.MoodPhraseClick += OnMoodPhraseClick;
			_userImageView.MoodPhraseMouseHover += OnMoodPhraseMouseHover;

			_absenceItems = new List<IAbsenceListItem>();

			// Callers must fill this list before ApplyPresence, or every details object is logged
			// as unmatched and ignored.
			UserIdentifiers = new List<string>();
		}

		#endregion

		#region Event Handlers

		private void OnMoodPhraseMouseHover(object sender, EventArgs eventArgs)
		{
		}

		private void OnBirthdayMouseHover(object sender, EventArgs eventArgs)
		{
		}

		private void OnMoodPhraseClick(object sender, EventArgs eventArgs)
		{
			if (_contactCardDetailsCache != null && _contactCardDetailsCache.MoodPhraseDefined)
				ShowPopup(_contactCardDetailsCache.MoodPhrase);
		}

		private void OnBirthdayClick(object sender, EventArgs eventArgs)
		{
			if (_contactCardDetailsCache != null && _contactCardDetailsCache.DateOfBirthDefined)
				ShowPopup(_contactCardDetailsCache.DateOfBirth.ToLongDateString());
		}

		private void ShowPopup(string information, bool autoClose = true)
		{
			// Only a visible popup is closed first; a hidden one is simply dropped when the
			// reference is overwritten.
			if (_popupDialog != null && _popupDialog.Visible)
				_popupDialog.Close();

			_popupDialog = new PopupDialog
			{
				PopupInformation = information,
				Location = Control.MousePosition,
				ShowBorder = true,
				AutoClose = autoClose,
			};

			_popupDialog.Show();
			_popupDialog.BringToFront();
		}


		#endregion

		#region Interface Implementations: IDetailsPresenter

		public bool DialSelected(WellKnownSearchType phoneType)
		{
			return false;
		}

		public void ApplyPresence(IContactCardDetails details)
		{
			ApplyPresence(details, true);
		}

		/// <summary>
		/// The updateCache flag is false only for the synthetic details from UpdateAbsenceState, so
		/// they never overwrite the real cached details.
		/// </summary>
		private void ApplyPresence(IContactCardDetails details, bool updateCache)
		{
			if (_userImageView == null)
				return;

			if (_userImageView.PresenceIndicator.InvokeRequired)
			{
				// BeginInvoke returns at once, so the view update on the indicator's thread
				// happens later than this call.
				_userImageView.PresenceIndicator.BeginInvoke(new Action<IContactCardDetails, bool>(ApplyPresence), details, updateCache);
				return;
			}

			// The cache of real details is stored before the identifier check, so the mood phrase and birthday
			// popups use the latest details even when those details are rejected for presence.
			if (updateCache)
				_contactCardDetailsCache = details;

			// The identifier must appear in UserIdentifiers as given; an identifier that is not
			// listed stops here after a log entry.
			if (!UserIdentifiers.Contains(details.Presence.Identifier))
			{
				OnLog("ApplyPresence: No match for identifier {0}", details.Presence.Identifier);
				return;
			}

			try
			{
				if (details.MoodPhraseDefined)
					ApplyMoodPhrase(details);

				if (details.DateOfBirthDefined)
					ApplyBirthday(details);

				if (!details.PresenceDefined)
					return;

				// This profile color is the fallback for any status that no case below changes,
				// for example DataStatus.Online.
				var color = ColorProfile.ActiveProfile.ContactCardItemBackColor;

				TelStatus telStatus = details.Presence.Status.TelStatus;

				// Telephone status is checked first, so TelStatus.Calling combined with
				// DataStatus.Away gives the busy color and the data status is never read.
				switch (telStatus)
				{
					case TelStatus.SwitchedOff:
					case TelStatus.InConversation:
					case TelStatus.WithCaller:
					case TelStatus.PickedTransfer:
					case TelStatus.Calling:
					case TelStatus.OffHookProtected:
					case TelStatus.Conference:
					case TelStatus.InconversationInternal:
						color = ContactCardFactory.PresenceColorBusy;
						break;
					default:
						var dataStatus = details.Presence.Status.DataStatus;
						switch (dataStatus)
						{
							// These statuses keep the profile back color, which is what
							// UpdateAbsenceState relies on when no absence is active.
							case DataStatus.Unknown:
							case DataStatus.Online:
							case DataStatus.Active:
								break;
							case DataStatus.Idle:
							case DataStatus.IdleAway:
								color = ContactCardFactory.PresenceColorIdle;
								break;
							case DataStatus.Away:
							case DataStatus.BeRightBack:
							case DataStatus.LunchAway:
							case DataStatus.Holiday:
								color = ContactCardFactory.PresenceColorAway;
								break;
							case DataStatus.Busy:
							case DataStatus.DoNotDisturb:
								color = ContactCardFactory.PresenceColorBusy;
								break;
						}

						break;
				}

				_userImageView.PresenceIndicator.BackColor = color;
			}
			catch
			{
			}
		}

		public void ApplyPicture(IContactCardDetails details)
		{
			if (_userImageView == null)
				return;

			try
			{
				OnLog("ApplyPicture()");

				_userImageView.UserImage = details.UserImage;
			}
			catch
			{
			}
		}

		public IUserSettings UserSettings { get; set; }


		public void Init(bool hasAdminRights)
		{
		}

		public void SearchInvoked()
		{
		}

		public void Clear()
		{
			_userImageView?.Clear();
			ClearAbsenceList();
			UserIdentifiers.Clear();
		}

		public void ApplyAbsenceList(IContactCardDetails details)
		{
			// The stored absences are replaced, not merged, and the presence color is then
			// recomputed from them.
			AddAbsenceList(details.AbsenceItems);
			UpdateAbsenceState();
		}

		public void UpdateAbsenceState()
		{
			// An absence that covers the current time maps to Busy; otherwise Unknown keeps the
			// default color.
			var hasActiveAbsenceItem = GetActiveAbsenceItem() != null;

			var statusData = new StatusData
			{
				Identifier = UserIdentifiers.FirstOrDefault(),
				Status = new StatusInfo
				{
					DataStatus = hasActiveAbsenceItem
						? DataStatus.Busy
						: DataStatus.Unknown
				}
			};

			ApplyPresence(new ContactCardDetails
			{
				Identifiers = UserIdentifiers,
				Presence = statusData
			}, false);
		}

		#endregion

		#region Interface Implementations: IModuleBase

		public List<string> UserIdentifiers { get; set; }

		#endregion

		#region Interface Implementations: IBase

		public IMachineSettingsEx MachineSettings { get; set; }

		#endregion

		#region Interface Implementations: ISearchResultView

		public bool DialSelected()
		{
			return false;
		}

		public IResultItem GetSelectedResultItem()
		{
			return null;
		}

		#endregion

		#region Helper Methods

		public void ApplyMoodPhrase(IContactCardDetails details)
		{
			_userImageView.IsMoodPhraseDefined = !String.IsNullOrEmpty(details.MoodPhrase);
		}

		public void ApplyBirthday(IContactCardDetails details)
		{
			// A DateOfBirth left at its default date counts as no birthday.
			_userImageView.IsBirtdayDefined = details.DateOfBirth.Date != DateTime.MinValue.Date;
		}

		private IAbsenceListItem GetActiveAbsenceItem()
		{
			// Every read and write of the absence list takes a lock on the list itself.
			lock (_absenceItems)
			{
				var now = DateTime.Now;

				// Both ends are inclusive: an item from 09:00 to 17:00 is still active at exactly
				// 17:00.
				return _absenceItems
					.FirstOrDefault(x => x.From.CompareTo(now) <= 0 && x.To.CompareTo(now) >= 0);
			}
		}

		private void AddAbsenceList(List<IAbsenceListItem> items)
		{
			lock (_absenceItems)
			{
				_absenceItems.Clear();

				// A null or empty input leaves the list empty after the Clear above.
				if (items != null && items.Count > 0)
					_absenceItems.AddRange(items);
			}
		}

		private void ClearAbsenceList()
		{
			lock (_absenceItems)
			{
				_absenceItems.Clear();
			}
		}

		/// <summary>
		/// An image narrower than the container keeps its size. Otherwise it is divided by the
		/// larger ratio: 800x600 in a 400x400 client area gives ratios of 2 and 1.5, so the result
		/// is 400x300.
		/// </summary>
		private Size GetZoomedImageSize(Image image, PictureBox container)
		{
			if (image.Size.Width < container.Width)
				return image.Size;

			var widthRatio = (double) image.Width/container.ClientSize.Width;
			var heightRatio = (double) image.Height/container.ClientSize.Height;
			var zoomFactor = Math.Max(widthRatio, heightRatio);

			return new Size((int) (image.Width/zoomFactor), (int) (image.Height/zoomFactor));
		}

		#endregion

		private void OnLog(string format, params object[] args)
		{
			// Each log message is prefixed with the presenter name before the arguments are
			// formatted.
			Log?.Invoke(this, new GenericInfoEventArgs(("UserImagePresenter: " + format), args));
		}

		#region Implementation

		public void TranslateUi()
		{

		}

		public void ApplyApplicationFont(Font font)
		{}

        #endregion
    }
}

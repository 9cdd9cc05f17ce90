/*
 * A themed dialog that lists import offers from peers on the left and, for the selected offer, the
 * packages that can be fetched on the right. It raises events rather than doing the work: choosing
 * an offer raises SelectedOfferChanged, a package button forwards GetPackageRequest, Refresh
 * raises ReloadOffers and OK raises ApplyPackages. The owner feeds results back through AddOffer,
 * DisplayOfferedPackages and SetPackageState, each of which moves itself onto the UI thread. OK
 * stays disabled until a package reports a successful download. Changing the offer, refreshing or
 * cancelling clears that flag again.
 */
namespace EldaNix.Operator.ImportExport.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Diagnostics;
	using System.ComponentModel;
	using EldaNix.Operator.Interfaces;
	using Common;
	using Common.Enums;
	using Common.Events;
	using Common.Interfaces;
	using Translations;
	using Windows.Forms.Rendering;
	using Controls;
	using Themes;

	public class ImportSettingsDialog : Form, IColorProfile
	{
		#region Events

		public event EventHandler<OfferEventArgs> SelectedOfferChanged;
		public event EventHandler<PackageEventArgs> GetPackageRequest;
		public event EventHandler ReloadOffers;
		public event EventHandler ApplyPackages;

		#endregion

		#region Fields
        
		/// <summary>
		/// Set by the first successful SetPackageState since the last reset, and read by
		/// SetControlStates to enable OK.
		/// </summary>
		private bool _hasDownloadedPackage;

		private ComponentResourceManager _resources;

		/// <summary>
		/// Passed to Helpers.CreateLocalPackages to build the local package list each time packages
		/// are displayed.
		/// </summary>
		private readonly IOperatorEngine _operatorEngine;

		private IContainer components = null;

		#endregion

		public ImportSettingsDialog(IOperatorEngine operatorEngine)
		{
			InitializeComponent();

			_operatorEngine = operatorEngine;

			#region Theme images

			_themeImages = new Dictionary<string, Dictionary<string, Image>>();

			// The image tables must exist before ApplyColorProfile and GetThemeImage run, because
			// both index them by theme name.
			SetupThemeImages();

			#endregion

			ApplyColorProfile(ColorProfile.ActiveProfile);

			// The window icon is built from the active theme's EditSave image.
			Icon = Icon.FromHandle(((Bitmap)GetThemeImage("EditSave")).GetHicon());
            
			SetupListViewOwnerDraw();
			SetControlStates();

			TranslateUi();
		}
		
		private void TranslateUi()
		{
			// The same resource type also supplies the package name and description translations
			// in PackageInformationControl.
			_resources = new ComponentResourceManager(typeof(ImportExport));
			Text = _resources.GetString("Dialog.Text");
		}

		#region Events

		private void SetupListViewOwnerDraw()
		{
			// With owner drawing on, headers and rows are painted from the active color profile;
			// if no profile is active, both handlers return without drawing anything.
			listViewOffers.OwnerDraw = true;
			listViewOffers.DrawColumnHeader += (sender, args) =>
			{
				var callQueuesColorProfile = ColorProfile.ActiveProfile;
				if (callQueuesColorProfile == null) return;
				using (var brush = new SolidBrush(callQueuesColorProfile.CallQueueHeaderBgColor))
				{
					args.Graphics.FillRectangle(brush, args.Bounds);
				}
				args.DrawText();
			};
			listViewOffers.DrawItem += (sender, args) =>
			{
				var callQueuesColorProfile = ColorProfile.ActiveProfile;
				if (callQueuesColorProfile == null) return;
				// Selected and unselected rows differ only in background; both get the same
				// foreground color.
				if (args.Item.Selected)
				{
					using (var brush = new SolidBrush(callQueuesColorProfile.CallQueueListBackSelectedColor))
					{
						args.Graphics.FillRectangle(brush, args.Bounds);
					}
					args.Item.ForeColor = callQueuesColorProfile.CallQueueListForeColor;
				}
				else
				{
					using (var brush = new SolidBrush(listViewOffers.BackColor))
					{
						args.Graphics.FillRectangle(brush, args.Bounds);
					}
					args.Item.ForeColor = callQueuesColorProfile.CallQueueListForeColor;
				}
				// Text is drawn only in Details view, which is the view set in
				// InitializeComponent.
				if (listViewOffers.View == View.Details) args.DrawText();
			};
		}

		private void ApplyColorProfile(ColorProfile colorProfile)
		{
			var callQueuesColorProfile = colorProfile;
			// ApplyProfile receives the profile by ref, so the theme name is read from the
			// variable after the call.
			ColorProfile.ApplyProfile(this, ref callQueuesColorProfile);

			// The package panel copies the list's themed background so both panes match.
			panelOfferedPackages.BackColor = listViewOffers.BackColor;

			ApplyThemeImages(callQueuesColorProfile.Name);
		}
        
		public void SetPackageState(string packageId, DownloadState state)
		{
			if (InvokeRequired)
			{
				Invoke(new Action<string, DownloadState>(SetPackageState), packageId, state);
				return;
			}

			foreach (var control in panelOfferedPackages.Controls)
			{
				if(!(control is PackageInformationControl)) continue;

				var packageInformationControl = (PackageInformationControl)control;
				// packageId is split on underscores, for example "abc_User" gives "abc" and
				// "User"; an id with any other token count, or a context that does not parse or is
				// Unknown, matches no control.
				var tokens = packageId.Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length != 2) continue;

				var deviceId = tokens.First();
				if (!Enum.TryParse(tokens.Last(), out Context context)) continue;
				if (context == Context.Unknown) continue;

				// Only the row whose package Id and Context both match is updated, and the loop
				// stops at the first match.
				if (!packageInformationControl.Package.Id.Equals(deviceId) || packageInformationControl.Package.Context != context) continue;
                
				Trace.WriteLine($"Setting state {state} for package {packageId}");

				// Update control
				packageInformationControl.DownloadState = state;
				
				// Once true, the flag stays set; a later failure for another package does not
				// clear it.
				if(!_hasDownloadedPackage)
				{
					if (state == DownloadState.Success)
					{
						_hasDownloadedPackage = true;
					}
				}

				break;
			}

			// Runs even when no row matched, keeping OK in step with the flag.
			SetControlStates();
		}

		public void AddOffer(IOffer offer)
		{
			if (InvokeRequired)
			{
				Invoke(new Action<IOffer>(AddOffer), offer);
				return;
			}

			// The offer travels in Tag for OnSelectedOfferChanged, and duplicates are judged by
			// the Machinename\Username text alone, so a second offer from the same machine and
			// user is dropped.
			var item = new ListViewItem
				{
					Text = $@"{offer.Peer.Machinename}\{offer.Peer.Username}",
					Tag = offer
				};

			// Check if we already have an item
			if (listViewOffers.Items.Cast<ListViewItem>().Any(item1 => item1.Text.Equals(item.Text))) 
			{
				// Ignore duplicate
				return;
			}
   
			// Selecting the first item when nothing is selected raises SelectedIndexChanged, which
			// loads that offer's packages.
			listViewOffers.Items.Add(item);

			// Force update
			if (listViewOffers.Items.Count > 0 && listViewOffers.SelectedItems.Count == 0) listViewOffers.Items[0].Selected = true;
		}

		public void DisplayOfferedPackages(IOffer offer, bool isRunningAsElevatedUser)
		{
			if (InvokeRequired)
			{
				Invoke(new Action<IOffer, bool>(DisplayOfferedPackages), offer, isRunningAsElevatedUser);
				return;
			}

			panelOfferedPackages.Controls.Clear();

			// Capture current theme for usage in packages, packages won't handle this themselves this way.
			var currentTheme = ColorProfile.ActiveProfile.Name;

			// Retrieve local packages
			var localPackageList = Helpers.CreateLocalPackages(_operatorEngine);

			// The local lookup matches on both Id and Context, the same pair SetPackageState later
			// uses to find the row.
			foreach (var package in offer.Packages)
			{
				// Show only user packages when running as non elevated, don't give feedback on why a package is not displayed
				if (!isRunningAsElevatedUser && package.Context != Context.User) continue;

				// Overwrite package information from offer with locally generated information
				var packageInfo = localPackageList.FirstOrDefault(x => x.Id == package.Id && x.Context == package.Context);
				// If there is no package information, ignore this package.
				if (packageInfo == null) continue;
                
				Trace.WriteLine($@"Offered package:{packageInfo.Name}[{packageInfo.Id}]/{packageInfo.Context}");

				var packageControl = new PackageInformationControl
					{
						Package = packageInfo,
						Dock = DockStyle.Top
					};

				#region Apply theme

				// ApplyThemeImages only touches OK and Refresh, so these rows keep the images
				// chosen here after a theme change.
				packageControl.ThemeImages.Clear();
				packageControl.ThemeImages.Add("Check", GetThemeImage("Check", currentTheme));
				packageControl.ThemeImages.Add("Cancel", GetThemeImage("Cancel", currentTheme));
				packageControl.ThemeImages.Add("EditSave", GetThemeImage("EditSave", currentTheme));

				// Must come after ThemeImages is filled, since setting DownloadState looks up
				// EditSave at once.
				packageControl.DownloadState = DownloadState.None;

				#endregion

				// Attaches the dialog's handlers as they are at this moment; handlers added to the
				// dialog later do not reach this row.
				packageControl.GetPackageRequest += GetPackageRequest;

				panelOfferedPackages.Controls.Add(packageControl);
			}
		}
        
		private void OnSelectedOfferChanged(object sender, EventArgs e)
		{
			// Reset signalling flag
			_hasDownloadedPackage = false;
            
			// Clearing first leaves the panel empty whenever the selection is not exactly one
			// offer.
			panelOfferedPackages.Controls.Clear();

			var selectedDefinitions = listViewOffers.SelectedItems;

			SetControlStates();

			if (selectedDefinitions.Count != 1 || !(selectedDefinitions[0].Tag is IOffer)) return;
            
			var offer = (IOffer)selectedDefinitions[0].Tag;

			SelectedOfferChanged?.Invoke(this, new OfferEventArgs(offer));
		}

		private void OnButtonRefreshClick(object sender, EventArgs e)
		{
			// Reset signalling flag
			_hasDownloadedPackage = false;

			// Clear local handles
			listViewOffers.Items.Clear();
			// Offers are cleared here and requested again through ReloadOffers, with AddOffer
			// refilling the list.
			panelOfferedPackages.Controls.Clear();

			SetControlStates();

			ReloadOffers?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The single column takes the client width minus a scrollbar, for example a client width
		/// of 252 with a 17-pixel scrollbar gives a column of 235.
		/// </summary>
		private void OnListViewResize(object sender, EventArgs e)
		{
			// Reserve the scrollbar width in case it should be displayed
			// Needed to make sure we fit everything without having to re-size.
			listViewOffers.Columns[0].Width = listViewOffers.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
		}

		private void SetControlStates()
		{
			buttonOk.Enabled = _hasDownloadedPackage;
		}

		private void OnButtonOkClick(object sender, EventArgs e)
		{
			// ApplyPackages fires only while OK holds focus, and the dialog is not closed here.
			if (buttonOk.Focused)
			{
				ApplyPackages?.Invoke(this, EventArgs.Empty);
			}
		}

		private void OnButtonCancelClick(object sender, EventArgs e)
		{
			// Reset signalling flag
			_hasDownloadedPackage = false;

			Close();
		}

		#endregion

		#region IColorProfile interface

		public void ColorProfileChanged(ColorProfile newProfile)
		{
			ApplyColorProfile(newProfile);
		}
        
		public bool IgnoreProfileChanges => false;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Form Designer

		private Panel panelOfferedPackages;
		private ListView listViewOffers;
		private Button buttonRefresh;
		private ColumnHeader columnHeader;
		private Button buttonOk;
		private Button buttonCancel;

		/// <summary>
		/// The outer key is the theme name and the inner key the image name; every theme gets the
		/// same eight image keys.
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, Image>> _themeImages;

		private void InitializeComponent()
		{
			panelOfferedPackages = new Panel();
			listViewOffers = new ListView();
			columnHeader = new ColumnHeader();
			buttonCancel = new Button();
			buttonOk = new Button();
			buttonRefresh = new Button();
			SuspendLayout();
			// 
			// panelOfferedPackages
			// 
			panelOfferedPackages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panelOfferedPackages.AutoScroll = true;
			panelOfferedPackages.BorderStyle = BorderStyle.FixedSingle;
			panelOfferedPackages.Location = new Point(274, 9);
			panelOfferedPackages.Margin = new Padding(0);
			panelOfferedPackages.Name = "panelOfferedPackages";
			panelOfferedPackages.Size = new Size(400, 237);
			panelOfferedPackages.TabIndex = 0;
			// 
			// listViewOffers
			// 
			listViewOffers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			listViewOffers.BorderStyle = BorderStyle.FixedSingle;
			listViewOffers.Columns.AddRange(new[] { columnHeader });
			listViewOffers.FullRowSelect = true;
			listViewOffers.HeaderStyle = ColumnHeaderStyle.None;
			listViewOffers.HideSelection = false;
			listViewOffers.LabelWrap = false;
			listViewOffers.Location = new Point(9, 9);
			listViewOffers.Margin = new Padding(0);
			listViewOffers.Name = "listViewOffers";
			listViewOffers.ShowItemToolTips = true;
			listViewOffers.Size = new Size(254, 237);
			listViewOffers.TabIndex = 1;
			listViewOffers.UseCompatibleStateImageBehavior = false;
			listViewOffers.View = View.Details;
			listViewOffers.SelectedIndexChanged += OnSelectedOfferChanged;
			listViewOffers.Resize += OnListViewResize;
			// 
			// columnHeader
			// 
			columnHeader.Width = 243;
			// 
			// buttonCancel
			// 
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.FlatStyle = FlatStyle.Flat;
			buttonCancel.Location = new Point(9, 251);
			buttonCancel.Margin = new Padding(0);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(50, 33);
			buttonCancel.TabIndex = 4;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Visible = false;
			buttonCancel.Click += OnButtonCancelClick;
			// 
			// buttonOk
			// 
			buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonOk.FlatStyle = FlatStyle.Flat;
			buttonOk.Location = new Point(617, 251);
			buttonOk.Margin = new Padding(0);
			buttonOk.Name = "buttonOk";
			buttonOk.Size = new Size(57, 33);
			buttonOk.TabIndex = 3;
			buttonOk.UseVisualStyleBackColor = true;
			buttonOk.Click += OnButtonOkClick;
			// 
			// buttonRefresh
			// 
			buttonRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonRefresh.FlatStyle = FlatStyle.Flat;
			buttonRefresh.Location = new Point(551, 251);
			buttonRefresh.Margin = new Padding(0);
			buttonRefresh.Name = "buttonRefresh";
			buttonRefresh.Size = new Size(57, 33);
			buttonRefresh.TabIndex = 2;
			buttonRefresh.UseVisualStyleBackColor = true;
			buttonRefresh.Click += OnButtonRefreshClick;
			// 
			// ImportSettingsDialog
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			CancelButton = buttonCancel;
			ClientSize = new Size(683, 293);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOk);
			Controls.Add(buttonRefresh);
			Controls.Add(listViewOffers);
			Controls.Add(panelOfferedPackages);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			Name = "ImportSettingsDialog";
			Text = "Import settings";
			ResumeLayout(false);
		}
		#endregion

		#region Theme images

		/// <summary>
		/// Only these five theme names get tables, so GetThemeImage throws when the active profile
		/// has any other name.
		/// </summary>
		private void SetupThemeImages()
		{
			_themeImages.Clear();
			SetupThemeImages("Dark");
			SetupThemeImages("Light");
			SetupThemeImages("Rainbow");
			SetupThemeImages("RainbowDark");
			SetupThemeImages("HighContrast");
		}

		private void SetupThemeImages(string theme)
		{
			// A theme already present is left alone, so repeated calls do not throw on duplicate
			// keys.
			if (_themeImages.ContainsKey(theme)) return;
			_themeImages.Add(theme, new Dictionary<string, Image>());
			switch (theme)
			{
				case "Light":
				case "HighContrast":
					_themeImages[theme].Add("Cancel", Light.Cancel_22x22);
					_themeImages[theme].Add("Check", Light.Check_22x22);
					_themeImages[theme].Add("DND", Light.DND_22x22);
					_themeImages[theme].Add("Fwd", Light.Forward_22x22);
					_themeImages[theme].Add("Idle", Light.Idle_22x22);
					_themeImages[theme].Add("Refresh", Light.Refresh_22x22);
					_themeImages[theme].Add("Download", Light.download_20x20);
					_themeImages[theme].Add("EditSave", Light.edit_save_22);
					break;
				case "Rainbow":
					_themeImages[theme].Add("Cancel", Rainbow.Cancel_22x22);
					_themeImages[theme].Add("Check", Rainbow.Check_22x22);
					_themeImages[theme].Add("DND", Rainbow.DND_22x22);
					_themeImages[theme].Add("Fwd", Rainbow.Forward_22x22);
					_themeImages[theme].Add("Idle", Rainbow.Idle_22x22);
					_themeImages[theme].Add("Refresh", Rainbow.Refresh_22x22);
					_themeImages[theme].Add("Download", Rainbow.download_20x20);
					_themeImages[theme].Add("EditSave", Rainbow.edit_save_22);
					break;
				// Dark, RainbowDark and any other name fall through to here and get the dark
				// images.
				default:
					//base theme is dark
					_themeImages[theme].Add("Cancel", Dark.Cancel_22x22);
					_themeImages[theme].Add("Check", Dark.CheckWhite_22x22);
					_themeImages[theme].Add("DND", Dark.DND_22x22);
					_themeImages[theme].Add("Fwd", Dark.Forward_22x22);
					_themeImages[theme].Add("Idle", Dark.Idle_22x22);
					_themeImages[theme].Add("Refresh", Dark.RefreshWhite_22x22);
					_themeImages[theme].Add("Download", Dark.download_20x20);
					_themeImages[theme].Add("EditSave", Dark.edit_save_22);
					break;
			}
		}

		private void ApplyThemeImages(string theme)
		{
			buttonOk.Image = GetThemeImage("Check", theme);
			buttonRefresh.Image = GetThemeImage("Refresh", theme);
		}

		private Image GetThemeImage(string imageKey, string theme = "")
		{
			// An empty or omitted theme means the active profile's name; a known theme that lacks
			// the key returns null.
			if (string.IsNullOrEmpty(theme))
			{
				theme = ColorProfile.ActiveProfile.Name;
			}

			return _themeImages[theme].ContainsKey(imageKey) ? _themeImages[theme][imageKey] : null;
		}

		#endregion
	}
}

/*
 * Shows a dialog that lists the loaded plugins, except those implementing IEldaNixSystemPlugin,
 * and lets the user switch each plugin's Disabled flag on or off. The constructor builds the
 * controls, hooks owner drawing, loads localized strings and applies the active color profile; the
 * list itself is filled in OnLoad. Each list row keeps its PluginBase in Tag, and the details
 * panel, toggle button and link all read it back through SelectedPlugin or the link's Tag. A
 * disabled plugin is shown with red text, both when the list is filled and right after a toggle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Branevo.Operator.Properties;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Branevo.Operator.Dialogs
{
	public class ExtensionsDlg : Form
	{
		private readonly ComponentResourceManager _languageResource;
		/// <summary>
		/// Holds the caller's list itself, so toggling Disabled here changes the caller's
		/// PluginBase objects.
		/// </summary>
		private readonly List<PluginBase> _plugins;
		/// <summary>
		/// Recorded from the details panel's designer height once InitializeComponent has laid it
		/// out.
		/// </summary>
		private int _detailsheight = 0;

		private ListViewEx lstInstalledFeatures;
		private ColumnHeader columnHeader1;
		private LabelX lblDetails;
		private GroupPanel gpDetails;
		private PictureBox imgExtensionIcon;
		private LinkLabel lnkExtensionPubURL;
		private Button btnDisable;
		private Button btnClose;
		private IContainer components = null;

		public ExtensionsDlg(ref List<PluginBase> plugins)
		{
			_plugins = plugins;

			Font = SystemFonts.MessageBoxFont;

			// Has to run first because every later call in the constructor touches controls that
			// it creates.
			InitializeComponent();
			RegisteredListView();
			// Strings are looked up under the PluginsDlg culture type, so the keys used in this
			// class must exist in that resource set.
			_languageResource = new ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.Dialogs.PluginsDlg));
			_detailsheight = gpDetails.Height;
			LocalizeDialog();
			ApplyGlobalTheme();
			gpDetails.Visible = true;
			lstInstalledFeatures.Visible = true;
			btnClose.Visible = true;
		}

		private void LocalizeDialog()
		{
			Text = _languageResource.GetString("Text");
			btnClose.Text = _languageResource.GetString("btnClose.Text");
			btnDisable.Text = _languageResource.GetString("btnDisable.DisableExtension.Text");
		}

		private void RegisteredListView()
		{
			// With OwnerDraw on, nothing is painted unless this handler fills the background and
			// calls DrawText itself.
			lstInstalledFeatures.OwnerDraw = true;
			lstInstalledFeatures.DrawSubItem += delegate (object sender, DrawListViewSubItemEventArgs e)
			{
				// The colors are read on every paint, so a change to the active profile shows up
				// the next time a row is drawn.
				ColorProfile profile = ColorProfile.ActiveProfile;
				Color foreColor = profile.DialogForeColor;
				Color backColor = profile.DialogBackColor;

				PluginBase rowPlugin = e.Item.Tag as PluginBase;
				bool rowDisabled = rowPlugin != null && rowPlugin.Disabled;

				// A selected row is drawn with the two dialog colors swapped. The item's own
				// colors are overwritten here, except that a disabled extension keeps its red text.
				if (e.Item.Selected)
				{
					// For example, a selected disabled row is drawn with red text on the profile's
					// DialogForeColor background.
					e.Item.ForeColor = rowDisabled ? Color.Red : backColor;
					e.Item.BackColor = foreColor;
					using (SolidBrush brush = new SolidBrush(foreColor))
					{
						e.Graphics.FillRectangle(brush, e.Bounds);
					}
				}
				else
				{
					e.Item.ForeColor = rowDisabled ? Color.Red : foreColor;
					e.Item.BackColor = backColor;
					using (SolidBrush brush = new SolidBrush(backColor))
					{
						e.Graphics.FillRectangle(brush, e.Bounds);
					}
				}

				e.DrawText();
			};
		}

		private void ApplyGlobalTheme()
		{
			ColorProfile profile = ColorProfile.ActiveProfile;
			// The profile is applied to the whole form first, and the assignments below then
			// override it for the form, list and link.
			ColorProfile.ApplyProfile(this, ref profile);

			BackColor = profile.DialogBackColor;
			ForeColor = profile.DialogForeColor;

			lstInstalledFeatures.BackColor = profile.DialogBackColor;
			lstInstalledFeatures.ForeColor = profile.DialogForeColor;

			lstInstalledFeatures.Border.BorderColor = profile.ButtonBorder;
			gpDetails.ForeColor = ForeColor;

			lnkExtensionPubURL.ActiveLinkColor = profile.DialogForeColor;
			lnkExtensionPubURL.LinkColor = profile.DialogForeColor;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Icon = Resources.A4059EE;
			// Icons are added in list order and each row stores its index; for example, the third
			// icon added gets index 2, and a plugin with no small image gets -1.
			ImageList il = new ImageList();
			il.ImageSize = new Size(22, 22);
			il.ColorDepth = ColorDepth.Depth32Bit;
			lstInstalledFeatures.SmallImageList = il;
			lstInstalledFeatures.SuspendLayout();
			// The first group holds core plugins and the second holds lookup providers, in the
			// order they are added here.
			ListViewGroup coreGroup = new ListViewGroup(string.Empty);
			ListViewGroup serviceGroup = new ListViewGroup(string.Empty);
			lstInstalledFeatures.Groups.Add(coreGroup);
			lstInstalledFeatures.Groups.Add(serviceGroup);
			ColorProfile profile = ColorProfile.ActiveProfile;
			// Plugins that implement IEldaNixSystemPlugin are never listed, so they cannot be
			// disabled from this dialog.
			foreach (PluginBase plugin in _plugins.Where(p => !(p.Plugin is IEldaNixSystemPlugin)))
			{
				int iconId = -1;
				if (plugin.Plugin.ImageSmall != null)
				{
					il.Images.Add(plugin.Plugin.ImageSmall);
					iconId = il.Images.Count - 1;
				}

				ListViewItem item = new ListViewItem(plugin.Plugin.Name + ", " + plugin.Plugin.Version)
				{
					Tag = plugin,
					ImageIndex = iconId,
					ForeColor = (plugin.Disabled) ? Color.Red : profile.DialogForeColor,
					BackColor = profile.CallQueueListBackColor
				};

				// A plugin implementing either lookup interface goes into the service group, and
				// every other plugin goes into the core group.
				if (plugin.Plugin is INameNumberLookupProvider || plugin.Plugin is IPresenceLookupProvider)
				{
					item.Group = serviceGroup;
				}
				else
				{
					item.Group = coreGroup;
				}

				lstInstalledFeatures.Items.Add(item);
			}
			lstInstalledFeatures.ResumeLayout(true);

			Win32.EnableShieldIcon(btnDisable.Handle);
		}

		/// <summary>
		/// Returns null when nothing is selected, when the first selected item's Tag is not a
		/// PluginBase, or when its Plugin is null; callers treat null as meaning there is nothing
		/// to act on.
		/// </summary>
		private PluginBase SelectedPlugin()
		{
			if (lstInstalledFeatures.SelectedItems.Count <= 0)
			{
				return null;
			}

			ListViewItem item = lstInstalledFeatures.SelectedItems[0];
			if (item.Tag == null || !(item.Tag is PluginBase))
			{
				return null;
			}

			PluginBase plugin = (PluginBase)item.Tag;
			if (plugin.Plugin == null)
			{
				return null;
			}
			return plugin;
		}

		private void lstFeatures_SelectedIndexChanged(object sender, EventArgs e)
		{
			PluginBase plugin = SelectedPlugin();
			if (plugin != null)
			{
				try
				{
					string title;
					try
					{
						// If the key is missing, string.Format receives null and throws, so the
						// catch below supplies the English title.
						title = _languageResource.GetString("gpDetails.Text");
						title = string.Format(title, plugin.Plugin.Name);
					}
					catch
					{
						title = "Details for " + plugin.Plugin.Name;
					}
					// The <br/> markup in the LabelX text puts the description on its own line
					// below the name and version.
					lblDetails.Text = plugin.Plugin.Name + ", " + plugin.Plugin.Version + "<br/>" + plugin.Plugin.Description;

					gpDetails.Text = title;
					// The label names the action a click will take, so a disabled plugin shows the
					// Enable text.
					btnDisable.Text = (plugin.Disabled) ? _languageResource.GetString("btnDisable.EnableExtension.Text") : _languageResource.GetString("btnDisable.DisableExtension.Text");
					btnDisable.Visible = true;
					// Sizes the single column to the list's width minus 25; at the designed width
					// of 573 this gives 548.
					columnHeader1.Width = lstInstalledFeatures.Width - 25;
					gpDetails.Visible = true;
					if (plugin.Plugin.ExternalURL != null)
					{
						lnkExtensionPubURL.Text = plugin.Plugin.ExternalURL.ToString();
						// The link only gets a Tag when a URL exists, and Url_LinkClicked ignores
						// a link with no Tag.
						lnkExtensionPubURL.Tag = plugin;
					}
					else
					{
						lnkExtensionPubURL.Text = string.Empty;
						lnkExtensionPubURL.Tag = null;
					}
					imgExtensionIcon.Image = plugin.Plugin.ImageLarge;
					imgExtensionIcon.Visible = imgExtensionIcon.Image != null;
					btnDisable.Visible = true;
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex);
				}
			}
			else
			{
				// With no usable selection, the panel is cleared and the toggle button is hidden.
				string title;
				try
				{
					title = _languageResource.GetString("gpDetails.Text");
				}
				catch
				{
					title = "Details";
				}
				btnDisable.Visible = false;
				gpDetails.Visible = true;
				lblDetails.Text = string.Empty;
				gpDetails.Text = title;
				imgExtensionIcon.Image = null;
				lnkExtensionPubURL.Text = string.Empty;
				lnkExtensionPubURL.Tag = null;
			}
		}

		private void ButtonDisablePlugin(object sender, EventArgs e)
		{
			try
			{
				PluginBase plugin = SelectedPlugin();
				if (plugin == null)
				{
					return;
				}
				// The text and color are updated right away so the row and button match the new
				// flag. Indexing SelectedItems[0] is valid because SelectedPlugin returned
				// non-null, which only happens when something is selected.
				plugin.Disabled = !plugin.Disabled;
				btnDisable.Text = (plugin.Disabled) ? _languageResource.GetString("btnDisable.EnableExtension.Text") : _languageResource.GetString("btnDisable.DisableExtension.Text");
				lstInstalledFeatures.SelectedItems[0].ForeColor = (plugin.Disabled) ? Color.Red : ColorProfile.ActiveProfile.DialogForeColor;
			}
			catch
			{ }
		}

		private void ButtonClose_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void Url_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The link's Tag is set by the selection handler only when the plugin has an
			// ExternalURL.
			if (!(sender is LinkLabel))
			{
				return;
			}
			LinkLabel link = (LinkLabel)sender;
			if (link.Tag == null || !(link.Tag is PluginBase))
			{
				return;
			}

			PluginBase plugin = (PluginBase)link.Tag;
			try
			{
				// Any exception thrown while starting the process for the URL is caught and
				// ignored.
				System.Diagnostics.Process.Start(plugin.Plugin.ExternalURL.ToString());
			}
			catch
			{ }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Runs after the constructor's Font assignment, so the Segoe UI 9 font set here replaces
		/// it. This method also wires the selection, button click and link click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			lstInstalledFeatures = new ListViewEx();
			columnHeader1 = new ColumnHeader();
			lblDetails = new LabelX();
			gpDetails = new GroupPanel();
			btnDisable = new Button();
			lnkExtensionPubURL = new LinkLabel();
			imgExtensionIcon = new PictureBox();
			btnClose = new Button();
			gpDetails.SuspendLayout();
			((ISupportInitialize)imgExtensionIcon).BeginInit();
			SuspendLayout();
			// 
			// lstInstalledFeatures
			// 
			lstInstalledFeatures.AccessibleName = "Features";
			lstInstalledFeatures.AccessibleRole = AccessibleRole.List;
			lstInstalledFeatures.Activation = ItemActivation.OneClick;
			lstInstalledFeatures.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lstInstalledFeatures.Border.Class = "ListViewBorder";
			lstInstalledFeatures.Border.CornerType = eCornerType.Square;
			lstInstalledFeatures.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
			lstInstalledFeatures.DisabledBackColor = Color.Empty;
			lstInstalledFeatures.FullRowSelect = true;
			lstInstalledFeatures.HeaderStyle = ColumnHeaderStyle.None;
			lstInstalledFeatures.HideSelection = false;
			lstInstalledFeatures.Location = new Point(12, 12);
			lstInstalledFeatures.MultiSelect = false;
			lstInstalledFeatures.Name = "lstInstalledFeatures";
			lstInstalledFeatures.Size = new Size(573, 241);
			lstInstalledFeatures.TabIndex = 2;
			lstInstalledFeatures.UseCompatibleStateImageBehavior = false;
			lstInstalledFeatures.View = View.Details;
			lstInstalledFeatures.SelectedIndexChanged += new EventHandler(lstFeatures_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "";
			columnHeader1.Width = 280;
			// 
			// lblDetails
			// 
			lblDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lblDetails.BackColor = Color.Transparent;
			lblDetails.BackgroundStyle.CornerType = eCornerType.Square;
			lblDetails.Location = new Point(73, 3);
			lblDetails.Name = "lblDetails";
			lblDetails.Size = new Size(491, 89);
			lblDetails.TabIndex = 3;
			lblDetails.TextLineAlignment = StringAlignment.Near;
			lblDetails.WordWrap = true;
			// 
			// gpDetails
			// 
			gpDetails.AccessibleName = "Details";
			gpDetails.AccessibleRole = AccessibleRole.Grouping;
			gpDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gpDetails.CanvasColor = SystemColors.Control;
			gpDetails.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			gpDetails.Controls.Add(btnDisable);
			gpDetails.Controls.Add(lnkExtensionPubURL);
			gpDetails.Controls.Add(imgExtensionIcon);
			gpDetails.Controls.Add(lblDetails);
			gpDetails.DisabledBackColor = Color.Empty;
			gpDetails.DrawTitleBox = false;
			gpDetails.Location = new Point(12, 259);
			gpDetails.Name = "gpDetails";
			gpDetails.Size = new Size(573, 117);
			gpDetails.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
			gpDetails.Style.BackColorGradientAngle = 90;
			gpDetails.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
			gpDetails.Style.BorderBottom = eStyleBorderType.Solid;
			gpDetails.Style.BorderBottomWidth = 1;
			gpDetails.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
			gpDetails.Style.BorderLeft = eStyleBorderType.Solid;
			gpDetails.Style.BorderLeftWidth = 1;
			gpDetails.Style.BorderRight = eStyleBorderType.Solid;
			gpDetails.Style.BorderRightWidth = 1;
			gpDetails.Style.BorderTop = eStyleBorderType.Solid;
			gpDetails.Style.BorderTopWidth = 1;
			gpDetails.Style.CornerDiameter = 4;
			gpDetails.Style.CornerType = eCornerType.Rounded;
			gpDetails.Style.TextAlignment = eStyleTextAlignment.Center;
			gpDetails.Style.TextColorSchemePart = eColorSchemePart.PanelText;
			gpDetails.Style.TextLineAlignment = eStyleTextAlignment.Near;
			gpDetails.StyleMouseDown.CornerType = eCornerType.Square;
			gpDetails.StyleMouseOver.CornerType = eCornerType.Square;
			gpDetails.TabIndex = 4;
			// 
			// btnDisable
			// 
			btnDisable.AccessibleName = "Disable";
			btnDisable.AccessibleRole = AccessibleRole.PushButton;
			btnDisable.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnDisable.FlatStyle = FlatStyle.Flat;
			btnDisable.Location = new Point(479, 66);
			btnDisable.Name = "buttonDisable";
			btnDisable.Size = new Size(85, 23);
			btnDisable.TabIndex = 6;
			btnDisable.Text = "Disable";
			btnDisable.UseVisualStyleBackColor = true;
			btnDisable.Click += new EventHandler(ButtonDisablePlugin);
			// 
			// lnkExtensionPubURL
			// 
			lnkExtensionPubURL.AutoEllipsis = true;
			lnkExtensionPubURL.BackColor = Color.Transparent;
			lnkExtensionPubURL.Location = new Point(4, 78);
			lnkExtensionPubURL.Name = "lnkExtensionPubURL";
			lnkExtensionPubURL.Size = new Size(289, 13);
			lnkExtensionPubURL.TabIndex = 6;
			lnkExtensionPubURL.LinkClicked += new LinkLabelLinkClickedEventHandler(Url_LinkClicked);
			// 
			// imgExtensionIcon
			// 
			imgExtensionIcon.BackColor = Color.Transparent;
			imgExtensionIcon.Location = new Point(3, 3);
			imgExtensionIcon.Name = "imgExtensionIcon";
			imgExtensionIcon.Size = new Size(64, 64);
			imgExtensionIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			imgExtensionIcon.TabIndex = 5;
			imgExtensionIcon.TabStop = false;
			// 
			// btnClose
			// 
			btnClose.AccessibleName = "Close";
			btnClose.AccessibleRole = AccessibleRole.PushButton;
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.FlatStyle = FlatStyle.Flat;
			btnClose.Location = new Point(494, 390);
			btnClose.Name = "buttonClose";
			btnClose.Size = new Size(91, 23);
			btnClose.TabIndex = 5;
			btnClose.Text = "Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(ButtonClose_Click);
			// 
			// ExtensionsDlg
			// 
			AcceptButton = btnClose;
			AccessibleName = "Extensions";
			AccessibleRole = AccessibleRole.Dialog;
			AutoScaleDimensions = new SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Window;
			ClientSize = new Size(597, 419);
			Controls.Add(btnClose);
			Controls.Add(gpDetails);
			Controls.Add(lstInstalledFeatures);
			DoubleBuffered = true;
			Font = new Font("Segoe UI", 9F);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ExtensionsDlg";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Extensions";
			TopMost = true;
			gpDetails.ResumeLayout(false);
			((ISupportInitialize)imgExtensionIcon).EndInit();
			ResumeLayout(false);
		}
	}
}

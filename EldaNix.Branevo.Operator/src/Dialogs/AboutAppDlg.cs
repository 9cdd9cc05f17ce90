/*
 * An About dialog that lists installed feature sets, plugins and other files, and shows details
 * for the one the user selects. The caller passes the three lists to the constructor. The
 * constructor sets up a shared image list, an owner-drawn paint handler and the colour profile.
 * OnLoad then fills the text from culture resources and adds one row per entry into four groups,
 * giving each row that has an icon the next index in the image list. Clicking a row shows its
 * large image, its markup text and a tooltip, and the Close and License buttons end the dialog or
 * raise an event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Branevo.Operator.Properties;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Branevo.Operator.Dialogs
{
	public class AboutAppDlg : Form
	{
		private LabelX lblAppName;
		private LabelX lblAppVersion;
		private LabelX lblCopyright;
		private LabelX lblInstalledFeaturesTitle;
		private LabelX lblEldaNixOnline;

		// parent collections
		private readonly List<FeatureSetBase> features;
		/// <summary>
		/// The constructor stores the caller's list references without copying them, so OnLoad
		/// shows whatever the lists hold when the form loads.
		/// </summary>
		private readonly List<PluginBase> plugins;
		private readonly List<FileVersionInfo> others;
		/// <summary>
		/// Shared by every row; an item's ImageIndex is only valid because images are appended in
		/// the same order the indexes are handed out in OnLoad.
		/// </summary>
		private readonly ImageList imageList;
		private LabelX lblVisitOnWebTitle;
		private ReflectionImage imgFeatureIcon;
		private ColumnHeader headerFeatures;
		private ListViewEx lstInstalledFeatures;
		private LabelX lblFeatureDetails;
		private SuperTooltip tooltip;
		private Button btnClose;
		private Button btnViewLicense;

		/// <summary>Indicates View license was clicked</summary>
		public event EventHandler<EventArgs> OnShowLicenseInformationClicked = null;

		/// <summary>
		/// Create a new instance of the show dialog
		/// </summary>
		/// <param name="features">The list of installed features</param>
		/// <param name="plugins">The list of installed plugins</param>
		/// <param name="others">The list of other version info</param>
		public AboutAppDlg(ref List<FeatureSetBase> features, ref List<PluginBase> plugins,
		                   ref List<FileVersionInfo> others)
		{
			// store the list for later
			this.features = features;
			this.plugins = plugins;
			this.others = others;

			// designer code
			InitializeComponent();

			// create a new image list
			imageList = new ImageList
				{
					ImageSize = new Size(22, 22),
					ColorDepth = ColorDepth.Depth32Bit
				};
			// The image list is attached before OnLoad assigns any ImageIndex, so the indexes
			// resolve against this list.
			lstInstalledFeatures.SmallImageList = imageList;

			// attach the draw event
			listViewAbout_DrawManager();

			// load colors
			LoadColorsFromColorProfileColors();
		}

		/// <summary>
		/// Draw manager for listview subitems
		/// </summary>
		private void listViewAbout_DrawManager()
		{
			// With OwnerDraw on, the DrawSubItem handler below does all the painting of the rows.
			lstInstalledFeatures.OwnerDraw = true;
			lstInstalledFeatures.DrawSubItem += (sender, e) =>
				{
					Color foreColor;
					Color backColor;
					// The colours are read from the active profile on every paint, so a profile
					// change shows on the next redraw without reopening the dialog.
					foreColor = ColorProfile.ActiveProfile.CallQueueListForeColor;
					backColor = ColorProfile.ActiveProfile.CallQueueListBackColor;
					// Selected rows swap the two colours; for example, black text on white becomes
					// a black fill with white text.
					if(e.Item.Selected)
					{
						// this item is selected, invert the colors
						e.Item.ForeColor = backColor;
						e.Item.BackColor = foreColor;

						using(var brush = new SolidBrush(foreColor))
							e.Graphics.FillRectangle(brush, e.Bounds);
					}
					else
					{
						// this item is not selected, back to normal
						e.Item.ForeColor = foreColor;
						e.Item.BackColor = backColor;
						using(var brush = new SolidBrush(backColor))
							e.Graphics.FillRectangle(brush, e.Bounds);
					}
					// The text is drawn after the fill; drawing it first would let the rectangle
					// paint over it.
					e.DrawText();
				};
		}

		/// <summary>
		/// Load the colors from the active color profile
		/// </summary>
		private void LoadColorsFromColorProfileColors()
		{
			// load theme
			ColorProfile theme = ColorProfile.ActiveProfile;

			// apply theme
			ColorProfile.ApplyProfile(this, ref theme);
			// These lines run after ApplyProfile, so their values win over anything the profile
			// applied to the same controls.
			lstInstalledFeatures.BackColor = theme.CallQueueListBackColor;
			lstInstalledFeatures.ForeColor = theme.CallQueueListForeColor;
			imgFeatureIcon.BackColor = Color.Transparent;
			pictureBoxLogo.BackColor = theme.AboutDialogLogoBackGroundColor;
			// The chained assignment makes all seven labels transparent so the form background
			// shows through them.
			lblEldaNixOnline.BackColor = lblVisitOnWebTitle.BackColor = lblInstalledFeaturesTitle.BackColor =
				lblFeatureDetails.BackColor = lblCopyright.BackColor = lblAppVersion.BackColor = lblAppName.BackColor = Color.Transparent;
		}

		/// <summary>
		/// Load content
		/// </summary>
		/// <param name="c"></param>
		private void UpdateContent(ComponentResourceManager c)
		{
			// The localized "Version" word is joined with the application's ProductVersion.
			var prefix = c.GetString("Version") + " " + ProductVersion;
			lblAppVersion.Text = prefix;

			var title = c.GetString("Text") + " Fabrikam 4059EE";
			Text = title;

			lblAppName.Text = "Fabrikam 4059EE";
			// The year comes from the clock each time the dialog loads.
			lblCopyright.Text = string.Format("© Copyright {0} Fabrikam Global, Fabrikam Americas Inc.",
			                                  DateTime.Now.Year);

			c.ApplyResources(lblVisitOnWebTitle, "lblVisitOnWebTitle");
			c.ApplyResources(lblTrademark, "lblTrademark");
			// The suffix is appended after ApplyResources; appending before it would be
			// overwritten by the resource text.
			lblVisitOnWebTitle.Text += " Fabrikam Global";
			lblEldaNixOnline.Text = "https://www.fabrikam.example/";
			c.ApplyResources(lblInstalledFeaturesTitle, "lblInstalledFeaturesTitle");
			c.ApplyResources(btnClose, "btnClose");
			c.ApplyResources(btnViewLicense, "btnViewLicense");
		}

		/// <summary>
		/// Handle when load
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// The base call raises the Load event before the list is built.
			base.OnLoad(e);

			var icon = Resources.A4059EE;
			Icon = icon;

			// The localized strings come from the resources of the culture-assembly type, not from
			// this form.
			var c = new ComponentResourceManager(typeof (EldaNix.TellusOperator.Culture.Dialogs.AboutAppDlg));

			UpdateContent(c);

			// create application groups structure
			var appGrouping = new ListViewGroup(string.Empty);
			// The groups have no header text; the order passed to AddRange (app, feature, agent,
			// other) is the order they appear in.
			var featureGrouping = new ListViewGroup(string.Empty);
			var other = new ListViewGroup(string.Empty);
			var agentGrouping = new ListViewGroup(string.Empty);

			// suspend drawing
			lstInstalledFeatures.SuspendLayout();

			// add all groups
			lstInstalledFeatures.Groups.AddRange(
				new[] {appGrouping, featureGrouping, agentGrouping, other});

			// The next free image index, raised only when an image is added. For example, with
			// three features where the second has no small image, the first gets 0, the second
			// none and the third 1.
			int imageId = 0;

			// iterate all features
			foreach(var feature in features)
			{
				// Null entries and entries without a feature set are skipped rather than shown as
				// empty rows.
				if(feature == null || feature.OperatorFeatureSet == null)
				{
					continue;
				}

				// add feature list item
				var item = new ListViewItem(string.Format("{0}, {1}", feature.OperatorFeatureSet.Name, feature.OperatorFeatureSet.Version), appGrouping) { Tag = feature };

				// update icon
				if(feature.OperatorFeatureSet.ImageSmall != null)
				{
					item.ImageIndex = imageId;
					imageList.Images.Add(feature.OperatorFeatureSet.ImageSmall);

					// increase imageId
					imageId++;
				}

				// add to item liste
				lstInstalledFeatures.Items.Add(item);
			}

			// iterate all plugins
			foreach(var plugin in plugins.Where(p => !(p.Plugin is IEldaNixSystemPlugin)))
			{
				// A null Plugin passes the filter above, because `is` on null is false, so it is
				// skipped here. Items start in the app group but are then always moved: lookup
				// providers go to the agent group and the rest to the feature group.
				if(plugin.Plugin == null)
				{
					continue;
				}

				// add feature list item
				var item =
					new ListViewItem(
						string.Format("{0}, {1}", plugin.Plugin.Name,
						              plugin.Plugin.Version),
						appGrouping);

				// update icon
				if(plugin.Plugin.ImageSmall != null)
				{
					item.ImageIndex = imageId;
					imageList.Images.Add(plugin.Plugin.ImageSmall);

					// increase imageId
					imageId++;
				}

				// update tage
				item.Tag = plugin;

				// update group
				if(plugin.Plugin is INameNumberLookupProvider ||
				   plugin.Plugin is IPresenceLookupProvider)
					item.Group = agentGrouping;
				else item.Group = featureGrouping;

				// add to item liste
				lstInstalledFeatures.Items.Add(item);
			}

			// iterate all other files
			foreach(var otherFile in others)
			{
				// Falls back to the bare file name when the version info has no description.
				var name = string.IsNullOrEmpty(otherFile.FileDescription)
				           	? Path.GetFileName(otherFile.FileName)
				           	: otherFile.FileDescription;

				// add feature list item
				var item = new ListViewItem(string.Format("{0}, {1}", name, otherFile.FileVersion), other) { Tag = otherFile };

				// update icon
				var bmp = this.GetIconForFile(otherFile.FileName);
				// GetIconForFile returns null when extraction fails, and such rows get no
				// ImageIndex.
				if(bmp != null)
				{
					item.ImageIndex = imageId;
					imageList.Images.Add(bmp);

					// increase imageId
					imageId++;
				}

				// add to item liste
				lstInstalledFeatures.Items.Add(item);
			}
			lstInstalledFeatures.Sort();

			// resume drawing
			lstInstalledFeatures.ResumeLayout();
		}

		/// <summary>
		/// Any exception from icon extraction, such as a missing file or a bad path, becomes null,
		/// which callers treat as "no icon".
		/// </summary>
		private Icon GetIconForFile(string fileName)
		{
			Icon bmp;
			try
			{
				// fallback to icon image
				bmp = Icon.ExtractAssociatedIcon(fileName);
			}
			catch
			{
				// fallback
				bmp = null;
			}
			return bmp;
		}

		/// <summary>
		/// Wired to ItemActivate, which fires on a single click. The label, icon and tooltip are
		/// cleared first so stale content does not stay when nothing valid is selected. MultiSelect
		/// is off, so index 0 is the only selection.
		/// </summary>
		private void list_SelectionChanged(object sender, EventArgs e)
		{
			// reset tooltip
			tooltip.SetSuperTooltip(lblFeatureDetails, null);

			lblFeatureDetails.Text = "";

			imgFeatureIcon.Image = null;

			if(lstInstalledFeatures.SelectedItems.Count == 0)
				return;

			if(lstInstalledFeatures.SelectedItems[0].Tag == null)
				return;

			// Filled according to the type of the Tag; for file entries the body text stays empty
			// and only the header, footer and optional image are set.
			var tip = new SuperTooltipInfo("", "", "", null, null, eTooltipColor.Lemon);

			// if feature set
			if(lstInstalledFeatures.SelectedItems[0].Tag is FeatureSetBase)
			{
				// Newlines in the description become <br/> because the details label renders
				// markup.
				var feature = (FeatureSetBase) lstInstalledFeatures.SelectedItems[0].Tag;

				// update image
				imgFeatureIcon.Image = feature.OperatorFeatureSet.ImageLarge;

				// update text
				lblFeatureDetails.Text =
					string.Format("{0}, {1}<br/>{2}", feature.OperatorFeatureSet.Name,
					              feature.OperatorFeatureSet.Version,
					              feature.OperatorFeatureSet.Description.Replace("\n", "<br/>"));

				tip.HeaderText = feature.OperatorFeatureSet.Name;
				tip.FooterText = feature.OperatorFeatureSet.Version;
				tip.BodyImage = feature.OperatorFeatureSet.ImageLarge;
				tip.BodyText = lblFeatureDetails.Text;
			}
			// if plugin
			else if(lstInstalledFeatures.SelectedItems[0].Tag is PluginBase)
			{
				var plugin = (PluginBase) lstInstalledFeatures.SelectedItems[0].Tag;

				// update image
				imgFeatureIcon.Image = plugin.Plugin.ImageLarge;

				// updatewebsite
				var websiteurl = plugin.Plugin.ExternalURL.ToString();

				// update text
				lblFeatureDetails.Text =
					string.Format("{0}, {1}<br/>{2}<br/><br/><a href=\"{3}\">{3}</a>",
					              plugin.Plugin.Name,
					              plugin.Plugin.Version,
					              plugin.Plugin.Description.Replace("\n", "<br/>"),
					              websiteurl);

				// The tooltip body reuses the label markup, including the plugin's link.
				tip.HeaderText = plugin.Plugin.Name;
				tip.FooterText = plugin.Plugin.Version;
				tip.BodyImage = plugin.Plugin.ImageLarge;
				tip.BodyText = lblFeatureDetails.Text;
			}
			else if(lstInstalledFeatures.SelectedItems[0].Tag is FileVersionInfo)
			{
				// The header uses FileDescription directly, so it can be empty where the list row
				// fell back to the file name.
				var file = (FileVersionInfo) lstInstalledFeatures.SelectedItems[0].Tag;

				// update tip
				tip.HeaderText = file.FileDescription;
				tip.FooterText = file.FileVersion;

				// fetch content
				var image = GetIconForFile(file.FileName);

				if(image != null)
				{
					// BodyImage takes an image, so the icon is converted to a bitmap, and that
					// same bitmap is shown in the icon box.
					tip.BodyImage = image.ToBitmap();
					imgFeatureIcon.Image = tip.BodyImage;
				}

				// update text
				lblFeatureDetails.Text =
					string.Format("{0}<br/>{1}, {2}<br/>{3}", file.ProductName, file.FileDescription,
					              file.FileVersion, file.LegalCopyright);
			}

			// update tooltip
			tooltip.SetSuperTooltip(lblFeatureDetails, tip);
		}

		private void lnkEldaNix_LinkClicked(object sender, EventArgs e)
		{
			try
			{
				// Launched through the shell; any failure is swallowed so a missing browser cannot
				// crash the dialog.
				System.Diagnostics.Process.Start("https://www.fabrikam.example/");
			}
			catch { }
		}

		/// <summary>
		/// Markup links
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Link_MarkupLinkClick(object sender, MarkupLinkClickEventArgs e)
		{
			try
			{
				// The href comes from the markup in the details label, which for plugins is the
				// plugin's ExternalURL.
				System.Diagnostics.Process.Start(e.HRef);
			}
			catch { }
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// Setting DialogResult before Close lets a ShowDialog caller see OK.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnViewLicense_Click(object sender, EventArgs e)
		{
			// With no subscriber the click does nothing; otherwise the button's event args are
			// passed through.
			if(OnShowLicenseInformationClicked == null)
				return;
			OnShowLicenseInformationClicked(this, e);
		}

		#region IDisposable

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here, and only on the explicit dispose path,
			// not from the finalizer.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region InitializeComponent

		/// <summary>
		/// The designer text for this label is replaced from the culture resources in
		/// UpdateContent.
		/// </summary>
		private LabelX lblTrademark;
		private PictureBox pictureBoxLogo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblAppName = new LabelX();
			this.lblAppVersion = new LabelX();
			this.lblCopyright = new LabelX();
			this.lblInstalledFeaturesTitle = new LabelX();
			this.lblEldaNixOnline = new LabelX();
			this.lblVisitOnWebTitle = new LabelX();
			this.lblFeatureDetails = new LabelX();
			this.imgFeatureIcon = new ReflectionImage();
			this.headerFeatures = new ColumnHeader();
			this.lstInstalledFeatures = new ListViewEx();
			this.tooltip = new SuperTooltip();
			this.btnClose = new Button();
			this.btnViewLicense = new Button();
			this.pictureBoxLogo = new PictureBox();
			this.lblTrademark = new LabelX();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// lblAppName
			// 
			this.lblAppName.BackColor = System.Drawing.Color.Transparent;
			this.lblAppName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblAppName.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.lblAppName.Location = new System.Drawing.Point(12, 94);
			this.lblAppName.Name = "lblAppName";
			this.lblAppName.Size = new System.Drawing.Size(293, 21);
			this.lblAppName.TabIndex = 0;
			this.lblAppName.Text = "<b>Fabrikam 4059EE</b>";
			// 
			// lblAppVersion
			// 
			this.lblAppVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblAppVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblAppVersion.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblAppVersion.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.lblAppVersion.Location = new System.Drawing.Point(311, 95);
			this.lblAppVersion.Name = "lblAppVersion";
			this.lblAppVersion.Size = new System.Drawing.Size(311, 19);
			this.lblAppVersion.TabIndex = 0;
			this.lblAppVersion.Text = "Version 2.6";
			this.lblAppVersion.TextAlignment = System.Drawing.StringAlignment.Far;
			// 
			// lblCopyright
			// 
			this.lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
			this.lblCopyright.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblCopyright.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.lblCopyright.Location = new System.Drawing.Point(12, 120);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(610, 16);
			this.lblCopyright.TabIndex = 0;
			this.lblCopyright.Text = "© EldaNix AB 2009-2010";
			// 
			// lblInstalledFeaturesTitle
			// 
			this.lblInstalledFeaturesTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInstalledFeaturesTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblInstalledFeaturesTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblInstalledFeaturesTitle.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.lblInstalledFeaturesTitle.Location = new System.Drawing.Point(12, 179);
			this.lblInstalledFeaturesTitle.Name = "lblInstalledFeaturesTitle";
			this.lblInstalledFeaturesTitle.Size = new System.Drawing.Size(610, 19);
			this.lblInstalledFeaturesTitle.TabIndex = 0;
			this.lblInstalledFeaturesTitle.Text = "Installed Features";
			// 
			// lblEldaNixOnline
			// 
			this.lblEldaNixOnline.BackColor = System.Drawing.Color.Transparent;
			this.lblEldaNixOnline.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblEldaNixOnline.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblEldaNixOnline.Location = new System.Drawing.Point(12, 453);
			this.lblEldaNixOnline.Name = "lblEldaNixOnline";
			this.lblEldaNixOnline.Size = new System.Drawing.Size(365, 23);
			this.lblEldaNixOnline.TabIndex = 4;
			this.lblEldaNixOnline.Text = "<u>https://www.fabrikam.example/</u>";
			this.lblEldaNixOnline.Click += new System.EventHandler(this.lnkEldaNix_LinkClicked);
			// 
			// lblVisitOnWebTitle
			// 
			this.lblVisitOnWebTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblVisitOnWebTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblVisitOnWebTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblVisitOnWebTitle.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.lblVisitOnWebTitle.Location = new System.Drawing.Point(8, 429);
			this.lblVisitOnWebTitle.Name = "lblVisitOnWebTitle";
			this.lblVisitOnWebTitle.Size = new System.Drawing.Size(369, 19);
			this.lblVisitOnWebTitle.TabIndex = 0;
			this.lblVisitOnWebTitle.Text = "Visit EldaNix on the Web";
			// 
			// lblFeatureDetails
			// 
			this.lblFeatureDetails.BackColor = System.Drawing.Color.Transparent;
			this.lblFeatureDetails.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblFeatureDetails.Location = new System.Drawing.Point(74, 355);
			this.lblFeatureDetails.Name = "lblFeatureDetails";
			this.lblFeatureDetails.Size = new System.Drawing.Size(548, 68);
			this.lblFeatureDetails.TabIndex = 5;
			this.lblFeatureDetails.TextLineAlignment = System.Drawing.StringAlignment.Near;
			this.lblFeatureDetails.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.Link_MarkupLinkClick);
			// 
			// imgFeatureIcon
			// 
			this.imgFeatureIcon.BackColor = System.Drawing.Color.Transparent;
			this.imgFeatureIcon.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.imgFeatureIcon.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.imgFeatureIcon.Location = new System.Drawing.Point(13, 355);
			this.imgFeatureIcon.Name = "imgFeatureIcon";
			this.imgFeatureIcon.ReflectionEnabled = false;
			this.imgFeatureIcon.Size = new System.Drawing.Size(55, 68);
			this.imgFeatureIcon.TabIndex = 6;
			// 
			// headerFeatures
			// 
			this.headerFeatures.Text = "";
			this.headerFeatures.Width = 587;
			// 
			// lstInstalledFeatures
			// 
			this.lstInstalledFeatures.AccessibleName = "InstalledFeatures";
			this.lstInstalledFeatures.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
			this.lstInstalledFeatures.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lstInstalledFeatures.Border.Class = "ListViewBorder";
			this.lstInstalledFeatures.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lstInstalledFeatures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerFeatures});
			this.lstInstalledFeatures.DisabledBackColor = System.Drawing.Color.Empty;
			this.lstInstalledFeatures.FullRowSelect = true;
			this.lstInstalledFeatures.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstInstalledFeatures.HideSelection = false;
			this.lstInstalledFeatures.Location = new System.Drawing.Point(12, 204);
			this.lstInstalledFeatures.MultiSelect = false;
			this.lstInstalledFeatures.Name = "lstInstalledFeatures";
			this.lstInstalledFeatures.Size = new System.Drawing.Size(610, 145);
			this.lstInstalledFeatures.TabIndex = 1;
			this.lstInstalledFeatures.UseCompatibleStateImageBehavior = false;
			this.lstInstalledFeatures.View = System.Windows.Forms.View.Details;
			this.lstInstalledFeatures.ItemActivate += new System.EventHandler(this.list_SelectionChanged);
			// 
			// tooltip
			// 
			this.tooltip.DefaultTooltipSettings = new DevComponents.DotNetBar.SuperTooltipInfo("", "", "", null, null, DevComponents.DotNetBar.eTooltipColor.Lemon);
			this.tooltip.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.tooltip.MinimumTooltipSize = new System.Drawing.Size(275, 75);
			// 
			// btnClose
			// 
			this.btnClose.AccessibleName = "Close";
			this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Location = new System.Drawing.Point(526, 453);
			this.btnClose.Name = "buttonClose";
			this.btnClose.Size = new System.Drawing.Size(96, 24);
			this.btnClose.TabIndex = 7;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnViewLicense
			// 
			this.btnViewLicense.AccessibleName = "LicenseInfo";
			this.btnViewLicense.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnViewLicense.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnViewLicense.Location = new System.Drawing.Point(379, 453);
			this.btnViewLicense.Name = "buttonLicenceInfo";
			this.btnViewLicense.Size = new System.Drawing.Size(141, 24);
			this.btnViewLicense.TabIndex = 8;
			this.btnViewLicense.Text = "License info";
			this.btnViewLicense.UseVisualStyleBackColor = true;
			this.btnViewLicense.Click += new System.EventHandler(this.btnViewLicense_Click);
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.BackColor = System.Drawing.Color.Gray;
			this.pictureBoxLogo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBoxLogo.Image = global::EldaNix.Branevo.Operator.Properties.Resources.bravotec_logo_white_64;
			this.pictureBoxLogo.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(634, 88);
			this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxLogo.TabIndex = 9;
			this.pictureBoxLogo.TabStop = false;
			// 
			// lblTrademark
			// 
			this.lblTrademark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTrademark.BackColor = System.Drawing.Color.Transparent;
			this.lblTrademark.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblTrademark.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.lblTrademark.Location = new System.Drawing.Point(12, 143);
			this.lblTrademark.Name = "lblTrademark";
			this.lblTrademark.Size = new System.Drawing.Size(610, 39);
			this.lblTrademark.TabIndex = 10;
			this.lblTrademark.Text = "EldaNix Operator is a trademark of EldaNix AB.";
			this.lblTrademark.TextLineAlignment = System.Drawing.StringAlignment.Near;
			this.lblTrademark.WordWrap = true;
			// 
			// AboutAppDlg
			// 
			this.AcceptButton = this.btnClose;
			this.AccessibleDescription = "";
			this.AccessibleName = "About";
			this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(634, 488);
			this.Controls.Add(this.lblTrademark);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.btnViewLicense);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.imgFeatureIcon);
			this.Controls.Add(this.lblFeatureDetails);
			this.Controls.Add(this.lblEldaNixOnline);
			this.Controls.Add(this.lstInstalledFeatures);
			this.Controls.Add(this.lblVisitOnWebTitle);
			this.Controls.Add(this.lblInstalledFeaturesTitle);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblAppVersion);
			this.Controls.Add(this.lblAppName);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutAppDlg";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About EldaNix Tellus Operator";
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * A row control that shows one package's name and description beside a download button whose image
 * follows the download state. Setting Package or DownloadState stores the value and redraws at
 * once. If the caller is not on the UI thread, the redraw is first moved onto it. ThemeImages must
 * hold the keys Check, Cancel and EditSave before DownloadState is set, because the dictionary
 * lookup throws on a missing key. A click disables the button and raises GetPackageRequest with
 * the current package.
 */
namespace EldaNix.Operator.ImportExport.Controls
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Common;
	using Common.Enums;
	using Common.Events;
	using Common.Interfaces;
	using Translations;

	public class PackageInformationControl : UserControl
	{
		#region Events

		public event EventHandler<PackageEventArgs> GetPackageRequest;

		#endregion

		public PackageInformationControl()
		{
			InitializeComponent();

			ThemeImages = new Dictionary<string, Image>();
		}

		#region Properties

		public IPackageInfo Package
		{
			get => _package;
			set
			{
				_package = value;
				ApplyPackageInfo();
			}
		}

		public DownloadState DownloadState
		{
			get => _downloadState;
			set
			{
				_downloadState = value;
				ApplyDownloadState();
			}
		}

		#endregion

		#region Methods

		private void ApplyDownloadState()
		{
			// Invoke re-runs this method on the UI thread, which then reads the field the property
			// setter already stored.
			if (InvokeRequired)
			{
				Invoke((Action)(ApplyDownloadState));
				return;
			}

			switch (_downloadState)
			{
				case DownloadState.Success:
					buttonDownload.Image = ThemeImages["Check"];
					break;
				case DownloadState.Failed:
					buttonDownload.Image = ThemeImages["Cancel"];
					break;
				default:
					buttonDownload.Image = ThemeImages["EditSave"];
					break;
			}
		}

		private void ApplyPackageInfo()
		{
			if (InvokeRequired)
			{
				Invoke((Action)(ApplyPackageInfo));
				return;
			}

			// Name and Description are used as resource keys; when a lookup returns null or empty
			// text, the raw value is shown instead, so a key with no translation displays as
			// itself.
			var resources = new ComponentResourceManager(typeof(ImportExport));
			var packageName = resources.GetString(_package.Name);
			var packageDescription = resources.GetString(_package.Description);
			labelPackageName.Text = (!string.IsNullOrEmpty(packageName)) ? packageName : _package.Name;
			labelPackageDescription.Text = (!string.IsNullOrEmpty(packageDescription)) ? packageDescription : _package.Description;
		}

		#endregion

		#region Events

		private void OnButtonDownloadClick(object sender, EventArgs e)
		{
			if (!buttonDownload.Focused) return;

			// Avoid multiple clicks
			buttonDownload.Enabled = false;

			GetPackageRequest?.Invoke(this, new PackageEventArgs(Package));
		}

		#endregion

		#region Form Designer

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private Button buttonDownload;
		private Label labelPackageDescription;
		private Label labelPackageName;
		private IPackageInfo _package;
		private DownloadState _downloadState;
		/// <summary>
		/// Keyed by Check, Cancel and EditSave and filled by the owner, since the constructor
		/// leaves it empty.
		/// </summary>
		public Dictionary<string, Image> ThemeImages;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			buttonDownload = new Button();
			labelPackageDescription = new Label();
			labelPackageName = new Label();
			SuspendLayout();
			// 
			// buttonDownload
			// 
			buttonDownload.Cursor = Cursors.Hand;
			buttonDownload.Dock = DockStyle.Right;
			buttonDownload.FlatAppearance.BorderColor = SystemColors.Window;
			buttonDownload.FlatAppearance.BorderSize = 0;
			buttonDownload.FlatStyle = FlatStyle.Flat;
			buttonDownload.Location = new Point(225, 0);
			buttonDownload.Name = "buttonDownload";
			buttonDownload.Size = new Size(53, 57);
			buttonDownload.TabIndex = 7;
			buttonDownload.UseVisualStyleBackColor = true;
			buttonDownload.Click += OnButtonDownloadClick;
			// 
			// labelPackageDescription
			// 
			labelPackageDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelPackageDescription.Location = new Point(0, 27);
			labelPackageDescription.Name = "labelPackageDescription";
			labelPackageDescription.Size = new Size(219, 20);
			labelPackageDescription.TabIndex = 5;
			labelPackageDescription.Text = "Package descr";
			labelPackageDescription.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelPackageName
			// 
			labelPackageName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelPackageName.Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);
			labelPackageName.Location = new Point(0, 0);
			labelPackageName.Name = "labelPackageName";
			labelPackageName.Size = new Size(219, 27);
			labelPackageName.TabIndex = 6;
			labelPackageName.Text = "Package name";
			labelPackageName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PackageInformationControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(buttonDownload);
			Controls.Add(labelPackageDescription);
			Controls.Add(labelPackageName);
			Name = "PackageInformationControl";
			Size = new Size(278, 57);
			ResumeLayout(false);
		}
		#endregion
	}
}

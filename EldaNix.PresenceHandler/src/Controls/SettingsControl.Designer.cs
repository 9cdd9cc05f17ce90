using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using EldaNix.PresenceHandler;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.PresenceHandler.Controls
{
	/// <summary>
	/// Designer class of the settings control
	/// </summary>
	public class SettingsControl : EldaNix.Operator.Interfaces.Controls.SettingsControl
	{
		#region [Class members]
		private DevComponents.DotNetBar.TabControl tabControl;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanelPS;
		private System.Windows.Forms.NumericUpDown numGridSize;
		private DevComponents.DotNetBar.LabelX lblGridSize;
		private DevComponents.DotNetBar.TabItem tabItemGeneral;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanelGeneral;
		private DevComponents.DotNetBar.LabelX lblMCastEnabledTitle;
		private DevComponents.DotNetBar.LabelX lblMCastPortNumberTitle;
		private DevComponents.DotNetBar.LabelX lblMCastAddressTitle;
		private MaskedTextBoxAdv txtHostname;
		private IntegerInput ipPortNumber;
		private DevComponents.DotNetBar.TabItem tabItemPService;
		private System.Windows.Forms.CheckBox checkBoxEnabled;

		/// <summary>
		/// visibility of presence settings tab item
		/// </summary>
		public bool ShowPresenceServiceTab
		{
			set
			{
				tabItemPService.Visible = value;
			}
		}

		private System.ComponentModel.IContainer components = null;
		#endregion [Class members]

		#region [Class methods]
		/// <summary>
		/// ctor
		/// </summary>
		public SettingsControl()
		{
			Font = SystemFonts.MessageBoxFont;
			InitializeComponent();
			ShowPresenceServiceTab = false;
			ApplyColors();
		}

		/// <summary>
		/// Applies the color profile to all windows form controls
		/// </summary>
		private void ApplyColors()
		{
			ColorProfile currentColorProfile = ColorProfile.ActiveProfile;
			ColorProfile.ApplyProfile(this, ref currentColorProfile);
		}

		/// <summary>
		/// read only state
		/// </summary>
		public override bool ReadOnly
		{
			set
			{
				if (value)
				{
					SetReadOnly(this);
				}
			}
		}
		
		/// <summary>
		/// Disables all controls
		/// </summary>
		/// <param name="parent"></param>
		private void SetReadOnly(Control parent)
		{
			foreach (Control ctrl in parent.Controls)
			{
				if (ctrl is NumericUpDown)
				{
					ctrl.Enabled = false;
				}
				else if (ctrl is IntegerInput)
				{
					ctrl.Enabled = false;
				}
				else if (ctrl is CheckBoxX)
				{
					((CheckBoxX)ctrl).AutoCheck = false;
				}
				else if (ctrl is System.Windows.Forms.CheckBox)
				{
					((System.Windows.Forms.CheckBox)ctrl).AutoCheck = false;
				}
				else if (ctrl is MaskedTextBoxAdv)
				{
					((MaskedTextBoxAdv)ctrl).ReadOnly = true;
				}
				SetReadOnly(ctrl);
			}
		}
		
		/// <summary>
		/// caption tab general
		/// </summary>
		public string CaptionTabGeneral
		{
			set
			{
				tabItemGeneral.Text = value;
			}
		}
		
		/// <summary>
		/// caption tab presence service
		/// </summary>
		public string CaptionTabPresenceService
		{
			set
			{
				tabItemPService.Text = value;
			}
		}
		
		/// <summary>
		/// grid size label
		/// </summary>
		public string LabelGridSize
		{
			set
			{
				this.lblGridSize.Text = value;
			}
		}

		/// <summary>
		/// multicast address label
		/// </summary>
		public string LabelMultiCastAddress
		{
			set
			{
				this.lblMCastAddressTitle.Text = value;
			}
		}
		
		/// <summary>
		/// multicast enabled label
		/// </summary>
		public string LabelMultiCastEnabled
		{
			set
			{
				this.lblMCastEnabledTitle.Text = value;
			}
		}
		
		/// <summary>
		/// multicast port label
		/// </summary>
		public string LabelMultiCastPort
		{
			set
			{
				this.lblMCastPortNumberTitle.Text = value;
			}
		}
		
		/// <summary>
		/// grid size up down field
		/// </summary>
		public NumericUpDown UpDownGridSize
		{
			get
			{
				return this.numGridSize;
			}
		}
		
		/// <summary>
		/// multicast enabled check box
		/// </summary>
		public System.Windows.Forms.CheckBox MultiCastEnabled
		{
			get
			{
				return this.checkBoxEnabled;
			}
		}
		
		/// <summary>
		/// multicast hostname text field
		/// </summary>
		public MaskedTextBoxAdv MultiCastHost
		{
			get
			{
				return this.txtHostname;
			}
		}
		
		/// <summary>
		/// multicast port field
		/// </summary>
		public IntegerInput MultiCastPort
		{
			get
			{
				return this.ipPortNumber;
			}
		}

		/// <summary>
		/// object disposer
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion [Class methods]

		/// <summary>
		/// designer method for initializing controls
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl = new DevComponents.DotNetBar.TabControl();
			this.tabControlPanelPS = new DevComponents.DotNetBar.TabControlPanel();
			this.numGridSize = new System.Windows.Forms.NumericUpDown();
			this.lblGridSize = new DevComponents.DotNetBar.LabelX();
			this.tabItemGeneral = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabControlPanelGeneral = new DevComponents.DotNetBar.TabControlPanel();
			this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
			this.lblMCastEnabledTitle = new DevComponents.DotNetBar.LabelX();
			this.lblMCastPortNumberTitle = new DevComponents.DotNetBar.LabelX();
			this.ipPortNumber = new DevComponents.Editors.IntegerInput();
			this.lblMCastAddressTitle = new DevComponents.DotNetBar.LabelX();
			this.txtHostname = new DevComponents.DotNetBar.Controls.MaskedTextBoxAdv();
			this.tabItemPService = new DevComponents.DotNetBar.TabItem(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabControlPanelPS.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGridSize)).BeginInit();
			this.tabControlPanelGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipPortNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.BackColor = System.Drawing.SystemColors.Window;
			this.tabControl.CanReorderTabs = true;
			this.tabControl.Controls.Add(this.tabControlPanelPS);
			this.tabControl.Controls.Add(this.tabControlPanelGeneral);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedTabFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.tabControl.SelectedTabIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(464, 250);
			this.tabControl.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
			this.tabControl.TabIndex = 4;
			this.tabControl.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
			this.tabControl.Tabs.Add(this.tabItemGeneral);
			this.tabControl.Tabs.Add(this.tabItemPService);
			// 
			// tabControlPanelPS
			// 
			this.tabControlPanelPS.Controls.Add(this.numGridSize);
			this.tabControlPanelPS.Controls.Add(this.lblGridSize);
			this.tabControlPanelPS.DisabledBackColor = System.Drawing.Color.Empty;
			this.tabControlPanelPS.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlPanelPS.Location = new System.Drawing.Point(0, 25);
			this.tabControlPanelPS.Name = "tabControlPanelPS";
			this.tabControlPanelPS.Padding = new System.Windows.Forms.Padding(1);
			this.tabControlPanelPS.Size = new System.Drawing.Size(464, 225);
			this.tabControlPanelPS.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
			this.tabControlPanelPS.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
			this.tabControlPanelPS.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanelPS.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
			this.tabControlPanelPS.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Bottom | DevComponents.DotNetBar.eBorderSide.Left)
									| DevComponents.DotNetBar.eBorderSide.Right)));
			this.tabControlPanelPS.Style.BorderWidth = 0;
			this.tabControlPanelPS.Style.GradientAngle = 90;
			this.tabControlPanelPS.TabIndex = 2;
			this.tabControlPanelPS.TabItem = this.tabItemGeneral;
			// 
			// numGridSize
			// 
			this.numGridSize.AccessibleName = "GridSize";
			this.numGridSize.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
			this.numGridSize.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.numGridSize.Location = new System.Drawing.Point(91, 9);
			this.numGridSize.Maximum = new decimal(new int[] {
			50,
			0,
			0,
			0});
			this.numGridSize.Minimum = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.numGridSize.Name = "numGridSize";
			this.numGridSize.Size = new System.Drawing.Size(46, 20);
			this.numGridSize.TabIndex = 0;
			this.numGridSize.Value = new decimal(new int[] {
			20,
			0,
			0,
			0});
			// 
			// lblGridSize
			// 
			this.lblGridSize.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblGridSize.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblGridSize.Location = new System.Drawing.Point(4, 4);
			this.lblGridSize.Name = "lblGridSize";
			this.lblGridSize.Size = new System.Drawing.Size(81, 23);
			this.lblGridSize.TabIndex = 5;
			this.lblGridSize.Text = "Grid size";
			// 
			// tabItemGeneral
			// 
			this.tabItemGeneral.AttachedControl = this.tabControlPanelPS;
			this.tabItemGeneral.Name = "tabItemGeneral";
			this.tabItemGeneral.Text = "General";
			// 
			// tabControlPanelGeneral
			// 
			this.tabControlPanelGeneral.Controls.Add(this.checkBoxEnabled);
			this.tabControlPanelGeneral.Controls.Add(this.lblMCastEnabledTitle);
			this.tabControlPanelGeneral.Controls.Add(this.lblMCastPortNumberTitle);
			this.tabControlPanelGeneral.Controls.Add(this.ipPortNumber);
			this.tabControlPanelGeneral.Controls.Add(this.lblMCastAddressTitle);
			this.tabControlPanelGeneral.Controls.Add(this.txtHostname);
			this.tabControlPanelGeneral.DisabledBackColor = System.Drawing.Color.Empty;
			this.tabControlPanelGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlPanelGeneral.Location = new System.Drawing.Point(0, 25);
			this.tabControlPanelGeneral.Name = "tabControlPanelGeneral";
			this.tabControlPanelGeneral.Padding = new System.Windows.Forms.Padding(1);
			this.tabControlPanelGeneral.Size = new System.Drawing.Size(464, 225);
			this.tabControlPanelGeneral.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(254)))));
			this.tabControlPanelGeneral.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(188)))), ((int)(((byte)(227)))));
			this.tabControlPanelGeneral.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanelGeneral.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(165)))), ((int)(((byte)(199)))));
			this.tabControlPanelGeneral.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Bottom | DevComponents.DotNetBar.eBorderSide.Left)
									| DevComponents.DotNetBar.eBorderSide.Right)));
			this.tabControlPanelGeneral.Style.BorderWidth = 0;
			this.tabControlPanelGeneral.Style.GradientAngle = 90;
			this.tabControlPanelGeneral.TabIndex = 1;
			this.tabControlPanelGeneral.TabItem = this.tabItemPService;
			// 
			// checkBoxEnabled
			// 
			this.checkBoxEnabled.AccessibleName = "Enabled";
			this.checkBoxEnabled.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
			this.checkBoxEnabled.AutoSize = true;
			this.checkBoxEnabled.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBoxEnabled.Location = new System.Drawing.Point(113, 10);
			this.checkBoxEnabled.Name = "checkBoxEnabled";
			this.checkBoxEnabled.Size = new System.Drawing.Size(12, 11);
			this.checkBoxEnabled.TabIndex = 0;
			this.checkBoxEnabled.UseVisualStyleBackColor = true;
			// 
			// lblMCastEnabledTitle
			// 
			this.lblMCastEnabledTitle.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblMCastEnabledTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblMCastEnabledTitle.Location = new System.Drawing.Point(4, 4);
			this.lblMCastEnabledTitle.Name = "lblMCastEnabledTitle";
			this.lblMCastEnabledTitle.Size = new System.Drawing.Size(103, 23);
			this.lblMCastEnabledTitle.TabIndex = 4;
			this.lblMCastEnabledTitle.Text = "Enabled";
			// 
			// lblMCastPortNumberTitle
			// 
			this.lblMCastPortNumberTitle.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblMCastPortNumberTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblMCastPortNumberTitle.Location = new System.Drawing.Point(4, 63);
			this.lblMCastPortNumberTitle.Name = "lblMCastPortNumberTitle";
			this.lblMCastPortNumberTitle.Size = new System.Drawing.Size(104, 23);
			this.lblMCastPortNumberTitle.TabIndex = 2;
			this.lblMCastPortNumberTitle.Text = "Port number";
			// 
			// ipPortNumber
			// 
			this.ipPortNumber.AccessibleName = "Port";
			this.ipPortNumber.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			// 
			// 
			// 
			this.ipPortNumber.BackgroundStyle.Class = "DateTimeInputBackground";
			this.ipPortNumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ipPortNumber.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
			this.ipPortNumber.Location = new System.Drawing.Point(112, 67);
			this.ipPortNumber.MaxValue = 65534;
			this.ipPortNumber.MinValue = 1025;
			this.ipPortNumber.Name = "ipPortNumber";
			this.ipPortNumber.Size = new System.Drawing.Size(89, 20);
			this.ipPortNumber.TabIndex = 2;
			this.ipPortNumber.Value = 55555;
			// 
			// lblMCastAddressTitle
			// 
			this.lblMCastAddressTitle.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblMCastAddressTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblMCastAddressTitle.Location = new System.Drawing.Point(4, 33);
			this.lblMCastAddressTitle.Name = "lblMCastAddressTitle";
			this.lblMCastAddressTitle.Size = new System.Drawing.Size(104, 23);
			this.lblMCastAddressTitle.TabIndex = 0;
			this.lblMCastAddressTitle.Text = "Multicast address";
			// 
			// txtHostname
			// 
			this.txtHostname.AccessibleName = "MulticastAddress";
			this.txtHostname.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			// 
			// 
			// 
			this.txtHostname.BackgroundStyle.Class = "TextBoxBorder";
			this.txtHostname.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtHostname.Location = new System.Drawing.Point(112, 33);
			this.txtHostname.Name = "txtHostname";
			this.txtHostname.Size = new System.Drawing.Size(89, 20);
			this.txtHostname.TabIndex = 1;
			this.txtHostname.Text = "224.55.55.55";
			// 
			// tabItemPService
			// 
			this.tabItemPService.AttachedControl = this.tabControlPanelGeneral;
			this.tabItemPService.Name = "tabItemPService";
			this.tabItemPService.Text = "Presence Service";
			// 
			// SettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.tabControl);
			this.Name = "SettingsControl";
			this.Size = new System.Drawing.Size(464, 250);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabControlPanelPS.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGridSize)).EndInit();
			this.tabControlPanelGeneral.ResumeLayout(false);
			this.tabControlPanelGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipPortNumber)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

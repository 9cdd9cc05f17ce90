/*
 * Hosts page controls in a fill-docked panel and shows one at a time, under a top bar that holds a
 * pin button, a title label and one button per page. AddControl hides each new page, registers it
 * in _buttonMappings, and adds a bar button tagged with the page's Name. Clicking a bar button
 * calls GoToPage by that name, which hides the current page, shows the new one, runs its IPage
 * hooks and recolours the buttons. _currentControlName and _defaultControlName are the shared
 * state; both are looked up in the panel's Controls by Name. AddControl refuses pages until
 * InitControls has finished building the bar and panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using EldaNix.Windows.Forms.Interfaces;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Windows.Forms;

namespace EldaNix.Windows.Forms.PAM
{
    public class PAMContainer : PanelEx, IColorProfile, IPageContainer
	{
		/// <summary>
		/// Set at the end of InitControls; until then AddControl returns false, because it needs
		/// _mainPanel and _topBar.
		/// </summary>
		private bool _internalInitComplete = false;
		public event EventHandler<EventArgs> OnPinStateChanged;

		/// <summary>
		/// The pin button's image is compared by reference against these fields, so that image is
		/// the only record of whether the shown page is the default.
		/// </summary>
		public Image TabStatePinned = CallControls.Pin_0, TabStateUnPinned = CallControls.Pin_1;
		private Bar _topBar;
		private LabelItem _lblTitleLabel;
		private ButtonItem _btnDefaultTabSelector;
		private PanelEx _mainPanel;
		private string _defaultControlName = string.Empty;
		private string _currentControlName = string.Empty;
		/// <summary>
		/// Keys are the pages added through AddControl. GoToPage indexes this dictionary directly,
		/// so a shown page must have been added through AddControl.
		/// </summary>
		private readonly Dictionary<Control, ButtonItem> _buttonMappings;

        public PAMContainer()
		{
			_buttonMappings = new Dictionary<Control, ButtonItem>(5);

			// Set defaults here.
			this.Font = SystemFonts.MessageBoxFont;
            this.BackColor = ColorProfile.ActiveProfile.PanelBackgroundColor1;
			this.Size = new Size(200, 125);

			// Initialize our children
			InitControls();
		}


		public void RefreshTitle()
		{
			var activePage = ActivePage;

			if (activePage == null)
				return;

			SetTitleInformation(activePage.Title, activePage.Icon);
		}

		/// <summary>
		/// An empty name falls back to the default page; with no pages at all the result is false.
		/// </summary>
		public bool GoToPage(string pageName)
		{
			System.Diagnostics.Trace.WriteLine($"PAMContainer:GoToPage():{pageName}");

            if (string.IsNullOrEmpty(pageName))
				return GoToDefaultPage();

			if (_mainPanel == null || _mainPanel.Controls.Count <= 0)
				return false;

			Control page = null;
			if (_mainPanel.Controls.ContainsKey(pageName))
				page = _mainPanel.Controls[pageName];

			// For an unknown name, the method retries with the first mapped page whose trimmed
			// name is non-empty and differs; for example, with pages "Calls" and "Search",
			// GoToPage("Gone") becomes GoToPage("Calls").
			if (page == null)
			{
				System.Diagnostics.Trace.WriteLine($"PAMContainer:GoToPage():Failed to find {pageName}");

				// In case a name/control id was added that results in the main control totally
				// not working. We really shouldn't be able to recover, but we need to put an attempt
				// into doing so.

				if (_buttonMappings.Count > 0)
				{
					foreach (var mapping in _buttonMappings)
					{
						var testName = mapping.Key.Name.Trim();

						if (string.IsNullOrEmpty(testName))
							continue;

						if (testName != pageName)
						{
							System.Diagnostics.Trace.WriteLine($"PAMContainer:GoToPage():Trying {testName} cause of failure with {pageName}...");

							return GoToPage(testName);
						}
					}
				}

				return false;
			}

			// Hide the old control
			if (!string.IsNullOrEmpty(_currentControlName) && pageName != _currentControlName)
			{
				System.Diagnostics.Trace.WriteLine($"PAMContainer:GoToPage():Hiding control {_currentControlName}");

				if (_mainPanel.Controls.ContainsKey(_currentControlName))
				{
					var oldPage = _mainPanel.Controls[_currentControlName];

					((IPage)oldPage).BeginDeActivate();
					oldPage.Visible = false;
					((IPage)oldPage).DeActivated();
					SetButtonItemState(_buttonMappings[oldPage], false);
				}
			}

			// Show new control
			page.Visible = true;

			// Recorded before Activated, so ActivePage already returns the new page inside that
			// call.
			_currentControlName = pageName;

			System.Diagnostics.Trace.WriteLine($"PAMContainer:GoToPage():Selected control is {pageName}");

			((IPage)page).Activated();

			// The pin icon shows whether the newly shown page is the default one.
			_btnDefaultTabSelector.Image = page.Name == _defaultControlName ? TabStatePinned : TabStateUnPinned;

			SetButtonItemState(_buttonMappings[page], true);

			return true;
		}

		/// <summary>
		/// The hot colour is reapplied on every call, so a profile change also reaches it.
		/// </summary>
		void SetButtonItemState(ButtonItem item, bool selected)
		{
			item.ForeColor = selected ? ColorProfile.ActiveProfile.ButtonItemSelectedForeColor : ColorProfile.ActiveProfile.ButtonItemForeColor;
			item.HotForeColor = ColorProfile.ActiveProfile.ButtonItemHotForeColor;

			item.Refresh();
		}

		/// <summary>
		/// Compares references and then navigates by the control's Name, so pages that share a name
		/// resolve to whichever the name lookup finds first.
		/// </summary>
		public bool GoToPage(IPage page)
		{
			foreach (var control in _mainPanel.Controls)
			{
				if (control is IPage)
				{
					if (((IPage) control) == page)
						return GoToPage(((Control)control).Name);
				}
			}

			return false;

			
		}

		/// <summary>
		/// Returns false when no default has been pinned or assigned.
		/// </summary>
		public bool GoToDefaultPage()
		{
			if (!String.IsNullOrEmpty(_defaultControlName))
			{
				return GoToPage(_defaultControlName);
			}

			return false;
		}
		/// <summary>
		/// Neither _currentControlName nor _defaultControlName is cleared here. After the current
		/// page is removed, ActivePage returns null because its name no longer resolves.
		/// </summary>
		public bool RemoveControl(Control ctrl)
		{
			if (ctrl == null || ctrl.IsDisposed)
				return false;

			if (_buttonMappings.ContainsKey(ctrl))
			{
				_topBar.Items.Remove(_buttonMappings[ctrl]);
				_buttonMappings.Remove(ctrl);
			}

			_mainPanel.Controls.Remove(ctrl);
			_topBar.Refresh();

			return true;
		}
		/// <summary>
		/// Rejects controls that are not IPage and controls already added, returning false in both
		/// cases.
		/// </summary>
		public bool AddControl(Control ctrl)
		{
			if (!_internalInitComplete)
				return false;

			if (!(ctrl is IPage))
				return false;

			if (!_buttonMappings.ContainsKey(ctrl))
			{
				ctrl.Visible = false;
				ctrl.Dock = DockStyle.Fill;
				ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

				_mainPanel.Controls.Add(ctrl);
				((IPage)ctrl).PageContainer = this;

				// The first added page becomes current without being shown or activated. A later
				// GoToPage to it therefore skips the hide step, since it is already current.
				if (string.IsNullOrEmpty(_currentControlName))
					_currentControlName = ctrl.Name;

				// The button's Tag holds the name as it is at this moment, and click routing uses
				// that Tag.
				var button = AddControlActivator(((IPage)ctrl), ctrl.Name);
				_buttonMappings.Add(ctrl, button);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds the bar with the pin button at index 0 before the title label, then builds the
		/// fill panel.
		/// </summary>
		private void InitControls()
		{
			SuspendLayout();

            this.AccessibleName = "PamContainer";
            this.AccessibleRole = AccessibleRole.Pane;

			_lblTitleLabel = new LabelItem();
			_topBar = new Bar
			{
				BarType = eBarType.MenuBar,
				BackColor = ColorProfile.ActiveProfile.ToolStripBgColor,
				ForeColor = ColorProfile.ActiveProfile.ToolStripForeColor,
				Parent = this,
				Dock = DockStyle.Top,
				Height = 30,
				AutoCreateCaptionMenu = false,
				CanAutoHide = false,
				CanCustomize = false,
				CanDockBottom = false,
				CanDockLeft = false,
				CanDockRight = false,
				CanDockTab = false,
				CanReorderTabs = false,
				CanUndock = false
			};
			_topBar.Dock = DockStyle.Top;
			_topBar.DockTabAlignment = eTabStripAlignment.Top;

			_topBar.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 11.0f);
			_topBar.ItemSpacing = 4;
			_topBar.Location = new Point(0, 0);
			_topBar.Name = "topBar";
			_topBar.RoundCorners = false;
			_topBar.Size = new Size(648, 22);
			_topBar.Stretch = true;
			_topBar.Style = eDotNetBarStyle.Office2007;
			_topBar.TabIndex = 0;
			_topBar.TabStop = false;
			_topBar.WrapItemsDock = true;
			_topBar.Items.AddRange(new BaseItem[] {
                _lblTitleLabel});

			// 
			// buttonTabSelector
			// 
		    _btnDefaultTabSelector = new ButtonItem
		    {
		        AccessibleName = "ButtonTabSelector",
		        AccessibleRole = AccessibleRole.PushButton,
		        Image = TabStateUnPinned,
		        Style = eDotNetBarStyle.StyleManagerControlled,
		        ShowSubItems = false,
		        ButtonStyle = eButtonStyle.Default,
		        ColorTable = eButtonColor.Office2007WithBackground,
		        HotTrackingStyle = eHotTrackingStyle.Image,
		        ImageFixedSize = new Size(16, 16),
		        Tooltip = "Use as default"
		    };

		    _btnDefaultTabSelector.Click += OnDefaultTabPinStateChanged;
			_topBar.Items.Add(_btnDefaultTabSelector, 0);

			// Title Text
			_lblTitleLabel.ForeColor = ColorProfile.ActiveProfile.StatusBarForeColor;
			_lblTitleLabel.CanCustomize = false;
			_lblTitleLabel.ImagePosition = eImagePosition.Left;
			_lblTitleLabel.Name = "lblTitleLabel";
			_lblTitleLabel.PaddingBottom = 2;
			_lblTitleLabel.PaddingLeft = 5;
			_lblTitleLabel.PaddingRight = 5;
			_lblTitleLabel.PaddingTop = 2;
			_lblTitleLabel.Size = new Size(30, 400);
			_lblTitleLabel.Stretch = false;
			_lblTitleLabel.TextAlignment = StringAlignment.Near;
			_lblTitleLabel.TextLineAlignment = StringAlignment.Center;
			_lblTitleLabel.WordWrap = false;
			_lblTitleLabel.ShowSubItems = true;
			_lblTitleLabel.AutoCollapseOnClick = true;
			_lblTitleLabel.AutoExpand = true;
			_lblTitleLabel.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 11.0f);

			//
			// Main Panel
			//
			_mainPanel = new PanelEx
			{
			    BackColor = ColorProfile.ActiveProfile.PanelBackgroundColor1,
			    BorderStyle = BorderStyle.None,
			    Parent = this,
			    Dock = DockStyle.Fill,
			    Margin = new Padding(0, 0, 0, 0)
			};

			// From this point AddControl accepts pages.
			_internalInitComplete = true;

			_topBar.RecalcSize();
			_topBar.RecalcLayout();
            
			// WinForms docks controls from the back of the z-order to the front, so bringing the
			// fill panel to the front lets it take only the space below the top-docked bar.
			_mainPanel.BringToFront();

			ResumeLayout(true);
		}

		/// <summary>
		/// Pinning works one way: while the icon shows pinned, clicks do nothing, so the ternary
		/// always picks the pinned image here. The icon reverts only when GoToPage shows another
		/// page. Example: on "Calls", a click makes "Calls" the default; after moving to "Search",
		/// the icon is unpinned and a click makes "Search" the default.
		/// </summary>
		private void OnDefaultTabPinStateChanged(object sender, EventArgs e)
		{
			if(_btnDefaultTabSelector.Image == TabStatePinned)
			{
				return;
			}
			_btnDefaultTabSelector.Image = _btnDefaultTabSelector.Image == TabStateUnPinned ? TabStatePinned : TabStateUnPinned;
			_defaultControlName = _currentControlName;
			OnPinStateChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Passes focus on to the current page; any exception is swallowed.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			try
			{
				if (!String.IsNullOrEmpty(_currentControlName) && _mainPanel.Controls.ContainsKey(_currentControlName))
					_mainPanel.Controls[_currentControlName].Focus();
			}
			catch
			{
			}
		}

		/// <summary>
		/// The constructor sets Font before InitControls, so the label is still null on that first
		/// call.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			if (_lblTitleLabel != null)
				_lblTitleLabel.Font = new Font(Font, FontStyle.Bold);
		}

		/// <summary>
		/// Only buttons whose Tag is a string (the page buttons) navigate; other senders are
		/// ignored.
		/// </summary>
		private void OnButtonClicked(object sender, EventArgs e)
		{
			try
			{
				var item = sender as ButtonItem;

				if (!(item?.Tag is string))
				{
					return;
				}

				GoToPage((string)item.Tag);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Re-runs Activated on the current page and copies each page's Title onto its button
		/// before sizes are recalculated.
		/// </summary>
		public override void Refresh()
		{
			// Refresh all the pages
			var activePage = this.ActivePage;

			if (activePage == null)
			{
			}
			else
				activePage.Activated();

			foreach (var control in _buttonMappings.Keys)
			{
				if (!(control is IPage))
					continue;

				var page = (IPage) control;
				_buttonMappings[control].Text = page.Title;
			}

			foreach (BaseItem item in _topBar.Items)
				item.RecalcSize();

			_topBar.RecalcSize();


			base.Refresh();
		}

		/// <summary>
		/// The name is stored both as AccessibleName and as Tag; OnButtonClicked and
		/// FindControlActivator read the Tag.
		/// </summary>
		private ButtonItem AddControlActivator(IPage pageInfo, string controlName)
		{
			var button = new ButtonItem
			{
			    AccessibleRole = AccessibleRole.PushButton,
			    AccessibleName = controlName,
			    Text = pageInfo.Title,
			    Tag = controlName,
			    CanCustomize = false,
			    Style = eDotNetBarStyle.Metro,
			    ButtonStyle = eButtonStyle.Default,
			    Stretch = false,
			    AutoExpand = true,
			    ShowSubItems = true,
			    ItemAlignment = eItemAlignment.Far,
			    ForeColor = ColorProfile.ActiveProfile.ButtonItemForeColor,
			    HotForeColor = ColorProfile.ActiveProfile.ButtonItemHotForeColor,
			    HotTrackingStyle = eHotTrackingStyle.Image,
			    ColorTable = eButtonColor.Office2007WithBackground,
			};
		    button.Click += OnButtonClicked;

			_topBar.Items.Add(button);
			_topBar.RecalcSize();

			return button;

		}

	    /// <summary>
	    /// Returns null when no button's string Tag equals pageName.
	    /// </summary>
	    private ButtonItem FindControlActivator(string pageName)
		{
			return
				_topBar.Items.OfType<ButtonItem>()
					.Where(it => it.Tag is string)
					.FirstOrDefault(it => pageName == (string) it.Tag);
		}

		/// <summary>
		/// The bar is resized on set because the label's width depends on its text.
		/// </summary>
		public string Title
		{
			get => _lblTitleLabel.Text;
		    set
			{
				_lblTitleLabel.Text = value;
				_lblTitleLabel.Refresh();
				_topBar.RecalcSize();
			}
		}

		/// <summary>
		/// Counts the panel's children, or returns 0 if the panel does not exist yet.
		/// </summary>
		public int PageCount => _mainPanel?.Controls.Count ?? 0;
	    public string DefaultTabSelectorToolTip
	    {
	        get => _btnDefaultTabSelector.Tooltip;
	        set => _btnDefaultTabSelector.Tooltip = value;
	    }

        #region IColorProfile Members

        /// <summary>
        /// The pin button has no string Tag, so it is always coloured as unselected.
        /// </summary>
        public void ColorProfileChanged(ColorProfile newProfile)
		{
			// Colors for this control
			BackColor = newProfile.PanelBackgroundColor1;
			_mainPanel.BackColor = newProfile.PanelBackgroundColor1;

			_lblTitleLabel.ForeColor = newProfile.CallAndSearchBarForeColor;

			_topBar.BackColor = newProfile.ToolStripBgColor;
			_topBar.ForeColor = newProfile.ToolStripForeColor;

			foreach (var item in _topBar.Items)
			{
				if (item is ButtonItem)
				{
					var bi = (ButtonItem) item;
					SetButtonItemState(bi, _currentControlName == (string)bi.Tag);
				}
			}

		    _btnDefaultTabSelector.Image = _currentControlName == _defaultControlName ? TabStatePinned : TabStateUnPinned;
		}

		#endregion

		#region IPageContainer Members

	    public bool IgnoreProfileChanges => false;

		/// <summary>
		/// A null title becomes empty text; a null icon clears the label's image.
		/// </summary>
		public void SetTitleInformation(string text, Image icon)
		{
			_lblTitleLabel.Text = text ?? string.Empty;
			_lblTitleLabel.Image = icon;

			_lblTitleLabel.Refresh();
		}

		/// <summary>
		/// Falls back to an empty title and no icon when there is no active page.
		/// </summary>
		public void ResetTitleInformation()
		{
			var da = ActivePage;
			var img = da?.Icon;
			var text = da?.Title ?? string.Empty;

			SetTitleInformation(text, img);
		}

		/// <summary>
		/// Gets the current IPage .
		/// </summary>
		/// <value>The IPage .</value>
		public IPage ActivePage
		{
			// Returns null when no name is current or the name is not in the panel; otherwise the
			// control is cast to IPage.
			get
			{
				if (string.IsNullOrEmpty(_currentControlName) || !_mainPanel.Controls.ContainsKey(_currentControlName))
					return null;

				return (IPage)_mainPanel.Controls[_currentControlName];
			}
		}

		public string DefaultControlName
		{
			get => _defaultControlName;
		    set => _defaultControlName = value;
		}

		#endregion
	}
}

using System;
using System.Windows.Forms;
using EldaNix.Operator.UnifiedDirectory;
using EldaNix.Operator.UnifiedDirectory.Presenters;
using EldaNix.Windows.Forms.PAM;
using EldaNix.Windows.Forms.Rendering;
using DevComponents.DotNetBar;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Views {
	public partial class UnifiedDirectorySearchResultView : UserControl, IUnifiedDirectoryView, IView {
		public UnifiedDirectorySearchResultView() {
			InitializeComponent();
			Name = "UnifiedDirectorySearchResultView";

			// Clears the designer's placeholder text.
			_resultLabel.Text = "";
			// These widths replace the designer's values. The other-data column, the designer's
			// Fill column, stays hidden.
			_FirstnameColumn.Width = 125;
			_PhoneNumberColumn.Width = 145;
			_OtherDataColumn.Visible = false;
			_ResultGrid.BorderStyle = BorderStyle.None;

			// Colours come from the profile that is active when the control is constructed.
			ApplyColors();
		}

		private void ApplyColors() {
			// Get the color profile to use
			ColorProfile colorProfile = ColorProfile.ActiveProfile;

			// Change the colors of the control border im case it is visible
			BackColor = colorProfile.UnifiedDirBackground;

			// Everything to do with the title of the search result should be changed to match the title bar of Tellus
			_resultLabel.BackColor = colorProfile.UnifiedDirListHeaderBackground;
			_resultLabel.ForeColor = colorProfile.UnifiedDirListHeaderForeground;
		}

		#region IUnifiedDirectoryView Members

		public TellusPAMGrid ResultGrid {
			get { return _ResultGrid; }
		}

		public DataGridViewColumn FirstnameColumn {
			get { return _FirstnameColumn; }
		}

		public DataGridViewColumn LastnameColumn {
			get { return _LastnameColumn; }
		}

		public DataGridViewColumn PhoneNumberColumn {
			get { return _PhoneNumberColumn; }
		}

		public DataGridViewColumn OtherDataColumn {
			get { return _OtherDataColumn; }
		}

		public DataGridViewColumn IconColumn {
			get { return _IconColumn; }
		}

		public LabelX ResultLabel {
			get { return _resultLabel; }
		}

		/// <summary>
		/// Forwards to the control's own ParentChanged event, so IView subscribers get the real
		/// notification.
		/// </summary>
		event EventHandler IView.ParentChanged {
			add { ParentChanged += value; }
			remove { ParentChanged -= value; }
		}

		public Control View {
			get { return this; }
		}

		#endregion

	}
}

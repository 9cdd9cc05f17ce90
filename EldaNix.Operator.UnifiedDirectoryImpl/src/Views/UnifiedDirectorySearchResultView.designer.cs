using EldaNix.Windows.Forms.Rendering;

namespace EldaNix.Operator.UnifiedDirectoryImpl.Views {
	partial class UnifiedDirectorySearchResultView {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._ResultGrid = new EldaNix.Windows.Forms.PAM.TellusPAMGrid();
			this._resultLabel = new DevComponents.DotNetBar.LabelX();
			this._IconColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this._PhoneNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._LastnameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._FirstnameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._OtherDataColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._ResultGrid.BeginInit();
			this.SuspendLayout();
			// 
			// _ResultGrid
			// 
			this._ResultGrid.AllowUserToAddRows = false;
			this._ResultGrid.AllowUserToDeleteRows = false;
			this._ResultGrid.AllowUserToResizeRows = false;
			this._ResultGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this._ResultGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this._IconColumn,
			this._PhoneNumberColumn,
			this._LastnameColumn,
			this._FirstnameColumn,
			this._OtherDataColumn});
			this._ResultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ResultGrid.Location = new System.Drawing.Point(0, 23);
			this._ResultGrid.MultiSelect = false;
			this._ResultGrid.Name = "_ResultGrid";
			this._ResultGrid.RowHeadersVisible = false;
			this._ResultGrid.RowTemplate.Height = 28;
			this._ResultGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._ResultGrid.ShowCellErrors = false;
			this._ResultGrid.ShowCellToolTips = false;
			this._ResultGrid.ShowEditingIcon = false;
			this._ResultGrid.ShowRowErrors = false;
			this._ResultGrid.Size = new System.Drawing.Size(500, 196);
			this._ResultGrid.StandardTab = true;
			this._ResultGrid.TabIndex = 1;
			// 
			// _resultLabel
			// 
			this._resultLabel.BackColor = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.UnifiedDirListHeaderBackground;
			this._resultLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._resultLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this._resultLabel.Font = System.Drawing.SystemFonts.MessageBoxFont;
			this._resultLabel.Location = new System.Drawing.Point(0, 0);
			this._resultLabel.Name = "_resultLabel";
			this._resultLabel.PaddingLeft = 5;
			this._resultLabel.Size = new System.Drawing.Size(500, 23);
			this._resultLabel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this._resultLabel.TabIndex = 2;
			this._resultLabel.Text = "TEST DATA";
			// 
			// _IconColumn
			// 
			this._IconColumn.HeaderText = "";
			this._IconColumn.Name = "_IconColumn";
			this._IconColumn.ReadOnly = true;
			this._IconColumn.Width = 28;
			this._IconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// _PhoneNumberColumn
			// 
			this._PhoneNumberColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this._PhoneNumberColumn.HeaderText = "Phone number";
			this._PhoneNumberColumn.Name = "_PhoneNumberColumn";
			this._PhoneNumberColumn.ReadOnly = true;
            this._PhoneNumberColumn.Width = 101;
			this._PhoneNumberColumn.MinimumWidth = 40;
			// 
			// _LastnameColumn
			// 
			this._LastnameColumn.HeaderText = "Last name";
			this._LastnameColumn.Name = "_LastnameColumn";
			this._LastnameColumn.ReadOnly = true;
			this._LastnameColumn.Width = 81;
			this._LastnameColumn.MinimumWidth = 40;
			// 
			// _FirstnameColumn
			// 
			this._FirstnameColumn.HeaderText = "First name";
			this._FirstnameColumn.Name = "_FirstnameColumn";
			this._FirstnameColumn.ReadOnly = true;
			this._FirstnameColumn.Width = 80;
			this._FirstnameColumn.MinimumWidth = 40;
			// 
			// _OtherDataColumn
			// 
			this._OtherDataColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._OtherDataColumn.HeaderText = "OtherData";
			this._OtherDataColumn.Name = "_OtherDataColumn";
			this._OtherDataColumn.ReadOnly = true;
			this._OtherDataColumn.MinimumWidth = 40;
			// 
			// UnifiedDirectorySearchResultView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ResultGrid);
			this.Controls.Add(this._resultLabel);
			this.Font = System.Drawing.SystemFonts.MessageBoxFont;
			this.Name = "UnifiedDirectorySearchResultView";
			this.Size = new System.Drawing.Size(500, 219);
			this._ResultGrid.EndInit();
			this.ResumeLayout(false);

		}
		private EldaNix.Windows.Forms.PAM.TellusPAMGrid _ResultGrid;
		private DevComponents.DotNetBar.LabelX _resultLabel;
		private System.Windows.Forms.DataGridViewImageColumn _IconColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _PhoneNumberColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _LastnameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _FirstnameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _OtherDataColumn;

		#endregion
	}
}

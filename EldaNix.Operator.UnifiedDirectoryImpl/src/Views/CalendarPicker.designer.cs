namespace EldaNix.Operator.UnifiedDirectoryImpl.Views {
	partial class CalendarPicker {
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._monthCalendarAdv = new DevComponents.Editors.DateTimeAdv.MonthCalendarAdv();
			this._btnCancel = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// _monthCalendarAdv
			// 
			this._monthCalendarAdv.AnnuallyMarkedDates = new System.DateTime[0];
			this._monthCalendarAdv.AutoSize = true;
			this._monthCalendarAdv.BackgroundStyle.Class = "MonthCalendarAdv";
			this._monthCalendarAdv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._monthCalendarAdv.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._monthCalendarAdv.ContainerControlProcessDialogKey = true;
			this._monthCalendarAdv.DisplayMonth = new System.DateTime(2013, 1, 1, 0, 0, 0, 0);
			this._monthCalendarAdv.FirstDayOfWeek = System.DayOfWeek.Monday;
			this._monthCalendarAdv.Location = new System.Drawing.Point(1, 1);
			this._monthCalendarAdv.MarkedDates = new System.DateTime[0];
			this._monthCalendarAdv.MinDate = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
			this._monthCalendarAdv.MonthlyMarkedDates = new System.DateTime[0];
			this._monthCalendarAdv.Name = "_monthCalendarAdv";
			this._monthCalendarAdv.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this._monthCalendarAdv.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this._monthCalendarAdv.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this._monthCalendarAdv.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._monthCalendarAdv.Size = new System.Drawing.Size(170, 161);
			this._monthCalendarAdv.TabIndex = 0;
			this._monthCalendarAdv.TodayButtonVisible = true;
			this._monthCalendarAdv.WeeklyMarkedDays = new System.DayOfWeek[0];
			this._monthCalendarAdv.YearSelectionEnabled = false;
            this._monthCalendarAdv.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.OnDateSelected);
			// 
			// _btnCancel
			// 
			this._btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this._btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(1, 170);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
			this._btnCancel.TabIndex = 1;
			this._btnCancel.Text = "Cancel";
			// 
			// CalendarPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(174, 164);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._monthCalendarAdv);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CalendarPicker";
			this.ShowInTaskbar = false;
			this.Text = "CalendarPicker";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private DevComponents.Editors.DateTimeAdv.MonthCalendarAdv _monthCalendarAdv;
		private DevComponents.DotNetBar.ButtonX _btnCancel;

		#endregion
    }
}

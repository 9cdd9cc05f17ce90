namespace EldaNix.Operator.Statistics.Controls
{
  partial class SettingsControl
  {
    private System.ComponentModel.IContainer components = null;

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
      this.buttonSetPath = new System.Windows.Forms.Button();
      this.labelPath = new System.Windows.Forms.Label();
      this.numericUpDownPurgeDays = new System.Windows.Forms.NumericUpDown();
      this.labelPurge = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPurgeDays)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonSetPath
      // 
      this.buttonSetPath.AccessibleName = "SetStatisticsPath";
      this.buttonSetPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonSetPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonSetPath.Location = new System.Drawing.Point(485, 3);
      this.buttonSetPath.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.buttonSetPath.Name = "buttonSetPath";
      this.buttonSetPath.Size = new System.Drawing.Size(31, 27);
      this.buttonSetPath.TabIndex = 0;
      this.buttonSetPath.Text = "...";
      this.buttonSetPath.UseVisualStyleBackColor = true;
      this.buttonSetPath.Click += new System.EventHandler(this.buttonSetPath_Click);
      // 
      // labelPath
      // 
      this.labelPath.AccessibleName = "StatisticsPath";
      this.labelPath.AutoEllipsis = true;
      this.labelPath.Location = new System.Drawing.Point(4, 3);
      this.labelPath.Name = "labelPath";
      this.labelPath.Size = new System.Drawing.Size(474, 21);
      this.labelPath.TabIndex = 1;
      this.labelPath.Text = "Path";
      // 
      // numericUpDownPurgeDays
      // 
      this.numericUpDownPurgeDays.AccessibleName = "StatisticsPurgeDays";
      this.numericUpDownPurgeDays.Location = new System.Drawing.Point(4, 36);
      this.numericUpDownPurgeDays.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
      this.numericUpDownPurgeDays.Name = "numericUpDownPurgeDays";
      this.numericUpDownPurgeDays.Size = new System.Drawing.Size(57, 23);
      this.numericUpDownPurgeDays.TabIndex = 2;
      this.numericUpDownPurgeDays.ValueChanged += new System.EventHandler(this.numericUpDownPurgeDays_ValueChanged);
      // 
      // labelPurge
      // 
      this.labelPurge.AccessibleName = "PurgeLabel";
      this.labelPurge.AutoEllipsis = true;
      this.labelPurge.Location = new System.Drawing.Point(71, 36);
      this.labelPurge.Name = "labelPurge";
      this.labelPurge.Size = new System.Drawing.Size(407, 21);
      this.labelPurge.TabIndex = 3;
      this.labelPurge.Text = "Purge files older than x days";
      // 
      // SettingsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.labelPurge);
      this.Controls.Add(this.numericUpDownPurgeDays);
      this.Controls.Add(this.labelPath);
      this.Controls.Add(this.buttonSetPath);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.MinimumSize = new System.Drawing.Size(520, 173);
      this.Name = "SettingsControl";
      this.Size = new System.Drawing.Size(520, 173);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPurgeDays)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonSetPath;
    private System.Windows.Forms.Label labelPath;
    private System.Windows.Forms.NumericUpDown numericUpDownPurgeDays;
    private System.Windows.Forms.Label labelPurge;
  }
}

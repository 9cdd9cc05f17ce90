namespace EldaNix.Operator.ContactCard.Views.Pages
{
    partial class AbsencePageView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AbsencePageView
            // 
            this.AccessibleDescription = "AbsencePage";
            this.AccessibleName = "AbsencePage";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Pane;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "AbsencePageView";
            this.Size = new System.Drawing.Size(663, 173);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

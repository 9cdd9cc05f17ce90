namespace EldaNix.Operator.PersonalDirectory.Dialogs
{
    partial class AddDialog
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

        private void InitializeComponent()
        {
            this.labelFirstname = new System.Windows.Forms.Label();
            this.labelLastname = new System.Windows.Forms.Label();
            this.labelPhoneNumber = new System.Windows.Forms.Label();
            this.labelNotes = new System.Windows.Forms.Label();
            this.textFirstname = new System.Windows.Forms.TextBox();
            this.textLastname = new System.Windows.Forms.TextBox();
            this.textPhoneNumber = new System.Windows.Forms.TextBox();
            this.textNotes = new System.Windows.Forms.TextBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelFirstname
            // 
            this.labelFirstname.Location = new System.Drawing.Point(12, 15);
            this.labelFirstname.Name = "labelFirstname";
            this.labelFirstname.Size = new System.Drawing.Size(95, 20);
            // 
            // labelLastname
            // 
            this.labelLastname.Location = new System.Drawing.Point(12, 41);
            this.labelLastname.Name = "labelLastname";
            this.labelLastname.Size = new System.Drawing.Size(95, 20);
            // 
            // labelPhoneNumber
            // 
            this.labelPhoneNumber.Location = new System.Drawing.Point(12, 67);
            this.labelPhoneNumber.Name = "labelPhoneNumber";
            this.labelPhoneNumber.Size = new System.Drawing.Size(95, 20);
            // 
            // labelNotes
            // 
            this.labelNotes.Location = new System.Drawing.Point(12, 93);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(95, 20);
            // 
            // textFirstname
            // 
            this.textFirstname.Location = new System.Drawing.Point(110, 12);
            this.textFirstname.Name = "textFirstname";
            this.textFirstname.Size = new System.Drawing.Size(250, 20);
            this.textFirstname.TabIndex = 0;
            // 
            // textLastname
            // 
            this.textLastname.Location = new System.Drawing.Point(110, 38);
            this.textLastname.Name = "textLastname";
            this.textLastname.Size = new System.Drawing.Size(250, 20);
            this.textLastname.TabIndex = 1;
            // 
            // textPhoneNumber
            // 
            this.textPhoneNumber.Location = new System.Drawing.Point(110, 64);
            this.textPhoneNumber.Name = "textPhoneNumber";
            this.textPhoneNumber.Size = new System.Drawing.Size(250, 20);
            this.textPhoneNumber.TabIndex = 2;
            // 
            // textNotes
            // 
            this.textNotes.Location = new System.Drawing.Point(110, 90);
            this.textNotes.Multiline = true;
            this.textNotes.Name = "textNotes";
            this.textNotes.Size = new System.Drawing.Size(250, 60);
            this.textNotes.TabIndex = 3;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(285, 160);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 4;
            // 
            // AddDialog
            // 
            this.AcceptButton = this.buttonSave;
            this.ClientSize = new System.Drawing.Size(372, 195);
            this.Controls.Add(this.labelFirstname);
            this.Controls.Add(this.labelLastname);
            this.Controls.Add(this.labelPhoneNumber);
            this.Controls.Add(this.labelNotes);
            this.Controls.Add(this.textFirstname);
            this.Controls.Add(this.textLastname);
            this.Controls.Add(this.textPhoneNumber);
            this.Controls.Add(this.textNotes);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelFirstname;
        private System.Windows.Forms.Label labelLastname;
        private System.Windows.Forms.Label labelPhoneNumber;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.TextBox textFirstname;
        private System.Windows.Forms.TextBox textLastname;
        private System.Windows.Forms.TextBox textPhoneNumber;
        private System.Windows.Forms.TextBox textNotes;
        private System.Windows.Forms.Button buttonSave;
    }
}

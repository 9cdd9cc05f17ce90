/*
 * A Windows Forms dialog that asks the user for a license file, accepting it either from a file
 * picker or from a single file dropped onto the form. Both paths read the file, parse it with
 * LicenseManager.ParseLicense and require State to report Valid. On success they put the path in
 * the path box and call ButtonClicked as if OK were pressed, which closes the dialog with
 * DialogResult.OK. The caller then reads ImportPath. Cancel returns DialogResult.Cancel, and a
 * confirmed Revert returns DialogResult.Retry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using EldaNix.SystemLicense;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Rendering;
using EldaNix.Branevo.Operator.Properties;

namespace EldaNix.Branevo.Operator.Dialogs
{
   /// <summary>
   /// Interface for license management
   /// </summary>
   public class ManageLicenseDlg : Form
   {
      #region Methods

      /// <summary>
      /// Constructor
      /// </summary>
      public ManageLicenseDlg()
      {
         // Set before InitializeComponent so the font-based auto-scaling configured there measures
         // against the message box font.
         Font = SystemFonts.MessageBoxFont;
         InitializeComponent();
         // Required for the DragEnter and DragDrop handlers wired in InitializeComponent to be
         // raised at all.
         AllowDrop = true;
         // OK stays disabled until FindLicense validates a file.
         m_ButtonOk.Enabled = false;

         ApplyColorProfile();
      }

      /// <summary>
      /// Apply color profile to the dialog
      /// </summary>
      private void ApplyColorProfile()
      {
         // Copied to a local because a property cannot be passed by ref.
         var profile = ColorProfile.ActiveProfile;
         ColorProfile.ApplyProfile(this, ref profile);
      }

      /// <summary>
      /// Apply changes on load
      /// </summary>
      /// <param name="e"></param>
      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);
         Icon = Resources.A4059EE;
         m_ReflectionImage.Image = Resources.lormevan_lucent_icon_32x32;
         // Replaces the placeholder text set in InitializeComponent with the generated key.
         m_TextBoxInstallationId.Text = LicenseManager.GenerateUniqueCustomerKey(false, "4059EE");
         m_TextBoxInstallationId.Focus();
      }

      /// <summary>
      /// Locates a license
      /// </summary>
      private void FindLicense()
      {
         // Stays false when the picker is cancelled, so cancelling also shows the error box below.
         var valid = false;
         using (var dlg = new OpenFileDialog())
         {
            dlg.AddExtension = true;
            dlg.AutoUpgradeEnabled = true;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = "licx";
            dlg.Filter = "4059EE License Files (*.licx)|*.licx|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
               m_TextBoxPath.Text = dlg.FileName;

               // Read and parse exceptions are not caught here, unlike in the drop handler.
               var s = File.ReadAllText(m_TextBoxPath.Text, Encoding.UTF8);
               var lic = LicenseManager.ParseLicense(s);
               // Valid only when parsing returned a license and its State, queried with an empty
               // string and "4059EE", is Valid.
               valid = (lic != null && lic.State("", "4059EE") == License.LicenseState.Valid);
            }
         }

         if (valid == false)
         {
            MsgBox.Show(
               "Unable to load a valid license, please make sure you have a valid license before continuing",
               "License error!",
               MessageBoxButtons.OK,
               MessageBoxIcon.Hand);
         }

         m_ButtonOk.Enabled = valid;
         // Routes through the OK branch of ButtonClicked, closing the dialog with DialogResult.OK
         // straight away.
         if (valid)
            ButtonClicked(m_ButtonOk, EventArgs.Empty);
      }

      /// <summary>
      /// Buttons are clicked
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ButtonClicked(object sender, EventArgs e)
      {
         if (sender == m_ButtonBrowse)
         {
            FindLicense();
            return;
         }

         // Both buttons close the dialog, and the caller tells them apart by DialogResult.
         if ((sender == m_ButtonOk) || (sender == m_ButtonCancel))
         {
            DialogResult = (sender == m_ButtonOk) ? DialogResult.OK : DialogResult.Cancel;
            Close();
            return;
         }

         if (sender != m_ButtonRevert)
            return;

         // Moves this TopMost dialog behind other windows while the confirmation is shown, and the
         // No branch brings it back.
         SendToBack();
         if (MsgBox.Show("Are you really sure?\nThis will remove the current license, replacing it with Lormevan-Talrovio Embedded License and restart the applicaton!",
               "Revert to Lormevan-Talrovio licence?",
               MessageBoxButtons.YesNo,
               MessageBoxIcon.Warning,
               MessageBoxDefaultButton.Button2)
            == DialogResult.Yes)
         {
            // Retry is the result that tells the caller the user chose to revert, distinct from OK
            // and Cancel.
            DialogResult = DialogResult.Retry;
            Close();
         }
         else
            BringToFront();
      }

      /// <summary>
      /// Dispose of unmanaged resources.
      /// </summary>
      /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
      protected override void Dispose(bool disposing)
      {
         // Designer components are disposed only on an explicit dispose, not from a finalizer.
         if (disposing && (components != null))
            components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// Initializes UI.
      /// </summary>
      private void InitializeComponent()
      {
         var resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageLicenseDlg));
         m_LabelPrompt = new LabelX();
         m_TextBoxPath = new TextBoxX();
         m_ReflectionImage = new ReflectionImage();
         m_LabelInstallationIdTitle = new LabelX();
         m_TextBoxInstallationId = new TextBoxX();
         m_ButtonBrowse = new Button();
         m_ButtonOk = new Button();
         m_ButtonCancel = new Button();
         m_ButtonRevert = new Button();
         SuspendLayout();
         // 
         // lblLicenseLoadPrompt
         // 
         m_LabelPrompt.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
         m_LabelPrompt.Location = new Point(70, 12);
         m_LabelPrompt.Name = "lblLicenseLoadPrompt";
         m_LabelPrompt.Size = new Size(370, 48);
         m_LabelPrompt.TabIndex = 0;
         m_LabelPrompt.Text = "You need to add a license to the application to be able to continue.";
         m_LabelPrompt.BackgroundStyle.CornerType = eCornerType.Square;
         m_LabelPrompt.TextLineAlignment = StringAlignment.Near;
         m_LabelPrompt.WordWrap = true;
         // 
         // txtLicensePath
         // 
         m_TextBoxPath.AccessibleName = "Path";
         m_TextBoxPath.AccessibleRole = AccessibleRole.Text;
         m_TextBoxPath.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
         m_TextBoxPath.Border.Class = "TextBoxBorder";
         m_TextBoxPath.Border.CornerType = eCornerType.Square;
         m_TextBoxPath.Location = new Point(12, 132);
         m_TextBoxPath.Name = "txtLicensePath";
         m_TextBoxPath.Size = new Size(390, 20);
         m_TextBoxPath.TabIndex = 1;
         // 
         // reflectionImage1
         // 
         m_ReflectionImage.BackgroundStyle.CornerType = eCornerType.Square;
         m_ReflectionImage.BackgroundStyle.TextAlignment = eStyleTextAlignment.Center;
         m_ReflectionImage.Image = ((Image)(resources.GetObject("reflectionImage1.Image")));
         m_ReflectionImage.Location = new Point(12, 1);
         m_ReflectionImage.Name = "reflectionImage1";
         m_ReflectionImage.ReflectionEnabled = false;
         m_ReflectionImage.Size = new Size(52, 59);
         m_ReflectionImage.TabIndex = 4;
         // 
         // lblInstallationIDTitle
         // 
         m_LabelInstallationIdTitle.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
         m_LabelInstallationIdTitle.BackgroundStyle.CornerType = eCornerType.Square;
         m_LabelInstallationIdTitle.Location = new Point(12, 66);
         m_LabelInstallationIdTitle.Name = "lblInstallationIDTitle";
         m_LabelInstallationIdTitle.Size = new Size(428, 23);
         m_LabelInstallationIdTitle.TabIndex = 5;
         m_LabelInstallationIdTitle.Text = "Your installation ID";
         // 
         // txtInstallationID
         // 
         m_TextBoxInstallationId.AccessibleName = "InstallationId";
         m_TextBoxInstallationId.AccessibleRole = AccessibleRole.Text;
         m_TextBoxInstallationId.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
         m_TextBoxInstallationId.Border.Class = "TextBoxBorder";
         m_TextBoxInstallationId.Border.CornerType = eCornerType.Square;
         m_TextBoxInstallationId.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
         m_TextBoxInstallationId.Location = new Point(12, 95);
         m_TextBoxInstallationId.Name = "txtInstallationID";
         m_TextBoxInstallationId.Size = new Size(428, 29);
         m_TextBoxInstallationId.TabIndex = 6;
         m_TextBoxInstallationId.Text = "xxxxx-xxxxxxx-xxx-xxxxx";
         m_TextBoxInstallationId.TextAlign = HorizontalAlignment.Center;
         m_TextBoxInstallationId.WordWrap = false;
         // 
         // buttonBrowse
         // 
         m_ButtonBrowse.AccessibleName = "Browse";
         m_ButtonBrowse.AccessibleRole = AccessibleRole.PushButton;
         m_ButtonBrowse.Anchor = (AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right));
         m_ButtonBrowse.FlatStyle = FlatStyle.Flat;
         m_ButtonBrowse.Location = new Point(417, 128);
         m_ButtonBrowse.Margin = new Padding(2);
         m_ButtonBrowse.Name = "buttonBrowse";
         m_ButtonBrowse.Size = new Size(22, 23);
         m_ButtonBrowse.TabIndex = 8;
         m_ButtonBrowse.Text = "...";
         m_ButtonBrowse.UseVisualStyleBackColor = true;
         m_ButtonBrowse.Click += ButtonClicked;
         // 
         // buttonOk
         // 
         m_ButtonOk.AccessibleName = "OK";
         m_ButtonOk.AccessibleRole = AccessibleRole.PushButton;
         m_ButtonOk.Anchor = (AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right));
         m_ButtonOk.FlatStyle = FlatStyle.Flat;
         m_ButtonOk.Location = new Point(384, 178);
         m_ButtonOk.Margin = new Padding(2);
         m_ButtonOk.Name = "buttonOk";
         m_ButtonOk.Size = new Size(56, 23);
         m_ButtonOk.TabIndex = 9;
         m_ButtonOk.Text = "OK";
         m_ButtonOk.UseVisualStyleBackColor = true;
         m_ButtonOk.Click += ButtonClicked;
         // 
         // buttonCancel
         // 
         m_ButtonCancel.AccessibleName = "Cancel";
         m_ButtonCancel.AccessibleRole = AccessibleRole.PushButton;
         m_ButtonCancel.Anchor = (AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right));
         m_ButtonCancel.FlatStyle = FlatStyle.Flat;
         m_ButtonCancel.Location = new Point(323, 178);
         m_ButtonCancel.Margin = new Padding(2);
         m_ButtonCancel.Name = "buttonCancel";
         m_ButtonCancel.Size = new Size(56, 23);
         m_ButtonCancel.TabIndex = 10;
         m_ButtonCancel.Text = "Cancel";
         m_ButtonCancel.UseVisualStyleBackColor = true;
         m_ButtonCancel.Click += ButtonClicked;
         // 
         // buttonRevert
         // 
         m_ButtonRevert.AccessibleName = "Revert";
         m_ButtonRevert.AccessibleRole = AccessibleRole.PushButton;
         m_ButtonRevert.Anchor = (AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left));
         m_ButtonRevert.FlatStyle = FlatStyle.Flat;
         m_ButtonRevert.Location = new Point(12, 178);
         m_ButtonRevert.Margin = new Padding(2);
         m_ButtonRevert.Name = "buttonRevert";
         m_ButtonRevert.Size = new Size(56, 23);
         m_ButtonRevert.TabIndex = 11;
         m_ButtonRevert.Text = "Revert";
         m_ButtonRevert.UseVisualStyleBackColor = true;
         m_ButtonRevert.Click += ButtonClicked;
         // 
         // ManageLicenseDlg
         // 
         AcceptButton = m_ButtonBrowse;
         AccessibleName = "LicenseManager";
         AccessibleRole = AccessibleRole.Dialog;
         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         BackColor = SystemColors.Window;
         ClientSize = new Size(452, 207);
         Controls.Add(m_ButtonRevert);
         Controls.Add(m_ButtonCancel);
         Controls.Add(m_ButtonOk);
         Controls.Add(m_ButtonBrowse);
         Controls.Add(m_TextBoxInstallationId);
         Controls.Add(m_LabelInstallationIdTitle);
         Controls.Add(m_ReflectionImage);
         Controls.Add(m_TextBoxPath);
         Controls.Add(m_LabelPrompt);
         DoubleBuffered = true;
         Name = "ManageLicenseDlg";
         SizeGripStyle = SizeGripStyle.Hide;
         StartPosition = FormStartPosition.CenterParent;
         Text = "License Manager";
         TopMost = true;
         DragDrop += ControlDropDataDragDrop;
         DragEnter += ControlDropDataDragEnter;
         ResumeLayout(false);
      }

      /// <summary>
      /// DragDrop
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ControlDropDataDragDrop(object sender, DragEventArgs e)
      {
         try
         {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only a drop of exactly one file is handled, and zero or several files are ignored
            // without a message.
            if ((files != null) && (files.Length == 1))
            {
               var ldrFilename = files[0];
               // The extension check ignores case through ToLower, and files with other extensions
               // are ignored silently.
               if (ldrFilename.ToLower().EndsWith(".licx"))
               {
                  // Unlike FindLicense, no encoding is given here, so File.ReadAllText detects it
                  // or falls back to UTF-8.
                  var s = File.ReadAllText(ldrFilename);
                  var lic = LicenseManager.ParseLicense(s);
                  if ((lic != null) && (lic.State("", "4059EE") == License.LicenseState.Valid))
                  {
                     m_TextBoxPath.Text = ldrFilename;
                     // Closes with DialogResult.OK without enabling the OK button first, because
                     // ButtonClicked does not check Enabled.
                     ButtonClicked(m_ButtonOk, EventArgs.Empty);
                  }
                  else
                  {
                     // Any exception from reading or parsing skips this message, since the empty
                     // catch below swallows it.
                     MsgBox.Show(
                        "Invalid license, please try another one",
                        "License error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                  }
               }
            }
         }
         // ReSharper disable EmptyGeneralCatchClause
         catch
         {
         }
         // ReSharper restore EmptyGeneralCatchClause
      }

      /// <summary>
      /// DragEnter
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ControlDropDataDragEnter(object sender, DragEventArgs e)
      {
         try
         {
            // Only the presence of file-drop data is checked here, and file count and extension
            // are checked on drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
               e.Effect = DragDropEffects.Copy;
            else
               e.Effect = DragDropEffects.None;
         }
         catch
         {
            // Any failure while querying the data refuses the drop.
            e.Effect = DragDropEffects.None;
         }
      }
      #endregion

      #region Accessors

      /// <summary>
      /// Path to imported license file
      /// </summary>
      // ReSharper disable UnusedMember.Global
      public string ImportPath
      {
         get
         {
            // Whatever the path box holds, which is empty unless a file was chosen or the user
            // typed into the editable box.
            return m_TextBoxPath.Text;
         }
      }

      /// <summary>
      /// Whether to show the revert button
      /// </summary>
      public bool ShowRevertButton
      {
         set
         {
            // Write-only, and it just toggles whether the Revert button is visible.
            m_ButtonRevert.Visible = value;
         }
      }
      // ReSharper restore UnusedMember.Global
      #endregion

      #region Member variables

      /// <summary>
      /// Buttons
      /// </summary>
      private Button m_ButtonBrowse, m_ButtonOk, m_ButtonCancel, m_ButtonRevert;

      /// <summary>
      /// Labels
      /// </summary>
      private LabelX m_LabelPrompt, m_LabelInstallationIdTitle;

      /// <summary>
      /// Its image is set from the designer resources and then replaced in OnLoad.
      /// </summary>
      private ReflectionImage m_ReflectionImage;
      /// <summary>
      /// The path box holds the chosen license file, and the other box shows the generated
      /// installation ID.
      /// </summary>
      private TextBoxX m_TextBoxPath, m_TextBoxInstallationId;

      /// <summary>
      /// Designer components
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #endregion
   }
}

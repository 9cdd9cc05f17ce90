using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using EldaNix.Diagnostics;
using EldaNix.Extensions;
using EldaNix.Windows.Forms;
using EldaNix.Windows.Forms.PAM;

using DevComponents.DotNetBar;

using EldaNix.Operator.Interfaces;

using Enums = EldaNix.Operator.Interfaces.Enums;

namespace EldaNix.Branevo.Operator
{
    using System.Diagnostics;
    using System.IO;
    using Controls;
    using Settings;

    public partial class MainForm: Form, IOperatorEngine
    {
        #region Agent and Search field data & UI logic

        private void OnMainFormDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Only plain text is accepted for a drop; if the data can't be read, the drop is
                // refused instead of throwing an exception.
                e.Effect = e.Data.GetDataPresent(DataFormats.Text, false) ? DragDropEffects.Copy : DragDropEffects.None;
            }
            catch
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // dx owns the image list and other designer components, so these are released together
            // with the form.
            if (disposing && (dx != null))
            {
                dx.Dispose();
            }

            if (disposing)
            {
                if (CallhandlingSet != null)
                {
                    // The call-handling set is unloaded before the base dispose and the field is
                    // cleared, so a second Dispose call does nothing more.
                    CallhandlingSet.BaseHandler.Unload();
                    CallhandlingSet = null;
                }
            }

            base.Dispose(disposing);
        }

        private void RefreshLocalizedTexts()
        {
            ApplyLocalizedResources(true);
        }

        private void OnOpenLogfileLocationClick(object sender, EventArgs e)
        {
            try
            {
                // Explorer is only started when the log folder exists; any failure to start it is
                // ignored, so the menu item never shows an error.
                if(Directory.Exists(cq))
                {
                    Process openLogFolderProcess = new Process { StartInfo = new ProcessStartInfo("explorer.exe", cq) };

                    openLogFolderProcess.Start();
                }
            }
            catch
            {
                // Silence is golden..
                return;
            }
        }

        private void InitializeComponent()
        {
            dx = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ec = new EldaNix.Windows.Forms.StatusStripEx();
            this.er = new System.Windows.Forms.ToolStripStatusLabel();
            this.ed = new EldaNix.Windows.Forms.MenuStripEx();
            this.ee = new System.Windows.Forms.ToolStripMenuItem();
            this.ef = new System.Windows.Forms.ToolStripMenuItem();
            this.eg = new System.Windows.Forms.ToolStripMenuItem();
            this.ew = new System.Windows.Forms.ToolStripMenuItem();
            this.ex = new System.Windows.Forms.ToolStripMenuItem();
            this.eu = new System.Windows.Forms.ToolStripSeparator();
            this.es = new System.Windows.Forms.ToolStripMenuItem();
            this.ej = new System.Windows.Forms.ToolStripSeparator();
            this.eh = new System.Windows.Forms.ToolStripMenuItem();
            this.et = new System.Windows.Forms.ToolStripMenuItem();
            this.ev = new System.Windows.Forms.ToolStripMenuItem();
            this.ez = new System.Windows.Forms.ToolStripMenuItem();
            this.ek = new System.Windows.Forms.ToolStripMenuItem();
            this.ei = new EldaNix.Windows.Forms.ToolStripEx();
            this.el = new System.Windows.Forms.TreeView();
            this.eq = new System.Windows.Forms.ImageList(this.dx);
            this.em = new System.Windows.Forms.Panel();
            this.en = new DevComponents.DotNetBar.ExpandableSplitter();
            this.eo = new System.Windows.Forms.Panel();
            this.ep = new DevComponents.DotNetBar.ExpandableSplitter();
            this.ey = new EldaNix.Branevo.Operator.Controls.QueueBar();
            this.ec.SuspendLayout();
            this.ed.SuspendLayout();
            this.SuspendLayout();
            // 
            // ec
            // 
            this.ec.AccessibleName = "StatusBar";
            this.ec.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.ec.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.ec.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.ec.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.er});
            this.ec.Location = new System.Drawing.Point(0, 520);
            this.ec.Name = "ssStatusbar";
            this.ec.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ec.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ec.ShowItemToolTips = true;
            this.ec.Size = new System.Drawing.Size(852, 22);
            this.ec.TabIndex = 0;
            // 
            // er
            // 
            this.er.Name = "tsGlobalAppMessages";
            this.er.Size = new System.Drawing.Size(837, 17);
            this.er.Spring = true;
            this.er.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ed
            // 
            this.ed.AccessibleName = "MainMenu";
            this.ed.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.ed.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ee,
            this.eg,
            this.eh});
            this.ed.Location = new System.Drawing.Point(0, 0);
            this.ed.Name = "msMainMenu";
            this.ed.Size = new System.Drawing.Size(852, 24);
            this.ed.TabIndex = 1;
            // 
            // ee
            // 
            this.ee.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ef});
            this.ee.Name = "miFile";
            this.ee.Size = new System.Drawing.Size(37, 20);
            this.ee.Text = "&File";
            // 
            // ef
            // 
            this.ef.Name = "miFileExitApp";
            this.ef.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.ef.Size = new System.Drawing.Size(135, 22);
            this.ef.Text = "&Exit";
            this.ef.Click += new System.EventHandler(this.gh);
            // 
            // eg
            // 
            this.eg.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ew,
            this.ex,
            this.eu,
            this.es,
            this.ej});
            this.eg.Name = "miSettings";
            this.eg.Size = new System.Drawing.Size(61, 20);
            this.eg.Text = "&Settings";
            // 
            // ew
            // 
            this.ew.Name = "miShowSettings";
            this.ew.Size = new System.Drawing.Size(147, 22);
            this.ew.Text = "Show settings";
            this.ew.Click += new System.EventHandler(this.gh);
            // 
            // ex
            // 
            this.ex.Name = "miLanguage";
            this.ex.Size = new System.Drawing.Size(147, 22);
            this.ex.Text = "Languages";
            // 
            // eu
            // 
            this.eu.Name = "miSettingsExtensionSeparator";
            this.eu.Size = new System.Drawing.Size(144, 6);
            // 
            // es
            // 
            this.es.Name = "miExtensions";
            this.es.Size = new System.Drawing.Size(147, 22);
            this.es.Text = "Extensions";
            this.es.Click += new System.EventHandler(this.gg);
            // 
            // ej
            // 
            this.ej.Name = "miSettingsSeparator01";
            this.ej.Size = new System.Drawing.Size(144, 6);
            this.ej.Visible = false;
            // 
            // eh
            // 
            this.eh.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.et,
            this.ev,
            this.ez,
            this.ek});
            this.eh.Name = "miHelp";
            this.eh.Size = new System.Drawing.Size(44, 20);
            this.eh.Text = "&Help";
            // 
            // et
            // 
            this.et.Name = "miHelpViewLicense";
            this.et.Size = new System.Drawing.Size(185, 22);
            this.et.Text = "View License";
            this.et.Click += new System.EventHandler(this.gh);
            // 
            // ev
            // 
            this.ev.Name = "miHelpOpenLogfileLocation";
            this.ev.Size = new System.Drawing.Size(185, 22);
            this.ev.Text = "Open logfile location";
            this.ev.Click += new System.EventHandler(this.OnOpenLogfileLocationClick);
            // 
            // ez
            // 
            this.ez.Name = "miHelpViewAudit";
            this.ez.Size = new System.Drawing.Size(185, 22);
            this.ez.Text = "View audit";
            this.ez.Click += new System.EventHandler(this.gh);
            // 
            // ek
            // 
            this.ek.Name = "miHelpAboutApp";
            this.ek.Size = new System.Drawing.Size(185, 22);
            this.ek.Text = "About 4059EE";
            this.ek.Click += new System.EventHandler(this.gh);
            // 
            // ei
            // 
            this.ei.AllowItemReorder = true;
            this.ei.AutoSize = false;
            this.ei.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.ei.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.ei.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ei.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.ei.Location = new System.Drawing.Point(0, 68);
            this.ei.Name = "tsMainToolstrip";
            this.ei.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.ei.Size = new System.Drawing.Size(852, 28);
            this.ei.Stretch = true;
            this.ei.TabIndex = 2;
            // 
            // el
            // 
            this.el.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.el.Dock = System.Windows.Forms.DockStyle.Left;
            this.el.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.el.FullRowSelect = true;
            this.el.HideSelection = false;
            this.el.Indent = 18;
            this.el.ItemHeight = 20;
            this.el.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.el.Location = new System.Drawing.Point(0, 96);
            this.el.Name = "tvFeatureSets";
            this.el.PathSeparator = "/";
            this.el.ShowNodeToolTips = true;
            this.el.ShowPlusMinus = false;
            this.el.Size = new System.Drawing.Size(222, 424);
            this.el.TabIndex = 3;
            this.el.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ft);
            // 
            // eq
            // 
            this.eq.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("actionNodeImages.ImageStream")));
            this.eq.TransparentColor = System.Drawing.Color.Transparent;
            this.eq.Images.SetKeyName(0, "Folder-16x16.png");
            // 
            // em
            // 
            this.em.Dock = System.Windows.Forms.DockStyle.Fill;
            this.em.Location = new System.Drawing.Point(226, 96);
            this.em.Name = "pMain";
            this.em.Size = new System.Drawing.Size(422, 424);
            this.em.TabIndex = 4;
            // 
            // en
            // 
            this.en.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.en.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.en.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.en.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.en.ExpandableControl = this.el;
            this.en.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.en.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.en.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.en.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.en.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.en.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.en.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.en.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.en.HotBackColor = System.Drawing.Color.Black;
            this.en.HotBackColor2 = System.Drawing.Color.Black;
            this.en.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.en.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.en.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.en.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.en.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.en.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.en.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.en.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.en.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.en.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.en.Location = new System.Drawing.Point(222, 96);
            this.en.Name = "esLeftSplitter";
            this.en.Size = new System.Drawing.Size(4, 424);
            this.en.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            this.en.TabIndex = 5;
            this.en.TabStop = false;
            // 
            // eo
            // 
            this.eo.Dock = System.Windows.Forms.DockStyle.Right;
            this.eo.Location = new System.Drawing.Point(652, 96);
            this.eo.Name = "pRight";
            this.eo.Size = new System.Drawing.Size(200, 424);
            this.eo.TabIndex = 6;
            // 
            // ep
            // 
            this.ep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.ep.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.ep.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ep.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ep.Dock = System.Windows.Forms.DockStyle.Right;
            this.ep.ExpandableControl = this.eo;
            this.ep.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ep.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ep.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ep.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ep.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ep.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ep.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.ep.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ep.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ep.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ep.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ep.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ep.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ep.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ep.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ep.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ep.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ep.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ep.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.ep.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ep.Location = new System.Drawing.Point(648, 96);
            this.ep.Name = "esRight";
            this.ep.Size = new System.Drawing.Size(4, 424);
            this.ep.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            this.ep.TabIndex = 7;
            this.ep.TabStop = false;
            // 
            // ey
            // 
            this.ey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.ey.Dock = System.Windows.Forms.DockStyle.Top;
            this.ey.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.ey.Location = new System.Drawing.Point(0, 24);
            this.ey.Margin = new System.Windows.Forms.Padding(0);
            this.ey.MinimumSize = new System.Drawing.Size(0, 44);
            this.ey.Name = "queueBar";
            this.ey.Size = new System.Drawing.Size(852, 44);
            this.ey.TabIndex = 3;
            this.ey.Visible = false;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 542);
            this.Controls.Add(this.em);
            this.Controls.Add(this.ep);
            this.Controls.Add(this.eo);
            this.Controls.Add(this.en);
            this.Controls.Add(this.el);
            this.Controls.Add(this.ec);
            this.Controls.Add(this.ei);
            this.Controls.Add(this.ey);
            this.Controls.Add(this.ed);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.KeyPreview = true;
            this.MainMenuStrip = this.ed;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "4059EE";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ft);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnMainFormDragEnter);
            this.ec.ResumeLayout(false);
            this.ec.PerformLayout();
            this.ed.ResumeLayout(false);
            this.ed.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void ApplyLocalizedResources(bool forceRefresh)
        {
            bu.ApplyResources(ee, "miFile");
            bu.ApplyResources(ef, "miFileExitApp");
            bu.ApplyResources(eh, "miHelp");
            bu.ApplyResources(ev, "miHelpOpenLogfileLocation");
            bu.ApplyResources(ez, "miHelpViewAudit");
            bu.ApplyResources(ek, "miHelpAboutApp");
            bu.ApplyResources(et, "miHelpViewLicense");
            bu.ApplyResources(eg, "miSettings");
            bu.ApplyResources(ew, "miShowSettings");
            bu.ApplyResources(dp, "miSettingsImportSettings");
            bu.ApplyResources(dq, "miSettingsThemes");
            bu.ApplyResources(dr, "miSettingsThemeDark");
            bu.ApplyResources(ds, "miSettingsThemeLight");
            bu.ApplyResources(dt, "miSettingsThemeRainbow");
            bu.ApplyResources(du, "miSettingsThemeRainbowDark");
            bu.ApplyResources(dv, "miSettingsThemeHighContrast");
            bu.ApplyResources(es, "miSettingsExtensions");
            bu.ApplyResources(ex, "miSettingsMoreLanguages");

            // The log-level menu is disposed and set to null on every refresh, so a later rebuild
            // can create it again with the current translated texts.
            db.DefaultTabSelectorToolTip = bu.GetString("pamContainer.DefaultTabSelector.ToolTip");
            if(dn != null)
            {
                int index = eg.DropDownItems.IndexOf(dn);

                if(index > 0)
                {
                    // The entry just above the log-level menu is removed with it; the check for
                    // index > 0 keeps this from removing anything when the menu is first in the
                    // list or not found.
                    eg.DropDownItems.RemoveAt(index - 1);
                }

                eg.DropDownItems.Remove(dn);
                dn.Dispose();
                dn = null;
            }

            gf();
            db.RefreshTitle();
            db.Refresh();
        }

        private void OnSearchBarButtonClick(object sender, EventArgs _)
        {
            // Both buttons act on the search bar, so nothing happens until it exists.
            if(de == null)
            {
                return;
            }

            if(sender == dg)
            {
                AddNewSearchField();
            }
            else if(sender == dh)
            {
                SaveCurrentSearchFieldSetup();
            }
        }

        private void OnSearchFieldsChanged(object sender, EventArgs e)
        {
            if(dh != null)
            {
                dh.Image = zi("SearchBar.Unpinned", "");
                dh.Tag = false;
            }
        }

        private void OnSearchTypePopupItemSelectionChanged(object _, EventArgs __)
        {
            WriteToLog("OnSearchTypePopupItemSelectionChanged()");

            if(df == null)
            {
                return;
            }

            // The popup is closed before any early return, so it never stays open after an item is
            // chosen.
            df.Hide();

            if(de == null || de.ActiveTextbox == null)
            {
                return;
            }

            if(df.SelectedItem == null)
            {
                return;
            }

            KeyValueItem selectedItem = (KeyValueItem)df.SelectedItem.Tag;

            // Changing a field's type unpins the current layout, the same as any other edit of the
            // search fields.
            de.UpdateTextboxData(de.ActiveTextboxIndex, selectedItem, selectedItem.Text);
            dh.Image = zi("SearchBar.Unpinned", "");
            dh.Tag = false;

            UpdateSearchFieldStates(_, __);
        }

        private void OnLogLevelMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem menuItem = e.ClickedItem;

            if(menuItem == null || e.ClickedItem.Tag == null)
            {
                return;
            }

            // Items whose Tag is not a log level, such as a save or separator entry, leave the
            // current level unchanged.
            if(!(e.ClickedItem.Tag is Enums.LogLevels))
            {
                return;
            }

            // Only one level stays checked: every entry is cleared before the clicked one is
            // marked. Every entry in this dropdown must be a ToolStripMenuItem, or the loop throws
            // an InvalidCastException.
            foreach(ToolStripMenuItem menuItemToUncheck in dn.DropDownItems)
            {
                menuItemToUncheck.Checked = false;
            }

            Enums.LogLevels requestedLogLevel = (Enums.LogLevels)e.ClickedItem.Tag;

            ((ToolStripMenuItem)e.ClickedItem).Checked = true;

            WriteToLog(Enums.LogLevels.Debug, "OnLogLevelMenuItemClicked() : Level changing to {0}", requestedLogLevel);

            cl = requestedLogLevel;

            // The listener is attached only while logging is enabled, and is never added twice, so
            // switching back and forth between levels does not produce duplicate trace output.
            if((int)cl == (int)Enums.LogLevels.Disabled)
            {
                if(Trace.Listeners.Contains(cm))
                {
                    Trace.Listeners.Remove(cm);
                }
            }
            else if(!Trace.Listeners.Contains(cm))
            {
                Trace.Listeners.Add(cm);
            }

            // The chosen level always applies for this session; it is only saved when running
            // elevated, and any failure while saving is ignored so the menu click still succeeds.
            try
            {
                if(IsRunningAsElevatedUser())
                {
                    cd.LogLevel = cl;

                    ft(cd);
                }
            }
            catch
            {
                // If the user does not have permissions to save the setting for later user, then don't..
            }
        }

        private void UpdateSearchFieldStates(object sender, EventArgs e)
        {
            if(de == null)
            {
                return;
            }

            if(df == null || df.Items.Count < 1)
            {
                return;
            }

            // If the search type list is not empty, enable/disable the search fields accordingly...
            for(int index = 1; index < de.Textboxes.Count; index++)
            {
                de.Textboxes[index].Enabled = true;
            }

            // When a field other than the first is active, the rule below is skipped and the
            // fields stay enabled.
            if(de.ActiveTextboxIndex > 0)
            {
                return;
            }

            // Fields after the first can only be used while the first field holds a global search
            // type; otherwise they are disabled.
            if(!(de.ActiveTextbox.Value.GlobalItem))
            {
                // Disable the remaining inactive textboxes, becuase this is not a global search field..
                for(int index = 1; index < de.Textboxes.Count; index++)
                {
                    de.Textboxes[index].Enabled = false;
                }

                return;
            }
        }

        private void OnSearchTypePopupOpened(object sender, EventArgs e)
        {
            if(de == null)
            {
                return;
            }

            if(df == null || df.Items.Count < 1)
            {
                return;
            }

            this.ft();

            // Filtering is only done while the popup is visible after the call above.
            if(!(df.Visible))
            {
                return;
            }

            // A field other than the first can only take global search types, so the other types
            // are removed from the popup while it is shown for that field.
            if(de.ActiveTextboxIndex > 0)
            {
                // User's in a search field; Remove all non-global search types
                foreach(ListViewItem item in df.Items)
                {
                    if(!(item.Tag is KeyValueItem))
                    {
                        continue;
                    }

                    KeyValueItem categoryItem = (KeyValueItem)item.Tag;

                    if(categoryItem.GlobalItem)
                    {
                        continue;
                    }

                    item.Remove();
                }
            }
        }

        private void CallAndSearchBarOnNavigateToSearchResults(object sender, EventArgs e)
        {
            WriteToLog("CallAndSearchBarOnNavigateToSearchResults()");

            try
            {
                if(HasFeature(Enums.LoadedFeatures.UnifiedDirectory))
                {
                    return;
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        #endregion
    }
}

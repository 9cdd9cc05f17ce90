/*
 * Builds the main window's layout and menus, and handles its drag entry, disposal, localized text
 * refresh, log folder opening, log level changes and search field state. InitializeComponent
 * creates, docks and styles the controls and wires menu, tree and drag events to handlers.
 * ApplyLocalizedResources later reapplies resource texts to menu items using the same keys as
 * their Name strings, then rebuilds the log level submenu through StartLoglevel. The search
 * handlers share searchTextboxStrip, searchTypePopup and btnPinSearchbarSettings; a search type
 * change marks the pin button unpinned by swapping its image and setting its Tag to false.
 */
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

        /// <summary>
        /// Offers a copy effect only when the dragged data carries plain text, so other payloads
        /// show a no-drop cursor; the actual drop goes to OnDragDropItem, wired in
        /// InitializeComponent.
        /// </summary>
        private void OnMainFormDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = e.Data.GetDataPresent(DataFormats.Text, false) ? DragDropEffects.Copy : DragDropEffects.None;
            }
            catch
            {
                // Querying a foreign data object can throw, so any failure is treated as an
                // unsupported drop rather than escaping the drag loop.
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The call handling set is unloaded only on managed disposal, and the reference is
            // cleared so a repeated Dispose skips the unload.
            if (disposing)
            {
                if (CallhandlingSet != null)
                {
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

        /// <summary>
        /// Explorer is started only when the log folder exists, and any failure to start it is
        /// swallowed, so the menu click never raises an error.
        /// </summary>
        private void OnOpenLogfileLocationClick(object sender, EventArgs e)
        {
            try
            {
                if(Directory.Exists(_appLogPath))
                {
                    Process openLogFolderProcess = new Process { StartInfo = new ProcessStartInfo("explorer.exe", _appLogPath) };

                    openLogFolderProcess.Start();
                }
            }
            catch
            {
                // Silence is golden..
                return;
            }
        }

        /// <summary>
        /// Docking follows the Controls.Add order in reverse. The menu strip, added last, takes the
        /// top edge first, then the queue bar and toolbar stack below it, the status strip takes
        /// the bottom, the tree and the right panel with its splitter take the sides, and the
        /// content panel, added first, fills the rest. The queue bar and one settings separator
        /// start hidden. Control Name strings differ from the field names and are the keys that
        /// ApplyLocalizedResources uses.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip = new EldaNix.Windows.Forms.StatusStripEx();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip = new EldaNix.Windows.Forms.MenuStripEx();
            this._fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._fileExitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuLanguages = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.extensionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuLicenseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogfileLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAuditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip = new EldaNix.Windows.Forms.ToolStripEx();
            this.navigationTree = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.contentContainer = new System.Windows.Forms.Panel();
            this.leftSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.rightSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.queueBar = new EldaNix.Branevo.Operator.Controls.QueueBar();
            this.statusStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ec
            // 
            this.statusStrip.AccessibleName = "StatusBar";
            this.statusStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.statusStrip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 520);
            this.statusStrip.Name = "ssStatusbar";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(852, 22);
            this.statusStrip.TabIndex = 0;
            // 
            // er
            // 
            this.statusLabel.Name = "tsGlobalAppMessages";
            this.statusLabel.Size = new System.Drawing.Size(837, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ed
            // 
            this.menuStrip.AccessibleName = "MainMenu";
            this.menuStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileMenu,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "msMainMenu";
            this.menuStrip.Size = new System.Drawing.Size(852, 24);
            this.menuStrip.TabIndex = 1;
            // 
            // ee
            // 
            this._fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileExitItem});
            this._fileMenu.Name = "miFile";
            this._fileMenu.Size = new System.Drawing.Size(37, 20);
            this._fileMenu.Text = "&File";
            // 
            // ef
            // 
            this._fileExitItem.Name = "miFileExitApp";
            this._fileExitItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this._fileExitItem.Size = new System.Drawing.Size(135, 22);
            this._fileExitItem.Text = "&Exit";
            this._fileExitItem.Click += new System.EventHandler(this.OnMenuItemClicked);
            // 
            // eg
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showSettingsToolStripMenuItem,
            this._mnuLanguages,
            this.toolStripSeparator2,
            this.extensionsToolStripMenuItem,
            this.toolStripSeparator1});
            this.settingsToolStripMenuItem.Name = "miSettings";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.settingsToolStripMenuItem.Text = "&Settings";
            // 
            // ew
            // 
            this.showSettingsToolStripMenuItem.Name = "miShowSettings";
            this.showSettingsToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.showSettingsToolStripMenuItem.Text = "Show settings";
            this.showSettingsToolStripMenuItem.Click += new System.EventHandler(this.OnMenuItemClicked);
            // 
            // ex
            // 
            this._mnuLanguages.Name = "miLanguage";
            this._mnuLanguages.Size = new System.Drawing.Size(147, 22);
            this._mnuLanguages.Text = "Languages";
            // 
            // eu
            // 
            this.toolStripSeparator2.Name = "miSettingsExtensionSeparator";
            this.toolStripSeparator2.Size = new System.Drawing.Size(144, 6);
            // 
            // es
            // 
            this.extensionsToolStripMenuItem.Name = "miExtensions";
            this.extensionsToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.extensionsToolStripMenuItem.Text = "Extensions";
            this.extensionsToolStripMenuItem.Click += new System.EventHandler(this.OnNameNumberConfigureClicked);
            // 
            // ej
            // 
            this.toolStripSeparator1.Name = "miSettingsSeparator01";
            this.toolStripSeparator1.Size = new System.Drawing.Size(144, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // eh
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuLicenseInfo,
            this.openLogfileLocationToolStripMenuItem,
            this.viewAuditToolStripMenuItem,
            this._mnuHelpAbout});
            this.helpToolStripMenuItem.Name = "miHelp";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // et
            // 
            this._mnuLicenseInfo.Name = "miHelpViewLicense";
            this._mnuLicenseInfo.Size = new System.Drawing.Size(185, 22);
            this._mnuLicenseInfo.Text = "View License";
            this._mnuLicenseInfo.Click += new System.EventHandler(this.OnMenuItemClicked);
            // 
            // ev
            // 
            this.openLogfileLocationToolStripMenuItem.Name = "miHelpOpenLogfileLocation";
            this.openLogfileLocationToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.openLogfileLocationToolStripMenuItem.Text = "Open logfile location";
            this.openLogfileLocationToolStripMenuItem.Click += new System.EventHandler(this.OnOpenLogfileLocationClick);
            // 
            // ez
            // 
            this.viewAuditToolStripMenuItem.Name = "miHelpViewAudit";
            this.viewAuditToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.viewAuditToolStripMenuItem.Text = "View audit";
            this.viewAuditToolStripMenuItem.Click += new System.EventHandler(this.OnMenuItemClicked);
            // 
            // ek
            // 
            this._mnuHelpAbout.Name = "miHelpAboutApp";
            this._mnuHelpAbout.Size = new System.Drawing.Size(185, 22);
            this._mnuHelpAbout.Text = "About 4059EE";
            this._mnuHelpAbout.Click += new System.EventHandler(this.OnMenuItemClicked);
            // 
            // ei
            // 
            this.mainToolStrip.AllowItemReorder = true;
            this.mainToolStrip.AutoSize = false;
            this.mainToolStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.mainToolStrip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.mainToolStrip.Location = new System.Drawing.Point(0, 68);
            this.mainToolStrip.Name = "tsMainToolstrip";
            this.mainToolStrip.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mainToolStrip.Size = new System.Drawing.Size(852, 28);
            this.mainToolStrip.Stretch = true;
            this.mainToolStrip.TabIndex = 2;
            // 
            // el
            // 
            this.navigationTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.navigationTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.navigationTree.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.navigationTree.FullRowSelect = true;
            this.navigationTree.HideSelection = false;
            this.navigationTree.Indent = 18;
            this.navigationTree.ItemHeight = 20;
            this.navigationTree.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.navigationTree.Location = new System.Drawing.Point(0, 96);
            this.navigationTree.Name = "tvFeatureSets";
            this.navigationTree.PathSeparator = "/";
            this.navigationTree.ShowNodeToolTips = true;
            this.navigationTree.ShowPlusMinus = false;
            this.navigationTree.Size = new System.Drawing.Size(222, 424);
            this.navigationTree.TabIndex = 3;
            this.navigationTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnFeatureSetNodeSelected);
            // 
            // eq
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("actionNodeImages.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Folder-16x16.png");
            // 
            // em
            // 
            this.contentContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentContainer.Location = new System.Drawing.Point(226, 96);
            this.contentContainer.Name = "pMain";
            this.contentContainer.Size = new System.Drawing.Size(422, 424);
            this.contentContainer.TabIndex = 4;
            // 
            // en
            // 
            this.leftSplitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.leftSplitter.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.leftSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.ExpandableControl = this.navigationTree;
            this.leftSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.leftSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.leftSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.leftSplitter.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.leftSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.leftSplitter.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.leftSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.leftSplitter.HotBackColor = System.Drawing.Color.Black;
            this.leftSplitter.HotBackColor2 = System.Drawing.Color.Black;
            this.leftSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.leftSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.leftSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.leftSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.leftSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.leftSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.leftSplitter.Location = new System.Drawing.Point(222, 96);
            this.leftSplitter.Name = "esLeftSplitter";
            this.leftSplitter.Size = new System.Drawing.Size(4, 424);
            this.leftSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            this.leftSplitter.TabIndex = 5;
            this.leftSplitter.TabStop = false;
            // 
            // eo
            // 
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(652, 96);
            this.rightPanel.Name = "pRight";
            this.rightPanel.Size = new System.Drawing.Size(200, 424);
            this.rightPanel.TabIndex = 6;
            // 
            // ep
            // 
            this.rightSplitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.rightSplitter.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.rightSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightSplitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSplitter.ExpandableControl = this.rightPanel;
            this.rightSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.rightSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rightSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.rightSplitter.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rightSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.rightSplitter.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.rightSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.rightSplitter.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rightSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rightSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.rightSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.rightSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.rightSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.rightSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.rightSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.rightSplitter.Location = new System.Drawing.Point(648, 96);
            this.rightSplitter.Name = "esRight";
            this.rightSplitter.Size = new System.Drawing.Size(4, 424);
            this.rightSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            this.rightSplitter.TabIndex = 7;
            this.rightSplitter.TabStop = false;
            // 
            // ey
            // 
            this.queueBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.queueBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.queueBar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.queueBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.queueBar.Location = new System.Drawing.Point(0, 24);
            this.queueBar.Margin = new System.Windows.Forms.Padding(0);
            this.queueBar.MinimumSize = new System.Drawing.Size(0, 44);
            this.queueBar.Name = "queueBar";
            this.queueBar.Size = new System.Drawing.Size(852, 44);
            this.queueBar.TabIndex = 3;
            this.queueBar.Visible = false;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 542);
            this.Controls.Add(this.contentContainer);
            this.Controls.Add(this.rightSplitter);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.leftSplitter);
            this.Controls.Add(this.navigationTree);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.queueBar);
            this.Controls.Add(this.menuStrip);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "4059EE";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDropItem);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnMainFormDragEnter);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Reapplies localized strings to every menu item by its resource key, then tears down the
        /// existing log level submenu so StartLoglevel can add it again with the current language.
        /// </summary>
        private void ApplyLocalizedResources(bool forceRefresh)
        {
            resources.ApplyResources(_fileMenu, "miFile");
            resources.ApplyResources(_fileExitItem, "miFileExitApp");
            resources.ApplyResources(helpToolStripMenuItem, "miHelp");
            resources.ApplyResources(openLogfileLocationToolStripMenuItem, "miHelpOpenLogfileLocation");
            resources.ApplyResources(viewAuditToolStripMenuItem, "miHelpViewAudit");
            resources.ApplyResources(_mnuHelpAbout, "miHelpAboutApp");
            resources.ApplyResources(_mnuLicenseInfo, "miHelpViewLicense");
            resources.ApplyResources(settingsToolStripMenuItem, "miSettings");
            resources.ApplyResources(showSettingsToolStripMenuItem, "miShowSettings");
            resources.ApplyResources(miImportSettings, "miSettingsImportSettings");
            resources.ApplyResources(miSettingsThemes, "miSettingsThemes");
            resources.ApplyResources(miSettingsThemeDark, "miSettingsThemeDark");
            resources.ApplyResources(miSettingsThemeLight, "miSettingsThemeLight");
            resources.ApplyResources(miSettingsThemeRainbow, "miSettingsThemeRainbow");
            resources.ApplyResources(miSettingsThemeRainbowDark, "miSettingsThemeRainbowDark");
            resources.ApplyResources(miSettingsThemeHighContrast, "miSettingsThemeHighContrast");
            resources.ApplyResources(extensionsToolStripMenuItem, "miSettingsExtensions");
            resources.ApplyResources(_mnuLanguages, "miSettingsMoreLanguages");

            pamContainer.DefaultTabSelectorToolTip = resources.GetString("pamContainer.DefaultTabSelector.ToolTip");
            if(mnuLogLevelSettings != null)
            {
                // The item directly above the log level submenu is removed with it; at index 0
                // there is nothing above, so only the submenu goes.
                int index = settingsToolStripMenuItem.DropDownItems.IndexOf(mnuLogLevelSettings);

                if(index > 0)
                {
                    settingsToolStripMenuItem.DropDownItems.RemoveAt(index - 1);
                }

                // Removal is by reference, not by index, because deleting the item above shifts
                // the submenu down one place; for example, a submenu at index 6 drops item 5 and
                // then moves to 5 itself.
                settingsToolStripMenuItem.DropDownItems.Remove(mnuLogLevelSettings);
                mnuLogLevelSettings.Dispose();
                mnuLogLevelSettings = null;
            }

            StartLoglevel();
            pamContainer.RefreshTitle();
            pamContainer.Refresh();
        }

        /// <summary>
        /// Dispatches by sender: the add button appends a search field, and the pin button saves
        /// the current field layout.
        /// </summary>
        private void OnSearchBarButtonClick(object sender, EventArgs _)
        {
            if(searchTextboxStrip == null)
            {
                return;
            }

            if(sender == txtSearch_Add)
            {
                AddNewSearchField();
            }
            else if(sender == btnPinSearchbarSettings)
            {
                SaveCurrentSearchFieldSetup();
            }
        }

        private void OnSearchFieldsChanged(object sender, EventArgs e)
        {
            if(btnPinSearchbarSettings != null)
            {
                // Any change to the fields marks the layout as unsaved by showing the unpinned
                // image and setting the Tag to false.
                btnPinSearchbarSettings.Image = GetThemeImage("SearchBar.Unpinned", "");
                btnPinSearchbarSettings.Tag = false;
            }
        }

        private void OnSearchTypePopupItemSelectionChanged(object _, EventArgs __)
        {
            WriteToLog("OnSearchTypePopupItemSelectionChanged()");

            if(searchTypePopup == null)
            {
                return;
            }

            // The popup is hidden before the remaining checks, so it closes even when no textbox
            // is active or nothing is selected.
            searchTypePopup.Hide();

            if(searchTextboxStrip == null || searchTextboxStrip.ActiveTextbox == null)
            {
                return;
            }

            if(searchTypePopup.SelectedItem == null)
            {
                return;
            }

            // Each popup item's Tag is expected to hold the KeyValueItem for its search type; that
            // item and its text are written into the active textbox.
            KeyValueItem selectedItem = (KeyValueItem)searchTypePopup.SelectedItem.Tag;

            searchTextboxStrip.UpdateTextboxData(searchTextboxStrip.ActiveTextboxIndex, selectedItem, selectedItem.Text);
            btnPinSearchbarSettings.Image = GetThemeImage("SearchBar.Unpinned", "");
            btnPinSearchbarSettings.Tag = false;

            // Enablement of the later textboxes depends on whether the new type is global, so it
            // is recomputed here.
            UpdateSearchFieldStates(_, __);
        }

        private void OnLogLevelMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem menuItem = e.ClickedItem;

            if(menuItem == null || e.ClickedItem.Tag == null)
            {
                return;
            }

            if(!(e.ClickedItem.Tag is Enums.LogLevels))
            {
                return;
            }

            // The entries act as a radio group: all are unchecked before the clicked one is
            // checked.
            foreach(ToolStripMenuItem menuItemToUncheck in mnuLogLevelSettings.DropDownItems)
            {
                menuItemToUncheck.Checked = false;
            }

            Enums.LogLevels requestedLogLevel = (Enums.LogLevels)e.ClickedItem.Tag;

            ((ToolStripMenuItem)e.ClickedItem).Checked = true;

            WriteToLog(Enums.LogLevels.Debug, "OnLogLevelMenuItemClicked() : Level changing to {0}", requestedLogLevel);

            logLevel = requestedLogLevel;

            // Disabled detaches the trace listener; any other level attaches it, and the Contains
            // checks keep it from being added twice.
            if((int)logLevel == (int)Enums.LogLevels.Disabled)
            {
                if(Trace.Listeners.Contains(traceLogWriter))
                {
                    Trace.Listeners.Remove(traceLogWriter);
                }
            }
            else if(!Trace.Listeners.Contains(traceLogWriter))
            {
                Trace.Listeners.Add(traceLogWriter);
            }

            // The level is saved to machine settings only for an elevated user, and a failed save
            // is ignored, so the new level still applies for this session.
            try
            {
                if(IsRunningAsElevatedUser())
                {
                    machineSettings.LogLevel = logLevel;

                    SaveMachineSettings(machineSettings);
                }
            }
            catch
            {
                // If the user does not have permissions to save the setting for later user, then don't..
            }
        }

        /// <summary>
        /// Textbox 0 is never changed. All later textboxes are enabled first, then disabled again
        /// only when textbox 0 is active and holds a non-global type. For example, with three
        /// textboxes and textbox 0 on a non-global type, textboxes 1 and 2 are disabled; with
        /// textbox 2 active, all stay enabled.
        /// </summary>
        private void UpdateSearchFieldStates(object sender, EventArgs e)
        {
            if(searchTextboxStrip == null)
            {
                return;
            }

            if(searchTypePopup == null || searchTypePopup.Items.Count < 1)
            {
                return;
            }

            // If the search type list is not empty, enable/disable the search fields accordingly...
            for(int index = 1; index < searchTextboxStrip.Textboxes.Count; index++)
            {
                searchTextboxStrip.Textboxes[index].Enabled = true;
            }

            if(searchTextboxStrip.ActiveTextboxIndex > 0)
            {
                return;
            }

            if(!(searchTextboxStrip.ActiveTextbox.Value.GlobalItem))
            {
                // Disable the remaining inactive textboxes, becuase this is not a global search field..
                for(int index = 1; index < searchTextboxStrip.Textboxes.Count; index++)
                {
                    searchTextboxStrip.Textboxes[index].Enabled = false;
                }

                return;
            }
        }

        private void OnSearchTypePopupOpened(object sender, EventArgs e)
        {
            if(searchTextboxStrip == null)
            {
                return;
            }

            if(searchTypePopup == null || searchTypePopup.Items.Count < 1)
            {
                return;
            }

            // The list is reloaded on each opening, so entries removed on an earlier opening come
            // back before this opening filters them.
            this.ReloadSearchTypesToUI();

            if(!(searchTypePopup.Visible))
            {
                return;
            }

            // When a textbox after the first is active, only global types and untagged entries
            // stay in the list.
            if(searchTextboxStrip.ActiveTextboxIndex > 0)
            {
                // User's in a search field; Remove all non-global search types
                foreach(ListViewItem item in searchTypePopup.Items)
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

            // If the feature check throws, only the exception message is written to the trace
            // output, and the handler returns normally.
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

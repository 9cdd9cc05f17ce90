/*
 * Runs the main operator window's startup and shutdown. OnLoad collects log lines in a list while
 * it checks the license, moves and loads settings and picks the log level, then writes that list
 * out. It then builds the hidden call-handling, search and PAM layout, the menus and the feature
 * engine, and loads features from the feature path. LoadLicenseInformation tries the license
 * already held, then the one on disk, then an embedded one, and calls itself again after swapping
 * the license. OnFormClosing lets subscribers cancel, saves machine and user settings, and
 * disposes the feature engine. The state these methods share is license, logLevel,
 * machineSettings, userSettings and userSettingsDocuments.
 */
#define TRACE
#undef DEBUG

using DevComponents.DotNetBar;
using EldaNix.Operator.ImportExport.Export;
using EldaNix.Operator.ImportExport.Import;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.SystemInfo;
using EldaNix.SystemLicense;
using EldaNix.Branevo.Operator.Controls;
using EldaNix.Branevo.Operator.Dialogs;
using EldaNix.Branevo.Operator.Properties;
using EldaNix.Branevo.Operator.Settings;
using EldaNix.Windows.Forms.Dialogs;
using EldaNix.Windows.Forms.Rendering;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator {
  public partial class MainForm : Form, IOperatorEngine {
    protected override void OnLoad(EventArgs e) {
      // Raises the Load event before any of the startup work below.
      base.OnLoad(e);
      // Do some logging. Machine information.
      List<string> StartupLog = new List<string>();

      // Ensure that the feature path exists.
      string fp = Path.Combine(FeaturePackBasePath, FeatureSetPath);
      // Lines are kept in StartupLog rather than logged at once, because the log level is only
      // known after the machine settings are read. The list is written out on the success path or
      // just before an aborted startup.
      StartupLog.Add(string.Format("Setting feature base path:{0}", fp));
      // A failure to create the folder is swallowed, and the same path is still handed to
      // LoadFeatures later.
      try {
        if (Directory.Exists(fp) == false) {
          StartupLog.Add(string.Format("!!Setting feature base path missing!!:Creating it..."));
          _ = Directory.CreateDirectory(fp);
          StartupLog.Add(string.Format("..path created successfully."));
        }
      } catch { }
      OxeDevice = string.Empty;
      Icon = Resources.A4059EE;
      Text = "Example Telecom 4059 Extended Edition";

      // Machine and OS details go into the buffered log only; nothing here depends on their
      // values.
      OsInfo osInfo = OsInfo.OperatingSystemInfo;
      StartupLog.Add(string.Format("Machine information{0}------------------------------------{0}x64: {1}{0}Name: {2}{0}JoinedToDomain: {3}{0}Domain: {4}{0}User: {5}{0}",
       Environment.NewLine, Environment.Is64BitOperatingSystem, Environment.MachineName, JoinedToDomain(), Environment.UserDomainName, Environment.UserName));
      StartupLog.Add(string.Format("OS Information{0}-----------------------------------------{0}Platform: {1}{0}Version: {2}{0}Service pack: {3}{0}.Net version: {4}{0}",
      Environment.NewLine, Environment.OSVersion.Platform, osInfo, Environment.OSVersion.ServicePack, Environment.Version));

      // The audit entry is made before the license check, so it is recorded even when startup
      // aborts.
      Audit(new EldaNix.Operator.Interfaces.AuditInfo() {
        Context = "4059EE",
        Info = "Application starting",
      });

      // cultureResources must exist before SetMenuItems, because StartLoglevel looks up localized
      // log level names through it.
      cultureResources = new System.ComponentModel.ComponentResourceManager(typeof(EldaNix.TellusOperator.Culture.GlobalMessages));
      // Load all relevant system information
      if (!LoadLicenseInformation(ref StartupLog)) {
        // On failure the buffered lines are written at information level whatever the log level
        // is. abortAtStartup is then set and the return skips all layout, menus and feature
        // loading.
        StartupLog.Add(string.Format("LoadLicenseInformation() Failed with backup, exiting..."));
        foreach (string strLog in StartupLog) {
          WriteToLog(LogLevels.information, strLog);
        }
        abortAtStartup = true;
        return;
      } else {
        // license is non-null here, because every true result of LoadLicenseInformation comes
        // after this.license was set to a parsed or embedded license.
        StartupLog.Add(string.Format("License information{0}------------------------------------{0}Customer: {1}{0}Validation key: {2}{0}",
         Environment.NewLine, this.license.Customer.Name, this.license.ValidationKey));
      }

      SuspendLayout();
      // Hide all panels during startup
      rightPanel.Visible = rightSplitter.Visible = false;

      mainToolStrip.Visible = false;
      SetAddressbarPinButtonState(false);

      // Move feature sets and appsettings to userscope if that has not already been done in the past
      ApplicationSettings appSettingsInPreviousVersion;
      EldaNix.Operator.Interfaces.Storage.SettingsDocument[] docuemnts;
      // Returns true only when a move took place. The documents it hands back then become the user
      // settings documents, and a null array leaves userSettingsDocuments as it was.
      if (SettingsHelper.MoveMachineScopeAppSettingsToUserScope(this, out appSettingsInPreviousVersion, out docuemnts)) {
        if (docuemnts != null) {
          userSettingsDocuments = new List<EldaNix.Operator.Interfaces.Storage.SettingsDocument>();
          foreach (EldaNix.Operator.Interfaces.Storage.SettingsDocument doc in docuemnts) {
            userSettingsDocuments.Add(doc);
          }
        }
      }
      // Load application settings
      StartupLog.Add("Loading machine settings...");
      // When no machine settings are found, defaults are used and an empty document list is
      // created.
      if (!InitMachineSettings()) {
        StartupLog.Add("No machine settings on disk, running with default values");
        // Missing machine settings are replaced by defaults so machineSettings (and the list of
        // machine documents it is saved into) is never null past this point.
        machineSettings = new MachineSettingsEx();
        machineSettingsDocuments = new List<EldaNix.Operator.Interfaces.Storage.SettingsDocument>();
      }

      // Logging
      // A level not chosen in the machine settings keeps the start level (the /loglevel argument).
      if (!_stressTest && machineSettings.LogLevel != LogLevels.NotSet) {
        // With level none the trace writer is taken off Trace.Listeners, so later Trace output no
        // longer reaches it.
        logLevel = machineSettings.LogLevel;
        if (this.logLevel == LogLevels.none) {
          // Check if the listeners exists then remove it.
          if (Trace.Listeners.Contains(traceLogWriter)) {
            Trace.Listeners.Remove(traceLogWriter);
          }
        }
      }
      // With logging off, the buffered startup lines are dropped and never written.
      if (logLevel != LogLevels.none) {
        // Write the startup log to disk
        foreach (string strLog in StartupLog) {
          WriteToLog(LogLevels.information, strLog);
        }
        // Set the copy log menu item
        SetCopyLogButtonState();
      }
      // Network change events
      NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(OnGlobalNetworkAddressChanged);
      // When network availability changes, license loading runs again through the overload of
      // LoadLicenseInformation that matches this handler's signature.
      NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(LoadLicenseInformation);


      // The exporter and importer both get this form as their engine.
      exporter = new Exporter(this);
      importer = new Importer(this);

      this.SuspendLayout();

      //---PAM---
      this.pamContainer = new EldaNix.Windows.Forms.PAM.PAMContainer() {
        Dock = DockStyle.Fill,
        DefaultControlName = String.Empty,
      };
      // A pin change stores the pinned tab name in the user settings and saves them to the roaming
      // profile.
      this.pamContainer.OnPinStateChanged += new EventHandler<EventArgs>(this.Pam_OnPinStateChanged);

      //---CallHandlingPanel---
      this.callhandlingPanel = new Panel() {
        Name = "callhandlingPanel",
        Dock = DockStyle.Top,
        Height = 130
      };
      //---ExpandableSplitter---
      this.callhandlingSplitter = new ExpandableSplitter() {
        Dock = DockStyle.Top,
        Expandable = true,
        ExpandableControl = this.callhandlingPanel,
        Style = eSplitterStyle.Mobile2010,
        BackColor = ColorProfile.ActiveProfile.SplitterBackColor,
        BackColor2 = ColorProfile.ActiveProfile.SplitterBackColor,
        HotBackColor = ColorProfile.ActiveProfile.SplitterHotBackColor,
        HotBackColor2 = ColorProfile.ActiveProfile.SplitterHotBackColor,
        GripDarkColor = ColorProfile.ActiveProfile.SplitterGripColor,
        GripLightColor = ColorProfile.ActiveProfile.SplitterGripColor
      };
      //---Searchbox---
      this.searchTypePopup = new EldaNix.Branevo.Operator.Controls.SearchTypePopup() {
        Enabled = false
      };
      // Picking a search type in the popup and opening the popup are each routed to their own
      // handler.
      this.searchTypePopup.OnItemSelected += new EventHandler<EventArgs>(this.OnSearchTypePopupItemSelectionChanged);
      this.searchTypePopup.Activated += OnSearchTypePopupOpened;
      this.searchTextboxStrip = new EldaNix.Windows.Forms.MultiTextboxStrip<EldaNix.Operator.Interfaces.KeyValueItem>() {
        Dock = DockStyle.Top,
        Height = 24,
        PopupControl = this.searchTypePopup,
        LeftMarginSpacing = 22,
        RightMarginSpacing = 22,
        RemoveBoxImage = Resources.remove_button
      };
      // Removing a textbox counts as a change to the search fields, and a change of selection
      // updates their states.
      this.searchTextboxStrip.OnTextboxRemoved += new EventHandler<EventArgs>(this.OnSearchFieldsChanged);
      this.searchTextboxStrip.OnSelectedIndexChanged += new EventHandler<EventArgs>(this.UpdateSearchFieldStates);
      //Listen to navigation click
      this.searchTextboxStrip.OnNavigateToSearchResults += CallAndSearchBarOnNavigateToSearchResults;
      this.searchTextboxStrip.BackColor = ColorProfile.ActiveProfile.CallAndSearchBarBackColor;
      // The add and pin buttons start hidden. AccessibleName repeats Name so the button can be
      // found by that name.
      this.txtSearch_Add = new Button() {
        Name = "CallAndSearchBarAddButton",
        AccessibleName = "CallAndSearchBarAddButton",//Needed for reflection
        AccessibleRole = AccessibleRole.PushButton,
        Size = new Size(24, 20),
        Margin = new Padding(2),
        Dock = DockStyle.Right,
        Image = this.GetThemeImage("SearchBar.Add", ""),
        FlatStyle = FlatStyle.Flat,
        TabStop = false,
        Visible = false
      };
      this.txtSearch_Add.Click += OnSearchBarButtonClick;
      this.btnPinSearchbarSettings = new Button() {
        Name = "CallAndSearchBarSaveButton",
        AccessibleName = "CallAndSearchBarSaveButton",//Needed for reflection
        AccessibleRole = AccessibleRole.PushButton,
        Size = new Size(24, 20),
        Margin = new Padding(2),
        Dock = DockStyle.Left,
        Image = this.GetThemeImage("SearchBar.Pinned", ""),
        FlatStyle = FlatStyle.Flat,
        TabStop = false,
        Visible = false,
        Tag = true
      };
      // Both buttons share one click handler. The pin button alone carries Tag = true.
      this.btnPinSearchbarSettings.Click += OnSearchBarButtonClick;
      this.searchTextboxStrip.Controls.AddRange(new Control[] { this.txtSearch_Add, this.btnPinSearchbarSettings });
      // The strip starts with one empty textbox of the English search type.
      this.searchTextboxStrip.AddTextbox(new EldaNix.Operator.Interfaces.KeyValueItem(string.Empty, EldaNix.Operator.Interfaces.Enums.WellKnownSearchType.English, true), string.Empty, true);
      // Only the search strip and the PAM container take tab stops, with the search strip first,
      // so the Tab key skips the other panels.
      this.searchTextboxStrip.TabStop = true;
      this.pamContainer.TabStop = false;
      this.callhandlingPanel.TabStop = false;
      this.navigationTree.TabStop = false;
      this.mainToolStrip.TabStop = false;
      this.contentContainer.TabStop = false;
      this.rightPanel.TabStop = false;
      this.searchTextboxStrip.TabIndex = 1;
      this.pamContainer.TabIndex = 2;
      // WinForms docks the last added control first. So the call-handling panel is placed at the
      // top, the splitter below it, the search strip below that, and the PAM container fills what
      // is left.
      this.contentContainer.Controls.Add(this.pamContainer);
      this.contentContainer.Controls.Add(this.searchTextboxStrip);
      this.contentContainer.Controls.Add(this.callhandlingSplitter);
      this.contentContainer.Controls.Add(this.callhandlingPanel);




      // No call-handling set exists until the features have loaded.
      this.CallhandlingSet = null;
      this.featureSets = new List<FeatureSetBase>();

      // The engine reports back through OnFeaturesLoaded and OnPluginsLoaded.
      this.FeatureEngine = new EldaNix.FeatureEngine.FeatureLodingEngine(this, OnFeaturesLoaded, OnPluginsLoaded, true);
      // Hide parts of layout
      this.callhandlingPanel.Visible = this.callhandlingSplitter.Visible = this.pamContainer.Visible = this.searchTextboxStrip.Visible = false;
      this.MainMenuStrip.Visible = this.statusStrip.Visible = this.mainToolStrip.Visible = false;
      this.callhandlingSplitter.Visible = this.rightSplitter.Visible = false;
      this.contentContainer.Visible = this.rightPanel.Visible = false;

      // Message Notification Strip

      messageNotificationStrip = new EldaNix.Windows.Forms.ToolStripEx() {
        BackColor = System.Drawing.Color.LightYellow,
        ForeColor = Color.Black,
        Dock = DockStyle.Bottom,
        TextDirection = ToolStripTextDirection.Horizontal,
        Stretch = true,
        Visible = false,
        AllowItemReorder = false,
        GripStyle = ToolStripGripStyle.Hidden,
        Padding = new Padding(2),
        ShowItemToolTips = true,
        AutoSize = true,
      };
      messageNotificationStrip.Name = "messageNotificationStrip";

      this.messageNotificationMessage = new ToolStripLabel("") {
        Image = Resources.Warning_18x18,
        ImageScaling = ToolStripItemImageScaling.None,
        TextAlign = ContentAlignment.MiddleLeft,
        AutoToolTip = true,
        Overflow = ToolStripItemOverflow.Never,
        DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
        ImageAlign = ContentAlignment.MiddleLeft,
        Name = "messageNotificationMessage"
      };
      this.messageNotificationMessage.Click += this.OnMessageNotificationClosed;
      messageNotificationStrip.Items.Add(this.messageNotificationMessage);

      this.RegisterToolbar(messageNotificationStrip, null);



      // The menus are built only now, so the log level menu can tick the level already chosen from
      // the machine settings.
      SetMenuItems();
      SetConnectionsMenuItem();


      this.BuildOrganisationMenuItem(false);
      this.SetupBigLabelFeature();

      // Features are loaded from the same path whose folder was created at the start of OnLoad.
      this.FeatureEngine.LoadFeatures(fp);
      SetDefaultView();
      GoToDefaultView();
      OnCallNSearchInputTextChanged += OnMainFormShown;
      // Despite its name, this call only adjusts the window message filter when the process runs
      // elevated.
      OnNavigateToSearchResults();
    }

    /// <summary>
    /// Under Windows UIPI an elevated window filters WM_COPYDATA sent by lower-integrity processes.
    /// This call changes the filter for that message on this window using the allow action. The
    /// result is only logged, and a non-elevated process makes no call.
    /// </summary>
    private void OnNavigateToSearchResults() {
      bool elivated = IsRunningAsElevatedUser();
      if (elivated) {
        bool changeWindowMessageFilterEx;

        // Reading Handle creates the window handle if it does not exist yet.
        changeWindowMessageFilterEx = Win32.ChangeWindowMessageFilterEx(this.Handle, Win32.WM_COPYDATA, Win32.ALLOW_CHANGE_WINDOW_MESSAGE_FILTER, IntPtr.Zero);
        WriteToLog("Allow Stream Deck messages: " + changeWindowMessageFilterEx.ToString());
      }
    }

    /// <summary>
    /// Join the domain? Use this as an indicator to log domain and what not
    /// </summary>
    /// <returns></returns>
    private bool JoinedToDomain() {
      // A null server name asks about the local machine. The result is true only when the call
      // succeeds and reports a domain join, so a workgroup or unjoined machine gives false.
      try {
        IntPtr domainInfo;
        Win32.NetJoinStatus joinStatus;

        int result = Win32.NetGetJoinInformation(null, out domainInfo, out joinStatus);
        // The non-zero pointer only decides whether the buffer the API allocated must be freed
        // with NetApiBufferFree. It is not the answer, and it is freed even when result is an
        // error.
        bool joinedToDomain = domainInfo != IntPtr.Zero;

        if (joinedToDomain) {
          Win32.NetApiBufferFree(domainInfo);
        }

        if (result == Win32.NERR_Success) {
          return joinStatus == Win32.NetJoinStatus.NetSetupDomainName;
        }
        return false;
      } catch (Exception ex) {
        // Any exception, such as a failed native call, is logged and counted as not joined.
        WriteToLog(ex.ToString());
        return false;
      }
    }

    private void LogWindowsTheme() {
      var themeInfo = new WindowsThemeInfo();
      // Logs the current Windows theme's name and color.
      WriteToLog("Current windows theme is {0}:{1}", themeInfo.Name, themeInfo.Color);
    }
    private void SetupBigLabelFeature() {
      // Three queue views fill slots 0, 1 and 2, followed by one queue counter.
      queueBar.AddQueueView(new QueueView() { }, 0);
      queueBar.AddQueueView(new QueueView() { }, 1);
      queueBar.AddQueueView(new QueueView() { }, 2);
      queueBar.AddQueueCounter(new QueueCounter()
     );
    }

    private void ApplicationCulture_ApplicationCultureChanged(System.Globalization.CultureInfo ci) {
      // When called from another thread, the call is marshalled to the UI thread with a blocking
      // Invoke and the setting happens there.
      if (this.InvokeRequired) {
        this.Invoke(new Action<CultureInfo>(ApplicationCulture_ApplicationCultureChanged), ci);
        return;
      }

      this.CurrentApplicationCulture = ci;

      // These two change only the calling thread, which is the UI thread at this point.
      System.Globalization.CultureInfo.CurrentCulture = ci;
      System.Globalization.CultureInfo.CurrentUICulture = ci;

      // The defaults apply to threads in the process that have not set their own culture.
      CultureInfo.DefaultThreadCurrentCulture = ci;
      CultureInfo.DefaultThreadCurrentUICulture = ci;

      Trace.WriteLine("SetApplicationCulture CurrentCulture: " + CultureInfo.CurrentCulture?.ToString());
      Trace.WriteLine("SetApplicationCulture CurrentUICulture: " + CultureInfo.CurrentUICulture?.ToString());
    }
    private void Pam_OnPinStateChanged(object sender, EventArgs e) {
      WriteToLog("Default PAM Container has changed to value: {0}", this.pamContainer.DefaultControlName);
      // userSettings must already be loaded here, because the whole settings object is saved on
      // every pin change.
      this.userSettings.PinnedPamTab = this.pamContainer.DefaultControlName;
      SaveToRoamingProfile(Settings.UserSettings.CreateSettingsDocument(this.userSettings));
    }

    private License CreateEmbeddedLicense() {
      WriteToLog("Generating embedded application license...");
      // Not a demo license, so the expiry logging in LoadLicenseInformation never applies to it.
      return new License() {
        Customer = new CustomerInfo(
          LicenseManager.GenerateUniqueCustomerKey(false, "4059EE"),
          "Example Telecom Generic",
          string.Empty),
        IsDemo = false,
        IsBRAVOTEC = true
      };
    }
    // Load license from disk, or generate an embedded license
    private bool LoadLicenseInformation(ref List<string> startupLog) {
      // The license is resolved in this order: the one held when it is valid, the one on disk,
      // then an embedded one. For example, with nothing on disk the embedded license is created,
      // and a Valid state returns true. A disk license found Expired is swapped for the embedded
      // one, and the method runs again.
      try {
        // This check lets repeat calls, such as the one after a network change, return at once
        // without reading the disk again.
        if (this.license != null && this.license.State("", "4059EE") == License.LicenseState.Valid) {
          return true;
        }
        //' Load license from disk.
        startupLog.Add("LoadLicenseInformation(), checking file system license...");
        string license = SettingsHelper.GetLicense(this, IsRunningAsElevatedUser());
        if (!string.IsNullOrEmpty(license)) {
          // A parsed disk license replaces any license held before. When the disk is empty, the
          // license already held, if any, is checked again below.
          this.license = LicenseManager.ParseLicense(license);
        } else {
          startupLog.Add("LoadLicenseInformation(), no license content on disk...");
        }
        License.LicenseState licenseState;
        if (this.license != null) {
          startupLog.Add("LoadLicenseInformation(), found license on disk for " + this.license.Customer.Name);

          licenseState = this.license.State("", "4059EE");
          if (this.license.IsDemo && licenseState == License.LicenseState.Valid) {
            startupLog.Add("LoadLicenseInformation(), running license with expiry set to " + this.license.ExpirationDate.Date.ToString());
          }
        } else {
          this.license = CreateEmbeddedLicense();
          licenseState = this.license.State("", "4059EE");
        }

        startupLog.Add("LoadLicenseInformation(), license state is " + licenseState.ToString());

        if (licenseState != License.LicenseState.Valid) {
          // Invalid and Expired both swap in the embedded license and return the result of running
          // again. None and Tampered show a message and continue to the prompt below.
          switch (licenseState) {
            case License.LicenseState.None:
              startupLog.Add("!No license found!");
              MsgBox.Show("No license has been found!\nYou will need to add a new valid license to be able to continue using the application.",
                "License validation error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
              break;
            case License.LicenseState.InValid:
              startupLog.Add("!Invalid license found, reverting to default license...");
              this.license = CreateEmbeddedLicense();
              return LoadLicenseInformation(ref startupLog);

            case License.LicenseState.Expired:
              startupLog.Add("!License expired, reverting to default license");
              this.license = CreateEmbeddedLicense();
              return LoadLicenseInformation(ref startupLog);
            case License.LicenseState.Tampered:
              startupLog.Add("!Tampered license found!");
              MsgBox.Show("An invalid and tampered license has been found!\nYou will need to add a new valid license to be able to continue using the application.",
                "License validation error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
              break;
            default:
              break;
          }
          // Only an elevated user gets the license dialog, and cancelling it returns false. A
          // chosen file is read as UTF-8 and saved, and a successful save runs the whole check
          // again.
          if (IsRunningAsElevatedUser()) {
            startupLog.Add("LoadLicenseInformation(), Prompting user for license...");
            // Show enter license form.
            using (ManageLicenseDlg frmLicense = new ManageLicenseDlg()) {
              if (frmLicense.ShowDialog(this) != DialogResult.OK) {
                return false;
              }
              string content = System.IO.File.ReadAllText(frmLicense.ImportPath, System.Text.Encoding.UTF8);
              if (SettingsHelper.SaveLicense(content)) {
                return LoadLicenseInformation(ref startupLog);
              }
            }
          }
          if (licenseState == License.LicenseState.InValid) {
            this.license = CreateEmbeddedLicense();
            return LoadLicenseInformation(ref startupLog);
          } else {
            // Reached for None, Tampered or any other state when no new license was saved. The
            // false result makes OnLoad abort startup.
            return false;
          }
        }
        return true;
      } catch (Exception ex) {

        // Any exception, for example from reading the chosen file, is logged and treated as a
        // failed license.
        WriteToLog(ex.ToString());
        return false;
      }
    }

    // Remove the license from the disk.
    private bool RemoveLicenseFromDisk() {
      return SettingsHelper.RemoveLicense();
    }
    // Set the menu items
    private void SetMenuItems() {
      // Each builder adds a separator and its item to the Settings menu, so the themes, import and
      // log level entries appear in that order.
      BuildThemesMenu();
      BuildFileMenu();
      StartLoglevel();
    }

    private void BuildThemesMenu() {
      // Five theme entries are created, each with its own click handler, under one Themes submenu.
      this.miSettingsThemes = new ToolStripMenuItem(resources.GetString("miSettingsThemes.Text"));
      this.miSettingsThemeDark = new ToolStripMenuItem(resources.GetString("miSettingsThemeDark.Text"));
      this.miSettingsThemeLight = new ToolStripMenuItem(resources.GetString("miSettingsThemeLight.Text"));
      this.miSettingsThemeRainbow = new ToolStripMenuItem(resources.GetString("miSettingsThemeRainbow.Text"));
      this.miSettingsThemeRainbowDark = new ToolStripMenuItem(resources.GetString("miSettingsThemeRainbowDark.Text"));
      this.miSettingsThemeHighContrast = new ToolStripMenuItem(resources.GetString("miSettingsThemeHighContrast.Text"));
      this.miSettingsThemeDark.Click += new EventHandler(this._darkUIThemeMenuItem_Click);
      this.miSettingsThemeLight.Click += new EventHandler(this._lightUIThemeMenuItem_Click);
      this.miSettingsThemeRainbow.Click += new EventHandler(this._rainbowUIThemeMenuItem_Click);
      this.miSettingsThemeRainbowDark.Click += new EventHandler(this._rainbowDarkUIThemeMenuItem_Click);
      this.miSettingsThemeHighContrast.Click += new EventHandler(this._highContrastUIThemeMenuItem_Click);
      this.miSettingsThemes.DropDownItems.Add(this.miSettingsThemeDark);
      this.miSettingsThemes.DropDownItems.Add(this.miSettingsThemeLight);
      this.miSettingsThemes.DropDownItems.Add(this.miSettingsThemeRainbow);
      this.miSettingsThemes.DropDownItems.Add(this.miSettingsThemeRainbowDark);
      this.miSettingsThemes.DropDownItems.Add(this.miSettingsThemeHighContrast);
      this.settingsToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
      this.settingsToolStripMenuItem.DropDownItems.Add(this.miSettingsThemes);
    }
    private void BuildFileMenu() {
      this.miImportSettings = new ToolStripMenuItem(resources.GetString("miImportSettings.Text"));
      // The import item is always created, but it is added to the Settings menu only when the form
      // is not read-only.
      this.miImportSettings.Click += new EventHandler(this._autoBookmarkClearButton_Click);
      if (!_readOnly) {
        this.settingsToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
        this.settingsToolStripMenuItem.DropDownItems.Add(this.miImportSettings);
      }
    }
    private void StartLoglevel() {
      // One entry per level: the enum's other names for a level share its value, the first declared is shown.
      string[] names = typeof(LogLevels).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
        .GroupBy(f => f.GetValue(null)).Select(g => g.First().Name).ToArray();
      // With no levels, no log level menu is added.
      if (names.Length == 0) {
        return;
      }
      // The sort uses LogLevelString, so the menu order need not match the enum's declaration
      // order.
      Array.Sort(names, new Comparison<string>(LogLevelString));
      this.mnuLogLevelSettings = new ToolStripMenuItem(resources.GetString("logLevelSettings.Text"));
      this.mnuLogLevelSettings.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.OnLogLevelMenuItemClicked);
      // Changing the log level is enabled only for elevated users. Clicks are handled for the
      // whole submenu, and each item carries its level in Tag.
      bool flag = this.IsRunningAsElevatedUser();
      foreach (string str in names) {
        // Turns the name back into its value; other names sharing that value parse to the same
        // level.
        LogLevels enabled = (LogLevels)Enum.Parse(typeof(LogLevels), str);
        string itemName;
        try {
          // The localized text is looked up under "LogLevels." plus the name, for example
          // "LogLevels.error". A missing entry (null) or an exception falls back to the plain enum
          // name.
          itemName = this.cultureResources.GetString("LogLevels." + str) ?? str;
        } catch {
          itemName = str;
        }
        ToolStripMenuItem item = new ToolStripMenuItem(itemName) {
          Tag = enabled,
          Checked = (this.logLevel == enabled),
          Enabled = flag
        };
        this.mnuLogLevelSettings.DropDownItems.Add(item);
      }
      this.settingsToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
      this.settingsToolStripMenuItem.DropDownItems.Add(this.mnuLogLevelSettings);
    }
    protected override void OnFormClosing(FormClosingEventArgs e) {
      // The audit entry is written on every close attempt, before the isClosing check.
      WriteToLog(EldaNix.Operator.Interfaces.Enums.LogLevels.information, $"{nameof(this.OnFormClosing)}()");
      var auditInfo = new EldaNix.Operator.Interfaces.AuditInfo();
      auditInfo.Context = "4059EE";
      auditInfo.Info = "Closing application";
      this.Audit(auditInfo);
      // When isClosing is not set, the method returns without saving anything and without calling
      // base.OnFormClosing, leaving e.Cancel as it came in.
      if (!isClosing) {
        return;
      }
      if (this._onApplicationClosing != null) {
        // Subscribers get fresh arguments with Cancel false. Any of them setting Cancel stops the
        // close before anything is saved.
        FormClosingEventArgs args = new FormClosingEventArgs(e.CloseReason, false);
        this._onApplicationClosing.Invoke(this, args);
        if (args.Cancel) {
          if (args.Cancel) {
            this.WriteToLog(LogLevels.information, "Application shutdown has been aborted by a feature or plugin");
            e.Cancel = true;
            return;
          }
        }
      }
      this.WriteToLog(LogLevels.information, "Application is shutting down!");

      this.OnBeforeShutdown();

      // Machine settings are saved only by an elevated user, when syncRoot exists and they are not
      // ignored. Storing the current log level lets the next startup pick it up. A failed save is
      // logged, and exceptions are swallowed.
      if (this.IsRunningAsElevatedUser()) {
        if ((syncRoot != null) && !this.ignoreMachineSettings) {
          lock (syncRoot) {
            try {
              if (this.machineSettings == null)
                this.machineSettings = new MachineSettingsEx();
              this.machineSettings.LogLevel = this.logLevel;
              if (!this.SaveMachineSettings()) {
                WriteToLog(LogLevels.error, "Unable to save the machine settings!");
              }
            } catch {
            }
          }
        }
      }
      if ((this.userSettings != null) && !this.ignoreSettings) {
        // Window and splitter layout are copied into the user settings under a lock on that
        // object.
        lock (this.userSettings) {
          this.WriteToLog("Preparing usersettings for save operations...");
          this.userSettings.BlfSplitterSize = this.rightPanel.Size;
          this.userSettings.BlfSplitterExpanded = this.rightSplitter.Expanded;
          this.userSettings.LeftSplitterSize = this.navigationTree.Size;
          this.userSettings.LeftSplitterExpanded = this.leftSplitter.Expanded;
          this.userSettings.WindowState = this.WindowState;
          this.userSettings.WindowPosition = this.Location;
          // The size is taken only in the Normal state, so a maximized or minimized size does not
          // replace the restore size.
          if (this.WindowState == FormWindowState.Normal)
            this.userSettings.WindowSize = this.Size;

          // pamContainer exists only when OnLoad got past the license check, so these layout
          // values are skipped after an aborted startup.
          if (this.pamContainer != null) {
            this.userSettings.MainSplitterSize = this.pamContainer.Size;
            this.userSettings.CallHandlingPanelSize = this.callhandlingPanel.Size;
            this.userSettings.MainSplitterLocation = this.callhandlingSplitter.Location;
            this.userSettings.MainSplitterExpanded = this.callhandlingSplitter.Expanded;
          }
        }
      } else {
        if (!this.ignoreSettings)
          this.WriteToLog("No user settings to save...");
      }

      if (!this.ignoreSettings) {

        // The list may still be null here, so it is created before it is locked.
        if (this.userSettingsDocuments == null) { this.userSettingsDocuments = new List<EldaNix.Operator.Interfaces.Storage.SettingsDocument>(); }
        lock (this.userSettingsDocuments) {

          this.WriteToLog("Grabbing user settings from eco-system...");
          // The list is rebuilt from scratch, starting with the operator document. An empty
          // UserSettings stands in when none were loaded, so that document is always present.
          this.userSettingsDocuments.Clear();

          EldaNix.Operator.Interfaces.Storage.SettingsDocument operatorDoc = Settings.UserSettings.CreateSettingsDocument(this.userSettings ?? new Settings.UserSettings());
          userSettingsDocuments.Add(operatorDoc);

          // Feature set settings are saved between the operator document and the call-handling
          // document.
          this.SaveFeatureSetSettings();

          if (this.CallhandlingSet != null) {
            if (this.CallhandlingSet.BaseHandler != null) {
              // The call-handling document is kept only when it has a name. The handler is then
              // unloaded and the set cleared, so this happens only once per close.
              EldaNix.Operator.Interfaces.Storage.SettingsDocument doc = this.CallhandlingSet.BaseHandler.OnRequestUserSettings(true);
              if (!string.IsNullOrEmpty(doc?.Name)) userSettingsDocuments.Add(doc);

              this.CallhandlingSet.BaseHandler?.Unload();
            }
            this.CallhandlingSet = null;
          }
          this.WriteToLog("Saving user settings from eco-system...");
          // All collected documents are turned into one XML text and saved together.
          this.SaveSettings(EldaNix.Branevo.Operator.Settings.SettingsHelper.FeatureSetsSettingsToXML(userSettingsDocuments.ToArray()));
        }

      }

      // The feature engine is disposed only after its settings were gathered above, and errors
      // while disposing are ignored.
      if (FeatureEngine != null) {
        try {
          this.FeatureEngine.Dispose();
          this.FeatureEngine = null;
        } catch { }
      }
      WriteToLog("Closing...");
      // The FormClosing event is raised last, after all saving is done.
      base.OnFormClosing(e);
    }
  }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Win32;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Storage;
using System.Windows.Forms;
using System.Globalization;

namespace EldaNix.Branevo.Operator.Settings
{
	/// <summary>
	/// Contains functionality for handling settings used by the Operator.
	/// </summary>
	public abstract class SettingsHelper
	{
		/// <summary>
		/// Sets the background foreground timeout value in the registry.
		/// </summary>
		/// <returns>True if set, else false.</returns>
		public static bool SetForegroundLockTimeout()
		{
			return SetForegroundLockTimeout(true);
		}

		/// <summary>
		/// Sets the background foreground timeout value in the registry.
		/// </summary>
		/// <param name="disableForegroundLock">Specifies whether to disable foreground lock.</param>
		/// <returns>True if set, else false.</returns>
		public static bool SetForegroundLockTimeout(bool disableForegroundLock)
		{
			// 200000 ms is used when the lock should stay on, and 0 turns the foreground lock off.
			return SetForegroundLockTimeout(disableForegroundLock ? 0 : 200000);
		}

		/// <summary>
		/// Sets the background foreground timeout value in the registry.
		/// </summary>
		/// <param name="blockTimeout">Specifies the interval in which foreground lock should remain enabled.</param>
		/// <returns>True if set, else false.</returns>
		public static bool SetForegroundLockTimeout(int blockTimeout)
		{
			const string keyPath = @"Control Panel\Desktop";
			const string valueName = "ForegroundLockTimeout";
			RegistryKey controlPanelKey = null;
			try
			{
				// Only the current user's value is changed, and it is opened writable.
				controlPanelKey = Registry.CurrentUser.OpenSubKey(keyPath, true);
				// A missing key is reported as failure and is not created.
				if (controlPanelKey == null) return false;
				controlPanelKey.SetValue(valueName, blockTimeout, RegistryValueKind.DWord);
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
			finally
			{
				if (controlPanelKey != null) controlPanelKey.Close();
			}
			return false;
		}

		/// <summary>
		/// Loads EldaNixBase extension machine settings.
		/// </summary>
		/// <param name="operatorEngine">The engine (used to resolve legacy files).</param>
		/// <param name="isAdmin">Whether the program is runnning as admin.</param>
		/// <returns>SettingsDocument array containing all machine scope settings for all supported extensions.</returns>
		public static SettingsDocument[] LoadMachineSettings(IOperatorEngine operatorEngine, bool isAdmin = false)
		{
			string xml = GetMachineSettingsFromDisk(operatorEngine, isAdmin);
			if (!string.IsNullOrEmpty(xml))
			{
				try
				{
					// A null from DocumentsFromXML is returned to the caller as is. Only an
					// exception becomes an empty array.
					return DocumentsFromXML(xml);
				}
				catch
				{
					return new SettingsDocument[0];
				}
			}

			return new SettingsDocument[0];
		}

		/// <summary>
		/// Returns the license text.
		/// </summary>
		/// <param name="operatorEngine">The engine (used to resolve legacy files).</param>
		/// <param name="isAdmin">Whether the program is runnning as admin.</param>
		/// <returns>License text.</returns>
		public static string GetLicense(IOperatorEngine operatorEngine, bool isAdmin)
		{
			return GetLicenseFromDisk(operatorEngine, isAdmin);
		}

		/// <summary>
		/// Save license to 4059ee xml path.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <returns>True if success.</returns>
		public static bool SaveLicense(string content)
		{
			return SaveLicenseToDisk(content, true);
		}

		/// <summary>
		/// Removes the license file.
		/// </summary>
		/// <returns>True if success.</returns>
		public static bool RemoveLicense()
		{
			return RemoveFromDisk(LicensePath);
		}

		/// <summary>
		/// Migrates old machine settings to new machine settings schema.
		/// </summary>
		/// <param name="oldMachineSettings">The old machine settings.</param>
		/// <returns>New machine settings.</returns>
		public static MachineSettingsEx MigrateMachineSettings(MachineSettings oldMachineSettings)
		{
			return oldMachineSettings != null
				? MachineSettingsEx.MigrateMachineToMachine(oldMachineSettings, new MachineSettingsEx())
				: new MachineSettingsEx();
		}

		/// <summary>
		/// Saves extension settings to machine scope storage.
		/// </summary>
		/// <returns>True if success, else false.</returns>
		public static bool SaveMachineSettings(List<SettingsDocument> allMachineSettings, bool createBackup = false)
		{
			string xml = FeatureSetsSettingsToXML(allMachineSettings.ToArray());
			// The XML text is never empty, since it always holds the header and root, so a failed
			// save is what gives false.
			return !string.IsNullOrEmpty(xml) && SaveMachineSettingsToDisk(xml, createBackup);
		}

		/// <summary>
		/// Saves all extension settings to user scope storage.
		/// </summary>
		/// <param name="allUserSettings">A array of all SettingsDocument.</param>
		/// <returns>True if success, else false.</returns>
		public static bool SaveUserSettings(List<SettingsDocument> allUserSettings)
		{
			return SaveUserSettings(allUserSettings, "4059EE.config");
		}

		public static bool SaveUserSettings(List<SettingsDocument> allUserSettings, string fileName)
		{
			string xml = FeatureSetsSettingsToXML(allUserSettings.ToArray());
			var userSettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso-Systems", "4059EE", fileName);
			// Always under ApplicationData, so this writes per-user storage with no backup.
			return !string.IsNullOrEmpty(xml) && SaveToFile(userSettingsPath, xml);
		}

		/// <summary>
		/// Loads all the saved user settings from the internal storage file and caches them for later use.
		/// </summary>
		/// <returns>All user settings as a SettingsDocument array.</returns>
		public static SettingsDocument[] LoadAllUserSettings(bool isoStore = false)
		{
			string xml = string.Empty;
			string isoFileName = "AppSettings.xml";
			string userSettingsName = "4059EE.config";
			var userSettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso-Systems", "4059EE", userSettingsName);

			if (isoStore)
			{
				Trace.WriteLine("LoadAllUserSettings()::Searching legacy locations...");
				// Get from IsolatedStorage
				xml = FindLegacyAppSettings(isoFileName);

				// Save to roaming app data
				if (!string.IsNullOrEmpty(xml))
				{
					Trace.WriteLine("LoadAllUserSettings()::Saving legacy setting to roaming store...");
					// The legacy XML is copied to the roaming file before parsing, so the next
					// call reads the new file even if parsing fails now.
					SaveToFile(userSettingsFile, xml);
				}
			}
			else
			{
				if (!File.Exists(userSettingsFile))
				{
					var legacyAppDataScope =  Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso-Telecom", "4059EE", userSettingsName);
					// Migrate from old scope
					if (!File.Exists(legacyAppDataScope))
					{
						Trace.WriteLine("LoadAllUserSettings()::Reading from roaming scope");
						// Neither the current nor the older roaming file exists, so this falls
						// back to searching IsolatedStorage. That branch never recurses again, so
						// the recursion stops after one level.
						return LoadAllUserSettings(true);
					}
					else
					{
						Trace.WriteLine("LoadAllUserSettings()::Reading from legacy roaming scope");
						// Settings from the older folder are returned but not copied into the
						// current folder, so every load repeats this path until a save writes the
						// new file.
						var legacyXml = ReadFromFile(legacyAppDataScope);

						var docs = DocumentsFromXML(legacyXml);

						return docs;
					}
				}

				Trace.WriteLine("LoadAllUserSettings()::Reading from roaming scope");
				xml = ReadFromFile(userSettingsFile);
			}

			// If nothing is found, the string is empty here and DocumentsFromXML returns null.
			var localDocs = DocumentsFromXML(xml);

			return localDocs;
		}

		/// <summary>
		/// Finds the legacy app settings.
		/// </summary>
		private static string FindLegacyAppSettings(string isoFile)
		{
			string xml;
			try
			{
				var storeDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IsolatedStorage");
				if (Directory.Exists(storeDir))
				{
					var appSettingsLocations = Directory.GetFiles(storeDir, isoFile, SearchOption.AllDirectories);
					if (appSettingsLocations.Any())
					{
						if (appSettingsLocations.Length == 1)
						{
							xml = ReadFromFile(appSettingsLocations[0]);
						}
						else
						{
							// Use last file modified
							var files = new List<FileInfo>(appSettingsLocations.Length);
							files.AddRange(appSettingsLocations.Select(file => new FileInfo(file)));
							// When several copies exist, only the one written most recently is
							// used.
							var fiNewest = files.OrderByDescending(x => x.LastWriteTime).First();
							xml = ReadFromFile(fiNewest.FullName);
						}
					}
					else xml = string.Empty;
				}
				else xml = string.Empty;
			}
			catch
			{
				xml = string.Empty;
			}
			return xml;
		}

		/// <summary>
		/// Migrates application settings data previously stored in the isolated storage file to the new machine scope storage file.
		/// </summary>
		/// <param name="appSettings">The Application settings.</param>
		/// <param name="allSettings">All configured settings.</param>
		/// <returns>True if success, else false.</returns>
		public static bool MoveMachineScopeAppSettingsToUserScope(IOperatorEngine operatorEngine,
			out ApplicationSettings appSettings, out SettingsDocument[] allSettings)
		{
			appSettings = null;
			allSettings = null;
			string filename = "AppSettings.xml";
			string appSettingsAsXml = string.Empty;
			try
			{
				// Try new location
				string appSettingsFile = operatorEngine.GetIsolatedStorageFile(filename, false);
				if (!string.IsNullOrEmpty(appSettingsFile))
				{
					appSettingsAsXml = File.ReadAllText(appSettingsFile);
					// The isolated-storage file is deleted right after it is read and before it is
					// parsed, so unparsable content is lost instead of retried.
					RemoveFromDisk(appSettingsFile);
				}

				if (!string.IsNullOrEmpty(appSettingsAsXml))
				{
					allSettings = DocumentsFromXML(appSettingsAsXml);
					if (allSettings != null && allSettings.Length > 0)
					{
						foreach (SettingsDocument doc in allSettings)
						{
							if (doc.Name == ApplicationSettings.DocumentName)
							{
								appSettings = ApplicationSettings.FromSettingsDocument(doc);
								break;
							}
						}

						// Save config
						SaveUserSettings(allSettings);
						// When documents were found, success means an ApplicationSettings document
						// was among them. The user settings are saved either way.
						return appSettings != null;
					}
				}

				// No file, or a file that does not parse, still counts as success, so the caller
				// goes on with defaults.
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// Returns the default feature sets for the all supported features.
		/// </summary>
		/// <returns></returns>
		public static SettingsDocument[] GetDefaultUserSettings()
		{
			return new[]
			{
				UserSettings.CreateSettingsDocument(new UserSettings()),
			};
		}

		public static bool SaveUserSettings(SettingsDocument[] docs)
		{
			// A null or empty array gives false and writes nothing, so an existing file is kept.
			return docs == null || docs.Length == 0 ? false : SaveUserSettings(docs.ToList(), "4059EE.config");
		}

		/// <summary>
		/// Converts a array of SettingsDocument into a value that represents all Application Settings as xml.
		/// </summary>
		/// <param name="documents">Array of SettingsDocument</param>
		/// <returns>XML.</returns>
		public static string FeatureSetsSettingsToXML(SettingsDocument[] documents)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("<?xml version=\"1.0\" ?>{0}", Environment.NewLine);
			sb.AppendLine("<EldaNixStorage Version=\"3.0\">");
			var documentNames = new List<string>(documents.Length);
			foreach (SettingsDocument doc in documents)
			{
				// Documents with no name or no elements are skipped, so an empty input still gives
				// a valid root with no children.
				if (doc == null || doc.Elements == null || doc.Elements.Length == 0 || string.IsNullOrEmpty(doc.Name)) continue;
				// The first document with a given name wins, and later duplicates are dropped. The
				// name is recorded only after a non-empty fragment is produced.
				if (documentNames.Contains(doc.Name)) continue;
				string docStr = DocumentToXML(doc);
				if (docStr.Length > 0)
				{
					documentNames.Add(doc.Name);
					sb.AppendLine(docStr.Trim());
				}
			}
			sb.AppendLine("</EldaNixStorage>");
			return sb.ToString();
		}

		/// <summary>
		/// Returns a array of all SettingsDocument held within the xml data.
		/// </summary>
		/// <param name="xmlData">XML</param>
		/// <returns>SettingsDocument Array</returns>
		public static SettingsDocument[] DocumentsFromXML(string xmlData)
		{
			// This is cleared first, so any parse failure leaves LastLoadedSettings null, and
			// GetFeatureSetSettingsDocument then returns null for every feature until a later
			// parse succeeds.
			LastLoadedSettings = null;
			List<SettingsDocument> documents = new List<SettingsDocument>();
			XDocument document;
			try
			{
				document = XDocument.Parse(xmlData);
			}
			catch
			{
				// Callers get null rather than an empty array for XML that does not parse.
				// LoadMachineSettings and MoveMachineScopeAppSettingsToUserScope test for this,
				// but LoadAllUserSettings passes the null straight on.
				return null;
			}

			if (document.Root == null) return null;
			if (!document.Elements().Any()) return null;
			try
			{
				// Only SettingsDocument children with a non-empty Name attribute are read.
				// Elements inside are sorted by their XML element name, and since every one is
				// named "Element" the source order is kept.
				var settingsDocuments = document.Root.Elements("SettingsDocument").Where(c => c.Attribute("Name") != null && c.Attribute("Name").Value.Length > 0).ToArray();
				foreach (XElement settingsDocument in settingsDocuments)
				{
					SettingsDocument doc = new SettingsDocument();
					doc.Name = settingsDocument.Attribute("Name").Value;
					var elements = settingsDocument.Elements("Element").OrderBy(c => c.Name);
					// An Element without a Name attribute throws here, and the catch below then
					// returns null for the whole input. A missing "v" attribute counts as version
					// 0, and a "v" that is not a number also makes the whole result null.
					doc.Elements = elements.Select(e =>
						new SettingsElement(e.Attribute("Name").Value.Trim('\r', '\n', ' '), e.Value.Trim('\r', '\n', ' '), Convert.ToInt32((e.Attribute("v") == null) ? "0" : e.Attribute("v").Value))).ToArray();
					documents.Add(doc);
				}
				if (documents.Count > 0)
				{
					LastLoadedSettings = documents.ToArray();
					return LastLoadedSettings;
				}
			}
			catch { }
			// Null is also returned when the XML parses but holds no named SettingsDocument, so
			// null means both "unreadable" and "empty".
			return null;
		}

		/// <summary>
		/// Migrates AppSettings document to new UserSettings.
		/// </summary>
		/// <param name="appSettings">The app settings.</param>
		/// <returns>UserSettings.</returns>
		public static UserSettings MigrateSettings(ApplicationSettings appSettings)
		{
			Trace.WriteLine("Migration: Converting application settings to user settings...");
			return new UserSettings
			{
				BlfEnabled = appSettings.BLFEnabled,
				BlfSplitterSize = appSettings.BLFSplitterSize,
				BlfSplitterExpanded = appSettings.BLFSplitterExpanded,
				CallHandlingPanelSize = appSettings.CallhandlingPaneSize,
				DefaultSearchTypes = appSettings.DefaultSearchTypes,
				LeftSplitterExpanded = appSettings.LeftSplitterExpanded,
				LeftSplitterSize = appSettings.LeftSplitterSize,
				MainSplitterExpanded = appSettings.MainSplitterSizeExpanded,
				MainSplitterLocation = appSettings.MainSplitterLocation,
				MainSplitterSize = appSettings.MainSplitterSize,
				PinnedPamTab = appSettings.DefaultPAMTab,
				WindowPosition = appSettings.WindowPosition,
				WindowSize = appSettings.WindowSize,
				WindowState = appSettings.WindowState
			};
		}

		/// <summary>
		/// Migrates pre 4.0 settings to 4.0 settings.
		/// </summary>
		/// <param name="oldMachineSettings">The old machine settings.</param>
		/// <returns>UserSettings.</returns>
		public static UserSettings MigrateOldMachineToUserSettings(MachineSettings oldMachineSettings)
		{
			Trace.WriteLine("Migration: Moving machine scope settings to user scope...");
			// Reads the user-scope documents, and may search and copy the IsolatedStorage copy, to
			// find the ApplicationSettings to convert.
			var milestoneAppSettings = LoadAllUserSettings();
			if (milestoneAppSettings != null && milestoneAppSettings.Length > 0)
			{
				ApplicationSettings appSettings =
					ApplicationSettings.FromSettingsDocument(milestoneAppSettings.FirstOrDefault(x => x.Name == ApplicationSettings.DocumentName));
				if (appSettings != null)
				{
					UserSettings userSettings = MigrateSettings(appSettings);
					// oldMachineSettings is used without a null check. A null argument throws
					// here, but only when an ApplicationSettings document was found.
					userSettings.MessageTemplates = oldMachineSettings.MessageTemplates;
					userSettings.PamUserName = oldMachineSettings.LastPAMUsername;
					userSettings.SearchByFirstName = oldMachineSettings.SearchByFirstnameFirst;
					userSettings.UdColumnsWidth = oldMachineSettings.UDResultColumns;
					userSettings.ApplicationCulture = !string.IsNullOrEmpty(oldMachineSettings.Language)
						? CultureInfo.GetCultureInfo(oldMachineSettings.Language)
						: new CultureInfo("en-US");

					return userSettings;
				}
			}

			return new UserSettings();
		}

        /// <summary>
        /// Gets the feature set settings document.
        /// </summary>
        /// <param name="feature">The feature.</param>
        /// <returns>SettingsDocument.</returns>
        public static SettingsDocument GetFeatureSetSettingsDocument(IEldaNixBase feature)
        {
            // The feature is cast to IOperatorFeature, so a feature that does not implement it
            // throws InvalidCastException.
            return (LastLoadedSettings == null || LastLoadedSettings.Length == 0)
                ? null
                : LastLoadedSettings.FirstOrDefault(doc => doc.Name == ((IOperatorFeature)feature).Name);
        }

        /// <summary>
        /// Generates a XML string that represents a SettingsDocument.
        /// </summary>
        /// <param name="doc">Settings document</param>
        /// <returns>XML</returns>
        public static string DocumentToXML(SettingsDocument doc)
        {
            if (doc == null || doc.Elements == null || doc.Elements.Length == 0 || string.IsNullOrEmpty(doc.Name))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            // Line breaks and tabs are removed from the name, and quotes, ampersands and angle
            // brackets are written as XML entities.
            sb.AppendFormat("<SettingsDocument Name=\"{0}\">{1}", System.Security.SecurityElement.Escape(doc.Name.Replace("\r\n", "").Replace("\n", "").Replace("\t", "")), Environment.NewLine);
            foreach (SettingsElement se in doc.Elements)
            {
                // Elements with an empty value are skipped, so an empty-string setting does not
                // survive a save and load.
                if (se == null || string.IsNullOrEmpty(se.Name) || string.IsNullOrEmpty(se.Value)) continue;
                // A version of 0 or less writes no "v" attribute, which DocumentsFromXML reads
                // back as 0.
                if(se.Version > 0)
                    sb.AppendLine("<Element Name=\"" + System.Security.SecurityElement.Escape(se.Name.Trim('\r', '\n', ' ')) + "\" v=\"" + se.Version.ToString() + "\">");
                else
                    sb.AppendLine("<Element Name=\"" + System.Security.SecurityElement.Escape(se.Name.Trim('\r', '\n', ' ')) + "\">");
                // The value is wrapped in CDATA, and any "]]>" in it is split across two adjacent
                // sections. Leading and trailing CR, LF and spaces are trimmed
                // here, and again when read back.
                sb.AppendLine("<![CDATA[" + se.Value.Trim('\r', '\n', ' ').Replace("]]>", "]]]]><![CDATA[>") + "]]>");
                sb.AppendLine("</Element>");
            }
            sb.AppendLine("</SettingsDocument>");
            return sb.ToString();
        }

        /// <summary>
        /// Gets the license file from disk.
        /// </summary>
        /// <returns>License text.</returns>
        private static string GetLicenseFromDisk(IOperatorEngine operatorEngine, bool isAdmin)
        {
            const string isoFileName = "ApplicationLicense";
            // Check new location - primary
            if (File.Exists(LicensePath))
            {
                return ReadFromFile(LicensePath);
            }
            else
            {
                // Check legacy common path - will be backward compatible
                var legacyLicPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Contoso-Telecom", "4059EE", "4059EE.licx");
                if (File.Exists(legacyLicPath))
                {
                    var license = ReadFromFile(legacyLicPath);
                    if (isAdmin)
                    {
                        // The legacy license is copied to the new path only when running as admin.
                        // Otherwise every call keeps reading the legacy file.
                        SaveLicenseToDisk(license, false);
                    }
                    return license;
                }
                else
                {
                    // Check legacy location
                    string legacylicx = operatorEngine.GetIsolatedStorageFile(isoFileName, false);
                    string licxData = string.Empty;
                    if (!string.IsNullOrEmpty(legacylicx))
                    {
                        try
                        {
                            licxData = File.ReadAllText(legacylicx);
                            if (isAdmin)
                            {
                                // The isolated-storage license is deleted only for admins, and
                                // only after a successful read. If the save below then fails, the
                                // content is still returned but no copy remains.
                                RemoveFromDisk(legacylicx);
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }

                    if (isAdmin)
                    {
                        if (!string.IsNullOrEmpty(licxData))
                        {
                            SaveLicenseToDisk(licxData, false);
                        }
                    }
                    return licxData;
                }
            }
        }

        /// <summary>
        /// Gets the machine settings from disk.
        /// </summary>
        /// <returns>The machine settings from disk.</returns>
        private static string GetMachineSettingsFromDisk(IOperatorEngine operatorEngine, bool isAdmin)
        {
            // try new file - primary
            if (File.Exists(MachineSettingsPath))
            {
                return ReadFromFile(MachineSettingsPath);
            }
            else
            {
                string legacyMachineScopePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Contoso-Telecom", "4059EE", "4059EE.config");
                // check common path
                if (File.Exists(legacyMachineScopePath))
                {
                    string xmlData = ReadFromFile(legacyMachineScopePath);
                    if (isAdmin)
                    {
                        // Only an admin copies the legacy file forward, because the target is
                        // under CommonApplicationData.
                        SaveMachineSettingsToDisk(xmlData, false);
                    }
                    return xmlData;
                }
                else
                {
                    // check isolated storage
                    const string isoFileName = "MS.xml";
                    var oldSettingsFile = operatorEngine.GetIsolatedStorageFile(isoFileName, false);
                    string xmlData = string.Empty;
                    if (!string.IsNullOrEmpty(oldSettingsFile))
                    {
                        // Unlike the license path, a read failure here is not caught and reaches
                        // the caller. LoadMachineSettings does not catch it either.
                        xmlData = File.ReadAllText(oldSettingsFile);
                        if (isAdmin)
                        {
                            // The old file is removed before the new one is written. If
                            // SaveMachineSettingsToDisk fails, the settings exist only in the
                            // returned string.
                            RemoveFromDisk(oldSettingsFile);
                        }
                    }

                    if (isAdmin)
                    {
                        if (!string.IsNullOrEmpty(xmlData))
                        {
                            SaveMachineSettingsToDisk(xmlData, false);
                        }
                    }
                    return xmlData;
                }
            }
        }

        /// <summary>
        /// Saves the license to disk.
        /// </summary>
        /// <returns>True if success.</returns>
        private static bool SaveLicenseToDisk(string content, bool createBackup)
        {
            if (createBackup && File.Exists(LicensePath))
            {
                string suffix = "_backup";
                string path = LicensePath + suffix;
                try
                {
                    // A failed backup is ignored and the license is still overwritten.
                    File.Copy(LicensePath, path, true);
                }
                catch
                {
                }
            }
            return SaveToFile(LicensePath, content);
        }

        /// <summary>
        /// Saves the machine settings to disk.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns>True if success.</returns>
        private static bool SaveMachineSettingsToDisk(string xml, bool createBackup)
        {
            if (createBackup)
            {
                try
                {
                    if (File.Exists(MachineSettingsPath))
                    {
                        string suffix = "_backup";
                        string path = MachineSettingsPath + suffix;
                        File.Copy(MachineSettingsPath, path, true);
                    }
                }
                catch
                {
                    Trace.WriteLine("Failed to create machine settings backup!");
                }
            }
            // The backup is taken before the overwrite. A backup failure is only traced and does
            // not stop the save.
            return SaveToFile(MachineSettingsPath, xml);
        }

        /// <summary>
        /// Removes a file from disk.
        /// </summary>
        /// <param name="path">path to file</param>
        /// <returns>True if success, else false.</returns>
        public static bool RemoveFromDisk(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                // True also when the file did not exist. Only an exception from the delete gives
                // false.
                return true;
            }
            catch
            {
                // ignored
            }
            return false;
        }

        /// <summary>
        /// Writes a string to a specified file.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="content">Content to write.</param>
        /// <returns>True if success, else false.</returns>
        public static bool WriteToFile(string path, string content)
        {
            return SaveToFile(path, content);
        }

        /// <summary>
        /// Writes a string to a specified file.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <param name="content">Content to write.</param>
        /// <returns>True if success, else false.</returns>
        private static bool SaveToFile(string path, string content)
        {
            try
            {
                // Errors while creating the directory are swallowed there, so the FileStream open
                // below is what reports the failure.
                ValidateDirectory(path);
                // The lock serializes writes within this process only. FileShare.None is what
                // blocks other processes while the file is open.
                lock (WriteLocker)
                {
                    // FileMode.Create truncates an existing file, so a failure partway leaves a
                    // truncated file, not the old content.
                    using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        if (fs.CanWrite)
                        {
                            // Encoding.UTF8.GetBytes writes no byte-order mark.
                            byte[] bytes = Encoding.UTF8.GetBytes(content);
                            fs.Write(bytes, 0, bytes.Length);
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Cant write to file:: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Ensures the that directory tree of a specified file exists.
        /// </summary>
        /// <param name="path">The path of a file as string.</param>
        private static void ValidateDirectory(string path)
        {
            try
            {
                var dirName = Path.GetDirectoryName(path);
                if (dirName != null)
                {
                    if (!Directory.Exists(dirName))
                    {
                        Directory.CreateDirectory(dirName);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Read file.
        /// </summary>
        /// <param name="path">Path to file.</param>
        /// <returns>Content.</returns>
        public static string ReadFromFile(string path)
        {
            if (File.Exists(path))
            {
                try
                {
                    using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        fs.Seek(0, SeekOrigin.Begin);
                        var data = new byte[fs.Length];
                        // A single Read may return fewer bytes than asked for, and the return
                        // value is not checked. The cast limits files to int.MaxValue bytes.
                        fs.Read(data, 0, (int)fs.Length);
                        // A leading UTF-8 byte-order mark is not stripped by GetString and stays
                        // in the returned text.
                        return Encoding.UTF8.GetString(data);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error reading from file " + path);
                    Trace.WriteLine(ex);
                }
            }
            return string.Empty;
        }

        #region URI Associations

        /// <summary>
        /// Writes all URI associations.
        /// </summary>
        /// <param name="enableCallTo">if set to <c>true</c> [enable call to].</param>
        /// <param name="enablePamTo">if set to <c>true</c> [enable pam to].</param>
        /// <returns>True if success, else false.</returns>
        public static bool WriteApplicationURIAssociations(bool enableCallTo, bool enablePamTo)
        {
            // The && chain stops at the first failure, so later protocols are not written. callto
            // and tel share the enableCallTo flag.
            return (WriteRegisterToSettingsURLInfo("callto", "URL:CallTo Protocol", enableCallTo)
                    && WriteRegisterToSettingsURLInfo("tel", "URL:Tel Protocol", enableCallTo)
                    && WriteRegisterToSettingsURLInfo("pamto", "URL:PAMTo Protocol", enablePamTo)
                    && WriteRegisterToSettingsURLInfo("4059EE.Url.callto", "URL:CallTo Protocol", enableCallTo)
                    && WriteRegisterToSettingsURLInfo("4059EE.Url.tel", "URL:Tel Protocol", enableCallTo)
                    && WriteRegisterToSettingsURLInfo("4059EE.Url.pamto", "URL:PAMTo Protocol", enablePamTo)
                );
        }

        /// <summary>
        /// Determines whether [is call to associated].
        /// </summary>
        /// <returns><c>true</c> if [is call to associated]; otherwise, <c>false</c>.</returns>
        public static bool IsCallToAssociated()
        {
            return IsURIAssociationAssociated("callto");
        }

        /// <summary>
        /// Determines whether [is pam to associated].
        /// </summary>
        /// <returns><c>true</c> if [is pam to associated]; otherwise, <c>false</c>.</returns>
        public static bool IsPamToAssociated()
        {
            return IsURIAssociationAssociated("pamto");
        }

        /// <summary>
        /// Determines whether this is [can write call to association].
        /// </summary>
        /// <returns><c>true</c> if this [can write call to association]; otherwise, <c>false</c>.</returns>
        public static bool CanWriteCallToAssociation()
        {
            return CanWriteURIAssociations("callto");
        }

        /// <summary>
        /// Determines whether this instance can write callto associations.
        /// </summary>
        /// <param name="protocolName">Name of the protocol.</param>
        /// <returns><c>true</c> if this instance can write the access rule to the key at the specified registry path; otherwise, <c>false</c>.</returns>
        public static bool CanWriteURIAssociations(string protocolName)
        {
            RegistryKey testAccess = null;
            try
            {
                // Success means the open did not throw. A missing key gives null and still reports
                // true.
                testAccess = Registry.ClassesRoot.OpenSubKey(protocolName, true);
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            finally
            {
                if (testAccess != null) testAccess.Close();
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is URI association associated].
        /// </summary>
        /// <param name="protocolName">Name of the protocol.</param>
        /// <returns>True if associated with this application; else false.</returns>
        public static bool IsURIAssociationAssociated(string protocolName)
        {
            // The path is built from ProductName, so a mismatch with the exe file name makes this
            // report "not associated".
            string fullExecutablePath = Application.StartupPath + "\\" + Application.ProductName + ".exe";
            RegistryKey regkey = null;
            try
            {
                // set the combined byte buffer value for the EditFlags registry value.
                byte[] data = { 0x02, 0x00, 0x00, 0x00 };

                regkey = Registry.ClassesRoot.OpenSubKey(protocolName + @"\shell\open\command", RegistryKeyPermissionCheck.ReadSubTree);
                if (regkey == null) return false;
                // The default value is cast to string, so a non-string value throws and is caught
                // as "not associated".
                string currentValue = (string)regkey.GetValue("", "");

                if (currentValue != null)
                {
                    // remove quotes
                    currentValue = currentValue.Replace("\"", "");
                    // Quotes are removed first, so the stored value "\"path\" \"%1\"" matches by
                    // prefix. The comparison is case-sensitive.
                    if (currentValue.StartsWith(fullExecutablePath)) return true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
            finally
            {
                if (regkey != null) regkey.Close();
            }

            return false;
        }

        /// <summary>
        /// Writes the register to settings URL info.
        /// </summary>
        /// <param name="protocolName">Name of the protocol.</param>
        /// <param name="descriptiveName">Name of the descriptive.</param>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        /// <returns>True if success, else false.</returns>
        public static bool WriteRegisterToSettingsURLInfo(string protocolName, string descriptiveName, bool enable)
        {
            Trace.WriteLine("ApplicationSettings::WriteCallToSettings() : Start");
            RegistryKey urlkey = null;
            RegistryKey regkey = null;
            string execablePath = Application.ExecutablePath;
            Trace.WriteLine("Working with application path: " + execablePath);
            try
            {
                // set the combined byte buffer value for the EditFlags registry value.
                byte[] data = { 0x02, 0x00, 0x00, 0x00 };

                // create root url
                urlkey = Registry.ClassesRoot.CreateSubKey(protocolName);

                // set and edit root
                urlkey.SetValue("", descriptiveName);
                urlkey.SetValue("EditFlags", data, RegistryValueKind.Binary);
                
                // Allow browser to link to the application
                urlkey.SetValue("URL Protocol", "");

                // create root shell
                regkey = Registry.ClassesRoot.CreateSubKey(protocolName + @"\shell\open\command",
                    RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (enable)
                {
                    regkey.SetValue("", "\"" + execablePath + "\" \"%1\"", RegistryValueKind.String);
                }
                else
                {
                    // Disabling empties the command but keeps the keys, so the protocol stays
                    // registered with no handler.
                    regkey.SetValue("", "", RegistryValueKind.String); // remove
                }
                // The command key is closed here because regkey is reused for DefaultIcon. The
                // finally block closes only that last key.
                regkey.Close();

                // create defaulticon
                regkey = Registry.ClassesRoot.CreateSubKey(protocolName + @"\DefaultIcon");
                // ",0" picks the first icon resource of the executable.
                regkey.SetValue("", execablePath + ",0");
                Trace.WriteLine("ApplicationSettings::WriteCallToSettings() : End");
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                Trace.WriteLine(
                    "ApplicationSettings::WriteCallToSettings() : Ending, unable to complete operation");
            }
            finally
            {
                if (urlkey != null) urlkey.Close();
                if (regkey != null) regkey.Close();
            }

            Trace.WriteLine("ApplicationSettings::WriteCallToSettings() : End - Error writing values");
            return false;
        }

        #endregion

        /// <summary>
        /// Machine settings and the license share the CommonApplicationData folder. Only an admin
        /// is given the legacy copy-forward, because writing there may need elevation.
        /// </summary>
        private static readonly string MachineSettingsPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Contoso-Systems",
            "4059EE", "4059EE.config");

        private static readonly string LicensePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Contoso-Systems",
            "4059EE", "4059EE.licx");

        private static readonly object WriteLocker = new Object();

        /// <summary>
        /// The settings documents read by the last successful call to DocumentsFromXML.
        /// </summary>
        public static SettingsDocument[] LastLoadedSettings = null;

        #region Autostartup

        /// <summary>
        /// The name of the application.
        /// </summary>
        private static readonly string ApplicationAutoStartupKeyName = "4059EE";

        /// <summary>
        /// Determines whether [is auto startup application enabled].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is auto startup application enabled] otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAutoStartupApplicationEnabled()
        {
            // Get the exe path for debug
            string execablePath = Application.ExecutablePath;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
                if (regkey != null)
                {
                    string currentValue = (string)regkey.GetValue(ApplicationAutoStartupKeyName, "");
                    // Case-insensitive comparison against the stored path. Moving the executable
                    // makes this false until the value is written again.
                    return (string.Compare(execablePath, currentValue, true) == 0);
                }
            }
            catch (Exception ex)
            {
                Trace.Write("Error reading application auto startup value from registry: ");
                Trace.WriteLine(ex);
            }
            finally
            {
                if (regkey != null)
                {
                    regkey.Close();
                    regkey = null;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes if the application auto startup is enabled.
        /// </summary>
        /// <param name="enableAutoStartup">if set to <c>true</c> [enable auto startup].</param>
        /// <returns>
        /// True if success, else false.
        /// </returns>
        public static bool WriteAutoStartupApplicationEnabled(bool enableAutoStartup)
        {
            string execablePath = Application.ExecutablePath;
            RegistryKey regkey = null;
            try
            {
                regkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                // If the Run key is missing it is not created, and the method returns false.
                if (regkey != null)
                {
                    if (enableAutoStartup)
                        regkey.SetValue(ApplicationAutoStartupKeyName, execablePath, RegistryValueKind.String);
                    else
                    {
                        // With throwOnMissingValue false, removing an absent value still counts as
                        // success.
                        regkey.DeleteValue(ApplicationAutoStartupKeyName, false);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.Write("Error setting application auto startup value to registry: ");
                Trace.WriteLine(ex);
            }
            finally
            {
                if (regkey != null)
                {
                    regkey.Close();
                    regkey = null;
                }
            }
            return false;
        }

        #endregion
    }
}

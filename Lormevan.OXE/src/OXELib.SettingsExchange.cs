/*
 * Turns clicks on the status bar, soft keys and call queue into requests sent through abcaClient,
 * and exchanges settings documents with the host. When machine settings arrive or change and list
 * devices, the Abca settings are written to the registry if it is writable, and the client is
 * restarted. With one device it restarts on that device; with several, a picker chooses one. The
 * chosen device name is kept in a DefaultDevice.txt file, in deviceName and in
 * operatorEngine.OxeDevice. machineSettings and userSettings are fields shared by the receive,
 * change, migration and request paths below.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Controls.CallQueue;
using Lormevan.OXE.Dialogs;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.Controls;
using EldaNix.Operator.Interfaces.Enums;
using EldaNix.Operator.Interfaces.Features;
using EldaNix.Operator.Interfaces.Keyboard;
using EldaNix.Operator.Interfaces.Storage;
using EldaNix.Operator.Interfaces.ThirdParty;
using EldaNix.Operator.UnifiedDirectory;
using Lormevan.OXE.Controls.Settings;

namespace Lormevan.OXE
{
	public partial class OXELib : IPresenceProvider, IEldaNixBase, ISearchableDirectory, ICallhandler, IOperatorFeature, IDisposable
	{
		#region Event Handlers

		private void HandleStatusBarClick(object sender, EventArgs e)
		{
			ToolStripButton x = (ToolStripButton)sender;
			if (x == null) return;
			// Each hard-key item sends the Value of its StatusBarItemInfo tag, and an item with no
			// tag does nothing. The guide, service, plugin and mail items need no tag.
			switch (x.Name)
			{
				case "IMG_TRKRES":
					if (statusBarItems["IMG_TRKRES"].Tag != null)
						abcaClient.SendAbcaHardKeyInput(((StatusBarItemInfo)statusBarItems["IMG_TRKRES"].Tag).Value);
					break;
				case "IMG_VOLUP":
					if (statusBarItems["IMG_VOLUP"].Tag != null)
						abcaClient.SendAbcaHardKeyInput(((StatusBarItemInfo)statusBarItems["IMG_VOLUP"].Tag).Value);
					break;
				case "IMG_VOLDN":
					if (statusBarItems["IMG_VOLDN"].Tag != null)
						abcaClient.SendAbcaHardKeyInput(((StatusBarItemInfo)statusBarItems["IMG_VOLDN"].Tag).Value);
					break;
				case "IMG_MUTE":
					if (statusBarItems["IMG_MUTE"].Tag != null)
						abcaClient.SendAbcaHardKeyInput(((StatusBarItemInfo)statusBarItems["IMG_MUTE"].Tag).Value);
					break;
				case "IMG_LSPK":
					if (statusBarItems["IMG_LSPK"].Tag != null)
						abcaClient.SendAbcaHardKeyInput(((StatusBarItemInfo)statusBarItems["IMG_LSPK"].Tag).Value);
					break;
				case "IMG_HF":
					if (statusBarItems["IMG_HF"].Tag != null)
						abcaClient.SendAbcaHardKeyInput(((StatusBarItemInfo)statusBarItems["IMG_HF"].Tag).Value);
					break;
				case "IMG_GDE":
					abcaClient.SendAbcaSetGuideMode();
					break;
				case "IMG_SRV":
					abcaClient.SendAbcaSetServiceMode();
					break;
				case "IMG_PLUGIN":
					ToggleSignOff();
					break;
				case "IMG_USRMAIL":
					ShowIncomingMessage();
					break;
			}
		}

		private void HandleSoftKeyClick(object sender, EventArgs e)
		{
			ToolStripButton x = (ToolStripButton)sender;
			if (x == null) return;
			// SL pages back and stops at page 1, so page 3 becomes 2 and page 1 stays 1. SR has no
			// upper limit here. Both remap the keys afterwards.
			if (x.Name == "SL")
			{
				if (currentPage <= 1) currentPage = 1;
				else currentPage--;
				MapSoftKeys();
			}
			else if (x.Name == "SR")
			{
				currentPage++;
				MapSoftKeys();
			}
			else if (x.Tag is SKeyInfo)
			{
				SKeyInfo i = (SKeyInfo)x.Tag;
				Abca.Abca.T_SBC_FI_FUNCTION fn = i.KeyFunction;
				bool fake = i.IsFake;
				// Fake CALL and CANCEL keys are handled locally and never sent. A fake RELEASE
				// ends the call and is sent only if CheckCallWindowsBusy(false) returns true. Any
				// other fake function is sent like a real key.
				if (fake)
				{
					switch (fn)
					{
						case Abca.Abca.T_SBC_FI_FUNCTION.E_FI_CALL:
							TryMakeReservedCall();
							return;
						case Abca.Abca.T_SBC_FI_FUNCTION.E_FI_CANCEL:
							EndCurrentCall();
							return;
						case Abca.Abca.T_SBC_FI_FUNCTION.E_FI_RELEASE:
							EndCurrentCall();
							if (!CheckCallWindowsBusy(false)) return;
							break;
					}
				}
				LogInfo("OnSButton_Click()::Sending {0}", fn);
				abcaClient.SendAbcaFunction(fn);
				// Once the text-mail function is sent, a mini-message dialog opens, filled with
				// any call history lines. Its text is sent only if the dialog returns OK and the
				// text is not empty.
				if (fn == Abca.Abca.T_SBC_FI_FUNCTION.E_FI_TEXT_MAIL)
				{
					using (frmMiniMessage o = new frmMiniMessage(ref resources2))
					{
						o.StartPosition = FormStartPosition.CenterParent;
						o.ReplyLabelText = string.Empty;
						if (callHistoryLines != null && callHistoryLines.Count > 0) o.AddMiniMessages(callHistoryLines);
						if (o.ShowDialog() == DialogResult.OK)
						{
							string message = o.ToString();
							if (!string.IsNullOrEmpty(message))
							{
								abcaClient.SendAbcaMiniMessage(message);
							}
						}
					}
				}
			}
		}

		private void OnCallQueueItemActivated(object sender, ItemActivatedArgs e)
		{
			// Each queue window maps to a list: the left window to the next-call list, the right
			// window to heldListNumber and the held window to the hold list. The clicked row's
			// position is sent with it.
			switch (e.TargetWindow)
			{
				case CallQueueTargets.Left:
					abcaClient.SendAbcaAnswerSpecificCall(Abca.Abca.T_LIST_NUMBER.E_LIST_NEXT_CALL, e.Position);
					break;
				case CallQueueTargets.Right:
					abcaClient.SendAbcaAnswerSpecificCall(heldListNumber, e.Position);
					break;
				case CallQueueTargets.Held:
					abcaClient.SendAbcaAnswerSpecificCall(Abca.Abca.T_LIST_NUMBER.E_LIST_HOLD, e.Position);
					break;
			}
		}

		#endregion

		#region Private Methods

		private void ToggleSignOff()
		{
			// A true isCallBlocked means signing off. Only that direction asks the engine whether
			// it is safe, and a No answer cancels before anything is audited or sent.
			bool isDayModeOrigValue = this.isCallBlocked;
			if (isDayModeOrigValue)
			{
				if (!this.operatorEngine.IsSafeToSignOff(out string title, out string msg))
				{
					System.Diagnostics.Trace.WriteLine(title + ":" + msg);
					// ... if the switch state can't be confirmed, ask the user
					if (MessageBox.Show(msg, title, MessageBoxButtons.YesNo,
						MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
					{
						// ... if the user doesn't like this, cancel the request
						return;
					}
				}
			}
			operatorEngine.Audit(new EldaNix.Operator.Interfaces.AuditInfo
			{
				Context = "OxeLib",
				Type = EldaNix.Operator.Interfaces.Enums.AuditType.Change,
				Info = string.Format("Signing {0}", isCallBlocked ? "off" : "on")
			});
			// The day mode is the inverse of isCallBlocked, so a blocked state sends false and
			// audits "Signing off". isCallBlocked itself is not changed here.
			this.dayMode = !isCallBlocked;
			abcaClient?.SendAbcaSetDayMode(!isCallBlocked);
		}

		/// <inheritdoc />
		/// <summary>
		/// Load a set of shortcuts from the named export file. It does not automatically save the shortcuts.
		/// </summary>
		public bool LoadKeyboardSchemaFromFile(string targetPath)
		{
			LogVerbose("LoadKeyboardSchemaFromFile(), loading shortcuts from {0}", targetPath);
			// A failed import returns false before AddShortcuts, so the current shortcuts stay
			// unchanged.
			if (!ShortcutAction.ImportShortcutsFromFile(targetPath, this.SettingsDocumentName, out ShortcutAction[] shortcuts))
			{
				LogVerbose("Failed to import shortcuts");
				return false;
			}
			AddShortcuts(shortcuts);
			DoNothing();
			return true;
		}

		#endregion

		#region IEldaNixPublicInterface Implementation

		public bool OnActionNodeActivated(TreeNode activatedNode)
		{
			return true;
		}

		public void OnSettingsControlsChanged(IEnumerable<SettingsControlInfo> settingsControls)
		{
			// if we get nulled, we just skip out
			if (settingsControls == null) return;
			foreach (SettingsControlInfo info in settingsControls)
			{
				var ctrl = info.Control;
				if (ctrl is OXESystemSettings)
				{
					OXESystemSettings osc = (OXESystemSettings)ctrl;
					// The comparison runs before machineSettings is replaced, so it sees the old
					// values, or null if none were loaded. Any non-zero result means the Abca
					// settings differ.
					bool refreshMoveToDestination = CompareAbcaComSettings(machineSettings?.AbcaSettings, osc.Settings.AbcaSettings) != 0;
					machineSettings = osc.Settings;
					// The OpenTouch integration starts whenever a locator hostname is set, even
					// when that hostname did not change.
					if (!string.IsNullOrEmpty(machineSettings.OpenTouchSettings.LocatorHostname)) StartOpenTouchIntegration();
					if (refreshMoveToDestination)
					{
						int totalListCount = machineSettings?.AbcaSettings?.Devices?.Count ?? 0;
						if (totalListCount > 0)
						{
							if (AbcaComRegistry.CanWriteRegistry())
							{
								AbcaComRegistry.SaveSettings(machineSettings.AbcaSettings, out string _);
							}
							// A single device is restarted at once. With more than one, the picker
							// is modeless, so this returns straight away and the dialog's Ok
							// handler starts the chosen device later.
							switch (totalListCount)
							{
								case 1: // Restart now w/that device
									SettingsDeviceInfo device = machineSettings?.AbcaSettings?.Devices?.FirstOrDefault();
									if (device != null)
									{
										abcaClient.Restart(device.Device, device.Hosts);
									}
									break;
								case int x when x > 1: // Throw dialog
									SelectDevice(false);
									break;
							}
						}
					}
				}
				else if (ctrl is OXEUserSettings)
				{
					// The new user settings are applied again: search, shortcuts, and the CGI call
					// server. That server runs only when enabled and the engine is not
					// multi-instance.
					OXEUserSettings oxs = (OXEUserSettings)ctrl;
					userSettings = oxs.Settings;
					SearchEnabled = userSettings.OptSearchEnabled;
					AddShortcuts(userSettings.KeyboardShortCuts.ToArray());
					SetCGIMakeCallServerState(userSettings.OptCgi && !this.operatorEngine.IsMultiInstance);
				}
			}
		}
		
		public void OnReceiveUserSettings(EldaNix.Operator.Interfaces.Storage.SettingsDocument savedSettings)
		{
			try
			{
				LogInfo("OnReceiveUserSettings()");
				this.LoadSearchSetting();
				// A null document is swapped for an empty one, so the settings are built from no
				// elements rather than failing. The search setting is loaded first, and the call
				// history is loaded before the list is refreshed.
				this.userSettings = OxeUserSettings.FromSettingsDocument(savedSettings
					?? new EldaNix.Operator.Interfaces.Storage.SettingsDocument(this.SettingsDocumentName, Array.Empty<SettingsElement>(), false
					));
				SearchEnabled = userSettings.OptSearchEnabled;
				this.AddShortcuts(userSettings.KeyboardShortCuts.ToArray());
				this.LoadCallHistory();
				this.RefreshCallHistoryList();
				SetCGIMakeCallServerState(userSettings.OptCgi && !this.operatorEngine.IsMultiInstance);
				
				// if we don't have any settings, show the settings window.
				bool hasServerSettings = machineSettings.AbcaSettings != null && machineSettings.AbcaSettings.Devices.Count > 0;
				
				// This reads machineSettings, which OnReceiveMachineSettings sets. With no
				// devices, the host's settings dialog opens so a server can be entered.
				if (!hasServerSettings)
				{
					this.operatorEngine.StartSettingsDialog();
				}
			}
			catch (System.Exception ex)
			{
				// An exception here is logged and not rethrown, so any steps after the failing one
				// are skipped.
				this.LogException(ex);
			}
		}

		public void OnReceiveMachineSettings(EldaNix.Operator.Interfaces.Storage.SettingsDocument savedSettings)
		{
			// Settings are built from the document together with the Abca settings read from the
			// registry. A null document becomes an empty one named after OxeMachineSettings, not
			// SettingsDocumentName.
			this.machineSettings = OxeMachineSettings.FromSettingsDocument(savedSettings ?? new EldaNix.Operator.Interfaces.Storage.SettingsDocument(nameof(OxeMachineSettings), Array.Empty<SettingsElement>(), false), AbcaComRegistry.LoadSettings());
			if (!string.IsNullOrEmpty(machineSettings.OpenTouchSettings.LocatorHostname)) StartOpenTouchIntegration();
			int serverListCount = machineSettings?.AbcaSettings?.Devices?.Count ?? 0;
			if (serverListCount > 0)
			{
				if (AbcaComRegistry.CanWriteRegistry())
				{
					AbcaComRegistry.SaveSettings(machineSettings.AbcaSettings, out string _);
				}
				// Unlike the settings-change path, any count above one opens the picker modally,
				// so the choice is made, and the chosen device started, before the method returns.
				switch (serverListCount)
				{
					case 1:
						SettingsDeviceInfo device = machineSettings.AbcaSettings.Devices.FirstOrDefault();
						if (device != null)
						{
							abcaClient.Restart(device.Device, device.Hosts);
						}
						break;
					default:
						// The restart is skipped if the picker was cancelled (null) or returned a
						// device with an empty name.
						SettingsDeviceInfo chosen = SelectDevice(true);
						if (!string.IsNullOrEmpty(chosen?.Device))
						{
							abcaClient.Restart(chosen.Device, chosen.Hosts);
						}
						break;
				}
			}
		}

		/// <summary>
		/// With timeoutEnabled the picker is modal and the returned device is the one chosen, or
		/// null on cancel. Otherwise the dialog is shown modeless, so the method returns a new
		/// empty SettingsDeviceInfo at once and the Ok handler saves and starts the device later.
		/// </summary>
		private SettingsDeviceInfo SelectDevice(bool timeoutEnabled = false)
		{
			// This local variable is captured by both inner functions, so whatever they assign is
			// what gets returned.
			var d = new SettingsDeviceInfo();
			void showDialog()
			{
				using (var o = new Lormevan.OXE.Dialogs.frmDeviceSelectionDialog())
				{
					o.ApplicationStartupContext = true;
					o.StartPosition = FormStartPosition.CenterParent;
					// The device stored in DefaultDevice.txt is passed in to be preselected.
					o.SetDevices(machineSettings.AbcaSettings.Devices, ReadDefaultDevice());
					if (o.ShowDialog(mainForm) == DialogResult.OK)
					{
						d = o.SelectedDevice;
						if (d != null) SaveDefaultDevice(d.Device);
					}
					else
					{
						// A cancelled or closed modal picker yields null, which callers treat as
						// no selection.
						d = null;
					}
				}
			}
			void showDialogAsync()
			{
				// The dialog is kept in the deviceDialog field, because the Ok handler reads
				// SelectedDevice from it after this method has returned.
				this.deviceDialog = new Lormevan.OXE.Dialogs.frmDeviceSelectionDialog()
				{
					ApplicationStartupContext = false,
					StartPosition = FormStartPosition.CenterScreen
				};
				// This lambda runs after SelectDevice has returned, so setting d here never
				// reaches the caller; the chosen device is saved and started here.
				this.deviceDialog.Ok += (s, et) =>
				{
					d = this.deviceDialog.SelectedDevice;
					if (d != null)
					{
						SaveDefaultDevice(d.Device);
						abcaClient.Restart(d.Device, d.Hosts);
					}
				};
				this.deviceDialog.SetDevices(machineSettings.AbcaSettings.Devices, ReadDefaultDevice());
				this.deviceDialog.Show(mainForm);
			}
			if (timeoutEnabled)
			{
				showDialog();
			}
			else
			{
				showDialogAsync();
			}
			return d;
		}

		private string ReadDefaultDevice()
		{
			string targetPath = "DefaultDevice.txt";
			// The main file is read first. Only when it yields nothing does the fallback look for
			// a file of the same name in isolated storage.
			string data = this.operatorEngine.ReadFileFromDisk(targetPath, true);
			if (string.IsNullOrEmpty(data))
			{
				try
				{
					string path = this.operatorEngine.GetIsolatedStorageFiles(targetPath, true)
						.FirstOrDefault();
					if (!string.IsNullOrEmpty(path))
					{
						data = File.ReadAllText(path);
						if (!string.IsNullOrEmpty(data))
						{
							// A value found through the fallback is written back through
							// SaveDefaultDevice, so later reads find it by the first path. This
							// also sets deviceName and OxeDevice while only reading.
							SaveDefaultDevice(data);
						}
					}
				}
				catch
				{
					// Do nothing
				}
			}
			// Any error in the fallback is ignored, and whatever the first read returned is passed
			// on, possibly null or empty.
			return data;
		}

		private void SaveDefaultDevice(string deviceName)
		{
			string targetPath = "DefaultDevice.txt";
			// The name is set on both the engine and this class before it is written, so both hold
			// it even if the write does not succeed.
			this.operatorEngine.OxeDevice = this.deviceName = deviceName;
			this.operatorEngine.WriteFileToDisk(targetPath, deviceName, true);
		}

		#endregion

		#region IEldaNixMigration Implementation

		public List<EldaNix.Operator.Interfaces.Storage.SettingsDocument> OnReceiveSettingsForMigration(List<EldaNix.Operator.Interfaces.Storage.SettingsDocument> machineSettings, List<EldaNix.Operator.Interfaces.Storage.SettingsDocument> userSettings)
		{
			// Only the user list is searched and changed; the machine list is never touched or
			// returned.
			if (userSettings != null)
			{
				try
				{
					EldaNix.Operator.Interfaces.Storage.SettingsDocument legacySettings =
						userSettings.FirstOrDefault(IsSettingsDocument);
					if (legacySettings != null)
					{
						// The legacy document is migrated into both the machine and user settings
						// fields. The parameters share those fields' names, so "this." is needed
						// to reach the fields.
						OxeMachineSettings.MigrateFromSettingsDocument(ref legacySettings, ref this.machineSettings);
						OxeUserSettings.MigrateFromSettingsDocument(ref legacySettings, ref this.userSettings);
						EldaNix.Operator.Interfaces.Storage.SettingsDocument migrated = OxeUserSettings.CreateSettingsDocument(SettingsDocumentName, this.userSettings);
						// The legacy document is replaced by one named SettingsDocumentName. An
						// exception before this point leaves the list as it was, though the fields
						// may already be partly migrated.
						userSettings.Remove(legacySettings);
						userSettings.Add(migrated);
					}
				}
				catch (Exception ex)
				{
					LogInfo("Error migrating settings! {0}", ex.Message);
				}
			}
			return userSettings;
		}

		public EldaNix.Operator.Interfaces.Storage.SettingsDocument OnRequestUserSettings(bool isClosing)
		{
			// isClosing is not used, so closing and non-closing requests produce the same
			// document.
			return OxeUserSettings.CreateSettingsDocument(this.SettingsDocumentName, this.userSettings);
		}

		public EldaNix.Operator.Interfaces.Storage.SettingsDocument OnRequestMachineSettings(bool isClosing)
		{
			return OxeMachineSettings.CreateSettingsDocument(this.SettingsDocumentName, this.machineSettings);
		}
		#endregion
	}
}

/*
 * Downloads a fixed set of switch files (MSG, EXT, GSVC, GUID, MESS, RDV) block by block through
 * the ABCA client into a local OXEFiles store, then reloads the data that depends on each file;
 * the same partial class also fills the call history list, sends name searches, sorts shortcuts
 * and handles keyboard schema dialogs. ResetDownloadState or ScheduleMessageDownloads fill
 * pendingDownloads, and ProcessDownloadQueue takes the first name and passes it to StartDownload,
 * which sends a start request. HandleDownloadInfo reacts to each reply, appends block text to
 * currentStatus, writes and reloads the finished file, and calls ProcessDownloadQueue again. The
 * chain repeats until the queue is empty, and then the connection state and sign-on steps run. The
 * chain shares currentFileName, currentStatus, downloadType, downloadProgressBar,
 * connectionSuspended and failureCount.
 */
namespace Lormevan.OXE
{
    using CallHistory;

    using EldaNix.Operator.Interfaces;
    using EldaNix.Operator.Interfaces.Enums;
    using EldaNix.Operator.Interfaces.Keyboard;
    using EldaNix.Operator.Interfaces.Storage;
    using EldaNix.Operator.Interfaces.ThirdParty;
    using EldaNix.Operator.UnifiedDirectory.Search;
    using EldaNix.Windows.Forms;
    using EldaNix.Windows.Forms.Dialogs;
    using EldaNix.Windows.Forms.Lists;
    using EldaNix.Windows.Forms.Rendering;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// An evolved OXE-library
    /// </summary>
    public partial class OXELib : IPresenceProvider
    {
        /// <summary>
        /// Runs once, before the type is first used, and sets all four shared index fields to -1.
        /// </summary>
        static OXELib()
        {
            InvalidIndexOne = -1;
            InvalidIndexTwo = -1;
            InvalidIndexThree = -1;
            InvalidIndexFour = -1;
        }

        /// <summary>
        /// Logs the provided list of call history entries
        /// </summary>
        /// <param name="callHistoryEntries">The call history entries to log</param>
        private void LogCallHistory(IEnumerable<CallHistoryEntry> callHistoryEntries)
        {
            // Logs every entry it is given through its ToString, with no filtering, and enumerates
            // the sequence once.
            foreach (var entry in callHistoryEntries)
            {
                LogInfo("Entry: {0}", entry.ToString());
            }
        }

        /// <summary>
        /// Determines if the provided entry should be shown
        /// </summary>
        /// <param name="entry">The call history entry</param>
        /// <returns>True if the entry should be shown</returns>
        private bool IsValidCallEntry(CallHistoryEntry entry)
        {
            // A null entry is rejected first, so the property reads below never see null.
            if (entry == null)
            {
                return false;
            }

            // Unknown and plain Call types are never shown; only the typed incoming, missed,
            // outgoing and push entries pass.
            if (entry.CallType == PhoneListItem.PhoneListCallType.Unknown || entry.CallType == PhoneListItem.PhoneListCallType.Call)
            {
                return false;
            }

            // The null-conditional reads make a missing Called or Caller party count as blank. The
            // entry is rejected only when all four name and number fields are null, empty or
            // whitespace; a caller number alone is enough to keep it.
            if (string.IsNullOrWhiteSpace(entry.Called?.Name) && string.IsNullOrWhiteSpace(entry.Called?.Number) &&
                string.IsNullOrWhiteSpace(entry.Caller?.Name) && string.IsNullOrWhiteSpace(entry.Caller?.Number))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps a call type to its list image index: Incoming 0, Missed 1, Outgoing 2, Push 3. Any
        /// other type gets -1.
        /// </summary>
        private static int CallTypeToIndex(PhoneListItem.PhoneListCallType callType)
        {
            switch (callType)
            {
                case PhoneListItem.PhoneListCallType.IncomingCall: return 0;
                case PhoneListItem.PhoneListCallType.MissedCall: return 1;
                case PhoneListItem.PhoneListCallType.OutgoingCall: return 2;
                case PhoneListItem.PhoneListCallType.Push: return 3;
                default: return -1;
            }
        }

        /// <summary>
        /// Rebuilds the call history group from GetRecentCalls, turning each kept entry into a
        /// PhoneListItem.
        /// </summary>
        private void RefreshCallHistoryList()
        {
            var accepedItems = new List<PhoneListItem>();
            // pendingItems is the group's own item collection, so clearing it empties the
            // displayed list before the new entries are built.
            var pendingItems = phoneListGroup.Items;
            pendingItems.Clear();
            var entries = GetRecentCalls();

            // Incoming and missed entries take their text from the Caller party, and outgoing and
            // push entries take it from Called. Any other type keeps empty name and number and is
            // dropped by the check below.
            foreach (var item in entries)
            {
                var name = string.Empty;
                var number = string.Empty;
                var imageIndex = CallTypeToIndex(item.CallType);
                switch (item.CallType)
                {
                    case PhoneListItem.PhoneListCallType.IncomingCall:
                    case PhoneListItem.PhoneListCallType.MissedCall:
                        // Within the shared incoming/missed branch, only missed calls consult the
                        // setting; incoming calls are always kept.
                        if (item.CallType.Equals(PhoneListItem.PhoneListCallType.MissedCall))
                        {
                            if (!userSettings.OptSaveMissedCalls)
                            {
                                continue;
                            }
                        }

                        name = item.Caller.Name;
                        number = item.Caller.Number;
                        break;
                    case PhoneListItem.PhoneListCallType.OutgoingCall:
                    case PhoneListItem.PhoneListCallType.Push:
                        name = item.Called.Name;
                        number = item.Called.Number;
                        break;
                }

                // This check runs before trimming, so a whitespace-only name passes here and ends
                // up as an empty Name on the item.
                if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(number))
                {
                    continue;
                }

                // Tag keeps the source CallHistoryEntry, so code that handles a list item can
                // reach the full entry.
                var li = new PhoneListItem
                {
                    ImageIndex = imageIndex,
                    Date = item.TimeStamp,
                    CallType = item.CallType,
                    Name = (name ?? string.Empty).Trim(),
                    Number = (number ?? string.Empty).Trim(),
                    Entity = item.Entity.Trim(),
                    Tag = item
                };

                accepedItems.Add(li);
            }

            // With nothing accepted, the group is left empty because it was already cleared above.
            if (!accepedItems.Any())
            {
                return;
            }

            phoneListGroup.Items.AddRange(accepedItems);
        }

        /// <summary>
        /// Sends a by-name call request and returns true only when the client reports the request
        /// as sent. Any exception, including one from a null value, is logged and gives false.
        /// </summary>
        private bool SearchCallByName(string value)
        {
            try
            {
                // Values shorter than two characters are not searched; for example, "a" returns
                // false without any request.
                if (value.Length >= 2)
                {
                    // Split the value by whitespaces...
                    var splitTest = value.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // When first names are searched first, a single word is not enough. For
                    // example, "ab" splits into one token and returns false, while "ab cd" splits
                    // into two and goes on to the search.
                    if (splitTest.Length == 1 && SearchByFirstnameFirst)
                        return false;

                    DebugOutput(LogLevels.Information, "CallByName()::>{0}<, ByFirstName: {1}", value, SearchByFirstnameFirst);

                    // The text is parsed as a local directory search, and the parsed search is
                    // sent with the current messageFlags value.
                    var search = new UnifiedDirectorySearchParser().Parse(value, WellKnownSearchType.LocalDirectory);
                    if (abcaClient.SendAbcaCallByName(search, messageFlags, SearchByFirstnameFirst))
                    {
                        // messageFlags advances only after a successful send, so each sent request
                        // carries a new value.
                        messageFlags++;
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }

            return false;
        }

        /// <summary>
        /// Gets the language specific and translated Shortcuts (by name)
        /// </summary>
        public ShortcutAction[] GetTranslatedShortcuts()
        {
            // Descriptions are refreshed before sorting so the order follows the current-language
            // text. The sort changes the settings list in place, and the caller receives a
            // separate array built from it.
            UpdateShortcutDescriptions();
            userSettings.KeyboardShortCuts.Sort(CompareByDescription);
            return userSettings.KeyboardShortCuts.ToArray();
        }

        /// <summary>
        /// Validates if a specific file exist in the file store
        /// </summary>
        /// <param name="fileName">The file to check</param>
        /// <returns>true if it exist</returns>
        private bool FileExistsInStore(string fileName)
        {
            try
            {
                // Asks the operator engine for files matching fileName in the OXEFiles folder. Any
                // match counts as existing, and an error is logged and counts as absent.
                var fileList = operatorEngine.GetFiles("OXEFiles", fileName, false, true);
                return fileList.Any();
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Validates if the store is complete
        /// </summary>
        /// <returns>true if complete</returns>
        private bool ValidateEntireStore()
        {
            // EXT, GUID, MESS and RDV must always be present; a missing file stops the check at
            // the first gap.
            LogVerbose("ValidateEntireStore()");

            if (!FileExistsInStore("EXT")) return false;
            if (!FileExistsInStore("GUID")) return false;
            if (!FileExistsInStore("MESS")) return false;
            if (!FileExistsInStore("RDV")) return false;

            // ResetDownloadState clears includeSystemFiles, so after a full reset GSVC and MSG are
            // required too.
            if (!includeSystemFiles)
            {
                if (!FileExistsInStore("GSVC")) return false;
                if (!FileExistsInStore("MSG")) return false;
            }

            LogVerbose("ValidateEntireStore():: All good...");
            return true;
        }

        /// <summary>
        /// Reads a file from the file store and returns it as lines
        /// </summary>
        /// <param name="fileName">The file to read</param>
        /// <returns>The files lines</returns>
        internal string[] ReadFileLines(string fileName)
        {
            try
            {
                // Empty or missing content and any exception all give null rather than an empty
                // array, so callers must test for null.
                var fileContents = ReadFileText(fileName);
                if (string.IsNullOrEmpty(fileContents))
                {
                    return null;
                }

                // CRLF, CR and LF each end one line; empty entries are kept as they appear.
                return fileContents.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a file from the file store and returns it as string
        /// </summary>
        /// <param name="fileName">The file to read</param>
        /// <returns>The file as string</returns>
        private string ReadFileText(string fileName)
        {
            try
            {
                // Reads OXEFiles\fileName through the operator engine and turns an empty result
                // into null, so callers only have to test for null.
                var fileContents = operatorEngine.ReadFileFromDisk(Path.Combine("OXEFiles", fileName), true);
                if (string.IsNullOrEmpty(fileContents))
                {
                    return null;
                }

                return fileContents;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// writes a file to the file store.
        /// </summary>
        /// <param name="fileName">File to write</param>
        /// <returns>true if success</returns>
        private bool WriteFileToStore(string fileName)
        {
            // The text written is currentStatus, the text built up from the downloaded blocks, and
            // not anything passed in. It must therefore be called after the last block has been
            // appended.
            LogVerbose("WriteToFileStore()::{0}", fileName);

            try
            {
                return operatorEngine.WriteFileToDisk(Path.Combine("OXEFiles", fileName), currentStatus, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes a file from the filestore
        /// </summary>
        /// <param name="fileName">The file to delete</param>
        /// <returns>Returns true on success</returns>
        private bool DeleteFileFromStore(string fileName)
        {
            // Deletes a single named file by passing exceptMSG as false.
            return DeleteStoreFiles(fileName, false);
        }

        /// <summary>
        /// Deletes a file from the filestore
        /// </summary>
        /// <param name="fileName">The file to delete</param>
        /// <param name="exceptMSG">Tells if all files should be deleted except MSG-files</param>
        /// <returns>Returns true on success</returns>
        private bool DeleteStoreFiles(string fileName, bool exceptMSG)
        {
            try
            {
                // The log names the target: an empty fileName shows as ALL FILES, or as ALL FILES
                // EXCEPT MSG when exceptMSG is set.
                LogVerbose("DeleteFileFromStore()::{0}",
                           string.IsNullOrEmpty(fileName) ?
                            exceptMSG ?
                            "ALL FILES EXCEPT MSG" : "ALL FILES" : fileName);
                // Deletion works on a fixed folder under the user's application data, while the
                // existence test below goes through the operator engine.
                var sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "NorthwindTelecom", "4059EE", "OXEFiles");

                // A missing folder counts as success, since there is nothing to delete.
                if (!Directory.Exists(sFolder))
                {
                    return true;
                }

                // An empty fileName empties the whole folder. With exceptMSG set, any entry whose
                // full path ends in MSG is kept.
                if (string.IsNullOrEmpty(fileName))
                {
                    var files = Directory.GetFiles(sFolder);
                    if (files.Any())
                    {
                        foreach (var file in files)
                        {
                            if (exceptMSG && file.EndsWith("MSG"))
                            {
                                continue;
                            }

                            File.Delete(file);
                        }
                    }

                    return true;
                }

                // A named file that the store does not report gives false, and nothing is deleted.
                if (!FileExistsInStore(fileName))
                {
                    return false;
                }

                fileName = Path.Combine(sFolder, fileName);
                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tells if the specified file (by filename, fileName) is equal to the supplied file (fileBuf) 
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="fileBuf">Bytes to match against fileName</param>
        /// <returns>True - if file (fileName) exists and supplied file bytes are equal</returns>
        private bool IsFileIdentical(string fileName, byte[] fileBuf)
        {
            // Only the first fileBuf.Length bytes of the local file are compared, so a local file
            // that begins with the same bytes counts as identical. HandleDownloadInfo passes the
            // first downloaded block here to decide whether a stored file is still current.
            try
            {
                var sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "NorthwindTelecom", "4059EE", "OXEFiles");
                fileName = Path.Combine(sFolder, fileName);
                if (File.Exists(fileName))
                {
                    var data = new byte[fileBuf.Length];
                    using (FileStream f = File.OpenRead(fileName))
                    {
                        // A single Read call fills the buffer, and its return count is not
                        // checked. Bytes it does not fill keep their zero value and are compared
                        // as zero.
                        f.Read(data, 0, data.Length);
                        for (int i = 0; i < data.Length; i++)
                        {
                            if (data[i] != fileBuf[i])
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// parses the extension-file
        /// </summary>
        /// <returns>true on success</returns>
        public bool ParseExtensionFile()
        {
            LogVerbose("ParseExtensionFile()");

            // Returns false when EXT is missing, unreadable, or has no positive count on its first
            // line.
            if (FileExistsInStore("EXT"))
            {
                var fileData = ReadFileLines("EXT");
                if (fileData != null && fileData.Length > 0)
                {
                    int noOfResItems = 0;
                    if (int.TryParse(fileData[0].Trim(), out noOfResItems) && noOfResItems > 0)
                    {
                        try
                        {
                            // A count larger than the number of lines returns false before
                            // deviceNames is replaced.
                            if (noOfResItems > fileData.Length)
                            {
                                return false;
                            }

                            deviceNames = new Dictionary<int, string>();
                            for (int i = 0; i < noOfResItems; i++)
                            {
                                // Only the first space-separated token of each entry line is used,
                                // and it is kept only when it starts with a letter.
                                string[] splitTest =
                                    fileData[i + 1].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                if (splitTest != null && splitTest.Length > 0)
                                {
                                    if (!string.IsNullOrEmpty(splitTest[0]) && char.IsLetter(splitTest[0][0]))
                                    {
                                        if (!deviceNames.ContainsKey(i))
                                            deviceNames.Add(i, splitTest[0].Trim());
                                    }
                                }
                            }

                            // Success needs at least one device name. Keys are the zero-based
                            // entry positions, so skipped lines leave gaps in the keys.
                            return deviceNames.Count > 0;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// sets up the full list of files to download
        /// </summary>
        private void ResetDownloadState()
        {
            // A full reset queues all six files with MSG first, and makes ValidateEntireStore
            // require all six again.
            includeSystemFiles = false;
            SetDownloadQueue(new[] { "MSG", "EXT", "GSVC", "GUID", "MESS", "RDV" });
        }

        /// <summary>
        /// setups file download list
        /// </summary>
        /// <param name="tables">list of files to download</param>
        private void SetDownloadQueue(string[] tables)
        {
            // Replaces the queue rather than appending to it, so any files still waiting are
            // dropped.
            pendingDownloads.Clear();
            pendingDownloads.AddRange(tables);
        }

        /// <summary>
        /// Ensures that the we start by reload the MSG-file and the GSVC-file
        /// </summary>
        private void ScheduleMessageDownloads()
        {
            // includeSystemFiles set to true makes ValidateEntireStore skip the GSVC and MSG
            // checks, because those two are deleted just below and downloaded again.
            includeSystemFiles = true;
            // The local MSG and GSVC are removed before they are queued, so both are downloaded
            // fresh after a language change.
            var msgFileExist = DeleteFileFromStore("MSG");
            DeleteFileFromStore("GSVC");
            SetDownloadQueue(new[] { "MSG", "GSVC" });
        }

        /// <summary>
        /// Continues handling of downloaded file of type x
        /// </summary>
        private void ProcessDownloadQueue()
        {
            try
            {
                // Each call starts at most one file and removes it from the queue. The next call
                // comes from HandleDownloadInfo when that file finishes, is skipped or fails.
                if (pendingDownloads.Count > 0)
                {
                    string s = pendingDownloads[0];
                    StartDownload(s);
                    pendingDownloads.RemoveAt(0);
                    return;
                }

                // Reached only when the queue is empty: the connection state is refreshed and BLF
                // monitoring starts if it is wanted but not yet running.
                UpdateConnectionState(false);
                if (isMonitoring && !isBlfEnabled)
                {
                    StartBlfMonitoring();
                }

                // Signing on needs a live, unblocked connection. The first branch covers automatic
                // sign-on at start; the second covers recovery when the option is set and the day
                // mode flag is on. Both write an audit record before sending day mode.
                if (isConnected && !isCallBlocked)
                {
                    if (!isAlreadySignedOn && userSettings.OptAutoSignOn)
                    {
                        operatorEngine.Audit(new AuditInfo { Context = "OxeLib", Type = AuditType.Connect, Info = "Signing on at application start" });
                        abcaClient.SendAbcaSetDayMode(true);
                    }
                    else if (userSettings.OptAutoSignOnOnError && dayMode)
                    {
                        operatorEngine.Audit(new AuditInfo { Context = "OxeLib", Type = AuditType.Connect, Info = "Signing on at abc-a connection recovery" });
                        abcaClient.SendAbcaSetDayMode(true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Downloads a specific file. When the file has been completed <see cref="ProcessDownloadQueue"/> will be called...
        /// </summary>
        /// <param name="fileOrGroup">File to download</param>
        private void StartDownload(string fileOrGroup)
        {
            // currentFileName and currentStatus are reset here because HandleDownloadInfo appends
            // to currentStatus and keys every later step on currentFileName.
            currentFileName = fileOrGroup;
            currentStatus = string.Empty;
            // EXT maps to the extension type, MSG to mini messages, GUID, MESS and RDV to the
            // plain file type, and GSVC to the string table type.
            switch (fileOrGroup)
            {
                case "EXT":
                    downloadType = Abca.Abca.T_DL_DOWNLOAD_TYPE.E_DL_EXTENSION;
                    break;

                case "MSG":
                    downloadType = Abca.Abca.T_DL_DOWNLOAD_TYPE.E_DL_SYS_MINI_MSG;
                    break;

                case "GUID":
                case "MESS":
                case "RDV":
                    downloadType = Abca.Abca.T_DL_DOWNLOAD_TYPE.E_DL_FILE;
                    break;

                case "GSVC":
                    downloadType = Abca.Abca.T_DL_DOWNLOAD_TYPE.E_DL_TAB_STRINGS;
                    break;

                default:
                    // An unknown name returns without logging or sending a request.
                    return;
            }

            LogVerbose("Start downloading {0} of type {1}", fileOrGroup, downloadType);
            abcaClient.SendAbcaDownLoadStartRequest(downloadType, fileOrGroup);
        }

        /// <summary>
        /// Handles an ABCA alarm
        /// </summary>
        /// <param name="alarm">upon this alarm</param>
        private void HandleAlarm(Abca.Abca.TABCA_ALARM alarm)
        {
            // Only a new-language alarm acts; every other alarm type is ignored.
            if (alarm.AlarmType != Abca.Abca.TABCA_ALARM.T_AT_ALARM_TYPE.E_AT_NEW_LANG)
            {
                return;
            }

            // The queue must be filled before it is processed, so MSG is requested first.
            ScheduleMessageDownloads();
            ProcessDownloadQueue();
        }

        /// <summary>
        /// handles the download progress and download failures
        /// </summary>
        /// <param name="info">to compile good error message.
        /// Tells why no download</param>
        private void HandleDownloadInfo(Abca.Abca.DOWNLOAD_INFO info)
        {
            // Normal case
            if (info.Cause == Abca.Abca.T_C_CAUSE.E_C_NORMAL)
            {
                // The start response only opens a download when the switch reports at least one
                // block; a zero-block response moves straight on to the next queued file.
                if (info.Msg == Abca.Abca.TABCA_MESSAGES.M_DOWNLOAD_START_ACK && info.TotalBlocks > 0)
                {
                    // We got data so start downloading...
                    #region Received OXE download response

                    downloadProgressBar = new ToolStripProgressBar();
                    // The bar counts blocks: blocks are numbered from 0, so the last one is
                    // TotalBlocks - 1, which matches the completion test further down.
                    downloadProgressBar.Minimum = 0;
                    downloadProgressBar.Maximum = info.TotalBlocks;
                    downloadProgressBar.ToolTipText = string.Format(resources2.GetString("DownloadProgressBar.ToolTipText"), currentFileName);

                    operatorEngine.RegisterStatusbarItem(downloadProgressBar, retryCount);
                    // connectionSuspended stays true while a download runs. Every path that
                    // removes the bar sets it back to false.
                    connectionSuspended = true;
                    UpdateConnectionState(false);
                    // Block 0 is requested first; each data reply then asks for the next block
                    // number.
                    abcaClient.SendAbcaDownloadDataRequest(0);

                    #endregion
                }
                else
                {
                    // A start reply with zero blocks has nothing to fetch, so the next queued file
                    // starts at once.
                    if (info.Msg == Abca.Abca.TABCA_MESSAGES.M_DOWNLOAD_START_ACK)
                    {
                        ProcessDownloadQueue();
                        return;
                    }

                    #region Download blocks of data...

                    // Data replies that arrive with no active bar, for example after a download
                    // was stopped early, are ignored.
                    if (downloadProgressBar != null)
                    {
                        // We are downloading...
                        if (info.Msg == Abca.Abca.TABCA_MESSAGES.M_DOWNLOAD_DATA_ACK)
                        {
                            // The first block is where the local copy is checked. MSG heads both
                            // queues, so when it starts, an incomplete store is wiped entirely and
                            // every file comes down again.
                            if (info.BlockNumber == 0)
                            {
                                if (currentFileName == "MSG")
                                {
                                    if (!ValidateEntireStore())
                                    {
                                        DeleteFileFromStore(string.Empty);
                                    }
                                }
                                else if (FileExistsInStore(currentFileName))
                                {
                                    LogVerbose("File already exist, checking compatibility...");

                                    // If the stored file begins with this first block, the stored
                                    // copy is kept and the rest of the download is skipped.
                                    if (IsFileIdentical(currentFileName, info.Data))
                                    {
                                        LogVerbose("File is compatible, cancelling download...");

                                        #region File is completed upon one block so complete it!

                                        // This teardown matches the completion path, except that
                                        // nothing is written, because the stored file is kept.
                                        operatorEngine.RemoveStatusbarItem(downloadProgressBar);
                                        downloadProgressBar.Dispose();
                                        downloadProgressBar = null;
                                        connectionSuspended = false;
                                        abcaClient.SendAbcaDownLoadStopRequest(downloadType);
                                        // An unchanged GSVC also reloads the function ids and
                                        // clears the queue. For example, in the full order MSG,
                                        // EXT, GSVC, GUID, MESS, RDV, the last three are then not
                                        // fetched in that round.
                                        if (currentFileName == "GSVC")
                                        {
                                            LoadOxeWindowTexts();
                                            GetMiniMessageFunctionId();
                                            GetAppointmentFunctionId();
                                            GetGuideServiceFunctionIds();
                                            pendingDownloads.Clear();
                                        }
                                        else if (currentFileName == "EXT")
                                        {
                                            if (ParseExtensionFile())
                                            {
                                                foreach (var kv in deviceNames)
                                                    LogVerbose("FileDefs:{0}:{1}", kv.Key, kv.Value);
                                            }
                                        }

                                        ProcessDownloadQueue();
                                        return;

                                        #endregion
                                    }

                                    LogVerbose("File is not compatible, deleting local file(s) and continuing download...");

                                    #region Remove file from file-store and continue download...
                                    // A changed EXT wipes every stored file except MSG; any other
                                    // changed file removes only itself before the download
                                    // continues.
                                    if (currentFileName == "EXT") DeleteStoreFiles(string.Empty, true);
                                    else DeleteFileFromStore(currentFileName);
                                    #endregion
                                }
                            }

                            // Completion test: with TotalBlocks 3, blocks 0, 1 and 2 arrive, and
                            // block 2 meets 2 >= 3 - 1.
                            if (info.BlockNumber >= downloadProgressBar.Maximum - 1)
                            {
                                #region File is complete...

                                // The stop request goes out first; then the final block is
                                // appended and the whole text is written.
                                abcaClient.SendAbcaDownLoadStopRequest(downloadType);
                                operatorEngine.RemoveStatusbarItem(downloadProgressBar);
                                downloadProgressBar.Dispose();
                                downloadProgressBar = null;
                                connectionSuspended = false;
                                currentStatus += Abca.Abca.FileEncoding.GetString(info.Data);
                                if (WriteFileToStore(currentFileName))
                                {
                                    // Each file reloads the data that depends on it. If the write
                                    // fails, nothing is reloaded, but the queue still moves on.
                                    switch (currentFileName)
                                    {
                                        case "EXT":
                                            if (ParseExtensionFile())
                                            {
                                                foreach (var kv in deviceNames)
                                                    LogVerbose("FileDefs:{0}:{1}", kv.Key, kv.Value);
                                            }
                                            break;
                                        case "GSVC":
                                            LoadOxeWindowTexts();
                                            GetGuideServiceFunctionIds();
                                            break;

                                        case "GUID":
                                            GetGuideServiceFunctionIds();
                                            break;

                                        case "MESS":
                                            GetMiniMessageFunctionId();
                                            break;

                                        case "MSG":
                                            LoadMiniMessageTexts();
                                            break;

                                        case "RDV":
                                            GetAppointmentFunctionId();
                                            break;
                                    }
                                }

                                ProcessDownloadQueue();
                                #endregion
                            }
                            else
                            {
                                #region More to download...

                                // Intermediate block: its text is appended, the bar shows
                                // progress, and the next block number is requested.
                                currentStatus += Abca.Abca.FileEncoding.GetString(info.Data);
                                if (downloadProgressBar != null)
                                    downloadProgressBar.Value = info.BlockNumber;
                                abcaClient.SendAbcaDownloadDataRequest(info.BlockNumber + 1);

                                #endregion
                            }
                        }
                    }
                    #endregion
                }

                // Normal-cause messages not matched above end here without effect.
                return;
            }

            // This cause is treated as the end of the data: the download is stopped, the last data
            // is kept and written, and only GSVC triggers a reload before the next file starts.
            if (info.Cause == Abca.Abca.T_C_CAUSE.E_C_DIR_NO_MORE_SUBS)
            {
                #region No more entities in directory

                abcaClient.SendAbcaDownLoadStopRequest(downloadType);
                connectionSuspended = false;
                if (downloadProgressBar != null)
                {
                    operatorEngine.RemoveStatusbarItem(downloadProgressBar);
                    downloadProgressBar.Dispose();
                    downloadProgressBar = null;
                }

                currentStatus += Abca.Abca.FileEncoding.GetString(info.Data);
                if (WriteFileToStore(currentFileName))
                    if (currentFileName == "GSVC")
                    {
                        LoadOxeWindowTexts();
                    }

                ProcessDownloadQueue();
                return;
                #endregion
            }

            // Any other cause counts as a failure. The whole store is wiped and all six files are
            // queued again while failureCount stays below 5. At the fifth failure since the last
            // reset, the queue is cleared instead, the count returns to 0, and
            // ProcessDownloadQueue runs its empty-queue steps.
            failureCount++;
            DebugOutput(LogLevels.Warning, "HandleAbcaDownload()::Failure! Failed to get {0}, cause:{1}. Restarting download...",
                         currentFileName, info.Cause);

            #region Failed download response...

            abcaClient.SendAbcaDownLoadStopRequest(downloadType);
            connectionSuspended = false;
            if (downloadProgressBar != null)
            {
                operatorEngine.RemoveStatusbarItem(downloadProgressBar);
                downloadProgressBar.Dispose();
                downloadProgressBar = null;
            }

            DeleteFileFromStore(string.Empty);
            if (failureCount < 5)
            {
                ResetDownloadState();
            }
            else
            {
                pendingDownloads.Clear();
                failureCount = 0;
            }
            #endregion

            ProcessDownloadQueue();
        }

        /// <summary>
        /// Matches the document name by ordinal, case-sensitive string equality.
        /// </summary>
        private bool IsSettingsDocument(SettingsDocument document) => document.Name.Equals(SettingsDocumentName);

        private void OnRestoreDefaultsClick(object sender, EventArgs e)
        {
            // Defaults are restored and their descriptions refreshed before the settings are
            // handed back to the control, so the control shows the restored values.
            RestoreDefaultKeyboardSchema();
            UpdateShortcutDescriptions();
            settingsControl.Settings = userSettings;
        }

        private void OnLoadKeyboardSchemaClick(object sender, EventArgs e)
        {
            // Both dialogs propose the file name CallHandling, and a file is only read or written
            // after OK with a non-empty path. The load dialog is built with null where save passes
            // schemaResources.
            using (var dlg = new SaveLoadKeyboardSchemaDlg(KeyboardSchemaAction.Load, null))
            {
                dlg.DefaultFileName = "CallHandling";
                if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.SelectedPath))
                {
                    LoadKeyboardSchemaFromFile(dlg.SelectedPath);
                }
            }
        }

        private void OnSaveKeyboardSchemaClick(object sender, EventArgs e)
        {
            using (var dlg = new SaveLoadKeyboardSchemaDlg(KeyboardSchemaAction.Save, schemaResources))
            {
                dlg.DefaultFileName = "CallHandling";
                if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.SelectedPath))
                {
                    SaveKeyboardSchemaToFile(dlg.SelectedPath);
                }
            }
        }

        /// <summary>
        /// All three address fields start at -1 until they are set.
        /// </summary>
        private class DeviceAddress
        {
            public int Network = -1;

            public int Node = -1;

            public int LineId = -1;
        }

        /// <summary>
        /// A toolbar button that carries its own linked menu, follows colour profile changes, and
        /// opens the menu on a right-button release.
        /// </summary>
        public class ToolStripButtonEx : ToolStripButton, IColorProfile
        {
            /// <summary>
            /// Keeps the backing field out of the debugger's variable windows; the property below
            /// exposes it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private ContextMenuStripEx linkedContextMenu;

            public ContextMenuStripEx ContextMenuStrip
            {
                get => linkedContextMenu;

                set => linkedContextMenu = value;
            }

            /// <summary>
            /// Always false, so the button always takes new colour profiles.
            /// </summary>
            public bool IgnoreProfileChanges => false;

            public void ColorProfileChanged(ColorProfile newProfile)
            {
                BackColor = newProfile.ToolStripBgColor;
                ForeColor = newProfile.ToolStripForeColor;
                // With no linked menu the comparison is null == false, which is false, so the menu
                // step is skipped; a menu that ignores profile changes is skipped too.
                if (ContextMenuStrip?.IgnoreProfileChanges == false)
                    ContextMenuStrip.ColorProfileChanged(newProfile);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                // The cast to ToolStripDropDown selects Show(Point), so the menu opens at the
                // cursor in screen coordinates; with no menu, nothing happens.
                if (e.Button == MouseButtons.Right)
                    ((ToolStripDropDown)ContextMenuStrip)?.Show(Control.MousePosition);
            }
        }
    }
}

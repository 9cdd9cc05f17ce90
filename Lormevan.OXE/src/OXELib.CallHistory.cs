/*
 * Keeps the call log shown in a phone list, and reads a few store files that supply the ids and
 * texts used by the appointment and mini-message dialogs. HandleCallMessage turns telephony call
 * events into calls to AddCallToHistoryAt, which builds a history entry, appends it to
 * callHistoryEntries, re-saves the whole collection as an encrypted JSON file and, for a valid
 * entry, adds an item to phoneListGroup. InitializePhoneLists must run before any item is added,
 * because AddItemWithLimit uses phoneListGroup. LoadCallHistory fills callHistoryEntries at
 * startup, from converted settings or else from the saved file. The Get...FunctionId readers store
 * ids in InvalidIndexOne to InvalidIndexFour, so they must run before ShowAppointmentReminder and
 * ShowIncomingMessage can open anything.
 */
namespace Lormevan.OXE
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    partial class OXELib
    {
        /// <summary>
        /// Returns the cached image for a category under a colour profile, defaulting to the active
        /// profile's name; a category missing from that profile gives null rather than an
        /// exception.
        /// </summary>
        private System.Drawing.Image FindImage(string categoryName, string profileName = "")
        {

            if (string.IsNullOrEmpty(profileName))
            {
                profileName = EldaNix.Windows.Forms.Rendering.ColorProfile.ActiveProfile.Name;
            }

            if (!imageCache[profileName].ContainsKey(categoryName))
            {
                return null;
            }

            return imageCache[profileName][categoryName];
        }

        void ShowAppointmentReminder()
        {
            // InvalidIndexOne holds the id parsed by GetAppointmentFunctionId, which stores -1
            // when parsing fails; comparing with -1 stops the dialog for that value, so an id of
            // 12 goes on and -1 only logs.
            int maximum = InvalidIndexOne;
            int minimum = -1;

            if (maximum <= minimum || deviceNames == null || deviceNames.Count <= 0)
            {
                LogVerbose("ShowAppointmentReminderWindow() - No SequenceId retrieved for Appointment Dialog!");
                return;
            }

            int inboundCallId = -1;
            // The first pair whose value is "RDV" supplies its key as the call id; any further
            // matches are ignored, and a dictionary with no such value leaves the id at -1.
            foreach (KeyValuePair<int, string> keyValuePair in deviceNames)
            {
                if (keyValuePair.Value != "RDV")
                {
                    continue;
                }

                inboundCallId = keyValuePair.Key;
                break;
            }

            if (inboundCallId >= 0)
            {
                // The appointment function id fills both leading arguments, and the matching key
                // fills the last.
                abcaClient.SendAbcaOpenAppointmentReminderDialog(InvalidIndexOne, InvalidIndexOne, inboundCallId);
            }
            else
            {
                LogVerbose(
                    "ShowAppointmentReminderWindow() - No InboundCallId retrieved for Appointment Dialog!");
            }
        }

        void ShowIncomingMessage()
        {
            // Same gate as the appointment dialog, but on the id that GetMiniMessageFunctionId
            // stores in InvalidIndexTwo.
            int maximum = InvalidIndexTwo;
            int minimum = -1;

            if (maximum <= minimum || deviceNames == null || deviceNames.Count <= 0)
            {
                LogVerbose("ShowIncomingMessageWindow() - No SequenceId retrieved for MiniMessage Dialog!");
                return;
            }

            int inboundCallId = -1;
            foreach (KeyValuePair<int, string> keyValuePair in deviceNames)
            {
                if (keyValuePair.Value != "MESS")
                {
                    continue;
                }

                inboundCallId = keyValuePair.Key;
                break;
            }

            if (inboundCallId >= 0)
            {
                // Unlike the appointment dialog, the second argument here is fixed at 0, and the
                // key chosen is the first one mapped to "MESS".
                abcaClient.SendAbcaOpenRcvMiniMessageDialog(InvalidIndexTwo, 0, inboundCallId);
            }
            else
            {
                LogVerbose("ShowIncomingMessageWindow() - No InboundCallId retrieved for MiniMessage Dialog!");
            }
        }

        /// <summary>
        /// Reads the "MESS" store file and takes the mini-message function id from the first line
        /// that starts with "MENU". A line such as "MENU|x|17" splits on spaces and pipes into
        /// three tokens, and the third, 17, is stored in InvalidIndexTwo.
        /// </summary>
        void GetMiniMessageFunctionId()
        {
            this.LogVerbose("GetMiniMessageFunctionId()");

            if (!FileExistsInStore("MESS"))
            {
                this.LogVerbose(
                    "GetMiniMessageFunctionId()::Oxe file '{0}' is missing, MiniMessaging will be unavailable.", "MESS");
                return;
            }

            try
            {
                string[] decrypedOxeFile = ReadFileLines("MESS");

                if (decrypedOxeFile == null || decrypedOxeFile.Length <= 0)
                {
                    LogVerbose(
                        "GetMiniMessageFunctionId()::Can't read content from Oxe file '{0}', MiniMessaging will be unavailable.",
                        "MESS");
                    return;
                }

                for (int i = 0; i < decrypedOxeFile.Length; i++)
                {
                    if (decrypedOxeFile[i].StartsWith("MENU"))
                    {
                        // Both separators count and empty tokens are dropped, so "MENU  x||17"
                        // still yields exactly three tokens.
                        string[] split = decrypedOxeFile[i].Split(new[] {" ", "|"},
                            StringSplitOptions.RemoveEmptyEntries);

                        // With fewer than three tokens the field keeps its previous value, yet the
                        // loop still stops at this first MENU line.
                        if (split.Length > 2)
                        {
                            // TryParse writes 0 into the field on failure, so -1 is set explicitly
                            // to mark the id as unusable.
                            if (!int.TryParse(split[2], out InvalidIndexTwo))
                                InvalidIndexTwo = -1;

                            LogVerbose(
                                "GetMiniMessageFunctionId():: Function id is {0}", InvalidIndexTwo);
                        }

                        break;
                    }
                }
            }
            catch
            {
                InvalidIndexTwo = -1;
            }

        }

        /// <summary>
        /// Same parsing as GetMiniMessageFunctionId, but on the "RDV" file and into
        /// InvalidIndexOne; the method returns at the first MENU line whether or not it held an id.
        /// </summary>
        void GetAppointmentFunctionId()
        {
            this.LogVerbose("GetAppointmentFunctionId()");

            if (!FileExistsInStore("RDV"))
            {
                return;
            }

            try
            {
                string[] decrypedOxeFile = ReadFileLines("RDV");

                if (decrypedOxeFile != null && decrypedOxeFile.Length > 0)
                {
                    for (int i = 0; i < decrypedOxeFile.Length; i++)
                    {
                        if (decrypedOxeFile[i].StartsWith("MENU"))
                        {
                            string[] split = decrypedOxeFile[i].Split(new[] {" ", "|"},
                                StringSplitOptions.RemoveEmptyEntries);

                            if (split != null && split.Length > 2)
                            {
                                if (!int.TryParse(split[2], out InvalidIndexOne))
                                    InvalidIndexOne = -1;

                                LogVerbose(
                                    "GetAppointmentFunctionId():: Function id is {0}", InvalidIndexOne);
                            }

                            return;
                        }
                    }
                }
            }
            catch
            {
                InvalidIndexOne = -1;
            }
        }

        /// <summary>
        /// Scans the "GUID" file for BEGIN_WINDOW lines with at least six tokens; the second token
        /// picks the field and the third is the id. For "BEGIN_WINDOW win_id_guide 5 a b c",
        /// InvalidIndexThree becomes 5.
        /// </summary>
        void GetGuideServiceFunctionIds()
        {
            this.LogVerbose("GetGuideServiceFunctionIds()");

            if (!FileExistsInStore("GUID"))
            {
                return;
            }

            try
            {
                string[] decrypedOxeFile = ReadFileLines("GUID");

                if (decrypedOxeFile != null && decrypedOxeFile.Length > 0)
                {
                    for (int i = 0; i < decrypedOxeFile.Length; i++)
                    {
                        // Checked before each line, so the scan ends once both ids are
                        // non-negative; if both already were from an earlier call, no line is
                        // examined.
                        if (InvalidIndexThree >= 0 && InvalidIndexFour >= 0)
                        {
                            break;
                        }

                        if (decrypedOxeFile[i].StartsWith("BEGIN_WINDOW"))
                        {
                            string[] split = decrypedOxeFile[i].Split(new[] {" ", "|"},
                                StringSplitOptions.RemoveEmptyEntries);

                            if (split != null && split.Length > 5)
                            {
                                if (split[1] == "win_id_guide")
                                {
                                    if (!int.TryParse(split[2], out InvalidIndexThree))
                                        InvalidIndexThree = -1;

                                    LogVerbose(
                                        "GetGuideServiceFunctionIds():: win_id_guide id is {0}",
                                        InvalidIndexThree);
                                }
                                else if (split[1] == "win_id_service")
                                {
                                    if (!int.TryParse(split[2], out InvalidIndexFour))
                                        InvalidIndexFour = -1;

                                    LogVerbose("GetGuideServiceFunctionIds():: win_id_service id is {0}",
                                        InvalidIndexFour);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                InvalidIndexTwo = -1;
            }
        }

        /// <summary>
        /// Builds callHistoryLines from the "MSG" file, whose text holds records of the form
        /// ".length.body". The list is replaced first, so a missing or empty file leaves it empty.
        /// </summary>
        void LoadMiniMessageTexts()
        {
            this.LogVerbose("LoadMiniMessageTexts()");

            callHistoryLines = new List<string>();

            if (!FileExistsInStore("MSG"))
            {
                return;
            }

            try
            {
                string fileContent = ReadFileText("MSG");
                if (string.IsNullOrEmpty(fileContent))
                    return;

                callHistoryLines.Clear();

                const string delimiter = ".";

                // The loop requires a first dot after index 0, so a text that starts with "."
                // yields no entries.
                int startIndex = fileContent.IndexOf(delimiter);
                int endIndex = 0;
                int bodyCount = 0;
                int nextBodyIndex = 0;

                while (startIndex > 0 && startIndex < fileContent.Length)
                {
                    if (startIndex >= fileContent.Length)
                        break;

                    // The header is the number between this dot and the next one; a header that
                    // does not parse as an int ends the whole scan.
                    endIndex = fileContent.IndexOf(delimiter, startIndex + 1);
                    nextBodyIndex = endIndex + 1;
                    string headerNumString = fileContent.Substring(startIndex + 1, endIndex - (startIndex + 1));

                    if (!int.TryParse(headerNumString, out bodyCount))
                    {
                        break;
                    }

                    // The body is read by count, not up to a delimiter; a count that runs past the
                    // end throws, which the catch logs, leaving the bodies gathered so far
                    // unsorted.
                    string messageBody = fileContent.Substring(nextBodyIndex, bodyCount);
                    // Bodies of a single character are skipped, and "%" is replaced by "___"
                    // before the duplicate check, so two texts that differ only there count as
                    // one.
                    if (!string.IsNullOrEmpty(messageBody) && bodyCount > 1)
                    {
                        if (messageBody.Contains("%"))
                            messageBody = messageBody.Replace("%", "___");
                        if (!callHistoryLines.Contains(messageBody))
                            callHistoryLines.Add(messageBody);
                    }

                    // The search for the next dot starts one character after the body ends. For
                    // "M.5.Hello_.2.ab" the first body is Hello at 4 to 8, index 9 is skipped, and
                    // the dot at 10 opens the record with body ab.
                    int nextStartIndex = bodyCount + nextBodyIndex + 1;

                    if (nextStartIndex < fileContent.Length)
                        startIndex = fileContent.IndexOf(delimiter, nextStartIndex);
                    else
                    {
                        break;
                    }
                }

                callHistoryLines.Sort();
            }
            catch (Exception ex)
            {
                LogVerbose(ex.Message);
            }
        }

        private String FormatId(int i)
        {
            return i.ToString();
        }

        /// <summary>
        /// Creates the phone list with a single call-log group capped at 400 items and registers it
        /// with the operator engine as the call-monitoring control.
        /// </summary>
        private void InitializePhoneLists()
        {
            phoneList = new EldaNix.Windows.Forms.Lists.PhoneList(resources2);
            phoneListGroup = new EldaNix.Windows.Forms.Lists.PhoneListGroup(resources2.GetString("PhoneLists.CallLog"), Lormevan.OXE.Graphics.Resources.PhoneLists.LogIcon)
            {
                MaxNumberOfItems = 400,
                Tag = 3
            };

            phoneListGroup.ItemImages = new ImageList()
            {
                ImageSize = new Size(16, 16),
                ColorDepth = ColorDepth.Depth32Bit
            };

            // The order fixes each icon's image index: transferred 0, outgoing unanswered 1,
            // answered 2, missed 3; ImageIndex values set on items must match it.
            phoneListGroup.ItemImages.Images.AddRange(new Image[]
            {
                Lormevan.OXE.Graphics.Resources.PhoneLists.TransferredCallIcon,
                Lormevan.OXE.Graphics.Resources.PhoneLists.OutgoingUnansweredIcon,
                Lormevan.OXE.Graphics.Resources.PhoneLists.AnsweredCallIcon,
                Lormevan.OXE.Graphics.Resources.PhoneLists.MissedCallIcon
            });

            phoneList.Name = "OXE.PhoneLists";
            phoneList.Dock = DockStyle.Fill;
            phoneList.Title = resources2.GetString("PhoneLists.Caption");
            // The list calls FormatDateLabel to produce the date text shown for each item.
            phoneList.DateFormatNeededDelegate = FormatDateLabel;
            phoneList.RegisterGroup(phoneListGroup);

            operatorEngine.RegisterFeatureControl(this, EldaNix.Operator.Interfaces.Enums.LoadedFeatures.CallMonitoring,
                phoneList);

            phoneList.OnItemActivated += OnItemActivated;
            phoneList.OnGroupChanged += OnGroupChanged;
            phoneList.OnItemDoubleClicked += OnItemDoubleClicked;

            phoneList.ActiveGroup = phoneListGroup;

            this.SetupPhoneListContextMenu(phoneList);
        }

        /// <summary>
        /// Logs the selected group and, through UpdateCallLogMenu, enables the add-recent menu item
        /// when the call-log group is selected.
        /// </summary>
        private void OnGroupChanged(object sender, EldaNix.Windows.Forms.Lists.PhoneListGroupChangedEventArgs e)
        {
            var groupTag = e.Group;
            this.LogVerbose("phoneList_OnGroupChanged():: {0}", groupTag.Text);

            this.UpdateCallLogMenu(e.Group);
        }

        private void OnItemActivated(object sender,
            EldaNix.Windows.Forms.Lists.PhoneListItemActivatedArgs e)
        {
            this.LogVerbose("phoneList_OnItemActivated()::{0}", e.Item.Number);
        }

        /// <summary>
        /// Dials the double-clicked item's number through TryMakeCall; a missing item or an empty
        /// number does nothing, and any exception from dialing is swallowed.
        /// </summary>
        private void OnItemDoubleClicked(object sender,
            EldaNix.Windows.Forms.Lists.PhoneListItemActivatedArgs e)
        {
            EldaNix.Windows.Forms.Lists.PhoneListItemActivatedArgs args = e;
            if (args == null) return;
            if (args.Item == null) return;
            if (e.Item.Number.Length <= 0) return;

            this.LogVerbose("phoneList_OnItemDoubleClicked()::{0}", e.Item.Number);

            try
            {
                string dialString = e.Item.Number;
                TryMakeCall(dialString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns an empty label for DateTime.MinValue, only the short time for a date that falls
        /// on today, and otherwise the short date followed by the time, all in the current
        /// culture's formats.
        /// </summary>
        private String FormatDateLabel(Object sender, DateTime d)
        {
            if (d == DateTime.MinValue)
            {
                return String.Empty;
            }

            if (d.Date == DateTime.Now.Date)
            {
                return d.ToShortTimeString();
            }

            return d.ToShortDateString() + " " + d.ToShortTimeString();
        }

        /// <summary>
        /// Returns the number of the first incoming or missed item, in the group's order, that is
        /// longer than machineSettings.NumberLength. With a length of 4, "1234" is skipped and
        /// "0612345678" is returned; no match, a length of 0 or any exception yields an empty
        /// string.
        /// </summary>
        private string FindReturnNumber()
        {
            try
            {
                var digits = machineSettings.NumberLength;

                if (digits > 0 && phoneListGroup != null && phoneListGroup.Items != null && phoneListGroup.Items.Count > 0)
                {
                    for (int i = 0; i < phoneListGroup.Items.Count; i++)
                    {
                        if (
                            (phoneListGroup.Items[i].CallType == EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Incoming ||
                             phoneListGroup.Items[i].CallType == EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Missed) &&
                            !string.IsNullOrEmpty(phoneListGroup.Items[i].Number) && phoneListGroup.Items[i].Number.Length > digits)
                                return phoneListGroup.Items[i].Number;
                    }
                }

                return String.Empty;
            }
            catch
            {
                return String.Empty;
            }
        }

        private void HandleCallMessage(Lormevan.OXE.Abca.Abca.AbcaCallHandlingMessage abcaMessage, 
            string waitTextValue, string originalWaitText)
        {
            // The wait text used is the first of the two candidates that IsValidKeySequence
            // accepts, or empty when neither is accepted.
            string where = string.Empty;

            if (IsValidKeySequence(waitTextValue))
            {
                where = waitTextValue;
            }
            else if (IsValidKeySequence(originalWaitText))
            {
                where = originalWaitText;
            }

            // Takes the called user name when it is non-empty and not a key sequence; otherwise
            // the called device when that is not a key sequence (which may be empty); otherwise
            // empty.
            string name =
                !(string.IsNullOrEmpty(abcaMessage.CalledUsername) || IsValidKeySequence(abcaMessage.CalledUsername))
                    ? abcaMessage.CalledUsername
                    : !IsValidKeySequence(abcaMessage.CalledDevice) ? abcaMessage.CalledDevice : string.Empty;

            switch (abcaMessage.MessageId)
            {
                // start of Call
                case Lormevan.OXE.Abca.Abca.TABCA_MESSAGES.M_CALL_ESTAB_EVT:
                    // An idle device or a pending cancel adds nothing for an established call.
                    if (abcaMessage.DeviceStatus == Lormevan.OXE.Abca.Abca.T_DS_STATUS.E_DS_SS_IDLE)
                        return;

                    if (cancelPending) return;

                    // A throwaway queue item built from the called device, or the user name when
                    // the device is empty, is used only to ask whether the left call queue already
                    // holds this wait text.
                    var tmpHistoryItem = new Lormevan.OXE.Controls.CallQueue.CallQueueItem(
                            !string.IsNullOrEmpty(abcaMessage.CalledDevice)
                                ? abcaMessage.CalledDevice
                                : abcaMessage.CalledUsername)
                    {
                        OriginalWaitText = 
                            !string.IsNullOrEmpty(waitTextValue) ? waitTextValue : originalWaitText
                    };

                    LogInfo("AddCallToCallHistory():Checking for queued item:>{0}<", tmpHistoryItem.OriginalWaitText);

                    // A call matched in the left queue is logged as Outgoing; any other
                    // established call is logged as Incoming.
                    bool isQueuedTarget =
                        !string.IsNullOrEmpty(tmpHistoryItem.OriginalWaitText) 
                        && callQueueList.ContainsItem(Lormevan.OXE.Controls.CallQueue.CallQueueTargets.Left, tmpHistoryItem);

                    LogInfo("AddCallToCallHistory():{0} queued item:>{1}<",
                        (isQueuedTarget ? "Found" : "Didn't find"),
                        tmpHistoryItem.OriginalWaitText);

                    // name is passed in the origWaitText slot, so when it is non-empty it replaces
                    // the name that AddCallToHistoryAt parses from where.
                    AddCallToHistory(
                        isQueuedTarget ? EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Outgoing
                                       : EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Incoming, 
                                       where, name, 
                                       abcaMessage.Entity);

                    break;
                case Lormevan.OXE.Abca.Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT:

                    AddCallToHistory(EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Missed, where,name, 
                        abcaMessage.Entity);
                    break;
                case Lormevan.OXE.Abca.Abca.TABCA_MESSAGES.M_CALL_RESERV_EVT:
                    // A reservation counts as missed only when the user opted to save reserved
                    // calls or the device is in external-ring or ring-do-not-disturb state.
                    if (userSettings.OptSaveReservedCalls || abcaMessage.DeviceStatus == Lormevan.OXE.Abca.Abca.T_DS_STATUS.E_DS_SS_EXT_RING ||
                        abcaMessage.DeviceStatus == Lormevan.OXE.Abca.Abca.T_DS_STATUS.E_DS_SS_RING_DND)
                    {
                        AddCallToHistory(EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Missed,
                            where, name, abcaMessage.Entity);
                    }
                    break;
                case Lormevan.OXE.Abca.Abca.TABCA_MESSAGES.M_CALL_CLEARED_EVT:
                    // A cleared call adds an Idle entry with an empty wait text; message ids not
                    // listed here are ignored.
                    AddStatusToHistory(string.Empty, EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Idle);
                    break;
            }
        }

        /// <summary>
        /// Stamps the call with the current time and passes the entity through for
        /// AddCallToHistoryAt to use in place of the parsed one.
        /// </summary>
        private void AddCallToHistory(EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType callType,
            string waitText, string origWaitText, string entity)
        {
            this.AddCallToHistoryAt(callType, waitText, DateTime.Now, origWaitText, entity);
        }

        /// <summary>
        /// The default Unknown type is treated as a caller by AddCallToHistoryAt, like Outgoing.
        /// </summary>
        private void AddStatusToHistory(string waitText,
            EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType callType =
                EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Unknown)
        {
            this.AddCallToHistoryAt(callType, waitText, DateTime.Now);
        }

        /// <summary>
        /// Adds a call to <see cref="callHistoryEntries"/> and, for a valid entry, adds a PhoneListItem to <see cref="phoneListGroup"/>
        /// </summary>
        private void AddCallToHistoryAt(EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType callType,
            string waitTextValue, DateTime callDateTime, string origWaitText = "", string entity = "",
            Int32 TimeValueIndex = 0)
        {
            LogVerbose("AddCallToCallHistory()::>{0}<, CallType:{1}",
                waitTextValue, callType);

            // For "Doe 1234 5678 - Sales" this gives entity Sales and, if IsValidKeySequence
            // accepts both numbers but not the word, name Doe and numbers 1234 and 5678.
            ParseWaitText(waitTextValue, out string name, out List<string> names, out string waitEntity);

            if (!string.IsNullOrEmpty(origWaitText))
            {
                name = origWaitText;
            }

            if (!string.IsNullOrEmpty(entity))
            {
                waitEntity = entity;
            }

            // Outgoing and Unknown calls fill the Caller side of the entry; every other type fills
            // the Called side.
            var isCaller =
                callType == EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Outgoing ||
                callType == EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Unknown;
            string otherNumber = string.Empty;
            string ownNumber = string.Empty;

            // For a caller the first number becomes otherNumber and, when there are two or more,
            // the last becomes ownNumber; for any other type the first becomes ownNumber. With
            // 1234 and 5678 on an outgoing call, otherNumber is 1234 and ownNumber is 5678.
            if (names.Any())
            {
                if (isCaller)
                {
                    otherNumber = names.First();
                }
                else
                {
                    ownNumber = names.First();
                }

                if (names.Count > 1)
                {
                    if (isCaller)
                    {
                        ownNumber = names.Last();
                    }
                }
            }

            // The entry's Id comes from TimeValueIndex, 0 unless given, and its TimeStamp is the
            // current time even when callDateTime differs; only the list item uses callDateTime.
            var callHistoryEntry = new Lormevan.OXE.CallHistory.CallHistoryEntry
            {
                Id = TimeValueIndex.ToString(),
                CallType = callType,
                TimeStamp = DateTime.Now,
                Entity = waitEntity,
                Called = new Lormevan.OXE.CallHistory.CallHistoryDevice
                {
                    Name = isCaller ? string.Empty : name,
                    Number = isCaller ? string.Empty : ownNumber
                },
                Caller = new Lormevan.OXE.CallHistory.CallHistoryDevice
                {
                    Name = !isCaller ? string.Empty : name,
                    Number = !isCaller ? string.Empty : otherNumber
                }
            };

            // Every entry is stored and the whole collection is re-saved, even one that fails
            // IsValidCallEntry and so never appears in the list.
            callHistoryEntries.Add(callHistoryEntry);
            callHistoryEntries.PurgeOldEntries();

            SaveCallHistoryFile(EldaNix.Extensions.JsonExtensions.ToJson(callHistoryEntries));

            if (!IsValidCallEntry(callHistoryEntry))
            {
                return;
            }

            // The item shows otherNumber for callers and ownNumber otherwise, and keeps the entry
            // so it can be reached from the item.
            AddItemWithLimit(new EldaNix.Windows.Forms.Lists.PhoneListItem(
                isCaller ? otherNumber : ownNumber, name, waitEntity, 
                callDateTime, callType, callHistoryEntry)
            {
                ImageIndex = CallTypeToIndex(callType)
            });
        }

        /// <summary>
        /// Lets the group purge items against the new one, then, if the group is at its limit,
        /// drops its last item before adding the new one. At the 400 limit set in
        /// InitializePhoneLists, the item at index 399 is removed.
        /// </summary>
        void AddItemWithLimit(EldaNix.Windows.Forms.Lists.PhoneListItem item)
        {
            EldaNix.Windows.Forms.Lists.PhoneListGroup @group = phoneListGroup;
            EldaNix.Windows.Forms.Lists.PhoneListItem item1 = item;
            @group.PurgeItems(item1);

            if (@group.Items.Count >= @group.MaxNumberOfItems)
            {
                @group.Items.RemoveAt(@group.Items.Count - 1);
            }

            @group.AddItem(item);
        }

        /// <summary>
        /// Splits the text on " - "; the trimmed last piece is the entity when there are two or
        /// more, and middle pieces are ignored. The first piece is split on spaces, with key
        /// sequences going to numbers and all other words joined by single spaces into name.
        /// </summary>
        public void ParseWaitText(string waitText, out string name, out List<string> numbers, out string entity)
        {
            name = entity = string.Empty;

            numbers = new List<string>();
            var entitySplit = waitText.Split(new[] { " - " }, StringSplitOptions.RemoveEmptyEntries);

            var firstEntitySplit = entitySplit.FirstOrDefault();

            if (entitySplit.Length > 1)
            {
                entity = entitySplit.LastOrDefault()?.Trim() ?? string.Empty;
            }

            if (string.IsNullOrEmpty(firstEntitySplit))
            {
                return;
            }


            var split = firstEntitySplit.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (var part in split)
            {
                if (IsValidKeySequence(part) && !numbers.Contains(part))
                    numbers.Add(part);
                else
                {
                    if (!string.IsNullOrEmpty(name))
                        name += " ";
                    name += part.Trim();
                }
            }
        }

        /// <summary>
        /// The group is compared by reference with the call-log group, and nothing happens before
        /// the context menu exists.
        /// </summary>
        void UpdateCallLogMenu(EldaNix.Windows.Forms.Lists.PhoneListGroup group)
        {
            if (contextMenu != null && group == phoneListGroup)
            {
                addRecentMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Converts phone lists saved in user settings into history entries, appending them to
        /// callHistoryEntries. Converted entries carry no names, and the item's number goes to
        /// Caller for Outgoing or Unknown types and to Called otherwise.
        /// </summary>
        private void LoadCallHistoryFromSettings()
        {
            if (userSettings == null || userSettings.PhoneLists == null || userSettings.PhoneLists.Count <= 0)
                return;

            // forward compatibility conversion
            foreach (EldaNix.Windows.Forms.Lists.PhoneListGroup phoneListGroup in userSettings.PhoneLists)
            {
                // Only groups whose Tag parses to PhoneListGroupTag.CallHistory are converted.
                if (Enum.TryParse(phoneListGroup.Tag.ToString(), out PhoneListGroupTag tag) &&
                    tag == PhoneListGroupTag.CallHistory)
                {
                    // The loop variable hides the phoneListGroup field, so this conversion never
                    // touches the displayed group.
                    if (phoneListGroup.Items != null)
                        foreach (EldaNix.Windows.Forms.Lists.PhoneListItem phoneListItem in phoneListGroup.Items)
                        {
                            var isCaller =
                                phoneListItem.CallType == EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Outgoing
                                || phoneListItem.CallType == EldaNix.Windows.Forms.Lists.PhoneListItem.PhoneListCallType.Unknown;

                            var entry = new Lormevan.OXE.CallHistory.CallHistoryEntry
                            {
                                CallType = phoneListItem.CallType,
                                TimeStamp = phoneListItem.Date,
                                Caller = new Lormevan.OXE.CallHistory.CallHistoryDevice
                                {
                                    Name = string.Empty,
                                    Number = isCaller ? phoneListItem.Number : string.Empty
                                },
                                Called = new Lormevan.OXE.CallHistory.CallHistoryDevice
                                {
                                    Name = string.Empty,
                                    Number = isCaller ? string.Empty : phoneListItem.Number
                                }
                            };

                            callHistoryEntries.Entries.Add(entry);
                        }
                }
            }
        }

        /// <summary>
        /// The do-while(false) block is only a scope that break can leave early. Entries converted
        /// from settings win: they are saved and, when the save succeeds, the settings lists are
        /// cleared so they are not converted again; the file is then not read.
        /// </summary>
        private void LoadCallHistory()
        {
            LoadCallHistoryFromSettings();
            
            do
            {
                if (callHistoryEntries.Entries.Any())
                {
                    if (SaveCallHistoryFile(EldaNix.Extensions.JsonExtensions.ToJson(callHistoryEntries)))
                    {
                        userSettings.PhoneLists?.Clear();
                    }

                    break;
                }

                var content = ReadCallHistoryFile(out bool shouldRewrite);

                if (string.IsNullOrEmpty(content))
                    break;

                try
                { 
                    // A successful parse replaces the collection as a whole; on failure the
                    // exception is logged and any earlier contents stay in place.
                    callHistoryEntries = EldaNix.Extensions.JsonExtensions.FromJson<Lormevan.OXE.CallHistory.CallHistoryEntries>(content);

                    if (shouldRewrite)
                    {
                        // The content came from isolated storage, so it is written back through
                        // SaveCallHistoryFile to the location the engine uses for new saves.
                        SaveCallHistoryFile(content);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            } while (false);

            // Purging runs on every path, including when nothing was loaded.
            callHistoryEntries.PurgeOldEntries();
        }

        /// <summary>
        /// Encrypts the JSON and writes it to "CallHistory.txt" through the operator engine,
        /// returning the engine's result, or false after logging any exception.
        /// </summary>
        private bool SaveCallHistoryFile(string json)
        {
            try
            {
                var content = EncryptPayload(json);
                return operatorEngine.WriteFileToDisk("CallHistory.txt", content, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// The JSON is UTF-8 encoded and Base64-wrapped before AES encryption, and DecryptPayload
        /// reverses these steps in the opposite order.
        /// </summary>
        private static string EncryptPayload(string json)
        {
            var base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            
            var encFile = EldaNix.Cryptography.Crypto.AesEncrypt(base64);
            
            return encFile;
        }

        private static string DecryptPayload(string encryptedJson)
        {
            // An empty AES result triggers a DES attempt, so files written with either scheme can
            // be read; text that is not valid Base64 after both throws a FormatException to the
            // caller.
            var base64 = EldaNix.Cryptography.Crypto.AesDecrypt(encryptedJson);
            if (string.IsNullOrEmpty(base64))
            {
                base64 = EldaNix.Cryptography.Crypto.DESDecrypt(encryptedJson, "DES_KEY_PLACEHOLDER");
            }
            var plain = Convert.FromBase64String(base64);
            
            return Encoding.UTF8.GetString(plain);
        }

        /// <summary>
        /// Reads and decrypts the history file, preferring the one the engine lists and falling
        /// back to isolated storage, in which case shouldRewrite tells LoadCallHistory to save it
        /// again. Any failure is logged and yields an empty string.
        /// </summary>
        private string ReadCallHistoryFile(out bool shouldRewrite)
        {
            shouldRewrite = false;

            try
            {
                var callHistoryFilePath = operatorEngine.GetFiles(string.Empty, "CallHistory.txt", false, true).FirstOrDefault();
                if (string.IsNullOrEmpty(callHistoryFilePath))
                {
                    callHistoryFilePath = operatorEngine.GetIsolatedStorageFile("CallHistory.txt", true);
                    shouldRewrite = true;
                }

                return callHistoryFilePath != null ? DecryptPayload(System.IO.File.ReadAllText(callHistoryFilePath)) : string.Empty;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the newest valid call history entries, without duplicates.
        /// </summary>
        /// <returns>A list of at most 400 'CallHistory.CallHistoryEntry'.</returns>
        private List<Lormevan.OXE.CallHistory.CallHistoryEntry>
            GetRecentCalls()
        {
            const int max = 400;

            // Sorting comes before Distinct, which keeps the first of each group of duplicates, so
            // the newest copy of a repeated call survives before the 400-entry cut.
            var files = callHistoryEntries.Entries.Where(IsValidCallEntry)
                    .OrderByDescending(x => x.TimeStamp).Distinct(new Lormevan.OXE.CallHistory.CallHistoryEntryComparer())
                                .Take(max).ToList();

            return files;
        }

    }
}

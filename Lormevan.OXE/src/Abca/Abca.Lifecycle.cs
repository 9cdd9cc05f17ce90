/*
 * Manages the connection lifecycle. Start stores the device and host list, calls InitAbca with the
 * message window handle and opens the extended session. If that open fails, it falls back to the
 * reconnect path. Stop first stops any started sessions, then closes those left initialized, in
 * error or recuperating, and calls ShutdownAbca only when asked. Restart runs on the message
 * window's thread, stops without shutting down, purges a cache file, then initializes and opens
 * again. These calls share logFilePath, configPath, protocolState, pendingState and messageBuffer,
 * so InitNotificationWindow must run before Start.
 */
using System;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Win32;
using Timer = System.Timers.Timer;

namespace Lormevan.OXE.Abca
{
    public partial class Abca : IDisposable
    {
        public Boolean Start(String device, String hosts)
        {
            logFilePath = device;
            // Commas become semicolons, so "a,b" is passed on as "a;b".
            configPath = hosts.Replace(",", ";");
            logger("Start({0}@{1})", logFilePath, configPath);
            // Without a created buffer and a window handle, Start does nothing and reports
            // failure.
            if (messageBuffer == null || messageBuffer.Handle == IntPtr.Zero) return false;
            StopReconnect();
            // Start returns this InitAbca result, even when the session open below fails.
            bool result = InitAbca((int)messageBuffer.Handle);
            logger("Start()::InitAbca returned " + result);

            // On a failed open, the keep-alive timer is stopped and a reconnect is scheduled
            // instead of reporting an error.
            if (!OpenSession(TSESSION_NAME.SS_SBC_EXTENDED, logFilePath, configPath))
            {
                StopKeepAliveTimer();
                StartReconnect();
            }
            return result;
        }

        public void Stop(Boolean shutdown)
        {
            logger("Stop()::Shutdown:{0}", shutdown);

            bool stopped = false;
            // The connected flag is cleared even when no session was ever started.
            connected = false;
            #region " Stop SBC and BLF sessions "

            // Stopping sets the state back to es_initialized, so the close block below also closes
            // this session in the same call.
            if (protocolState == SessionState.es_sessionstarted)
            {
                stopped = StopSession(TSESSION_NAME.SS_SBC_EXTENDED, T_AI_APPL_ID.E_AI_SBC);
                logger("Stop()::StopSession({0}) returned {1}", TSESSION_NAME.SS_SBC_EXTENDED, stopped);
                protocolState = SessionState.es_initialized;
            }

            if (pendingState == SessionState.es_sessionstarted)
            {
                stopped = StopSession(TSESSION_NAME.SS_SBC_BLF, T_AI_APPL_ID.E_AI_BLF);
                logger("Stop()::StopSession({0}) returned {1}", TSESSION_NAME.SS_SBC_BLF, stopped);
                pendingState = SessionState.es_initialized;
            }

            #endregion

            #region " Close Sessions "

            if ((protocolState == SessionState.es_initialized || protocolState == SessionState.es_error) ||
                protocolState == SessionState.es_recuperating)
            {
                logger("Stop()::Closing session {0}", TSESSION_NAME.SS_SBC_EXTENDED);
                // The state returns to es_undef only when CloseSession succeeds; otherwise it
                // stays, and a later Stop tries the close again.
                if (CloseSession(TSESSION_NAME.SS_SBC_EXTENDED))
                    protocolState = SessionState.es_undef;
            }

            if ((pendingState == SessionState.es_initialized || pendingState == SessionState.es_error) ||
                pendingState == SessionState.es_recuperating)
            {
                logger("Stop()::Closing session {0}", TSESSION_NAME.SS_SBC_BLF);
                if (CloseSession(TSESSION_NAME.SS_SBC_BLF))
                    pendingState = SessionState.es_undef;
            }
            #endregion

            // Without shutdown, Abca stays up so that Restart and StartReconnect can reuse it.
            if (!shutdown) return;

            #region " Shuwdown Abca "
            logger("Stop()::Shutting down abca");
            ShutdownAbca();
            #endregion
        }

        public void Restart(String device, String hosts)
        {
            String mdevice = device;
            String mhosts = hosts.Replace(",", ";");
            logFilePath = mdevice;
            configPath = mhosts;
            Restart(true);
        }

        private void Restart(bool stopSession)
        {
            // Invoke blocks until this overload has run again on the window's thread, then the
            // caller returns.
            if (messageBuffer.InvokeRequired)
            {
                messageBuffer.Invoke(new Action<bool>(Restart), stopSession);
                return;
            }
            // The monitoring flag stays true for the whole stop, purge, init and open sequence.
            monitoring = true;
            logger("Restart( stopSession:{0}) called...", stopSession);
            if (stopSession)
            {
                Stop(false);
            }
            PurgeCache();
            bool stopped = InitAbca((int)messageBuffer.Handle);

            if (!OpenSession(TSESSION_NAME.SS_SBC_EXTENDED, logFilePath, configPath))
            {
                StopKeepAliveTimer();
                StartReconnect();
            }
            monitoring = false;
        }

        #region " Construct/Destruct "
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(Boolean disposing)
        {
            // The initialized flag serves as the guard here, so a second Dispose returns at once.
            if (initialized) { return; }
            try
            {
                StopReconnect();
            }
            catch (Exception)
            {
            }

            initialized = true;
        }
        #endregion

        #region " Purge Abcacom.dat "
        void PurgeCache()
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();
                // A count above one means another process with the same name is running, so its
                // data file is left alone.
                Boolean running = Process.GetProcessesByName(currentProcess.ProcessName).Length > 1;

                if (!running)
                {
                    // A missing key, an empty value, a missing directory or a missing file each
                    // end the purge quietly, and any exception is swallowed.
                    var WOW = Registry.LocalMachine.OpenSubKey(@"Software\Lormevan\Abca Soft");
                    if (WOW != null)
                    {
                        string DataPath = WOW.GetValue("AbcacomDatPath", string.Empty).ToString();
                        if (!String.IsNullOrEmpty(DataPath))
                        {
                            if (Directory.Exists(DataPath))
                            {
                                var DatFile = Path.Combine(DataPath, "abcacom.dat");
                                if (File.Exists(DatFile))
                                {
                                    File.Delete(DatFile);
                                    logger("{0} purged", DatFile);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        #endregion
        #region " Reconnection "

        void StartReconnect()
        {
            // When heartbeatTimer is already enabled, the reconnect counts as pending and the
            // sessions are not stopped again.
            if (heartbeatTimer.Enabled)
            {
                logger("StartReconnect({0})::Reconnect pending...", AbcaWatchdogTimerLength);
                return;
            }
            logger("StartReconnect({0})::Stopping abca sessions, reconnect timer started...", AbcaWatchdogTimerLength);
            StartResponseTimer();
            // Stop(false) closes the sessions but leaves Abca initialized for the later reconnect.
            Stop(false);
        }

        void StopReconnect()
        {
            logger("StopReconnect()::Stopping reconnect timer");
            StopResponseTimer();
        }
        #endregion
        #region " Notification Window "
        void InitNotificationWindow()
        {
            logger("CreateNotificationWindowThread() called...");
            messageBuffer = new MessageBuffer();
            // HandleMessage receives every message from the new buffer.
            messageBuffer.MessageReceived += HandleMessage;
        }
        #endregion
    }
}

/*
 * Exposes session notifications as public events whose add and remove accessors forward to private
 * delegate fields, builds the object, and holds byte-translation helpers and two one-shot timers.
 * The constructor resets session state and creates both timers before running LaunchAbca.
 * LaunchAbca runs directly when the caller has a main form, or otherwise on a background thread.
 * Text crosses the link as code page 1252 bytes remapped through the static receiveBuffer and
 * sendBuffer tables. The timers are created here but not started, and the Start and Stop helpers
 * skip a timer that does not exist.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;

namespace Lormevan.OXE.Abca
{
	public partial class Abca : IDisposable
	{
		/// <summary>
		/// Milliseconds; with AutoReset off, AbcaWatchDogTimerExpired fires once, 10 s after
		/// StartResponseTimer, unless StopResponseTimer runs first.
		/// </summary>
		private const double AbcaWatchdogTimerLength = 10000;

		/// <summary>
		/// Milliseconds; the keep-alive timer fires AbcaRetryTimerElapsed once, 55 s after
		/// StartKeepAliveTimer.
		/// </summary>
		private const double AbcaRetryTimerLength = 55000;

		public event ABCADeviceStatusAckDelegate OnAbcaDeviceStatusAck
		{
			add { deviceStatusAckHandler += value; }
			remove { deviceStatusAckHandler -= value; }
		}

		public event ABCADeviceStatusDelegate OnAbcaBLFMonitor
		{
			add { deviceStatusHandler += value; }
			remove { deviceStatusHandler -= value; }
		}

		/// <summary>
		/// Subscribers are stored in sessionStateHandler, so code raising this event must invoke
		/// that field.
		/// </summary>
		public event ABCASessionStateDelegate OnAbcaError
		{
			add { sessionStateHandler += value; }
			remove { sessionStateHandler -= value; }
		}

		public event ABCAMenuDisplayDelegate OnAbcaMenuDisplay
		{
			add { menuDisplayHandler += value; }
			remove { menuDisplayHandler -= value; }
		}

		public event ABCAWinExtensionDelegate OnAbcaWinExtension
		{
			add { winExtensionHandler += value; }
			remove { winExtensionHandler -= value; }
		}

		public event ABCAWinWindowDelegate OnAbcaWinWindow
		{
			add { winWindowHandler += value; }
			remove { winWindowHandler -= value; }
		}

		public event ABCADownloadDelegate OnAbcaDownload
		{
			add { downloadHandler += value; }
			remove { downloadHandler -= value; }
		}

		public event ABCAAlternateCallDelegate OnAbcaAlternateCall
		{
			add { alternateCallHandler += value; }
			remove { alternateCallHandler -= value; }
		}

		public event ABCATextOutputDelegate OnAbcaTextOutput
		{
			add { textOutputHandler += value; }
			remove { textOutputHandler -= value; }
		}

		public event ABCAMessageNotificationDelegate OnAbcaMessageNotification
		{
			add { messageNotificationHandler += value; }
			remove { messageNotificationHandler -= value; }
		}

		public event ABCATerminateSessionDelegate OnAbcaTerminateSession
		{
			add { terminateSessionHandler += value; }
			remove { terminateSessionHandler -= value; }
		}

		public event ABCAAssociatedDeviceDelegate OnAbcaAssociatedDevice
		{
			add { associatedDeviceHandler += value; }
			remove { associatedDeviceHandler -= value; }
		}

		public event ABCAInvalidPCXVersionDelegate OnAbcaInvalidPcxVersion
		{
			add { invalidPCXVersionHandler += value; }
			remove { invalidPCXVersionHandler -= value; }
		}

		/// <summary>
		/// Subscribers are stored in generalCauseHandler.
		/// </summary>
		public event ABCAGeneralCauseDelegate OnAbcaProgKeyUpdateAck
		{
			add { generalCauseHandler += value; }
			remove { generalCauseHandler -= value; }
		}

		public event EventHandler OnAbcaBadDevice
		{
			add { sessionEventHandler += value; }
			remove { sessionEventHandler -= value; }
		}

		public Abca(OXELib caller)
		{
			oxeLibrary = caller;
			initialized = false;
			protocolState = SessionState._Unspecified;
			pendingState = SessionState._Unspecified;
			sessionOpen = false;
			associatedDevice = string.Empty;
			localAddress = string.Empty;
			sessionNames = new Dictionary<int, TSESSION_NAME>();
			// Both timers exist before LaunchAbca runs, so starts issued during launch are not
			// skipped by the null checks in the Start helpers.
			InitResponseTimer();
			ArmKeepAliveTimer();
			// The feature is initialized on its main window's thread: the hidden window is made here.
			if (caller?.MainForm != null)
			{
				LaunchAbca();
				return;
			}

			// IsBackground keeps this thread from holding the process open after the foreground
			// threads end.
			Thread anAbcaThread = new Thread(LaunchAbca)
			{
				Name = "AbcaThread",
				Priority = ThreadPriority.Normal,
				IsBackground = true
			};

			// WaitOne's result is ignored, so after 5 s the constructor returns whether or not the
			// window exists.
			anAbcaThread.Start();
			// The caller may start the link at once, which needs the thread's window.
			windowCreated.WaitOne(5000);
		}

		#region Utils

		#region ToIsoLatin1
		/// <summary>
		/// A null array throws here, because Length is read outside the try block.
		/// </summary>
		public static string ToIsoLatin1(byte[] uaBytes)
		{
			return ToIsoLatin1(uaBytes, 0, uaBytes.Length);
		}

		/// <summary>
		/// Bytes are remapped in place, so the caller's array changes, even when a later step
		/// throws. For example, index 2 and count 3 remap and decode elements 2, 3 and 4. An
		/// out-of-range span or any other exception returns an empty string.
		/// </summary>
		public static string ToIsoLatin1(byte[] uaBytes, int index, int count)
		{
			try
			{
				for (int i = index; i < (index + count); i++)
				{
					uaBytes[i] = receiveBuffer[uaBytes[i]];
				}
				return System.Text.Encoding.GetEncoding(1252).GetString(uaBytes, index, count);
			}
			catch (Exception)
			{
				return String.Empty;
			}
		}
		#endregion

		#region ToUA
		/// <summary>
		/// Encodes into a new array and then remaps it through sendBuffer, the outgoing counterpart
		/// of ToIsoLatin1; any failure, including a null string, returns an empty array.
		/// </summary>
		public static byte[] ToUA(string isoString)
		{
			try
			{
				byte[] uaBytes = System.Text.Encoding.GetEncoding(1252).GetBytes(isoString);
				for (int i = 0; i < uaBytes.Length; i++)
				{
					uaBytes[i] = sendBuffer[uaBytes[i]];
				}
				return uaBytes;
			}
			catch (Exception)
			{
				return new byte[0];
			}
		}
		#endregion
		#endregion

		#region Api Abca
		/// <summary>
		/// The null check creates the timer only once, so repeated calls never attach
		/// AbcaRetryTimerElapsed twice.
		/// </summary>
		private void ArmKeepAliveTimer()
		{
			if (monitorTimer == null)
			{
				monitorTimer = new System.Timers.Timer()
				{
					AutoReset = false,
					Interval = AbcaRetryTimerLength
				};

				monitorTimer.Elapsed += AbcaRetryTimerElapsed;
			}
		}

		private void StartKeepAliveTimer()
		{
			if (monitorTimer != null)
				monitorTimer.Start();
		}

		private void StopKeepAliveTimer()
		{
			if (monitorTimer != null)
				monitorTimer.Stop();
		}

		private void InitResponseTimer()
		{
			heartbeatTimer = new System.Timers.Timer()
			{
				Interval = AbcaWatchdogTimerLength,
				AutoReset = false
			};

			heartbeatTimer.Elapsed += AbcaWatchDogTimerExpired;
		}
		private void StartResponseTimer()
		{
			if (heartbeatTimer != null)
				heartbeatTimer.Start();
		}
		private void StopResponseTimer()
		{
			if (heartbeatTimer != null)
				heartbeatTimer.Stop();
		}
		#endregion

	}
}

/*
 * Declares the managed side of a native ABCA library: P/Invoke entry points into EldaNixAbca.dll,
 * events that callers subscribe to, and the fields that hold session, timer, buffer and connection
 * state. Each event's add and remove accessors update a private delegate field with a lock-free
 * compare-and-swap loop, so subscribers can attach or detach from any thread without a lock. The
 * unsafe imports take raw byte pointers, so any managed array passed to them has to stay pinned
 * for the whole call. The static buffers, encodings and codes are shared by every instance of the
 * class, while the timers, flags and dictionary belong to one instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Timers;

namespace Lormevan.OXE.Abca
{
	/// <summary>
	/// This class is the interface with the ABCA.dll which implements the ABCA
	/// protocol.
	/// </summary>
	public partial class Abca : IDisposable
	{
		#region DLL Imports
		/// <summary>
		/// The bool result uses default P/Invoke marshalling, which reads a 4-byte Win32 BOOL, so
		/// any nonzero native return becomes true.
		/// </summary>
		[DllImport("EldaNixAbca.dll")]
		private static extern bool InitAbca(int vApplId);

		[DllImport("EldaNixAbca.dll")]
		private static extern bool OpenSession(TSESSION_NAME vSessionId);

		/// <summary>
		/// The two byte pointers go to native code as raw addresses with no copying, so a caller
		/// passing arrays must pin them with fixed until the call returns.
		/// </summary>
		[DllImport("EldaNixAbca.dll")]
		private static extern unsafe bool OpenSessionToHost(TSESSION_NAME vSessionId, byte* vIP4Address, byte* vIP6Address);

		[DllImport("EldaNixAbca.dll")]
		private static extern bool CloseSession(TSESSION_NAME vSessionId);

		/// <summary>
		/// Returns a raw native pointer instead of a string, so the caller has to read whatever it
		/// points to, for example with Marshal.PtrToStringAnsi; the marshaller neither copies nor
		/// frees that memory.
		/// </summary>
		[DllImport("EldaNixAbca.dll")]
		private static extern IntPtr GetDllVersion();

		[DllImport("EldaNixAbca.dll")]
		private static extern bool ShutdownAbca();

		/// <summary>
		/// vbuffer is a raw pointer passed along with two separate int lengths, vbuffersize and
		/// vnboctetsdata. The array behind it has to stay pinned until the call returns.
		/// </summary>
		[DllImport("EldaNixAbca.dll")]
		private static extern unsafe bool SendAbcaData(TSESSION_NAME vSessionId, TABCA_MESSAGES vMSG_ID, byte* vbuffer, int vbuffersize, int vnboctetsdata);

		[DllImport("EldaNixAbca.dll")]
		private static extern bool RestartAbca();

		#endregion

		#region Delegates and Events

		/// <summary>
		/// Backing fields for the events. Each field holds the combined invocation list, or null
		/// while nothing is subscribed, and is replaced as a whole rather than mutated because
		/// delegates are immutable.
		/// </summary>
		private ABCAStartSessionAckDelegate startSessionAckHandler;
		private ABCAReadyDelegate readyHandler;
		private ABCADigitDelegate digitHandler;
		private ABCAMsgKeyDelegate messageKeyHandler;
		private ABCAKeyInfoDelegate keyInfoHandler;
		private ABCADeviceFeatureDelegate deviceFeatureHandler;
		private ABCADateTimeDelegate dateTimeHandler;
		private ABCACallHandingDelegate callHandlingHandler;
		private ABCAWaitingCallDelegate waitingCallHandler;
		private ABCAAlarmDelegate alarmHandler;
		private ABCADirectoryDelegate directoryHandler;
		private ABCAStartMonitorAckDelegate startMonitorAckHandler;
		private ABCADeviceStatusAckDelegate deviceStatusAckHandler;
		private ABCADeviceStatusDelegate deviceStatusHandler;
		private ABCASessionStateDelegate sessionStateHandler;
		private ABCAMenuDisplayDelegate menuDisplayHandler;
		private ABCAWinExtensionDelegate winExtensionHandler;
		private ABCAWinWindowDelegate winWindowHandler;
		private ABCADownloadDelegate downloadHandler;
		private ABCAAlternateCallDelegate alternateCallHandler;
		private ABCATextOutputDelegate textOutputHandler;
		private ABCAMessageNotificationDelegate messageNotificationHandler;
		private ABCATerminateSessionDelegate terminateSessionHandler;
		private ABCAAssociatedDeviceDelegate associatedDeviceHandler;
		private ABCAInvalidPCXVersionDelegate invalidPCXVersionHandler;
		private ABCAGeneralCauseDelegate generalCauseHandler;
		/// <summary>
		/// Plain EventHandler rather than one of the ABCA delegate types.
		/// </summary>
		private EventHandler sessionEventHandler;

		/// <summary>
		/// Same accessor pattern as every event below; the comments here cover all of them.
		/// </summary>
		public event ABCAStartSessionAckDelegate OnAbcaStartSessionAck
		{
			// Takes a snapshot of the field, builds a new combined delegate from it, and lets
			// CompareExchange install it only if the field still holds that snapshot. If another
			// thread changed the field first, CompareExchange returns the newer value, the
			// references differ, and the loop rebuilds from that value. For example, if two
			// threads add A and B at once, one swap succeeds and the other retries with the
			// winner's list, so the result holds both A and B.
			add
			{
				ABCAStartSessionAckDelegate current = startSessionAckHandler;
				ABCAStartSessionAckDelegate previous;
				do
				{
					previous = current;
					// Delegate.Combine with a null previous returns value, and with a null value
					// returns previous unchanged, so the first subscription and adding null both
					// work here.
					current = Interlocked.CompareExchange(ref startSessionAckHandler, (ABCAStartSessionAckDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			// Same retry loop as add, but built on Delegate.Remove. That removes the last matching
			// occurrence, gives null when the last handler goes, and returns the same instance if
			// value was never added, in which case the swap succeeds without changing anything.
			remove
			{
				ABCAStartSessionAckDelegate current = startSessionAckHandler;
				ABCAStartSessionAckDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref startSessionAckHandler, (ABCAStartSessionAckDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCAReadyDelegate OnAbcaReady
		{
			add
			{
				ABCAReadyDelegate current = readyHandler;
				ABCAReadyDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref readyHandler, (ABCAReadyDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCAReadyDelegate current = readyHandler;
				ABCAReadyDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref readyHandler, (ABCAReadyDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCADigitDelegate OnAbcaDigit
		{
			add
			{
				ABCADigitDelegate current = digitHandler;
				ABCADigitDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref digitHandler, (ABCADigitDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCADigitDelegate current = digitHandler;
				ABCADigitDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref digitHandler, (ABCADigitDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCAMsgKeyDelegate OnAbcaMsgKey
		{
			add
			{
				ABCAMsgKeyDelegate current = messageKeyHandler;
				ABCAMsgKeyDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref messageKeyHandler, (ABCAMsgKeyDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCAMsgKeyDelegate current = messageKeyHandler;
				ABCAMsgKeyDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref messageKeyHandler, (ABCAMsgKeyDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCAKeyInfoDelegate OnAbcaKeyInfo
		{
			add
			{
				ABCAKeyInfoDelegate current = keyInfoHandler;
				ABCAKeyInfoDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref keyInfoHandler, (ABCAKeyInfoDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCAKeyInfoDelegate current = keyInfoHandler;
				ABCAKeyInfoDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref keyInfoHandler, (ABCAKeyInfoDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCADeviceFeatureDelegate OnAbcaDeviceFeature
		{
			add
			{
				ABCADeviceFeatureDelegate current = deviceFeatureHandler;
				ABCADeviceFeatureDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref deviceFeatureHandler, (ABCADeviceFeatureDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCADeviceFeatureDelegate current = deviceFeatureHandler;
				ABCADeviceFeatureDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref deviceFeatureHandler, (ABCADeviceFeatureDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCADateTimeDelegate OnAbcaPCXDateTime
		{
			add
			{
				ABCADateTimeDelegate current = dateTimeHandler;
				ABCADateTimeDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref dateTimeHandler, (ABCADateTimeDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCADateTimeDelegate current = dateTimeHandler;
				ABCADateTimeDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref dateTimeHandler, (ABCADateTimeDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// The delegate type name is used exactly as spelled, ABCACallHandingDelegate.
		/// </summary>
		public event ABCACallHandingDelegate OnAbcaCallHandling
		{
			add
			{
				ABCACallHandingDelegate current = callHandlingHandler;
				ABCACallHandingDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref callHandlingHandler, (ABCACallHandingDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCACallHandingDelegate current = callHandlingHandler;
				ABCACallHandingDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref callHandlingHandler, (ABCACallHandingDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCAWaitingCallDelegate OnAbcaCallWaiting
		{
			add
			{
				ABCAWaitingCallDelegate current = waitingCallHandler;
				ABCAWaitingCallDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref waitingCallHandler, (ABCAWaitingCallDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCAWaitingCallDelegate current = waitingCallHandler;
				ABCAWaitingCallDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref waitingCallHandler, (ABCAWaitingCallDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		public event ABCAAlarmDelegate OnAbcaAlarm
		{
			add
			{
				ABCAAlarmDelegate current = alarmHandler;
				ABCAAlarmDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref alarmHandler, (ABCAAlarmDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCAAlarmDelegate current = alarmHandler;
				ABCAAlarmDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref alarmHandler, (ABCAAlarmDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// The event is named OnAbcaCallByName but is backed by directoryHandler of type
		/// ABCADirectoryDelegate.
		/// </summary>
		public event ABCADirectoryDelegate OnAbcaCallByName
		{
			add
			{
				ABCADirectoryDelegate current = directoryHandler;
				ABCADirectoryDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref directoryHandler, (ABCADirectoryDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCADirectoryDelegate current = directoryHandler;
				ABCADirectoryDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref directoryHandler, (ABCADirectoryDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}

		/// <summary>
		/// Backed by startMonitorAckHandler; this is the last event accessor pair in the class.
		/// </summary>
		public event ABCAStartMonitorAckDelegate OnAbcaBLFMonitorStartAck
		{
			add
			{
				ABCAStartMonitorAckDelegate current = startMonitorAckHandler;
				ABCAStartMonitorAckDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref startMonitorAckHandler, (ABCAStartMonitorAckDelegate)Delegate.Combine(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				ABCAStartMonitorAckDelegate current = startMonitorAckHandler;
				ABCAStartMonitorAckDelegate previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref startMonitorAckHandler, (ABCAStartMonitorAckDelegate)Delegate.Remove(previous, value), previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}
		#endregion

		/// <summary>
		/// Public, static and not readonly, so any code can reassign it at runtime, and the new
		/// value applies to every instance.
		/// </summary>
		public static int ABCA_BUFFER_SIZE = 10000;
		/// <summary>
		/// Holds the same value as MaxDataSize but is a separate field, so changing one does not
		/// change the other.
		/// </summary>
		public static int START_SHORT_IE = 55000;

		/// <summary>
		/// No initializer, so it stays null until something assigns it. Because it is static, one
		/// assignment applies to every instance.
		/// </summary>
		public static Encoding DefaultEncoding;

		/// <summary>
		/// Static and uninitialized like DefaultEncoding, and set independently of it.
		/// </summary>
		public static Encoding FileEncoding;

		/// <summary>
		/// These two codes are static and mutable, so a change made through one instance is seen by
		/// all of them.
		/// </summary>
		private static byte extendedSessionCode = 0;
		private static byte defaultSessionCode = 1;

		/// <summary>
		/// These consts are compiled into each place that uses them, so changing one requires
		/// rebuilding every assembly that references it.
		/// </summary>
		private const int DefaultTimeout = 10000;
		private const int MaxDataSize = 55000;
		private const int MaxNameLength = 32;

		/// <summary>
		/// Two SessionState values are kept, protocolState and pendingState, so the class can hold
		/// a current state and a second one side by side.
		/// </summary>
		private SessionState protocolState;
		private SessionState pendingState;
		private MessageBuffer messageBuffer;
		/// <summary>
		/// Maps an int key to a TSESSION_NAME.
		/// </summary>
		private Dictionary<int, TSESSION_NAME> sessionNames;

		/// <summary>
		/// Per-instance flags. Unlike the static buffers below, they are not shared between Abca
		/// objects.
		/// </summary>
		private bool initialized;
		private bool sessionOpen;
		private bool monitoring;
		private bool connected;
		/// <summary>
		/// The type is fully qualified because System.Threading, also imported, declares its own
		/// Timer, and the bare name would not compile. Timers from System.Timers raise Elapsed on
		/// thread-pool threads, so their handlers run concurrently with other code.
		/// </summary>
		private System.Timers.Timer heartbeatTimer;
		private System.Timers.Timer monitorTimer;
		private string associatedDevice;
		private string hostPort;
		private string localAddress;
		private string logFilePath;
		private string configPath;
		private OXELib oxeLibrary;

		/// <summary>
		/// A const of an enum type, so SBC_SESSION is the same value as
		/// TSESSION_NAME.SS_SBC_EXTENDED wherever it is compiled in.
		/// </summary>
		public const TSESSION_NAME SBC_SESSION = TSESSION_NAME.SS_SBC_EXTENDED;
		/// <summary>
		/// Same as SBC_SESSION, but equal to TSESSION_NAME.SS_SBC_BLF.
		/// </summary>
		public const TSESSION_NAME BLF_SESSION = TSESSION_NAME.SS_SBC_BLF;

		/// <summary>
		/// Application identifier
		/// This value is equal to E_AI_SBC.
		/// </summary>
		public const T_AI_APPL_ID SBC_APP_ID = T_AI_APPL_ID.E_AI_SBC;

		/// <summary>
		/// Static, so one value and one pair of buffers are shared by every Abca instance. The
		/// arrays have no initializer and are null until something allocates them.
		/// </summary>
		private static byte connectionFlags;
		private static byte[] sendBuffer;
		private static byte[] receiveBuffer;
	}
}

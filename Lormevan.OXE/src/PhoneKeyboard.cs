/*
 * Drives the keyboard device at KeyboardInterface through DeviceIoControl calls and turns its
 * key-up codes into KeyReleased events. InitKeyboard opens the device, registers a buffer, hands
 * the driver the native handle of keyEvent and starts a background reader thread. The driver sets
 * that event, and the thread then fetches one key record and resets it. SetKeyboardMode and
 * SetKeyMapping send small pinned structs on the same handle. After a failed read the thread stops
 * and raises ReadFailed; ResetAndStartTimer drops the handle and starts a one-second timer that
 * calls InitKeyboard again, up to fifteen times, before raising KeyboardLost.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Lormevan.OXE;
using EldaNix.Operator.Interfaces.Enums;
using System.Timers;
using System.Runtime.ExceptionServices;


internal class PhoneKeyboard
{

    /// <summary>
    /// Each code combines FILE_DEVICE_KEYBOARD, buffered I/O, any access and a function number from
    /// 2048 (0x800) upward, the range Windows leaves to vendors; CustomCTLCode shows the
    /// arithmetic.
    /// </summary>
    private readonly uint IOCTL_TO_REGISTER_BUFFER =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2048,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    private readonly uint IOCTL_TO_UNREGISTER_BUFFER =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2049,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    private readonly uint IOCTL_TO_MODIFY_BUFFER =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2050,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    private readonly uint IOCTL_KEYBOARD_BKLIHT_SET =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2051,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    private readonly uint IOCTL_KEYBOARD_DSPLY_TXT_SET =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2052,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    private readonly uint IOCTL_KEYBOARD_SET_TOOCHSCREEN =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2053,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    private readonly uint IOCTL_KEYBOARD_REGISTER_EVENT =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2054,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    private readonly uint IOCTL_KEYBOARD_PAC_KEY_INFO =
        CustomCTLCode(
            FILE_DEVICE_KEYBOARD,
            2055,
            METHOD_BUFFERED,
            FILE_ANY_ACCESS);

    public delegate void KeyEventHandler(object sender, HidKey key);

    public delegate void KeyboardErrorHandler(object sender, string reason);

    /// <summary>
    /// The values go to the driver as a ushort: in ModeBuffer for SetKeyboardMode and in the
    /// Mapping field for SetKeyMapping.
    /// </summary>
    public enum KeyboardMode
    {
        Off = 0,
        On = 1,
        Blink = 2,
        ModeReserved = 3
    }

    /// <summary>
    /// Sent as the KeyCode field by SetKeyMapping. The values are not contiguous, and
    /// WHICH_MESSAGE_CALLER and SettingAlt31 share 31, so both send the same code and a value of 31
    /// cannot be mapped back to one name.
    /// </summary>
    public enum KeyboardSetting
    {
        None = 0,
        S1_State = 1,
        S2_State = 2,
        S3_State = 3,
        S4_State = 4,
        S5_State = 5,
        S6_State = 6,
        S7_State = 7,
        S8_State = 8,
        S9_State = 9,
        S10_State = 10,
        S11_State = 11,
        S12_State = 12,
        oxes_keyleda08 = 14,
        oxes_busyled = 15,
        oxes_keyleda11 = 35,
        oxes_keyleda12 = 16,
        oxes_keyleda13 = 17,
        oxes_keyleda14 = 18,
        oxeh_headset = 34,
        oxes_keyleda10 = 32,
        oxes_keyleda09 = 33,
        WHICH_MESSAGE_CALLER = 31,
        FB_TRUNK_LAMP = 19,
        FB_ALT_LAMP = 21,
        FB_RELEASE_LAMP = 24,
        FB_EXTD_TRK_INT_LAMP = 23,
        FB_CALL_LAMP = 25,
        FavoritesKey = 26,
        FB_CANCEL_LAMP = 28,
        FB_TRSF_LAMP = 27,
        FB_EXT_LAMP = 29,
        Setting30 = 30,
        Setting20 = 20,
        Setting22 = 22,
        SettingAlt31 = 31,
        Setting63 = 63
    }

    /// <summary>
    /// These are the key codes left in key-up records once the 0x100000000 offset is removed; a
    /// code with no member here still casts to an unnamed HidKey value.
    /// </summary>
    public enum HidKey
    {
        KeyNone = 0,
        AudioDown = 218,
        KeyLeftControl = 229,
        KeyLeftShift = 230,
        KeyLeftAlt = 231,
        KeyLeftGui = 232,
        KeyRightControl = 233,
        KeyRightShift = 234,
        KeyRightAlt = 235,
        KeyRightGui = 236,
        AudioUp = 237,
        CampOn = 238,
        Cancel = 239,
        HandsFree = 241,
        InternalCall = 242,
        LoudSpeaker = 243,
        Mute = 244,
        NextCall = 245,
        Redial = 246,
        Release = 247,
        RingSet = 248,
        S1 = 249,
        S2 = 250,
        S3 = 251,
        S4 = 252,
        S5 = 253,
        S6 = 254,
        SLeft = 219,
        SRight = 220,
        StoreRedial = 221,
        Hash = 222,
        Star = 223,
        TelSwitch = 224,
        TransferHold = 225,
        Broker = 226,
        AutoAnswer = 227
    }

    /// <summary>
    /// Counts consecutive failed reinitialization attempts; ResetAndStartTimer and a successful
    /// retry set it back to 0.
    /// </summary>
    private int tryReinitKeyboardCount = 0;

    public event KeyEventHandler KeyReleased;

    public event KeyEventHandler KeyPressed;

    /// <summary>
    /// Raised on the reader thread when the key-info call fails, after that thread has cleared
    /// keepThread.
    /// </summary>
    public event KeyboardErrorHandler ReadFailed;

    /// <summary>
    /// Raised on the timer's thread-pool thread once MAX_KEYBOARD_UNPLUGGED_RETRY attempts have
    /// failed.
    /// </summary>
    public event KeyboardErrorHandler KeyboardLost;

    /// <summary>
    /// The event starts unsignaled, so the reader blocks until the driver sets it. The one-second
    /// timer is created stopped, and only ResetAndStartTimer or a failed retry starts it.
    /// </summary>
    public PhoneKeyboard(OXELib olib, CultureInfo ci)
    {
        oxeLibrary = olib;
        cultureInfo = ci;
        keepThread = true;
        keyEvent = new ManualResetEvent(false);
        tmrReinitKeyboard = new System.Timers.Timer(1000);
        tmrReinitKeyboard.Elapsed += TmrReinitKeyboard_Elapsed;
    }


    /// <summary>
    /// Starts the reconnect cycle. The open handle is closed and zeroed first, so OpenDevice,
    /// reached from the timer through InitKeyboard, creates a fresh handle instead of returning the
    /// old one. The first retry runs about one second later.
    /// </summary>
    public void ResetAndStartTimer()
    {
        tryReinitKeyboardCount = 0;
        if (keyboardHandle != IntPtr.Zero)
        {
            CloseHandle(keyboardHandle);
        }
        keyboardHandle = IntPtr.Zero;
        tmrReinitKeyboard.Start();
    }

    /// <summary>
    /// Returns true only when the device opens with a positive handle and both registration calls
    /// succeed. A failed open reports that no keyboard was found, and every other failure reports
    /// "Unknown failure". A handle opened before a failed call stays in keyboardHandle and is
    /// reused by the next OpenDevice.
    /// </summary>
    public bool InitKeyboard(IntPtr previousHandle, out string error)
    {
        oldKeyboardHandle = previousHandle;
        error = string.Empty;
        try
        {
            keyboardHandle = OpenDevice();
        }
        catch (Exception)
        {
            error = "No keyboard found.";
            return false;
        }
        if ((int)keyboardHandle > 0)
        {
            uint BytesReturned = 0;
            var success = DeviceIoControl(
                keyboardHandle,
                IOCTL_TO_REGISTER_BUFFER,
                IntPtr.Zero,
                0,
                IntPtr.Zero,
                0,
                ref BytesReturned,
                IntPtr.Zero);

            if (success)
            {
                // The driver receives the native handle of keyEvent and sets that event when a key
                // record is ready; this is what wakes ReadKeyEventThread.
                EventHandleBuffer registrationStruct = new EventHandleBuffer
                {
                    EventHandle = keyEvent.SafeWaitHandle.DangerousGetHandle()
                };

                // GCHandle.Alloc boxes the struct and pins the box, so its address stays fixed
                // while native code reads it. With no overlapped structure the call is
                // synchronous, so the handle can be freed straight after.
                GCHandle gcHandle = GCHandle.Alloc(registrationStruct, GCHandleType.Pinned);
                IntPtr structPointer = gcHandle.AddrOfPinnedObject();
                uint inputLength = (uint)Marshal.SizeOf(registrationStruct);

                BytesReturned = 0;
                success = DeviceIoControl(
                    keyboardHandle,
                    IOCTL_KEYBOARD_REGISTER_EVENT,
                    structPointer,
                    inputLength,
                    IntPtr.Zero,
                    0,
                    ref BytesReturned,
                    IntPtr.Zero);
                gcHandle.Free();

                if (success)
                {
                    // Set again here because a failed read clears it, and the new thread must be
                    // able to loop.
                    keepThread = true;
                    // Marked background so it does not keep the process alive. It takes the
                    // constructor's culture, not one given to SetCulture.
                    readKeyEventThread = new Thread(ReadKeyEventThread)
                    {
                        IsBackground = true,
                        CurrentCulture = cultureInfo
                    };
                    readKeyEventThread.Start();
                    return true;
                }
            }
        }

        error = "Unknown failure";
        return false;
    }

    /// <summary>
    /// This only reaches a reader thread that is already running. A thread started later by
    /// InitKeyboard uses the culture given to the constructor.
    /// </summary>
    public void SetCulture(CultureInfo ci)
    {
        if (keepThread && readKeyEventThread != null)
        {
            readKeyEventThread.CurrentCulture = ci;
        }
    }

    /// <summary>
    /// Clearing keepThread lets the reader loop end at its next check. The keyboard is switched off
    /// before the handle closes, and the handle is zeroed in finally even if either step throws, so
    /// OpenDevice opens afresh next time. Returns at once when no handle is open.
    /// </summary>
    public void Close()
    {
        keepThread = false;
        if ((int)keyboardHandle <= 0)
        {
            return;
        }
        try
        {
            bool success = SetKeyboardMode(KeyboardMode.Off);
            CloseHandle(keyboardHandle);
        }
        catch (Exception exception)
        {
            oxeLibrary.LogException(exception);
        }
        finally
        {
            keyboardHandle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Sends a 2-byte ModeBuffer with IOCTL_TO_MODIFY_BUFFER on the current handle and returns the
    /// DeviceIoControl result. The struct stays pinned only for the synchronous call.
    /// </summary>
    public bool SetKeyboardMode(KeyboardMode mode)
    {
        ModeBuffer modeBuffer = new ModeBuffer
        {
            Mode = (ushort)mode
        };

        GCHandle gcHandle = GCHandle.Alloc(modeBuffer, GCHandleType.Pinned);
        IntPtr inputPointer = gcHandle.AddrOfPinnedObject();
        uint inputLength = (uint)Marshal.SizeOf(modeBuffer);
        uint BytesReturned = 0;

        bool success = DeviceIoControl(
            keyboardHandle,
            IOCTL_TO_MODIFY_BUFFER,
            inputPointer,
            inputLength,
            IntPtr.Zero,
            0,
            ref BytesReturned,
            IntPtr.Zero);

        gcHandle.Free();
        return success;
    }

    /// <summary>
    /// Sends a 4-byte MappingBuffer, KeyCode then Mapping, with IOCTL_TO_UNREGISTER_BUFFER and
    /// returns the call's result. For example, oxes_busyled with Blink sends KeyCode 15 and Mapping
    /// 2.
    /// </summary>
    public bool SetKeyMapping(KeyboardSetting setting, KeyboardMode mode)
    {
        MappingBuffer mappingBuffer = new MappingBuffer
        {
            KeyCode = (ushort)setting,
            Mapping = (ushort)mode
        };

        GCHandle gcHandle = GCHandle.Alloc(mappingBuffer, GCHandleType.Pinned);

        IntPtr inputPointer = gcHandle.AddrOfPinnedObject();
        uint inputLength = (uint)Marshal.SizeOf(mappingBuffer);
        uint BytesReturned = 0;

        bool success = DeviceIoControl(
            keyboardHandle,
            IOCTL_TO_UNREGISTER_BUFFER,
            inputPointer,
            inputLength,
            IntPtr.Zero,
            0,
            ref BytesReturned,
            IntPtr.Zero);

        gcHandle.Free();

        return success;
    }


    private void TmrReinitKeyboard_Elapsed(object sender, ElapsedEventArgs e)
    {
        // The timer repeats by default, so it is stopped first to keep it from firing again while
        // InitKeyboard runs. It restarts only after a failure, so a success leaves it stopped.
        tmrReinitKeyboard.Stop();
        var error = string.Empty;
        if (!InitKeyboard(oldKeyboardHandle, out error))
        {
            // The logged count is the attempt number before the increment, so the first failure
            // logs 1/15.
            oxeLibrary.DebugOutput(LogLevels.INFORMATION,
                "tmrReinitKeyboard_Elapsed()::InitKeyboard() failed ({0}), retry count is {1}/{2}",
                error, tryReinitKeyboardCount + 1, MAX_KEYBOARD_UNPLUGGED_RETRY);
            tryReinitKeyboardCount++;

            // Trace: after failures 1 through 14 the timer restarts. The fifteenth failure makes
            // the count 15, which is not below 15, so KeyboardLost is raised and retries end.
            if (tryReinitKeyboardCount < MAX_KEYBOARD_UNPLUGGED_RETRY)
            {
                tmrReinitKeyboard.Start();
            }
            else
            {
                KeyboardLost?.Invoke(this, "Can't reinitialize the keyboard, retried enough. Keyboard is considered lost, please check your hardware.");
            }
            
            return;
        }
        oxeLibrary.DebugOutput(LogLevels.INFORMATION,
            "tmrReinitKeyboard_Elapsed()::InitKeyboard() succeeded, retry count is {0}/{1}",
            tryReinitKeyboardCount + 1, MAX_KEYBOARD_UNPLUGGED_RETRY);
        tryReinitKeyboardCount = 0;
    }

    /// <summary>
    /// Returns the existing handle if one is open. Otherwise it opens the device with no access
    /// rights, read sharing (1) and open-existing (3). It throws with the Win32 error code if the
    /// open fails, and InitKeyboard relies on that throw.
    /// </summary>
    public IntPtr OpenDevice()
    {
        if ((int) keyboardHandle <= 0)
        {
            IntPtr openPointer = CreateFile(KeyboardInterface, 0, 1, IntPtr.Zero, 3, 0, IntPtr.Zero);
            if ((int)openPointer > 0)
                return openPointer;

            throw new InvalidOperationException(Marshal.GetLastWin32Error().ToString());
        }
        return keyboardHandle;
    }

    /// <summary>
    /// On .NET Framework, HandleProcessCorruptedStateExceptions with SecurityCritical lets these
    /// catch blocks receive corrupted-state exceptions, such as access violations from the native
    /// call, instead of the process ending. An exception inside the loop is logged and the loop
    /// goes on; one that escapes the loop ends the thread.
    /// </summary>
    [SecurityCritical]
    [HandleProcessCorruptedStateExceptions]
    private void ReadKeyEventThread()
    {
        try
        {
            while (keepThread)
            {
                try
                {
                    // Blocks until the driver sets keyEvent. The event is manual-reset, so it
                    // stays set until the Reset below.
                    keyEvent.WaitOne();

                    uint[] buffer = new uint[8];
                    GCHandle gcHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                    IntPtr pBuffer = gcHandle.AddrOfPinnedObject();
                    uint BytesReturned = 0;

                    bool success = DeviceIoControl(
                        keyboardHandle,
                        IOCTL_KEYBOARD_PAC_KEY_INFO,
                        IntPtr.Zero,
                        0,
                        pBuffer,
                        8,
                        ref BytesReturned,
                        IntPtr.Zero);

                    // Reset after the fetch so that the next WaitOne blocks until the driver
                    // signals a new record.
                    keyEvent.Reset();
                    if (success)
                    {
                        if (pBuffer == IntPtr.Zero)
                        {
                            oxeLibrary.LogVerbose(
                                "KBD: Got keyboard event (IOCTL_KEYBOARD_PAC_KEY_INFO), but null pointer, event ignored");
                            gcHandle.Free();
                            continue;
                        }

                        // Only KeyCode of the 16-byte record is used.
                        RawKeyEvent keyPressStruct = (RawKeyEvent)
                                                     Marshal.PtrToStructure(pBuffer, typeof(RawKeyEvent));
                        gcHandle.Free();

                        // Key up events carry 0x100000000 added to the key code
                        if (!(keyPressStruct.KeyCode > 0x100000000))
                        {
                            oxeLibrary.DebugOutput(LogLevels.DEBUG, "AlcPhoneKeyboard::VKCode:{0} (KeyDown)", keyPressStruct.KeyCode);
                        }
                        else
                        {
                            // Example: 0x1000000F7 exceeds the threshold, becomes 0xF7 = 247 after
                            // the subtraction and is raised as HidKey.Release. Key-down codes are
                            // only logged.
                            oxeLibrary.DebugOutput(LogLevels.DEBUG, "AlcPhoneKeyboard::VKCode:{0} (KeyUp)", keyPressStruct.KeyCode);
                            keyPressStruct.KeyCode -= 0x100000000;
                            KeyReleased?.Invoke(this, (HidKey)(int)keyPressStruct.KeyCode);
                        }
                    }
                    else
                    {
                        gcHandle.Free();
                        int lastError = Marshal.GetLastWin32Error();

                        oxeLibrary.DebugOutput(LogLevels.INFORMATION,
                            "AlcPhoneKeyboard::DeviceIOControl returned false (Error: {0}), is keyboard unplugged?",
                            lastError);

                        // Clearing keepThread ends the loop for good; a new reader thread comes
                        // only from another InitKeyboard call.
                        keepThread = false;
                        ReadFailed?.Invoke(this, "AlcPhoneKeyboard::DeviceIOControl returned false");
                        break;
                    }

                }
                catch (Exception ex)
                {
                    oxeLibrary.LogException(ex);
                }
            }
            oxeLibrary.DebugOutput(LogLevels.DEBUG, "AlcPhoneKeyboard::ReadKeyEventThread():: Exiting thread...");
        }
        catch (Exception ex)
        {
            oxeLibrary.LogException(ex);
        }
    }

    #region "Interop"

    /// <summary>
    /// The number of timer attempts, about one second apart, made before KeyboardLost is raised.
    /// </summary>
    const int MAX_KEYBOARD_UNPLUGGED_RETRY = 15;
    /// <summary>
    /// A Win32 device path; the \\.\ prefix makes CreateFile open a device rather than a file.
    /// </summary>
    const string KeyboardInterface = "\\\\.\\UsbKbdMmkTel";
    const int FILE_DEVICE_MMK = 256;
    const int FILE_DEVICE_MMKTRANS = 257;
    const uint FILE_DEVICE_KEYBOARD = 11;
    const uint METHOD_BUFFERED = 0;
    const uint FILE_ANY_ACCESS = 0;
    const uint METHOD_IN_DIRECT = 1;
    const uint METHOD_OUT_DIRECT = 2;
    const uint FILE_SHARE_DELETE = 4;
    const uint METHOD_NEITHER = 3;
    const uint FILE_GENERIC_READ = 0x80000000;
    const uint FILE_GENERIC_WRITE = 0x40000000;
    const uint FILE_GENERIC_EXECUTE = 0x20000000;
    const uint FILE_ATTRIBUTE_NORMAL = 128;
    const uint FILE_ATTRIBUTE_TEMPORARY = 256;
    const uint ERROR_INSUFFICIENT_BUFFER = 122;

    /// <summary>
    /// Zero when no device is open. The code treats any value that is not above zero, taken as an
    /// int, as closed.
    /// </summary>
    private IntPtr keyboardHandle;
    /// <summary>
    /// Stored by InitKeyboard so the retry timer can pass the same value back to it.
    /// </summary>
    private IntPtr oldKeyboardHandle;
    private Thread readKeyEventThread;
    private readonly ManualResetEvent keyEvent;
    /// <summary>
    /// Loop flag for the reader thread, cleared by Close and by a failed read.
    /// </summary>
    private bool keepThread;
    private readonly OXELib oxeLibrary;
    private readonly System.Timers.Timer tmrReinitKeyboard;

    private readonly CultureInfo cultureInfo;

    /// <summary>
    /// Packs the device type into bits 16 and up, access into bits 14-15, the function into bits
    /// 2-13 and the method into bits 0-1. Example for IOCTL_KEYBOARD_PAC_KEY_INFO: (11 &lt;&lt; 16)
    /// | (0 &lt;&lt; 14) | (2055 &lt;&lt; 2) | 0 = 0xB0000 | 0x201C = 0xB201C.
    /// </summary>
    private static uint CustomCTLCode(uint DeviceType, uint Function, uint Method, uint Access)
    {
        return (((DeviceType) << 16) | ((Access) << 14) | ((Function) << 2) | (Method));
    }

    [Flags]
    private enum KeyModifiers
    {
        ModifierNone = 0,
        ModifierShifted = 1,
        ModifierToggled = 2
    }

    /// <summary>
    /// GetKeyState sets the high-order bit while the key is down and the low-order bit when it is
    /// toggled. For example, 0x8001 yields both flags, while 0x0001 yields only ModifierToggled.
    /// </summary>
    static KeyModifiers GetModifiers(Keys key)
    {
        KeyModifiers modifier = KeyModifiers.ModifierNone;
        short keyState = GetKeyState((int) key);

        // Check if the key is down by masking the high-order bit
        if ((keyState & 0x8000) == 0x8000)
        {
            modifier |= KeyModifiers.ModifierShifted;
        }
        if ((keyState & 0x0001) == 0x0001)
        {
            modifier |= KeyModifiers.ModifierToggled;
        }
        return modifier;
    }

    public static bool IsKeyToggled(Keys key)
    {
        return ((GetModifiers(key) & KeyModifiers.ModifierShifted) == KeyModifiers.ModifierShifted);
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr CreateFile(string FileName, uint DesiredAccess,
        uint ShareMode, IntPtr SecurityAttributes, uint CreationDisposition,
        uint FlagsAndAttributes, IntPtr hTemplateFile);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool DeviceIoControl(
        IntPtr hDevice,
        uint dwIoControlCode,
        IntPtr lpInBuffer,
        uint nInBufferSize,
        [Out] IntPtr lpOutBuffer,
        uint nOutBufferSize,
        ref uint lpBytesReturned,
        IntPtr lpOverlapped);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr CreateEvent(IntPtr lpEventAttributes,
        bool bManualReset,
        bool bInitialState,
        string lpName);

    [DllImport("kernel32.dll")]
    private static extern bool SetEvent(IntPtr hEvent);

    [DllImport("kernel32.dll")]
    private static extern bool ResetEvent(IntPtr hEvent);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern int CloseHandle(IntPtr hObject);

    [DllImport("user32.dll")]
    private static extern IntPtr PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
    private static extern short GetKeyState(int keyCode);

    /// <summary>
    /// These structs marshal as sequential fields with default packing: ModeBuffer is 2 bytes,
    /// MappingBuffer 4 and EventHandleBuffer pointer-sized.
    /// </summary>
    private struct ModeBuffer
    {
        public ushort Mode;
    }

    private struct MappingBuffer
    {
        public ushort KeyCode;
        public ushort Mapping;
    }

    private struct EventHandleBuffer
    {
        public IntPtr EventHandle;
    }

    /// <summary>
    /// Marshalled from the output buffer as two 8-byte fields, key code first; the key code still
    /// carries the key-up offset.
    /// </summary>
    public struct RawKeyEvent
    {
        public ulong KeyCode;
        public ulong Timestamp;
    };

    #endregion "Interop"
}

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator
{
    /// <summary>
    /// The user32, kernel32 and netapi32 entry points the program calls.
    /// </summary>
    internal static class Win32
    {
        public const int WM_COPYDATA = 74;
        public const int SW_RESTORE = 9;
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000;
        public const int SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001;
        public const int SPIF_SENDWININICHANGE = 0x02;
        public const int ALLOW_CHANGE_WINDOW_MESSAGE_FILTER = 1;
        public const int NERR_Success = 0;
        private const int BCM_SETSHIELD = 0x160C;

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(int hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(int hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern int GetForegroundWindow();

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();

        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(int hWnd, int lpdwProcessId);

        [DllImport("user32.dll")]
        public static extern bool AttachThreadInput(int idAttach, int idAttachTo, int fAttach);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(int hWnd);

        [DllImport("user32.dll")]
        public static extern bool BringWindowToTop(int hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsIconic(int hWnd);

        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(int uiAction, int uiParam, IntPtr pvParam, int fWinIni);

        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(int uiAction, int uiParam, ref int pvParam, int fWinIni);

        [DllImport("user32.dll")]
        public static extern bool ChangeWindowMessageFilterEx(IntPtr hWnd, int msg, int action, IntPtr pChangeFilterStruct);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);

        [DllImport("netapi32.dll")]
        public static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>Shows the elevation shield on a button.</summary>
        public static void EnableShieldIcon(Button button)
        {
            button.FlatStyle = FlatStyle.System;
            EnableShieldIcon(button.Handle);
        }

        public static void EnableShieldIcon(IntPtr buttonHandle)
        {
            SendMessage(buttonHandle, BCM_SETSHIELD, IntPtr.Zero, (IntPtr)1);
        }
    }
}

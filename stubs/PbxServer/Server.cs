// Stand-in for the PBX that the operator console's feature (007 Lormevan.OXE) talks to through its link
// library (stubs/abca). It speaks 007's own codec (Abca.AbcaMessage) in the frames the link library relays:
// [length: int32 LE][T_MSG_API_HEADER: five int32 LE][payload]. It answers the sign-in sequence of both
// sessions and the operator's requests, and pushes calls, queue entries, busy lamps and messages on commands
// (a device's lamp only to the consoles that monitor it).
// It hands out the exchange's files (MSG, EXT, GSVC, GUID, MESS, RDV) from a folder, in blocks, and opens the
// windows those files define (EXT: the extensions; GUID, MESS, RDV: their windows) on the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using static Lormevan.OXE.Abca.Abca;

namespace PbxServer
{
    public class Server
    {
        public const string Commands = "Commands: call <from> <to> [vip|er], camp <from> <to>, clear <callId>, " +
            "lamp <device> idle|busy|ring|dnd|oos, msg <text>, alarm <text>, open <file>, list, help";

        private const TSESSION_NAME Ext = TSESSION_NAME.SS_SBC_EXTENDED;
        private const TSESSION_NAME Blf = TSESSION_NAME.SS_SBC_BLF;
        private const int BlockSize = 128;

        private static readonly T_SBC_FI_FUNCTION[] IdleMenu = { T_SBC_FI_FUNCTION.E_FI_TRUNK, T_SBC_FI_FUNCTION.E_FI_EXTD_TRUNK,
            T_SBC_FI_FUNCTION.E_FI_EXTENSION, T_SBC_FI_FUNCTION.E_FI_REDIAL, T_SBC_FI_FUNCTION.E_FI_TEXT_MAIL, T_SBC_FI_FUNCTION.E_FI_NIGHT };
        private static readonly T_SBC_FI_FUNCTION[] CallMenu = { T_SBC_FI_FUNCTION.E_FI_RELEASE, T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD,
            T_SBC_FI_FUNCTION.E_FI_TRANSFER, T_SBC_FI_FUNCTION.E_FI_CALL, T_SBC_FI_FUNCTION.E_FI_ALTERNATE, T_SBC_FI_FUNCTION.E_FI_HOLD,
            T_SBC_FI_FUNCTION.E_FI_CANCEL, T_SBC_FI_FUNCTION.E_FI_TRUNK, T_SBC_FI_FUNCTION.E_FI_TEXT_MAIL,
            T_SBC_FI_FUNCTION.E_FI_CALLBACK, T_SBC_FI_FUNCTION.E_FI_ASSOCIATE, T_SBC_FI_FUNCTION.E_FI_VOICE_MAIL,
            T_SBC_FI_FUNCTION.E_FI_BWD_OVERRIDE, T_SBC_FI_FUNCTION.E_FI_FWD_OVERRIDE };

        // The exchange's directory: surname, first name, extension.
        private static readonly string[][] Directory =
        {
            new[] { "Berg", "Anna", "1001" }, new[] { "Berger", "Paul", "1002" },
            new[] { "Lind", "Eva", "1003" }, new[] { "Olsen", "Per", "2001" },
        };

        private class Link
        {
            public TcpClient Client;
            public Stream Stream;
            public readonly HashSet<TSESSION_NAME> Open = new HashSet<TSESSION_NAME>();
            public string Device = string.Empty;
            public bool Subscribed;
            public readonly HashSet<string> Monitored = new HashSet<string>();
            public string DownloadName;
            public byte[] Download;
            public int Block;
        }

        private class Call
        {
            public int Id;
            public string From, To, Tag = string.Empty;
            public bool Outgoing;
        }

        private readonly object _lock = new object();
        private readonly List<Link> _links = new List<Link>();
        private readonly HashSet<string> _devices;
        private readonly Dictionary<T_LIST_NUMBER, List<Call>> _lists = new Dictionary<T_LIST_NUMBER, List<Call>>
        {
            { T_LIST_NUMBER.E_LIST_NEXT_CALL, new List<Call>() }, { T_LIST_NUMBER.E_LIST_CAMP_ON, new List<Call>() },
            { T_LIST_NUMBER.E_LIST_HOLD, new List<Call>() },
        };
        private readonly Dictionary<string, T_DS_STATUS> _lamps = new Dictionary<string, T_DS_STATUS>();
        private readonly Dictionary<int, string> _keys = new Dictionary<int, string> { { 1, "1001" }, { 2, "1002" }, { 3, "1003" }, { 4, "2001" } };
        private readonly Dictionary<int, bool> _leds = new Dictionary<int, bool>();
        private TcpListener _listener;
        private Call _active, _other;
        private bool _signedOn;
        private string _lastMessage, _lastFunction, _dtmf;
        private bool _intruding, _recording;
        private int _nextCallId = 1;
        private int _window = -1;

        /// <summary>The sample set of the exchange's files (stubs/PbxServer/OXEFiles), copied beside the program.</summary>
        public static readonly string Samples = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "OXEFiles");

        /// <summary>The folder of the exchange's files, by name; none: it hands out no files.</summary>
        public string Folder;

        /// <param name="devices">The operator devices the exchange knows; none: any device is accepted.</param>
        public Server(params string[] devices)
        {
            _devices = new HashSet<string>(devices);
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "PbxServer" }.Start();
        }

        public void Stop()
        {
            _listener?.Stop();
            lock (_lock)
                foreach (var link in _links.ToList())
                    link.Client.Close();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var link = new Link { Client = _listener.AcceptTcpClient() };
                    link.Stream = link.Client.GetStream();
                    lock (_lock)
                        _links.Add(link);
                    new Thread(() => Read(link)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Read(Link link)
        {
            var reader = new BinaryReader(link.Stream);
            try
            {
                while (true)
                {
                    int length = reader.ReadInt32();
                    var header = new AbcaMessage.T_MSG_API_HEADER
                    {
                        message_id = (TABCA_MESSAGES)reader.ReadInt32(),
                        app_name = (TSESSION_NAME)reader.ReadInt32(),
                        trans_id = reader.ReadInt32(),
                        sess_state = (TSESS_API_STATE)reader.ReadInt32(),
                        sess_status = (L3STATUS)reader.ReadInt32(),
                    };
                    var payload = reader.ReadBytes(length - 20);
                    lock (_lock)
                        Handle(link, header, payload);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (_lock)
                _links.Remove(link);
            link.Client.Close();
            Console.WriteLine("{0} disconnected", link.Device);
        }

        #region Frames and elements

        private static void Send(Link link, TSESSION_NAME session, TABCA_MESSAGES id, L3STATUS status, byte[] payload)
        {
            var frame = new MemoryStream();
            var w = new BinaryWriter(frame);
            w.Write(20 + payload.Length);
            w.Write((int)id);
            w.Write((int)session);
            w.Write(0);
            w.Write(0);
            w.Write((int)status);
            w.Write(payload);
            try
            {
                link.Stream.Write(frame.ToArray(), 0, (int)frame.Length);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        private static void Send(Link link, TSESSION_NAME session, TABCA_MESSAGES id, params AbcaMessage.AbcaElement[] elements)
        {
            var message = new AbcaMessage(id);
            foreach (var element in elements)
                message.AddInfoElement(element);
            Send(link, session, id, L3STATUS.L3OK, message.ToBytes());
        }

        /// <summary>To every console signed in on the session.</summary>
        private void Push(TSESSION_NAME session, TABCA_MESSAGES id, params AbcaMessage.AbcaElement[] elements)
        {
            foreach (var link in _links.Where(l => l.Subscribed && l.Open.Contains(session)))
                Send(link, session, id, elements);
        }

        private static AbcaMessage.AbcaElement Int(TABCA_ELEMENTS element, int value, int length = 1)
        {
            return new AbcaMessage.AbcaElement(element, value, length);
        }

        private static AbcaMessage.AbcaElement Text(TABCA_ELEMENTS element, string value)
        {
            return new AbcaMessage.AbcaElement(element, value, 255);
        }

        private static AbcaMessage.AbcaElement Bytes(TABCA_ELEMENTS element, params byte[] value)
        {
            return new AbcaMessage.AbcaElement(element, value, value.Length);
        }

        private static byte[] Get(AbcaMessage message, TABCA_ELEMENTS element)
        {
            return message.Elements.Where(e => e.InfoElement == element).Select(e => (byte[])e.Data).FirstOrDefault();
        }

        private static string GetText(AbcaMessage message, TABCA_ELEMENTS element)
        {
            var data = Get(message, element);
            return data == null ? string.Empty : Encoding.GetEncoding(28591).GetString(data);
        }

        #endregion

        #region Requests

        private void Handle(Link link, AbcaMessage.T_MSG_API_HEADER header, byte[] payload)
        {
            var session = header.app_name;
            if (header.message_id == TABCA_MESSAGES.M_NOT_USED)
            {
                // Link requests: open (payload = device) and close.
                if (header.sess_status == L3STATUS.L3CLSBYUSER)
                {
                    link.Open.Remove(session);
                    return;
                }
                link.Device = Encoding.ASCII.GetString(payload);
                bool known = link.Device.Length > 0 && (_devices.Count == 0 || _devices.Contains(link.Device));
                if (known)
                    link.Open.Add(session);
                Console.WriteLine("{0}: open {1} {2}", link.Device, session, known ? "ok" : "refused, unknown device");
                Send(link, session, TABCA_MESSAGES.M_OPEN_SESSION_ACK, known ? L3STATUS.L3OK : L3STATUS.L3OPNBADDEVICE, new byte[0]);
                return;
            }

            var m = new AbcaMessage(payload);
            switch (m.MessageId)
            {
                case TABCA_MESSAGES.M_START_SESSION:
                    Send(link, session, TABCA_MESSAGES.M_START_SESSION_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0),
                        Bytes(TABCA_ELEMENTS.E_SESSION_ID, Get(m, TABCA_ELEMENTS.E_SESSION_ID) ?? new byte[2]),
                        Text(TABCA_ELEMENTS.E_LICENCE, GetText(m, TABCA_ELEMENTS.E_LICENCE)),
                        Int(TABCA_ELEMENTS.E_VERSION_NUM, 0x0102, 2),
                        Int(TABCA_ELEMENTS.E_PBX_HW_TYPE, (int)T_HW_HARDWARE.E_HW_DHS3),
                        Int(TABCA_ELEMENTS.E_PBX_SW_TYPE, (int)T_SW_SOFTWARE.E_SW_VERSION_4),
                        Text(TABCA_ELEMENTS.E_NODE_NAME, "PBX stand-in"));
                    break;
                case TABCA_MESSAGES.M_STOP_SESSION:
                    Send(link, session, TABCA_MESSAGES.M_STOP_SESSION_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0));
                    break;
                case TABCA_MESSAGES.M_DEVICE_ASSOC:
                    Send(link, session, TABCA_MESSAGES.M_DEVICE_ASSOC_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0), Text(TABCA_ELEMENTS.E_ASSOC_DEV, link.Device));
                    break;
                case TABCA_MESSAGES.M_DEVICE_INFO:
                    Send(link, session, TABCA_MESSAGES.M_DEVICE_INFO_ACK, KeyList());
                    break;
                case TABCA_MESSAGES.M_TIME_SYNC:
                    Send(link, session, TABCA_MESSAGES.M_TIME_SYNC_ACK, Text(TABCA_ELEMENTS.E_DATE_TIME, DateTime.Now.ToString("yyyyMMddHHmmss")));
                    break;
                case TABCA_MESSAGES.M_WAITING_CALL_EVT:
                    if (!link.Subscribed && Get(m, TABCA_ELEMENTS.E_LISTE_NUM)?[0] == (byte)T_LIST_NUMBER.E_LIST_NEXT_CALL)
                        SignedIn(link);
                    break;
                case TABCA_MESSAGES.M_DOWNLOAD_START:
                    link.DownloadName = GetText(m, TABCA_ELEMENTS.E_TEXT);
                    var path = Find(link.DownloadName);
                    link.Download = path == null ? null : File.ReadAllBytes(path);
                    if (link.Download == null)
                    {
                        // A file the exchange lacks: the download ends at once.
                        Send(link, session, TABCA_MESSAGES.M_DOWNLOAD_START_ACK, Int(TABCA_ELEMENTS.E_CAUSE, (int)T_C_CAUSE.E_C_DIR_NO_MORE_SUBS));
                        break;
                    }
                    int blocks = Math.Max(1, (link.Download.Length + BlockSize - 1) / BlockSize);
                    Console.WriteLine("{0}: download {1}, {2} blocks", link.Device, link.DownloadName, blocks);
                    Send(link, session, TABCA_MESSAGES.M_DOWNLOAD_START_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0), Int(TABCA_ELEMENTS.E_TOTAL_BLOCKS, blocks, 2));
                    break;
                case TABCA_MESSAGES.M_DOWNLOAD_DATA:
                    link.Block = ConvertToInt32(Get(m, TABCA_ELEMENTS.E_BLOCK_NUM));
                    Send(link, session, TABCA_MESSAGES.M_DOWNLOAD_DATA_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0), Int(TABCA_ELEMENTS.E_BLOCK_NUM, link.Block, 2),
                        Bytes(TABCA_ELEMENTS.E_APPL_DATA, link.Download.Skip(link.Block * BlockSize).Take(BlockSize).ToArray()));
                    break;
                case TABCA_MESSAGES.M_DOWNLOAD_STOP:
                    if (link.Download != null)
                        Console.WriteLine("{0}: download {1} stopped after block {2}", link.Device, link.DownloadName, link.Block);
                    link.Download = null;
                    Send(link, session, TABCA_MESSAGES.M_DOWNLOAD_STOP_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0));
                    break;
                case TABCA_MESSAGES.M_DEVICE_FEATURE:
                    var feature = (T_DF_DEV_FEATURE)Get(m, TABCA_ELEMENTS.E_DEV_FEATURE)[0];
                    Feature(feature, Get(m, TABCA_ELEMENTS.E_FEATURE_STATE)[0] == (byte)T_FS_FEATURE_STATE.E_FS_ON);
                    // Guide and service mode open the guide-service windows.
                    if (feature == T_DF_DEV_FEATURE.E_DF_GUIDE || feature == T_DF_DEV_FEATURE.E_DF_SERVICE)
                        OpenWindow("GUID", feature == T_DF_DEV_FEATURE.E_DF_GUIDE ? "win_id_guide" : "win_id_service");
                    break;
                case TABCA_MESSAGES.M_WIN_EXTENSION_EVT:
                    // The console asks for an extension's window (E_CALL_ID: its line in EXT; E_SEQUENCE: the window),
                    // or closes the open one.
                    if (Get(m, TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID)[0] == (byte)T_WIN_WINDOW_ACTION_ID.E_WIN_OPEN_EXTENSION)
                        OpenWindow(ConvertToInt32(Get(m, TABCA_ELEMENTS.E_CALL_ID)), ConvertToInt32(Get(m, TABCA_ELEMENTS.E_SEQUENCE)));
                    else if (_window >= 0)
                    {
                        Push(Ext, TABCA_MESSAGES.M_WIN_EXTENSION_EVT, Int(TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID, (int)T_WIN_WINDOW_ACTION_ID.E_WIN_CLOSE_EXTENSION),
                            Int(TABCA_ELEMENTS.E_FUNCTION, _window, 2));
                        Console.WriteLine("window {0} closed", _window);
                        _window = -1;
                    }
                    break;
                case TABCA_MESSAGES.M_MENU_FUNCT_INPUT:
                    var list = Get(m, TABCA_ELEMENTS.E_LISTE_NUM);
                    if (list != null)
                        Answer((T_LIST_NUMBER)list[0], ConvertToInt32(Get(m, TABCA_ELEMENTS.E_NUMBER)));
                    else
                        Function((T_SBC_FI_FUNCTION)ConvertToInt32(Get(m, TABCA_ELEMENTS.E_FUNCTION_ID)));
                    break;
                case TABCA_MESSAGES.M_RETRIEVE_CALL:
                    Retrieve(ConvertToInt32(Get(m, TABCA_ELEMENTS.E_CALL_ID)));
                    break;
                case TABCA_MESSAGES.M_KEYPAD_DIGIT:
                    var digit = Get(m, TABCA_ELEMENTS.E_DIGIT);
                    if (_dtmf != null && digit != null)
                        _dtmf += (char)('0' + digit[0]);
                    else
                        Dial(digit != null ? ((char)('0' + digit[0])).ToString() : GetText(m, TABCA_ELEMENTS.E_DIGIT_STR));
                    break;
                case TABCA_MESSAGES.M_MAKE_CALL:
                    Dial(GetText(m, TABCA_ELEMENTS.E_CALLED_DEV));
                    break;
                case TABCA_MESSAGES.M_HARD_KEY_INPUT:
                    HardKey(Get(m, TABCA_ELEMENTS.E_KEY_NUM)[0]);
                    break;
                case TABCA_MESSAGES.M_PROG_KEY_UPDATE:
                    int key = Get(m, TABCA_ELEMENTS.E_KEY_NUM)[0];
                    _keys[key] = GetText(m, TABCA_ELEMENTS.E_KEY_PARAM);
                    Send(link, Ext, TABCA_MESSAGES.M_PROG_KEY_UPDATE_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0));
                    Push(Ext, TABCA_MESSAGES.M_PROG_KEY_UPDATE_EVT, Int(TABCA_ELEMENTS.E_KEY_NUM, key),
                        Int(TABCA_ELEMENTS.E_KEY_TYPE, (int)T_KT_KEY_TYPE.E_KT_PROGRAMABLE),
                        Int(TABCA_ELEMENTS.E_KEY_FUNCT, (int)T_KF_KEY_FUNCT.E_KF_TEL_RESOURCE, 2), Text(TABCA_ELEMENTS.E_KEY_PARAM, _keys[key]));
                    break;
                case TABCA_MESSAGES.M_DIR_QUERY:
                    DirectoryQuery(link, m);
                    break;
                case TABCA_MESSAGES.M_START_DEV_MONITOR:
                case TABCA_MESSAGES.M_DEVICE_STATUS:
                    Monitor(link, m);
                    break;
                case TABCA_MESSAGES.M_STOP_DEV_MONITOR:
                    link.Monitored.ExceptWith(DeviceIds(Get(m, TABCA_ELEMENTS.E_DEV_ID_LIST)));
                    Send(link, Blf, TABCA_MESSAGES.M_STOP_DEV_MONITOR_ACK, Int(TABCA_ELEMENTS.E_CAUSE, 0));
                    break;
                case TABCA_MESSAGES.M_MSG_NOTIFY_EVT:
                    // An empty one: the console closed its message window.
                    var text = GetText(m, TABCA_ELEMENTS.E_MINI_MESSAGE);
                    if (text.Length > 0)
                        _lastMessage = text;
                    Console.WriteLine("{0}: mini message \"{1}\"", link.Device, text);
                    break;
                default:
                    // Acknowledgements, directory open/close alarms, exchange-window events: nothing to answer.
                    break;
            }
        }

        private static AbcaMessage.AbcaElement[] KeyList()
        {
            // F1-F4: resource keys with a number and a name; then the fixed keys behind the status bar buttons.
            var keys = new List<AbcaMessage.AbcaElement>();
            for (int i = 1; i <= 4; i++)
                keys.Add(KeyInfo(i, T_KT_KEY_TYPE.E_KT_PROGRAMABLE, T_KF_KEY_FUNCT.E_KF_TEL_RESOURCE, Directory[i - 1][2], Directory[i - 1][0]));
            var fixedKeys = new[] { T_KF_KEY_FUNCT.E_KF_MUTE, T_KF_KEY_FUNCT.E_KF_LOUDSP_MODE, T_KF_KEY_FUNCT.E_KF_LOUDSP_PLUS,
                T_KF_KEY_FUNCT.E_KF_LOUDSP_MINUS, T_KF_KEY_FUNCT.E_KF_HANDS_FREE };
            for (int i = 0; i < fixedKeys.Length; i++)
                keys.Add(KeyInfo(20 + i, T_KT_KEY_TYPE.E_KT_FIXED, fixedKeys[i]));
            keys.Add(Int(TABCA_ELEMENTS.E_MSG_KEY_ITM, 0));
            return keys.ToArray();
        }

        /// <summary>E_KEY_INFO: [keyNum][keyType][function: 2 bytes][count]{[length][text]}.</summary>
        private static AbcaMessage.AbcaElement KeyInfo(int number, T_KT_KEY_TYPE type, T_KF_KEY_FUNCT function, params string[] parameters)
        {
            var data = new List<byte> { (byte)number, (byte)type, (byte)((int)function >> 8), (byte)function, (byte)parameters.Length };
            foreach (var p in parameters)
            {
                data.Add((byte)p.Length);
                data.AddRange(Encoding.GetEncoding(28591).GetBytes(p));
            }
            return Bytes(TABCA_ELEMENTS.E_KEY_INFO, data.ToArray());
        }

        /// <summary>The first waiting-call event: the console is signed in. It gets the state of the exchange.</summary>
        private void SignedIn(Link link)
        {
            link.Subscribed = true;
            Send(link, Ext, TABCA_MESSAGES.M_WAITING_CALL_EVT, Counters());
            foreach (var list in _lists)
                for (int i = 0; i < list.Value.Count; i++)
                    Send(link, Ext, TABCA_MESSAGES.M_WAITING_CALL_EVT, WaitList(list.Key, T_LIST_ACTION.E_A_LIST_INSERT, i, list.Value[i]));
            Send(link, Ext, TABCA_MESSAGES.M_DEVICE_FEATURE_EVT, Text(TABCA_ELEMENTS.E_ASSOC_DEV, link.Device),
                Int(TABCA_ELEMENTS.E_DEV_FEATURE, (int)T_DF_DEV_FEATURE.E_DF_PLUG_IN_OUT),
                Int(TABCA_ELEMENTS.E_FEATURE_STATE, (int)(_signedOn ? T_FS_FEATURE_STATE.E_FS_ON : T_FS_FEATURE_STATE.E_FS_OFF)));
            Send(link, Ext, TABCA_MESSAGES.M_MENU_DISPLAY, MenuElements());
            Console.WriteLine("{0}: signed in", link.Device);
        }

        /// <summary>Opens the window of this name (or the first) of a file in the folder; false when the folder lacks it.</summary>
        private bool OpenWindow(string file, string name)
        {
            string[] extensions = ReadLines("EXT"), lines = ReadLines(file);
            int extension = extensions == null ? -1 : Array.FindIndex(extensions.Skip(1).ToArray(), l => l.Split(' ')[0] == file);
            var begin = lines?.Select(l => l.Split(new[] { ' ', '|' }, StringSplitOptions.RemoveEmptyEntries))
                .FirstOrDefault(w => w.Length > 2 && w[0] == "BEGIN_WINDOW" && (name == null || w[1] == name));
            if (extension < 0 || begin == null)
                return false;
            OpenWindow(extension, int.Parse(begin[2]));
            return true;
        }

        private string[] ReadLines(string file)
        {
            var path = Find(file);
            return path == null ? null : File.ReadAllLines(path);
        }

        private string Find(string file)
        {
            var path = Folder == null ? null : Path.Combine(Folder, file);
            return path != null && File.Exists(path) ? path : null;
        }

        /// <summary>Opens the extension (its line in EXT) on the console and shows its window (its id in the file).</summary>
        private void OpenWindow(int extension, int window)
        {
            _window = window;
            Push(Ext, TABCA_MESSAGES.M_WIN_EXTENSION_EVT, Int(TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID, (int)T_WIN_WINDOW_ACTION_ID.E_WIN_OPEN_EXTENSION),
                Int(TABCA_ELEMENTS.E_CALL_ID, extension, 2), Int(TABCA_ELEMENTS.E_FUNCTION, window, 2), Int(TABCA_ELEMENTS.E_SEQUENCE, 0, 2));
            Push(Ext, TABCA_MESSAGES.M_WIN_WINDOW_EVT, Int(TABCA_ELEMENTS.E_WIN_WINDOW_ACTION_ID, (int)T_WIN_WINDOW_ACTION_ID.E_WIN_SHOW_WINDOW),
                Int(TABCA_ELEMENTS.E_FUNCTION, window, 2), Int(TABCA_ELEMENTS.E_SEQUENCE, 0, 2));
            Console.WriteLine("window {0} of extension {1} opened", window, extension);
        }

        private void Feature(T_DF_DEV_FEATURE feature, bool on)
        {
            if (feature == T_DF_DEV_FEATURE.E_DF_PLUG_IN_OUT)
                _signedOn = on;
            foreach (var link in _links.Where(l => l.Subscribed))
                Send(link, Ext, TABCA_MESSAGES.M_DEVICE_FEATURE_EVT, Text(TABCA_ELEMENTS.E_ASSOC_DEV, link.Device),
                    Int(TABCA_ELEMENTS.E_DEV_FEATURE, (int)feature), Int(TABCA_ELEMENTS.E_FEATURE_STATE, (int)(on ? T_FS_FEATURE_STATE.E_FS_ON : T_FS_FEATURE_STATE.E_FS_OFF)));
            Menu();
        }

        private AbcaMessage.AbcaElement[] MenuElements()
        {
            var functions = !_signedOn ? new[] { T_SBC_FI_FUNCTION.E_FI_DAY } : _active == null ? IdleMenu : CallMenu.Concat(new[]
            {
                _intruding ? T_SBC_FI_FUNCTION.E_FI_INTRUDE_OFF : T_SBC_FI_FUNCTION.E_FI_INTRUDE_ON,
                _recording ? T_SBC_FI_FUNCTION.E_FI_RECORD_STOP : T_SBC_FI_FUNCTION.E_FI_RECORD_START,
                _dtmf != null ? T_SBC_FI_FUNCTION.E_FI_ANN_DTMF : T_SBC_FI_FUNCTION.E_FI_SWITCH_DTMF,
            }).ToArray();
            var ids = new byte[functions.Length * 2];
            for (int i = 0; i < functions.Length; i++)
                ids[i * 2 + 1] = (byte)functions[i];
            return new[]
            {
                Int(TABCA_ELEMENTS.E_MENU_ID, (int)T_MI_MENU_ID.E_MI_SBC_OPERATOR),
                Int(TABCA_ELEMENTS.E_MENU_TEXT_ID, (int)(_signedOn ? T_SBC_MT_TEXT_ID.E_MT_DAY_SERVICE : T_SBC_MT_TEXT_ID.E_MT_NIGHT_SERVICE)),
                Int(TABCA_ELEMENTS.E_CALL_ID, _active?.Id ?? 0),
                Bytes(TABCA_ELEMENTS.E_FUNCT_ID_LIST_LONG, ids),
            };
        }

        private void Menu()
        {
            Push(Ext, TABCA_MESSAGES.M_MENU_DISPLAY, MenuElements());
        }

        private void Function(T_SBC_FI_FUNCTION function)
        {
            _lastFunction = function.ToString();
            Console.WriteLine("function {0}", function);
            switch (function)
            {
                case T_SBC_FI_FUNCTION.E_FI_CALLBACK:
                    // A callback is booked on the busy party; the operator's call ends.
                    if (_active != null)
                        Clear(_active.Id);
                    return;
                case T_SBC_FI_FUNCTION.E_FI_ASSOCIATE:
                case T_SBC_FI_FUNCTION.E_FI_VOICE_MAIL:
                    // The call goes on to the party's associate or mailbox.
                    if (_active != null)
                    {
                        CallEvent(TABCA_MESSAGES.M_CALL_TRANSFER_EVT, _active, T_DS_STATUS.E_DS_SS_BUSY_CONV,
                            function == T_SBC_FI_FUNCTION.E_FI_ASSOCIATE ? "associate" : "voicemail");
                        Clear(_active.Id);
                    }
                    return;
                case T_SBC_FI_FUNCTION.E_FI_INTRUDE_ON:
                case T_SBC_FI_FUNCTION.E_FI_INTRUDE_OFF:
                    _intruding = function == T_SBC_FI_FUNCTION.E_FI_INTRUDE_ON;
                    if (_active != null)
                        CallEvent(TABCA_MESSAGES.M_CALL_ESTAB_EVT, _active, T_DS_STATUS.E_DS_SS_BUSY_CONV, null,
                            _intruding ? T_CC_CONDIT.E_CC_INTRUSION : T_CC_CONDIT.E_CC_NOT_DEFINED);
                    break;
                case T_SBC_FI_FUNCTION.E_FI_BWD_OVERRIDE:
                case T_SBC_FI_FUNCTION.E_FI_FWD_OVERRIDE:
                    // The party's forwarding is overridden: its own set rings.
                    if (_active != null)
                        CallEvent(TABCA_MESSAGES.M_CALL_DELIVD_EVT, _active, T_DS_STATUS.E_DS_SS_EXT_RING);
                    break;
                case T_SBC_FI_FUNCTION.E_FI_RECORD_START:
                case T_SBC_FI_FUNCTION.E_FI_RECORD_STOP:
                    _recording = function == T_SBC_FI_FUNCTION.E_FI_RECORD_START;
                    if (_active != null)
                        CallEvent(TABCA_MESSAGES.M_CALL_RECORD_EVT, _active, T_DS_STATUS.E_DS_SS_BUSY_CONV, null,
                            _recording ? T_CC_CONDIT.E_CC_RECORD_ONLINE : T_CC_CONDIT.E_CC_NOT_DEFINED);
                    break;
                case T_SBC_FI_FUNCTION.E_FI_SWITCH_DTMF:
                case T_SBC_FI_FUNCTION.E_FI_ANN_DTMF:
                    // In DTMF mode the operator's digits go to the party (overdial), not to a new call.
                    _dtmf = function == T_SBC_FI_FUNCTION.E_FI_SWITCH_DTMF ? string.Empty : null;
                    break;
                case T_SBC_FI_FUNCTION.E_FI_TRUNK:
                case T_SBC_FI_FUNCTION.E_FI_EXTENSION:
                    Answer(T_LIST_NUMBER.E_LIST_NEXT_CALL, 0);
                    return;
                case T_SBC_FI_FUNCTION.E_FI_EXTD_TRUNK:
                    Answer(T_LIST_NUMBER.E_LIST_CAMP_ON, 0);
                    return;
                case T_SBC_FI_FUNCTION.E_FI_CALL:
                    if (_active != null)
                    {
                        CallEvent(TABCA_MESSAGES.M_CALL_DELIVD_EVT, _active, T_DS_STATUS.E_DS_SS_EXT_RING);
                        CallEvent(TABCA_MESSAGES.M_CALL_ESTAB_EVT, _active, T_DS_STATUS.E_DS_SS_BUSY_CONV);
                    }
                    break;
                case T_SBC_FI_FUNCTION.E_FI_RELEASE:
                case T_SBC_FI_FUNCTION.E_FI_CANCEL:
                    if (_active != null)
                        Clear(_active.Id);
                    return;
                case T_SBC_FI_FUNCTION.E_FI_TRANS_HOLD:
                case T_SBC_FI_FUNCTION.E_FI_TRANSFER:
                    if (_active != null && _other != null)
                    {
                        // The held party goes to the consulted one; the operator is free.
                        CallEvent(TABCA_MESSAGES.M_CALL_TRANSFER_EVT, _other, T_DS_STATUS.E_DS_SS_BUSY_CONV, _active.To);
                        CallEvent(TABCA_MESSAGES.M_CALL_CLEARED_EVT, _active, T_DS_STATUS.E_DS_SS_IDLE);
                        CallEvent(TABCA_MESSAGES.M_CALL_CLEARED_EVT, _other, T_DS_STATUS.E_DS_SS_IDLE);
                        _active = _other = null;
                    }
                    else if (_active != null)
                        Hold();
                    break;
                case T_SBC_FI_FUNCTION.E_FI_HOLD:
                    if (_active != null)
                        Hold();
                    break;
                case T_SBC_FI_FUNCTION.E_FI_ALTERNATE:
                    if (_active != null && _other != null)
                    {
                        var held = _active;
                        _active = _other;
                        _other = held;
                        Push(Ext, TABCA_MESSAGES.M_ALTERNATE_CALL_EVT, Int(TABCA_ELEMENTS.E_CALL_ID_ACTIVE, _active.Id, 2), Int(TABCA_ELEMENTS.E_CALL_ID_HELD, _other.Id, 2));
                        CallEvent(TABCA_MESSAGES.M_CALL_ONHOLD_EVT, _other, T_DS_STATUS.E_DS_SS_BUSY_CONV);
                        CallEvent(TABCA_MESSAGES.M_CALL_RETRIEV_EVT, _active, T_DS_STATUS.E_DS_SS_BUSY_CONV);
                    }
                    break;
                case T_SBC_FI_FUNCTION.E_FI_DAY:
                case T_SBC_FI_FUNCTION.E_FI_NIGHT:
                    Feature(T_DF_DEV_FEATURE.E_DF_PLUG_IN_OUT, function == T_SBC_FI_FUNCTION.E_FI_DAY);
                    return;
            }
            // Every other function is taken and answered with the menu.
            Menu();
        }

        /// <summary>The operator takes the call at this position of a waiting list.</summary>
        private void Answer(T_LIST_NUMBER list, int position)
        {
            List<Call> calls;
            if (!_lists.TryGetValue(list, out calls) || position >= calls.Count)
                return;
            var call = calls[position];
            Remove(list, position);
            if (_active != null)
                Hold();
            _active = call;
            // A waiting call is put through to the operator; a held one is back in conversation.
            if (list == T_LIST_NUMBER.E_LIST_HOLD)
                CallEvent(TABCA_MESSAGES.M_CALL_RETRIEV_EVT, call, T_DS_STATUS.E_DS_SS_BUSY_CONV);
            else
                CallEvent(TABCA_MESSAGES.M_CALL_ESTAB_EVT, call, T_DS_STATUS.E_DS_SS_CONN_OPER);
            Menu();
        }

        private void Retrieve(int callId)
        {
            int position = _lists[T_LIST_NUMBER.E_LIST_HOLD].FindIndex(c => c.Id == callId);
            if (position >= 0)
                Answer(T_LIST_NUMBER.E_LIST_HOLD, position);
        }

        private void Hold()
        {
            var call = _active;
            _active = _other;
            _other = null;
            CallEvent(TABCA_MESSAGES.M_CALL_ONHOLD_EVT, call, T_DS_STATUS.E_DS_SS_BUSY_CONV);
            Queue(T_LIST_NUMBER.E_LIST_HOLD, call);
        }

        /// <summary>The operator dials: a new call, or a consultation while a call is held.</summary>
        private void Dial(string number)
        {
            if (string.IsNullOrEmpty(number))
                return;
            var call = new Call { Id = _nextCallId++, From = _links.FirstOrDefault()?.Device ?? string.Empty, To = number, Outgoing = true };
            _other = _active;
            _active = call;
            if (_other != null)
                CallEvent(TABCA_MESSAGES.M_CALL_ONHOLD_EVT, _other, T_DS_STATUS.E_DS_SS_BUSY_CONV);
            // The dialled party is reserved; the operator's Call key (or a fast call) rings it.
            CallEvent(TABCA_MESSAGES.M_CALL_RESERV_EVT, call, Lamp(number));
            Menu();
        }

        private void HardKey(int key)
        {
            _leds[key] = !(_leds.TryGetValue(key, out bool on) && on);
            Push(Ext, TABCA_MESSAGES.M_HARD_KEY_EVT, Bytes(TABCA_ELEMENTS.E_MSG_KEY, (byte)(_leds[key] ? 1 : 0), (byte)key));
            if (_keys.TryGetValue(key, out string number))
                Dial(number);
        }

        private void DirectoryQuery(Link link, AbcaMessage m)
        {
            string surname = GetText(m, TABCA_ELEMENTS.E_SURNAME), firstName = GetText(m, TABCA_ELEMENTS.E_FIRST_NAME);
            var found = Directory.Where(d => d[0].StartsWith(surname, StringComparison.OrdinalIgnoreCase)
                && d[1].StartsWith(firstName, StringComparison.OrdinalIgnoreCase)).ToList();
            // One page, the last: cause "no more subscribers".
            var elements = new List<AbcaMessage.AbcaElement>
            {
                Int(TABCA_ELEMENTS.E_CAUSE, (int)T_C_CAUSE.E_C_DIR_NO_MORE_SUBS),
                Bytes(TABCA_ELEMENTS.E_TRANSACTION, Get(m, TABCA_ELEMENTS.E_TRANSACTION) ?? new byte[4]),
                Int(TABCA_ELEMENTS.E_DIRECTORY_ID, 1), Int(TABCA_ELEMENTS.E_TOT_SUB_ITM, found.Count),
            };
            foreach (var d in found)
            {
                var info = new List<byte>();
                foreach (var part in d)
                {
                    info.Add((byte)part.Length);
                    info.AddRange(Encoding.GetEncoding(28591).GetBytes(part));
                }
                elements.Add(Bytes(TABCA_ELEMENTS.E_DIR_INFO, info.ToArray()));
            }
            Send(link, Ext, TABCA_MESSAGES.M_DIR_QUERY_ACK, elements.ToArray());
        }

        /// <summary>Busy lamp start or status request: one answer for each device, with its state. A start monitors the devices.</summary>
        private void Monitor(Link link, AbcaMessage m)
        {
            var ack = m.MessageId == TABCA_MESSAGES.M_DEVICE_STATUS ? TABCA_MESSAGES.M_DEVICE_STATUS_ACK : TABCA_MESSAGES.M_START_DEV_MONITOR_ACK;
            var ids = Get(m, TABCA_ELEMENTS.E_DEV_ID_LIST);
            var lines = Get(m, TABCA_ELEMENTS.E_NEW_LINE_NUM_LIST);
            if (ids != null && ids.Length >= 2)
            {
                int count = ids[0], length = ids[1], i = 0;
                foreach (var id in DeviceIds(ids))
                {
                    if (ack == TABCA_MESSAGES.M_START_DEV_MONITOR_ACK)
                        link.Monitored.Add(id);
                    // E_NEW_DEV_INFO: [len][id][type][status][network][node][crystal][coupler][term], read when over 16 bytes.
                    var info = new byte[Math.Max(17, length + 8)];
                    info[0] = (byte)length;
                    Encoding.ASCII.GetBytes(id, 0, length, info, 1);
                    info[length + 1] = (byte)T_DT_DEV_TYPE.E_DT_UA_MR2_2;
                    info[length + 2] = (byte)Lamp(id);
                    Send(link, Blf, ack, Int(TABCA_ELEMENTS.E_CAUSE, 0), Int(TABCA_ELEMENTS.E_TOT_DEV_ITM, count), Int(TABCA_ELEMENTS.E_DEV_ITM, ++i),
                        Bytes(ack == TABCA_MESSAGES.M_DEVICE_STATUS_ACK ? TABCA_ELEMENTS.E_DEV_INFO : TABCA_ELEMENTS.E_NEW_DEV_INFO, info));
                }
            }
            else if (lines != null)
            {
                // 5-byte records (value low byte first, network, node, type) answered as 10-byte E_NEW_LINE_NUM_INFO.
                int count = lines.Length / 5;
                for (int i = 0; i < count; i++)
                {
                    var r = new ArraySegment<byte>(lines, i * 5, 5).ToArray();
                    var info = new byte[] { r[1], r[0], r[2], r[3], r[4], (byte)T_DT_DEV_TYPE.E_DT_TRUNK_GROUP, (byte)T_DS_STATUS.E_DS_TG_FREE, 0, 0, 0 };
                    Send(link, Blf, ack, Int(TABCA_ELEMENTS.E_CAUSE, 0), Int(TABCA_ELEMENTS.E_TOT_DEV_ITM, count), Int(TABCA_ELEMENTS.E_DEV_ITM, i + 1),
                        Bytes(TABCA_ELEMENTS.E_NEW_LINE_NUM_INFO, info));
                }
            }
            else
                Send(link, Blf, ack, Int(TABCA_ELEMENTS.E_CAUSE, 0));
        }

        /// <summary>The ids of an E_DEV_ID_LIST: [count][length] and the ids of that length.</summary>
        private static IEnumerable<string> DeviceIds(byte[] ids)
        {
            for (int i = 0; ids != null && ids.Length >= 2 && i < ids[0] && 2 + (i + 1) * ids[1] <= ids.Length; i++)
                yield return Encoding.ASCII.GetString(ids, 2 + i * ids[1], ids[1]);
        }

        private T_DS_STATUS Lamp(string device)
        {
            return _lamps.TryGetValue(device, out var status) ? status : T_DS_STATUS.E_DS_SS_IDLE;
        }

        #endregion

        #region Calls and lists

        private void CallEvent(TABCA_MESSAGES id, Call call, T_DS_STATUS status, string answeringDevice = null,
            T_CC_CONDIT condition = T_CC_CONDIT.E_CC_NOT_DEFINED)
        {
            // The called party is the operator's correspondent; a call queued for another number was redirected from it.
            var elements = new List<AbcaMessage.AbcaElement>
            {
                Int(TABCA_ELEMENTS.E_CALL_ID, call.Id, 2), Text(TABCA_ELEMENTS.E_CALLING_DEV, call.From),
                Text(TABCA_ELEMENTS.E_CALLED_DEV, call.Outgoing ? call.To : call.From), Int(TABCA_ELEMENTS.E_DEV_STATUS, (int)status),
                // Callers with up to four digits are extensions, longer numbers come in on a trunk; the operator dials extensions.
                Int(TABCA_ELEMENTS.E_DEV_TYPE, (int)(call.Outgoing || call.From.Length <= 4 ? T_DT_DEV_TYPE.E_DT_UA_MR2_2 : T_DT_DEV_TYPE.E_DT_ANALOG_TRUNK)),
            };
            if (!call.Outgoing && !_links.Any(l => l.Device == call.To))
                elements.Add(Text(TABCA_ELEMENTS.E_FIRST_REDIR, call.To));
            if (answeringDevice != null)
                elements.Add(Text(TABCA_ELEMENTS.E_ANSW_DEV, answeringDevice));
            if (condition != T_CC_CONDIT.E_CC_NOT_DEFINED)
                elements.Add(Int(TABCA_ELEMENTS.E_CALL_CONDIT, (int)condition));
            Push(Ext, id, elements.ToArray());
        }

        private AbcaMessage.AbcaElement Counters()
        {
            var next = _lists[T_LIST_NUMBER.E_LIST_NEXT_CALL];
            int urgent = next.Count(c => c.Tag.Length > 0);
            return Bytes(TABCA_ELEMENTS.E_WAIT_CALL, (byte)(next.Count - urgent), (byte)urgent, 0, (byte)next.Count, 0,
                (byte)_lists[T_LIST_NUMBER.E_LIST_CAMP_ON].Count, (byte)(urgent > 0 ? 1 : 0));
        }

        /// <summary>E_WAIT_LIST: [list][action][p1: 2 bytes][p2: 2 bytes][length][text].</summary>
        private static AbcaMessage.AbcaElement WaitList(T_LIST_NUMBER list, T_LIST_ACTION action, int position, Call call)
        {
            string text = call == null ? string.Empty : call.Tag + call.From;
            var data = new List<byte> { (byte)list, (byte)action, (byte)(position >> 8), (byte)position, 0, 0, (byte)text.Length };
            data.AddRange(Encoding.GetEncoding(28591).GetBytes(text));
            return Bytes(TABCA_ELEMENTS.E_WAIT_LIST, data.ToArray());
        }

        private void Queue(T_LIST_NUMBER list, Call call)
        {
            _lists[list].Add(call);
            Push(Ext, TABCA_MESSAGES.M_WAITING_CALL_EVT, Counters(), WaitList(list, T_LIST_ACTION.E_A_LIST_INSERT, _lists[list].Count - 1, call),
                Int(TABCA_ELEMENTS.E_CALL_ID, call.Id, 2));
        }

        private void Remove(T_LIST_NUMBER list, int position)
        {
            var call = _lists[list][position];
            _lists[list].RemoveAt(position);
            Push(Ext, TABCA_MESSAGES.M_WAITING_CALL_EVT, Counters(), WaitList(list, T_LIST_ACTION.E_A_LIST_DELETE, position, null),
                Int(TABCA_ELEMENTS.E_CALL_ID, call.Id, 2));
        }

        /// <summary>A party hangs up: the call leaves its list, or the operator's line.</summary>
        private bool Clear(int callId)
        {
            foreach (var list in _lists)
            {
                int position = list.Value.FindIndex(c => c.Id == callId);
                if (position >= 0)
                {
                    Remove(list.Key, position);
                    return true;
                }
            }
            var call = _active?.Id == callId ? _active : _other?.Id == callId ? _other : null;
            if (call == null)
                return false;
            CallEvent(TABCA_MESSAGES.M_CALL_CLEARED_EVT, call, T_DS_STATUS.E_DS_SS_IDLE);
            _intruding = _recording = false;
            _dtmf = null;
            if (call == _active)
            {
                _active = _other;
                if (_active != null)
                    CallEvent(TABCA_MESSAGES.M_CALL_RETRIEV_EVT, _active, T_DS_STATUS.E_DS_SS_BUSY_CONV);
            }
            _other = null;
            Menu();
            return true;
        }

        #endregion

        #region Commands

        /// <summary>One typed command; returns what it did.</summary>
        public string Command(string line)
        {
            var w = (line ?? string.Empty).Trim().Split(new[] { ' ' }, 2);
            var args = w.Length > 1 ? w[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            lock (_lock)
            {
                switch (w[0])
                {
                    case "call":
                    case "camp":
                        if (args.Length < 2)
                            return "usage: " + w[0] + " <from> <to> [vip|er]";
                        var call = new Call { Id = _nextCallId++, From = args[0], To = args[1] };
                        if (args.Length > 2)
                            call.Tag = args[2] == "er" ? "[ER]" : "[VIP]";
                        Queue(w[0] == "call" ? T_LIST_NUMBER.E_LIST_NEXT_CALL : T_LIST_NUMBER.E_LIST_CAMP_ON, call);
                        return string.Format("call {0}: {1} -> {2} waiting", call.Id, call.From, call.To);
                    case "clear":
                        return args.Length > 0 && int.TryParse(args[0], out int id) && Clear(id) ? "call " + id + " cleared" : "no such call";
                    case "lamp":
                        var states = new Dictionary<string, T_DS_STATUS>
                        {
                            { "idle", T_DS_STATUS.E_DS_SS_IDLE }, { "busy", T_DS_STATUS.E_DS_SS_BUSY_CONV }, { "ring", T_DS_STATUS.E_DS_SS_EXT_RING },
                            { "dnd", T_DS_STATUS.E_DS_SS_DND }, { "oos", T_DS_STATUS.E_DS_SS_HW_OOS },
                        };
                        if (args.Length < 2 || !states.ContainsKey(args[1]))
                            return "usage: lamp <device> idle|busy|ring|dnd|oos";
                        _lamps[args[0]] = states[args[1]];
                        foreach (var link in _links.Where(l => l.Subscribed && l.Open.Contains(Blf) && l.Monitored.Contains(args[0])))
                            Send(link, Blf, TABCA_MESSAGES.M_DEVICE_MONITOR_EVT, Text(TABCA_ELEMENTS.E_DEV_ID, args[0]), Int(TABCA_ELEMENTS.E_DEV_STATUS, (int)states[args[1]]));
                        return args[0] + " " + args[1];
                    case "msg":
                        // A text mail opens the console's message window; the mini message fills in the text.
                        Push(Ext, TABCA_MESSAGES.M_MSG_NOTIFY_EVT, Int(TABCA_ELEMENTS.E_MSG_TYPE, (int)MAX_T_MS_MSG_TYP.E_MS_TEXT_MAIL),
                            Text(TABCA_ELEMENTS.E_DATE_TIME, DateTime.Now.ToString("s")));
                        Push(Ext, TABCA_MESSAGES.M_MSG_NOTIFY_EVT, Int(TABCA_ELEMENTS.E_MSG_TYPE, (int)MAX_T_MS_MSG_TYP.E_MS_MINI_MSG),
                            Text(TABCA_ELEMENTS.E_TEXT, w.Length > 1 ? w[1] : string.Empty), Text(TABCA_ELEMENTS.E_DATE_TIME, DateTime.Now.ToString("s")));
                        return "message sent";
                    case "alarm":
                        Push(Ext, TABCA_MESSAGES.M_ALARM_EVT, Int(TABCA_ELEMENTS.E_ALARM_TYPE, (int)T_AT_ALARM_TYPE.E_AT_MINOR),
                            Text(TABCA_ELEMENTS.E_DATE_TIME, DateTime.Now.ToString("yyyyMMddHHmmss")), Text(TABCA_ELEMENTS.E_TEXT, w.Length > 1 ? w[1] : string.Empty));
                        return "alarm sent";
                    case "open":
                        // The exchange opens a file's (first) window itself, as for a due appointment reminder (RDV).
                        return args.Length > 0 && OpenWindow(args[0], null) ? "window opened" : "usage: open <file> (a file of the folder listed in EXT, with a window)";
                    case "list":
                        var sb = new StringBuilder();
                        sb.AppendFormat("consoles: {0}; signed on: {1}", string.Join(", ", _links.Select(l => l.Device)), _signedOn);
                        if (_lastMessage != null)
                            sb.AppendFormat("\nlast mini message \"{0}\"", _lastMessage);
                        if (_lastFunction != null)
                            sb.AppendFormat("\nlast function {0}", _lastFunction);
                        if (_dtmf != null)
                            sb.AppendFormat("\nDTMF mode, digits \"{0}\"", _dtmf);
                        foreach (var list in _lists)
                            foreach (var c in list.Value)
                                sb.AppendFormat("\n{0}: call {1} {2} -> {3}", list.Key, c.Id, c.From, c.To);
                        foreach (var c in new[] { _active, _other }.Where(c => c != null))
                            sb.AppendFormat("\n{0}: call {1} {2} -> {3}", c == _active ? "active" : "held", c.Id, c.From, c.To);
                        return sb.ToString();
                    default:
                        return Commands;
                }
            }
        }

        #endregion
    }
}

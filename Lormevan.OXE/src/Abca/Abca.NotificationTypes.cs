/*
 * Defines holder classes for values decoded from message information elements, and a hidden form
 * that receives the raw messages. Several holders parse their own byte arrays: device topology,
 * line numbers, menu function ids and window elements. Fields not yet decoded hold -1, empty, null
 * or a "not defined" enum value, so readers must check for these. MessageBuffer's WndProc reads a
 * header struct and a payload buffer through the pointers in a custom window message and copies
 * both into a MessageFrame. It answers session checks itself and raises MessageReceived for all
 * other messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Lormevan.OXE.Abca
{
    public partial class Abca : IDisposable
    {
        #region INTERNAL CLASSES

        /// <summary>
        /// Device status notification: a status code and a device string, plus line, new-line and
        /// topology details that stay null until ParseLineDevice or ParseTopology fills them.
        /// </summary>
        public class TABCA_DEVICE_STATUS
        {
            /// <summary>
            /// Line or group identity decoded from a five-byte new-line element: a two-byte value,
            /// then a network byte, a node byte and a type byte.
            /// </summary>
            public class TABCA_NEW_LINE_DEVICE
            {
                public enum LineType
                {
                    None,
                    Line,
                    Group
                }

                
                private LineType lineType;
                private int      _value;
                private int      network;
                private int      node;

                public TABCA_NEW_LINE_DEVICE(LineType type, int value, int network, int node)
                {
                    lineType     = type;
                    _value       = value;
                    this.network = network;
                    this.node    = node;
             }

                /// <summary>
                /// Starts every field at None or -1, so an instance nothing has filled prints as
                /// "None:-1::-1/-1".
                /// </summary>
                public TABCA_NEW_LINE_DEVICE()
                    : this(LineType.None, -1, -1, -1)
                {
                }

                public int Value
                {
                    get { return _value; }
                    set { _value = value; }
                }

                public int Network
                {
                    get { return network; }
                    set { network = value; }
                }

                public int Node
                {
                    get { return node; }
                    set { node = value; }
                }

                public LineType Type
                {
                    get { return lineType; }
                    set { lineType = value; }
                }

                /// <summary>
                /// Formats as type:value::network/node; for example, Line with value 12, network 3
                /// and node 4 gives "Line:12::3/4".
                /// </summary>
                public override string ToString()
                {
                    return $"{lineType}:{_value}::{network}/{node}";
                }
            }

            /// <summary>
            /// Both ids stay -1 unless ParseLineDevice decodes a four-byte line-number element into
            /// a fresh instance.
            /// </summary>
            public class TABCA_LINE_DEVICE
            {
                public int GroupId = -1;
                public int LineId = -1;
            }

            /// <summary>
            /// Five one-byte topology coordinates; -1 in a field means no element was decoded.
            /// </summary>
            public class TABCA_TOPOLOGY
            {
                private int subNetwork;
                private int node;
                private int crystal;
                private int coupler;
                private int term;

                public TABCA_TOPOLOGY()
                {
                    subNetwork = -1;
                    node    = -1;
                    crystal = -1;
                    coupler = -1;
                    term    = -1;
                }

                /// <summary>
                /// Fills the fields only when the element is exactly five bytes, taking them in
                /// order as subnetwork, node, crystal, coupler and term. For example, {1,2,3,4,5}
                /// prints as "1/2/3/4/5". Any other length returns an all -1 instance
                /// ("-1/-1/-1/-1/-1") instead of null, so callers always get an object back.
                /// </summary>
                public static TABCA_TOPOLOGY GetTopology(byte[] ieData)
                {
                    TABCA_TOPOLOGY topology = new TABCA_TOPOLOGY();
                    if (ieData.Length == 5 )
                    {
                        topology.SubNetwork = ieData[0];
                        topology.Node = ieData[1];
                        topology.Crystal = ieData[2];
                        topology.Coupler = ieData[3];
                        topology.Term = ieData[4];
                    }
                
                    return topology;
                }

                public int SubNetwork
                {
                    get { return subNetwork; }
                    set { subNetwork = value; }
                }

                public int Node
                {
                    get { return node; }
                    set { node = value; }
                }

                public int Crystal
                {
                    get { return crystal; }
                    set { crystal = value; }
                }

                public int Coupler
                {
                    get { return coupler; }
                    set { coupler = value; }
                }

                public int Term
                {
                    get { return term; }
                    set { term = value; }
                }


                public override string ToString()
                {
                    return string.Format("{0}/{1}/{2}/{3}/{4}",subNetwork,node,crystal,coupler,term);
                }
            }

            #region VAR


            private T_DS_STATUS deviceStatus;
            private string device;
            private TABCA_NEW_LINE_DEVICE newLineDevice;
            private TABCA_LINE_DEVICE     lineDevice;
            private TABCA_TOPOLOGY topology;


            #endregion // VAR

            /// <summary>
            /// The line, new-line and topology details start null and are only created by the parse
            /// methods, so consumers must null-check them before use.
            /// </summary>
            public TABCA_DEVICE_STATUS()
            {
                device          = string.Empty;
                deviceStatus    = T_DS_STATUS.E_DS_NOT_DEFINED;
                lineDevice      = null;
                newLineDevice   = null;
                topology        = null;
            }

            public T_DS_STATUS DeviceStatus
            {
                get
                {
                    return deviceStatus;
                }
                set
                {
                    deviceStatus = value;
                }
            }

            public TABCA_LINE_DEVICE LineDevice
            {
                get { return lineDevice; }
                set { lineDevice = value; }
            }

            public TABCA_NEW_LINE_DEVICE NewLineDevice
            {
                get { return newLineDevice; }
                set { newLineDevice = value; }
            }

            public string Device
            {
                get
                {
                    return device;
                }
                set
                {
                    device = value;
                }
            }

            /// <summary>
            /// Read-only from outside; ParseTopology is the only member here that replaces it.
            /// </summary>
            public TABCA_TOPOLOGY Topology => topology;

            /// <summary>
            /// Decodes one line-number element into either LineDevice or NewLineDevice, chosen by
            /// element id and exact length. Any other combination leaves both properties as they
            /// were, so an earlier decoded value survives a malformed element.
            /// </summary>
            public void ParseLineDevice(byte[] ieData, TABCA_ELEMENTS element)
            {
                // Four bytes for a line number: bytes 0–1 become GroupId and bytes 2–3 become
                // LineId, each read through ToUInt16.
                if ( element == TABCA_ELEMENTS.E_LINE_NUM && ieData.Length == 4)
                {
                    lineDevice          = new TABCA_LINE_DEVICE();
                    lineDevice.GroupId  = ToUInt16(new byte[] {ieData[0], ieData[1]});
                    lineDevice.LineId   = ToUInt16(new byte[] {ieData[2], ieData[3]});
                    // Ends here because the second branch requires a different element id and
                    // could not match anyway.
                    return;
                }

                // Five bytes for a new line number: a two-byte value, then network, node and type
                // bytes.
                if ( element == TABCA_ELEMENTS.E_NEW_LINE_NUM && ieData.Length == 5)
                {
                    newLineDevice         = new TABCA_NEW_LINE_DEVICE();
                    newLineDevice.Value   = ToUInt16(new byte[] { ieData[0], ieData[1] });
                    newLineDevice.Network = ieData[2];
                    newLineDevice.Node    = ieData[3];
                    // The enum cast does not check its input, so a byte above 2 produces a
                    // LineType with no named member.
                    newLineDevice.Type    = (TABCA_NEW_LINE_DEVICE.LineType) ieData[4];
                }
            }

            /// <summary>
            /// Always replaces the stored topology; a wrongly sized element leaves an all -1
            /// topology rather than the previous one or null.
            /// </summary>
            public void ParseTopology(byte[] ieData)
            {
                topology = TABCA_TOPOLOGY.GetTopology(ieData);
            }
        }

        /// <summary>
        /// Text to show, tied to a call; CallId stays -1 until it is set.
        /// </summary>
        public class TTEXT_OUTPUT
        {
            private string text;
            private int callId;

            public TTEXT_OUTPUT()
            {
                text   = string.Empty;
                callId = -1;
            }

            public string Text
            {
                get
                {
                    return text;
                }
                set
                {
                    text = value;
                }
            }

            public int CallId
            {
                get
                {
                    return callId;
                }
                set
                {
                    callId = value;
                }
            }
        }

        public class TMESSAGE_NOTIFICATION
        {
            private string                 deviceId;
            private T_AI_APPL_ID           applicationId;
            private MAX_T_MS_MSG_TYP       messageType;
            private string                 msgSubject;
            private DateTime               msgTime;
            private T_CP_PRIORITY          priority;
            private MAX_T_CF_CONFIDENTIAL  confidentiality;
            private string                 firstName;
            private string                 surName;
            private string                 phoneNumber;
            private int                    msgSize;
            private string                 msgText;
            private string                 notificationDevice;
            private string                 miniMessage;
            private int                    totMsgItems;
            private int                    newMsgItems;
            private int                    totVoiceMailMsgItems;
            private int                    totFaxMsgItems;
            private int                    totEmailMsgItems;
            private int                    newVoiceMailMsgItems;
            private int                    newFaxMsgItems;
            private int                    newEmailMsgItems;

            /// <summary>
            /// messageType is not assigned, so it keeps the enum default E_MS_NOT_DEFINED, the zero
            /// member. msgText is also unassigned and starts null, while every other string starts
            /// empty. MsgTime uses DateTime.MinValue as its "not set" value.
            /// </summary>
            public TMESSAGE_NOTIFICATION()
            {
                deviceId              = string.Empty;
                applicationId         = T_AI_APPL_ID.E_AI_NOT_DEFINED;
                msgSubject            = string.Empty;
                msgTime               = DateTime.MinValue;
                priority              = T_CP_PRIORITY.E_CP_NOT_DEFINED;
                confidentiality       = MAX_T_CF_CONFIDENTIAL.E_CF_PUBLIC;

                firstName             = string.Empty;
                surName               = string.Empty;
                phoneNumber           = string.Empty;
                msgSize               = 0;
                notificationDevice    = string.Empty;
                miniMessage           = string.Empty;

                totMsgItems           = 0;
                newMsgItems           = 0;
                totVoiceMailMsgItems  = 0;
                totFaxMsgItems        = 0;
                totEmailMsgItems      = 0;
                newVoiceMailMsgItems  = 0;
                newFaxMsgItems        = 0;
                newEmailMsgItems      = 0;
            }

            public string DeviceId
            {
                get
                {
                    return deviceId;
                }
                set
                {
                    deviceId = value;
                }
            }

            public T_AI_APPL_ID ApplicationId
            {
                get
                {
                    return applicationId;
                }
                set
                {
                    applicationId = value;
                }
            }

            public MAX_T_MS_MSG_TYP MessageType
            {
                get
                {
                    return messageType;
                }
                set
                {
                    messageType = value;
                }
            }

            public string MsgSubject
            {
                get
                {
                    return msgSubject;
                }
                set
                {
                    msgSubject = value;
                }
            }

            public DateTime MsgTime
            {
                get
                {
                    return msgTime;
                }
                set
                {
                    msgTime = value;
                }
            }

            public T_CP_PRIORITY Priority
            {
                get
                {
                    return priority;
                }
                set
                {
                    priority = value;
                }
            }

            /// <summary>
            /// The property name is spelled Confidentiallity; callers must use that spelling.
            /// </summary>
            public MAX_T_CF_CONFIDENTIAL Confidentiallity
            {
                get
                {
                    return confidentiality;
                }
                set
                {
                    confidentiality = value;
                }
            }

            public string FirstName
            {
                get
                {
                    return firstName;
                }
                set
                {
                    firstName = value;
                }
            }

            public string SurName
            {
                get
                {
                    return surName;
                }
                set
                {
                    surName = value;
                }
            }

            public string PhoneNumber
            {
                get
                {
                    return phoneNumber;
                }
                set
                {
                    phoneNumber = value;
                }
            }

            public int MsgSize
            {
                get
                {
                    return msgSize;
                }
                set
                {
                    msgSize = value;
                }
            }

            public string MsgText
            {
                get
                {
                    return msgText;
                }
                set
                {
                    msgText = value;
                }
            }

            public string NotificationDevice
            {
                get
                {
                    return notificationDevice;
                }

                set
                {
                    notificationDevice = value;
                }
            }

            public string MiniMessage
            {
                get
                {
                    return miniMessage;
                }
                set
                {
                    miniMessage = value;
                }
            }

            public int TotMsgItems
            {
                get
                {
                    return totMsgItems;
                }
                set
                {
                    totMsgItems = value;
                }
            }

            public int NewMsgItems
            {
                get
                {
                    return newMsgItems;
                }
                set
                {
                    newMsgItems = value;
                }
            }

            public int TotVoiceMailMsgItems
            {
                get
                {
                    return totVoiceMailMsgItems;
                }
                set
                {
                    totVoiceMailMsgItems = value;
                }
            }

            public int TotFaxMsgItems
            {
                get
                {
                    return totFaxMsgItems;
                }
                set
                {
                    totFaxMsgItems = value;
                }
            }

            public int TotEmailMsgItems
            {
                get
                {
                    return totEmailMsgItems;
                }
                set
                {
                    totEmailMsgItems = value;
                }
            }

            public int NewVoiceMailMsgItems
            {
                get
                {
                    return newVoiceMailMsgItems;
                }
                set
                {
                    newVoiceMailMsgItems = value;
                }
            }

            public int NewFaxMsgItems
            {
                get
                {
                    return newFaxMsgItems;
                }
                set
                {
                    newFaxMsgItems = value;
                }
            }

            public int NewEmailMsgItems
            {
                get
                {
                    return newEmailMsgItems;
                }
                set
                {
                    newEmailMsgItems = value;
                }
            }
        }

        /// <summary>
        /// Menu notification: menu and text ids, the function ids decoded from an element, and the
        /// owning call and device.
        /// </summary>
        public class TMENU_DISPLAY
        {
            private T_MI_MENU_ID menuId;
            private T_SBC_MT_TEXT_ID menuTextId;
            private List<T_SBC_FI_FUNCTION> functionIds;
            private int callId;
            private string deviceId;
            private string menuText;

            public TMENU_DISPLAY()
            {
                // Literal 0 converts implicitly to the enum, giving its zero value.
                menuId      = 0;
                menuTextId  = T_SBC_MT_TEXT_ID.E_MT_NOT_DEFINED;
                functionIds = new List<T_SBC_FI_FUNCTION>();
                callId      = 0;
                deviceId    = string.Empty;
                menuText    = string.Empty;
            }

            /// <summary>
            /// Reads only the odd-indexed bytes as function ids and skips the even ones. For
            /// example, {a,b,c,d} adds b and d, and a five-byte array adds bytes 1 and 3. The ids
            /// are appended to the existing list, so calling this twice collects both sets. An
            /// empty or one-byte array adds nothing.
            /// </summary>
            public void SetFunctionIds(byte[] ieData)
            {
                for (int i = 1; i < ieData.Length; i += 2)
                {
                    functionIds.Add((T_SBC_FI_FUNCTION)ieData[i]);
                }
            }

            public T_MI_MENU_ID MenuId
            {
                get
                {
                    return menuId;
                }
                set
                {
                    menuId = value;
                }
            }

            public T_SBC_MT_TEXT_ID MenuTextId
            {
                get
                {
                    return menuTextId;
                }
                set
                {
                    menuTextId = value;
                }
            }

            public List<T_SBC_FI_FUNCTION> FunctionIds
            {
                get
                {
                    return functionIds;
                }
                set
                {
                    functionIds = value;
                }
            }

            public int CallId
            {
                get
                {
                    return callId;
                }
                set
                {
                    callId = value;
                }
            }

            public string DeviceId
            {
                get
                {
                    return deviceId;
                }
                set
                {
                    deviceId = value;
                }
            }

            public string MenuText
            {
                get
                {
                    return menuText;
                }
                set
                {
                    menuText = value;
                }
            }
        }

        /// <summary>
        /// Plain auto-properties with no constructor, so every value starts at 0, and ActionId at
        /// the enum's zero value. E_WIN_WINDOW uses -1 and a named value for the same fields
        /// instead.
        /// </summary>
        public class E_WIN_EXTENSION
        {
            public int           CallId { get; set; }
            public int           Sequence { get; set; }
            public int           Function { get; set; }
            public T_WIN_WINDOW_ACTION_ID   ActionId { get; set; }
        }

        /// <summary>
        /// Window notification made of an action, a function, a sequence and an ordered list of
        /// decoded window elements.
        /// </summary>
        public class E_WIN_WINDOW
        {
            /// <summary>
            /// Element layout: a count byte N, then N two-byte values, then a text-length byte,
            /// then that many text bytes.
            /// </summary>
            public class WIN_ELT
            {
                public int[] ShortValues { get; set; }
                public int Count { get; set; }
                public string Value { get; set; }

                /// <summary>
                /// Throws on an empty array, because the count byte is read before any length
                /// check.
                /// </summary>
                public static WIN_ELT FromBytes(byte[] ieData)
                {
                    WIN_ELT win = new WIN_ELT();
                    win.Count = ieData[0];
                    // The array is sized to N at once, so a too-short element still gives N zeros
                    // rather than null.
                    win.ShortValues = new int[win.Count];

                    // Offset of the text-length byte. For example, with N = 2 the values occupy
                    // bytes 1–2 and 3–4, the length sits at byte 5 and the text starts at byte 6.
                    int start = win.Count * 2 + 1;
                    // If the array ends at or before the length byte, nothing else is decoded:
                    // ShortValues stays all zeros and Value stays null.
                    if (ieData.Length > start)
                    {
                        int j = 0;
                        // i walks the byte offset in steps of 2 while j counts values, so value j
                        // comes from bytes 2j+1 and 2j+2.
                        for (int i = 0; j < win.Count; i = i + 2, j++)
                        {
                            win.ShortValues[j] = ToUInt16(new byte[] { ieData[i + 1], ieData[i + 2] });
                        }

                        int count = ieData[start];
                        // A zero text length leaves Value null rather than empty.
                        if (count > 0)
                        {
                            win.Value = ToIsoLatin1(ieData, start + 1, count);
                        }
                    }

                    return win;
                }

                /// <summary>
                /// Builds the same layout for sending: the count byte, the values low byte first,
                /// the text-length byte, then the text bytes from ToUA. For example, ShortValues
                /// {0x1234} with no Value gives {1, 0x34, 0x12, 0}.
                /// </summary>
                public byte[] ToBytes()
                {
                    int count = 0;
                    byte[] textBytes = new byte[0];
                    if (!string.IsNullOrEmpty(Value))
                    {
                        textBytes = ToUA(Value);
                        count = textBytes.Length;
                    }

                    byte[] shortBytes = new byte[ShortValues.Length * 2];
                    int j = 0;
                    for (int i = 0; i < ShortValues.Length; i++)
                    {
                        // The mask and the division by 256 keep each half within 0–255, so
                        // Convert.ToByte does not throw. Bits above the low 16 are dropped.
                        shortBytes[j] = Convert.ToByte(ShortValues[i] & 0xff);
                        shortBytes[j + 1] = Convert.ToByte((ShortValues[i] & 0xff00) / 256);
                        j += 2;
                    }

                    // Two extra bytes hold the count byte at the front and the text-length byte
                    // after the values.
                    byte[] bytes = new byte[count + shortBytes.Length + 2];
                    bytes[0] = (byte)ShortValues.Length;
                    Array.Copy(shortBytes, 0, bytes, 1, shortBytes.Length);
                    // The length byte sits right after the values, at index 2N+1, which matches
                    // the start offset FromBytes reads.
                    bytes[shortBytes.Length + 1] = (byte)count;
                    if (count > 0)
                        Array.Copy(textBytes, 0, bytes, shortBytes.Length + 2, count);

                    return bytes;
                }
            }

            public T_WIN_WINDOW_ACTION_ID ActionId { get; set; }
            public int Function { get; set; }
            public int Sequence { get; set; }
            /// <summary>
            /// The list itself cannot be replaced, but it can be changed. Elements are kept in the
            /// order AddWindowElt receives them.
            /// </summary>
            public List<WIN_ELT> Elts { get; }

            public E_WIN_WINDOW()
            {
                ActionId = T_WIN_WINDOW_ACTION_ID.E_WIN_NOT_DEFINED;
                Function = -1;
                Sequence = -1;
                Elts = new List<WIN_ELT>();
            }

            /// <summary>
            /// Parses one element with WIN_ELT.FromBytes and appends it, so the element order in
            /// the message is kept.
            /// </summary>
            public void AddWindowElt(byte[] ieData)
            {
                Elts.Add(WIN_ELT.FromBytes(ieData));
            }
        }

        /// <summary>
        /// One download block: its number, the total block count, the data, the message it came
        /// from and a cause.
        /// </summary>
        public class DOWNLOAD_INFO
        {
            private int  totalBlocks;
            private int  blockNumber;
            private byte[] data;
            private TABCA_MESSAGES msg;
            private T_C_CAUSE cause;

            /// <summary>
            /// Until they are set, the counts are -1, the data is an empty array (not null), the
            /// message is M_NOT_USED and the cause is E_C_ABC_NOT_IMPLEMENTED.
            /// </summary>
            public DOWNLOAD_INFO()
            {
                totalBlocks  = -1;
                blockNumber  = -1;
                data         = new byte[0];

                msg          = TABCA_MESSAGES.M_NOT_USED;

                cause        = T_C_CAUSE.E_C_ABC_NOT_IMPLEMENTED;
            }

            public TABCA_MESSAGES Msg
            {
                get { return msg; }
                set { msg = value; }
            }

            public int TotalBlocks
            {
                get { return totalBlocks; }
                set { totalBlocks = value; }
            }

            public int BlockNumber
            {
                get { return blockNumber; }
                set { blockNumber = value; }
            }

            public byte[] Data
            {
                get { return data; }
                set { data = value; }
            }

            public T_C_CAUSE Cause
            {
                get { return cause; }
                set { cause = value; }
            }
        }

        #endregion

        #region New messages handling in a win32 form

        /// <summary>
        /// Hidden form whose window procedure turns custom window messages into MessageFrame
        /// objects.
        /// </summary>
        private class MessageBuffer : Form
        {

            #region Types
            public delegate void MessageHandler(MessageFrame p0);
            #endregion Types
            /// <summary>
            /// Only window messages with this id are decoded; all others go to the base form
            /// handler.
            /// </summary>
            private const       int                      WindowMessageId    = 2024;

            /// <summary>
            /// Raised for every decoded message except session checks, which WndProc answers
            /// itself.
            /// </summary>
            public event MessageHandler MessageReceived;

            public MessageBuffer()
            {
                Text = "EldaNix Abca API Msg Reception";
            }

            /// <summary>
            /// Together these attributes let the catch blocks below also catch corrupted-state
            /// exceptions, such as access violations from reading bad pointers, on the .NET
            /// Framework. Without them those exceptions would bypass the catches and end the
            /// process.
            /// </summary>
            [SecurityCritical]
            [HandleProcessCorruptedStateExceptions]
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WindowMessageId)
                {
                    // The frame is built with the same ABCA_BUFFER_SIZE that the payload copy
                    // below uses.
                    var y = new MessageFrame(ABCA_BUFFER_SIZE);
                    try
                    {
                        // A null header pointer is only logged; control falls through the try and
                        // the message is dropped.
                        if (m.LParam == IntPtr.Zero)
                        {
                            Trace.WriteLine("Error in abca msg reception: null struct pointer, msg ignored");
                        }
                        else
                        {
                            // Header and payload pointers are both needed; the return exits from
                            // inside the try, so the message is dropped after being logged.
                            if (m.WParam == IntPtr.Zero)
                            {
                                Trace.WriteLine("Error in abca msg reception: null msg pointer, msg ignored");
                                return;
                            }
                            // LParam points to the native header struct, which is marshaled into a
                            // managed copy.
                            y.Header = (AbcaMessage.T_MSG_API_HEADER)Marshal.PtrToStructure(m.LParam, typeof(AbcaMessage.T_MSG_API_HEADER));
                            // WParam points to the payload; exactly ABCA_BUFFER_SIZE bytes are
                            // copied, whatever the real message length is.
                            Marshal.Copy(m.WParam, y.Payload, 0, ABCA_BUFFER_SIZE);
                            // The message is parsed once here only to read its id.
                            AbcaMessage op = new AbcaMessage(y.Payload);
                            // Session checks are answered here and never raised through
                            // MessageReceived.
                            if (op.MessageId == TABCA_MESSAGES.M_CHECK_SESSION)
                            {
                                Trace.WriteLine("ABCA::M_CHECK_SESSION::" + y.Header.app_name);

                                var op1 = new AbcaMessage(TABCA_MESSAGES.M_CHECK_SESSION_ACK);
                                // The acknowledgement carries a single E_CAUSE element built from
                                // the arguments 0 and 1.
                                op1.AddInfoElement(new AbcaMessage.AbcaElement(TABCA_ELEMENTS.E_CAUSE, 0, 1));
                                var bytes = op1.ToBytes();

                                // The reply goes to the application named in the incoming header.
                                SendABCAMessage(y.Header.app_name, TABCA_MESSAGES.M_CHECK_SESSION_ACK, bytes, 20000, 0);

                            }
                            else
                            {
                                // A separate try keeps exceptions from event handlers apart from
                                // decoding errors, so the trace shows which one failed.
                                try
                                {
                                    MessageReceived?.Invoke(y);
                                }
                                catch ( Exception exception )
                                {
                                    Trace.WriteLine("Error in abca msg reception: OnAbca:: " + exception.Message);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches marshaling and parsing failures so no exception leaves the
                        // window procedure.
                        Trace.WriteLine("Error in abca msg reception: " + ex.ToString());
                    }
                }
                else
                {
                    // Messages that are not this protocol's must still reach the base form, or
                    // normal window handling stops.
                    base.WndProc(ref m);
                }
            }
        }

        /// <summary>
        /// The members have no explicit values, so each code comes from its position, starting with
        /// L3OK = 0; inserting or reordering members changes every later code.
        /// </summary>
        public enum L3STATUS
        {
            L3OK, 
            L3OPNINITFAIL, 
            L3OPNUNDEFL2, 
            L3OPNUNKNOWNL2, 
            L3OPNNOTSUPP, 
            L3OPNINITL2, 
            L3OPNINVALIDST, 
            L3OPNLOGINFAIL, 
            L3OPNFULL, 
            L3TXL2DOWN, 
            L3TXNOTCONFIG, 
            L3TXL2FAIL, 
            L3RXTIMEOUT, 
            L3RXLINKDOWN, 
            L3RXLINKUP, 
            L3RXPROTO_ERR, 
            L3CLSBYUSER,
            L3OPNERROR,
            L3OPL2NOTSTART,
            L3OPNTIMEOUT,
            L3NOACCDEFINED,
            L3OPNSESSAOPN,
            L3OPNBADDEVICE
        }

        /// <summary>
        /// E_MS_NOT_DEFINED is the zero member, so it is also the default value of an unassigned
        /// field of this type.
        /// </summary>
        public enum MAX_T_MS_MSG_TYP
        {
            E_MS_NOT_DEFINED, 
            E_MS_VOICE_MSG, 
            E_MS_FAX_MAIL, 
            E_MS_TEXT_MAIL, 
            E_MS_MINI_MSG, 
            E_MS_PBX_ALARM, 
            E_MS_PASSWD
        }

        /// <summary>
        /// E_CF_PUBLIC is the zero member and is also the value TMESSAGE_NOTIFICATION sets in its
        /// constructor.
        /// </summary>
        public enum MAX_T_CF_CONFIDENTIAL
        {
            E_CF_PUBLIC,
            E_CF_GROUP,
            E_CF_PRIVATE,
            E_CF_CONFIDENTIAL
        }

        #endregion

        /// <summary>
        /// Callback signatures for the decoded notifications. Each takes the sender first, then the
        /// decoded values, mostly the holder types above or enum codes.
        /// </summary>
        public delegate void ABCAMsgKeyDelegate(object sender, int key, int state);
        public delegate void ABCADateTimeDelegate(object sender, DateTime e);
        public delegate void ABCAReadyDelegate(object sender, TSESSION_NAME session);
        public delegate void ABCAStartMonitorAckDelegate(object sender, TABCA_DEV_MONITOR_ACK_INFO e);
        public delegate void ABCAAssociatedDeviceDelegate(object sender, string device);
        public delegate void ABCAStartSessionAckDelegate(object sender, TABCA_STARTSESSION_ACK_INFO e);
        public delegate void ABCADeviceStatusDelegate(object sender, TABCA_DEVICE_STATUS e);
        public delegate void ABCADigitDelegate(object sender, T_DG_DIGIT digit);
        public delegate void ABCATextOutputDelegate(object sender, TTEXT_OUTPUT e);
        public delegate void ABCAMessageNotificationDelegate(object sender, TMESSAGE_NOTIFICATION e);
        public delegate void ABCADeviceStatusAckDelegate(object sender, TABCA_DEVICE_STATUS_ACK_INFO e);
        public delegate void ABCAMenuDisplayDelegate(object sender, TMENU_DISPLAY e);
        public delegate void ABCADeviceFeatureDelegate(object sender, TDEVICE_FEATURE e);
        public delegate void ABCAWaitingCallDelegate(object sender, AbcaWaitingCallMessage m);
        public delegate void ABCACallHandingDelegate(object sender, AbcaCallHandlingMessage m);
        public delegate void ABCAInvalidPCXVersionDelegate(object sender, T_SW_SOFTWARE expected, T_SW_SOFTWARE running);
        public delegate void ABCATerminateSessionDelegate(object sender, T_C_CAUSE cause, AbcaMessage.T_MSG_API_HEADER header);
        public delegate void ABCASessionStateDelegate(object sender, AbcaMessage.T_MSG_API_HEADER e);
        public delegate void ABCAAlarmDelegate(object sender, TABCA_ALARM e);
        public delegate void ABCAAlternateCallDelegate(object sender, int activeCallId, int heldCallId);
        public delegate void ABCAGeneralCauseDelegate(object sender, T_C_CAUSE e);
        public delegate void ABCAKeyInfoDelegate(object sender, TKEY_INFO e);
        public delegate void ABCADownloadDelegate(object sender, DOWNLOAD_INFO e);
        public delegate void ABCAWinExtensionDelegate(object sender, E_WIN_EXTENSION e);
        public delegate void ABCAWinWindowDelegate(object sender, E_WIN_WINDOW e);
        public delegate void ABCADirectoryDelegate(object sender, TABCA_DIRECTORY e);
    }
}

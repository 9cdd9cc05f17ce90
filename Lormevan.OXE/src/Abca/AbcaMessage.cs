using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Lormevan.OXE.Abca
{
    /// <summary>
    /// The ABCA message codec, shared by this client and by the PBX stand-in.
    ///
    /// What passes between the native link library (EldaNixAbca.dll) and this program is a frame:
    /// a 20-byte <see cref="AbcaMessage.T_MSG_API_HEADER"/> followed by a payload.
    /// <code>
    /// header (20 bytes, five little-endian int32, as MessageBuffer reads it with PtrToStructure)
    ///   0  message_id   TABCA_MESSAGES   the id the message travels under
    ///   4  app_name     TSESSION_NAME    the session (SS_SBC_EXTENDED = 6, SS_SBC_BLF = 2)
    ///   8  trans_id     int
    ///  12  sess_state   TSESS_API_STATE
    ///  16  sess_status  L3STATUS         L3OK = 0; anything else closes the session
    /// payload (at most ABCA_BUFFER_SIZE = 10000 bytes; MessageBuffer always copies 10000)
    ///   0  0xFF         discriminator (TABCA_ELEMENTS.E_DISCRIMINATOR); a 0 here means "no payload"
    ///   1  msgId        TABCA_MESSAGES, one byte: the real message, which may differ from header.message_id
    ///   2  bodyLen      two bytes, big-endian: the length of the element list that follows
    ///   4  elements     each: [ieId: 1 byte TABCA_ELEMENTS][len: 2 bytes big-endian][len data bytes]
    /// </code>
    /// Element data: integers are big-endian in the given number of bytes, enums are one byte,
    /// strings are ISO-8859-1 without terminator; structured elements keep their own layouts
    /// (E_KEY_INFO, E_WAIT_LIST, E_WINDOW_ELT ... as their parsers in the Abca parts read them).
    /// E_DEV_ID_LIST (<see cref="AbcaMessage.ToLormevanPackedBytes"/>) is [count][idLength][ids...].
    /// A header-only frame (M_OPEN_SESSION_ACK) carries an all-zero payload.
    ///
    /// Sending: SendAbcaData(session, message_id, buffer, bufferSize, dataLength) hands the payload
    /// to the native layer, which puts the header { message_id, session, 0, 0, 0 } in front.
    /// OpenSessionToHost(session, hosts, device) passes two NUL-terminated ASCII strings: the host
    /// list "host[:port][;host[:port]...]" and the operator device number.
    /// </summary>
    public partial class Abca
    {
        static Abca()
        {
            DefaultEncoding = Encoding.GetEncoding(28591);
            FileEncoding = DefaultEncoding;
            // The UA translation tables map each byte to itself.
            sendBuffer = new byte[256];
            receiveBuffer = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                sendBuffer[i] = (byte)i;
                receiveBuffer[i] = (byte)i;
            }
        }

        public partial class AbcaMessage
        {
            internal TABCA_MESSAGES mMessageId;
            internal List<AbcaElement> mListElement = new List<AbcaElement>();

            public AbcaMessage()
                : this(TABCA_MESSAGES.M_NOT_USED)
            {
            }

            public AbcaMessage(TABCA_MESSAGES messageId)
            {
                mMessageId = messageId;
            }

            public AbcaMessage(byte[] payload)
                : this(null, payload)
            {
            }

            public AbcaMessage(OXELib lib, byte[] payload)
            {
                mMessageId = TABCA_MESSAGES.M_NOT_USED;
                if (payload == null || payload.Length < 4 || payload[0] != (byte)TABCA_ELEMENTS.E_DISCRIMINATOR)
                {
                    lib?.LogInfo("Abca::AbcaMessage: payload without discriminator ignored");
                    return;
                }
                mMessageId = (TABCA_MESSAGES)payload[1];
                int end = Math.Min(payload.Length, 4 + ((payload[2] << 8) | payload[3]));
                int i = 4;
                while (i + 3 <= end)
                {
                    int len = (payload[i + 1] << 8) | payload[i + 2];
                    if (i + 3 + len > end)
                    {
                        lib?.LogInfo("Abca::AbcaMessage: element {0} overruns the message", (TABCA_ELEMENTS)payload[i]);
                        break;
                    }
                    var data = new byte[len];
                    Array.Copy(payload, i + 3, data, 0, len);
                    mListElement.Add(new AbcaElement((TABCA_ELEMENTS)payload[i], data, len));
                    i += 3 + len;
                }
            }

            public TABCA_MESSAGES MessageId
            {
                get { return mMessageId; }
            }

            public IEnumerable<AbcaElement> Elements
            {
                get { return mListElement; }
            }

            public void AddInfoElement(AbcaElement element)
            {
                mListElement.Add(element);
            }

            public byte[] ToBytes()
            {
                int bodyLen = 0;
                foreach (var element in mListElement)
                    bodyLen += 3 + ((byte[])element.Data).Length;
                var result = new byte[4 + bodyLen];
                result[0] = (byte)TABCA_ELEMENTS.E_DISCRIMINATOR;
                result[1] = (byte)mMessageId;
                result[2] = (byte)(bodyLen >> 8);
                result[3] = (byte)bodyLen;
                int i = 4;
                foreach (var element in mListElement)
                {
                    var data = (byte[])element.Data;
                    result[i] = (byte)element.InfoElement;
                    result[i + 1] = (byte)(data.Length >> 8);
                    result[i + 2] = (byte)data.Length;
                    Array.Copy(data, 0, result, i + 3, data.Length);
                    i += 3 + data.Length;
                }
                return result;
            }

            /// <summary>
            /// Packs device ids of equal length: [count][idLength] then the ids one after another.
            /// </summary>
            public byte[] ToLormevanPackedBytes(List<string> sameLengthIds)
            {
                int idLength = sameLengthIds.Count == 0 ? 0 : sameLengthIds[0].Length;
                var result = new byte[2 + sameLengthIds.Count * idLength];
                result[0] = (byte)sameLengthIds.Count;
                result[1] = (byte)idLength;
                for (int i = 0; i < sameLengthIds.Count; i++)
                    DefaultEncoding.GetBytes(sameLengthIds[i], 0, idLength, result, 2 + i * idLength);
                return result;
            }

            public partial class AbcaElement
            {
                private TABCA_ELEMENTS infoElement;
                private bool forceIntType;
                private byte[] data;

                /// <summary>An integer, big-endian in <paramref name="length"/> bytes.</summary>
                public AbcaElement(TABCA_ELEMENTS element, int value, int length)
                {
                    infoElement = element;
                    forceIntType = true;
                    data = new byte[length];
                    for (int i = length - 1; i >= 0; i--, value >>= 8)
                        data[i] = (byte)value;
                }

                /// <summary>A string, ISO-8859-1, cut to at most <paramref name="length"/> bytes.</summary>
                public AbcaElement(TABCA_ELEMENTS element, string value, int length)
                    : this(element, DefaultEncoding.GetBytes(value ?? string.Empty), length)
                {
                }

                /// <summary>Raw bytes, the first <paramref name="length"/> of them.</summary>
                public AbcaElement(TABCA_ELEMENTS element, byte[] value, int length)
                {
                    infoElement = element;
                    data = new byte[Math.Min(length, value.Length)];
                    Array.Copy(value, data, data.Length);
                }

                public TABCA_ELEMENTS InfoElement
                {
                    get { return infoElement; }
                }

                /// <summary>The element's bytes (a byte[]).</summary>
                public object Data
                {
                    get { return data; }
                }

                public override string ToString()
                {
                    return infoElement + "(" + ElementValueType().Name + "):" + BitConverter.ToString(data);
                }
            }
        }

        #region Integer helpers

        /// <summary>Big-endian, any length up to 4 bytes.</summary>
        public static int ConvertToInt32(byte[] data)
        {
            int result = 0;
            foreach (var b in data)
                result = (result << 8) | b;
            return result;
        }

        public static int ConvertToInt(byte[] data)
        {
            return ConvertToInt32(data);
        }

        public static int BytesToInt(byte[] data)
        {
            return ConvertToInt32(data);
        }

        public static int ToInteger(byte[] data, bool bigEndian)
        {
            if (bigEndian)
                return ConvertToInt32(data);
            var reversed = (byte[])data.Clone();
            Array.Reverse(reversed);
            return ConvertToInt32(reversed);
        }

        /// <summary>Two bytes, low byte first, as WIN_ELT writes them.</summary>
        public static int ToUInt16(byte[] data)
        {
            return data[0] | (data[1] << 8);
        }

        #endregion

        #region Send and logging

        /// <summary>
        /// Hands a payload built by the codec to the native layer. The timeout and flags are not
        /// used by the link library. A missing library reads as a failed send.
        /// </summary>
        private static unsafe bool SendABCAMessage(TSESSION_NAME session, TABCA_MESSAGES message, byte[] data, int timeout, int flags)
        {
            try
            {
                fixed (byte* buffer = data)
                {
                    return SendAbcaData(session, message, buffer, data.Length, data.Length);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Abca::SendABCAMessage(" + message + "): " + ex.Message);
                return false;
            }
        }

        private void Log(string format, params object[] args)
        {
            oxeLibrary?.LogInfo("Abca::" + format, args);
        }

        private void logger(string format, params object[] args)
        {
            oxeLibrary?.LogInfo("Abca::" + format, args);
        }

        #endregion
    }
}

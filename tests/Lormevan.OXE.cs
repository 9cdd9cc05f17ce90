using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using Lormevan.OXE.Abca;
using Lormevan.OXE.Dialogs;
using Xunit;

namespace EldaNix.Tests
{
    public class LormevanOXETests
    {
        [Fact]
        public void CodecRoundTripsACallEventAsTheReceiverReadsIt()
        {
            var message = new Abca.AbcaMessage(Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT);
            message.AddInfoElement(new Abca.AbcaMessage.AbcaElement(Abca.TABCA_ELEMENTS.E_CALL_ID, 513, 2));
            message.AddInfoElement(new Abca.AbcaMessage.AbcaElement(Abca.TABCA_ELEMENTS.E_CALLING_DEV, "4711", 4));
            message.AddInfoElement(new Abca.AbcaMessage.AbcaElement(Abca.TABCA_ELEMENTS.E_DEV_STATUS, (int)Abca.T_DS_STATUS.E_DS_SS_EXT_RING, 1));
            // The length argument caps the encoded data, so only the first three of the four
            // wait-list bytes are sent, as the check on the last element expects.
            message.AddInfoElement(new Abca.AbcaMessage.AbcaElement(Abca.TABCA_ELEMENTS.E_WAIT_LIST, new byte[] { 1, 2, 3, 4 }, 3));

            // The receiving window copies the payload into a fixed 10 000-byte buffer.
            var buffer = new byte[Abca.ABCA_BUFFER_SIZE];
            var bytes = message.ToBytes();
            Array.Copy(bytes, buffer, bytes.Length);
            // Decoding the full zero-padded buffer must stop at the real elements; the trailing
            // zeros must not add any.
            var decoded = new Abca.AbcaMessage(buffer);

            Assert.Equal(Abca.TABCA_MESSAGES.M_CALL_DELIVD_EVT, decoded.MessageId);
            Assert.Equal(new[] { Abca.TABCA_ELEMENTS.E_CALL_ID, Abca.TABCA_ELEMENTS.E_CALLING_DEV, Abca.TABCA_ELEMENTS.E_DEV_STATUS, Abca.TABCA_ELEMENTS.E_WAIT_LIST },
                decoded.Elements.Select(e => e.InfoElement).ToArray());
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])decoded.Elements.Last().Data);

            var call = new Abca.AbcaCallHandlingMessage(decoded);
            Assert.Equal(513, call.CallId);
            Assert.Equal("4711", call.CallingDevice);
            Assert.Equal(Abca.T_DS_STATUS.E_DS_SS_EXT_RING, call.DeviceStatus);
        }

        [Fact]
        public void CodecIgnoresEmptyAndDropsOverrunningElements()
        {
            // A zeroed buffer decodes as the unused message id with no elements.
            var empty = new Abca.AbcaMessage(new byte[Abca.ABCA_BUFFER_SIZE]);
            Assert.Equal(Abca.TABCA_MESSAGES.M_NOT_USED, empty.MessageId);
            Assert.Empty(empty.Elements);

            var message = new Abca.AbcaMessage(Abca.TABCA_MESSAGES.M_TEXT_OUTPUT);
            message.AddInfoElement(new Abca.AbcaMessage.AbcaElement(Abca.TABCA_ELEMENTS.E_CALL_ID, 7, 2));
            message.AddInfoElement(new Abca.AbcaMessage.AbcaElement(Abca.TABCA_ELEMENTS.E_TEXT, "hello", 5));
            // 4 + 5 + 3 + 2 = 14 bytes keeps the header and the whole call-id element but cuts the
            // text element after two of its five bytes, so decoding must drop it.
            var truncated = message.ToBytes().Take(4 + 5 + 3 + 2).ToArray();

            var decoded = new Abca.AbcaMessage(truncated);
            Assert.Equal(Abca.TABCA_MESSAGES.M_TEXT_OUTPUT, decoded.MessageId);
            Assert.Equal(7, Abca.BytesToInt((byte[])decoded.Elements.Single().Data));
        }

        [Fact]
        public void CallHistoryAtItsCapDropsTheOldestEntry()
        {
            var history = new Lormevan.OXE.CallHistory.CallHistoryEntries();
            // Adds 15 001 entries (0 to 15 000), one more than the cap of 15 000, so entry "0" is
            // dropped.
            for (int i = 0; i <= 15000; i++)
                history.Add(new Lormevan.OXE.CallHistory.CallHistoryEntry { Id = i.ToString() });
            Assert.Equal(15000, history.Entries.Count);
            Assert.Equal("1", history.Entries.First().Id);
            Assert.Equal(new[] { "14999", "15000" }, history.Entries.Skip(14998).Select(e => e.Id));
        }
    

        /// <summary>The engine's file store, holding one window definition file.</summary>
        private class FileStore : RealProxy
        {
            private readonly string text;
            public FileStore(string text) : base(typeof(IOperatorEngine)) { this.text = text; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "ReadFileFromDisk" ? text : null, null, 0, call.LogicalCallContext, call);
            }
        }

        private static Abca.E_WIN_WINDOW Command(params Abca.E_WIN_WINDOW.WIN_ELT[] elts)
        {
            // Function 12 is the window number in the definition text and the one passed to
            // DeleteWindow.
            var command = new Abca.E_WIN_WINDOW { Function = 12 };
            command.Elts.AddRange(elts);
            return command;
        }

        private static Abca.E_WIN_WINDOW.WIN_ELT Elt(string value, params int[] shorts)
        {
            return new Abca.E_WIN_WINDOW.WIN_ELT { ShortValues = shorts, Count = shorts.Length, Value = value };
        }

        [Fact]
        public void PbxWindowIsBuiltFromItsDefinitionAndFilledByCommands()
        {
            var store = new FileStore("BEGIN_WINDOW win_id_guide 12 0 0 200 100 11111111 11111111 5 T.1\r\n"
                + "TEXT 1 10 10 100 20 11000000 00000000 00000000 00000000 Hello\r\n"
                + "LIST 2 10 40 100 50 11000000 00000000 00000000 00000000 X\r\nEND_WINDOW\r\n");
            // The element with shorts 2, 3, 4 targets control 2 and looks up key "3.4", giving
            // "Four".
            var texts = new Dictionary<string, string> { { "3.4", "Four" } };
            using (var form = new frmOxeWindow(ref texts, new Abca.E_WIN_EXTENSION(), "OXEFiles/GUID", (IOperatorEngine)store.GetTransparentProxy()))
            {
                form.PrepareWindow(Command(Elt("Hi", 1)), true);
                // The window definition becomes a single container holding the TEXT and LIST
                // controls.
                var container = form.Controls.Cast<Control>().Single();
                Assert.Equal("Hi", container.Controls.Find("Label", false).Single().Text);
                var list = (ListBox)container.Controls.Find("ListBox", false).Single();

                // Replacing twice leaves one copy: the literal item and the one from the text table.
                form.ReplaceLists(Command(Elt("a", 2), Elt(null, 2, 3, 4)));
                form.ReplaceLists(Command(Elt("a", 2), Elt(null, 2, 3, 4)));
                Assert.Equal(new[] { "a", "Four" }, list.Items.Cast<string>());

                form.UpdateData(Command(Elt(null, 2, 1, 0)));
                Assert.False(list.Enabled);
                form.DeleteAllData(Command());
                Assert.Empty(list.Items);
                form.DeleteWindow(12);
                Assert.Empty(form.Controls);
            }
        }
    }
}

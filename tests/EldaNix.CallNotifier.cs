using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Windows.Forms;
using EldaNix.Operator.Interfaces;
using EldaNix.Operator.Interfaces.EventSink.Callhandling;
using Xunit;

namespace EldaNix.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards. Dispose must free port
    /// 57777 before the next test binds it again.
    /// </summary>
    public class CallNotifierTests : IDisposable
    {
        // The console as the plugin sees it: every IOperatorEngine member answers its default;
        // log lines are kept.
        private class Engine : RealProxy
        {
            public readonly List<string> Log = new List<string>();

            public Engine() : base(typeof(IOperatorEngine)) { }

            /// <summary>
            /// Value-typed returns get a boxed default so the proxy can unbox them. Void and
            /// reference returns get null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                // The arguments are joined into one line so a test can search the log text, as
                // with "Exception" below.
                if (method.Name == "WriteToLog") Log.Add(string.Join(" ", call.Args));
                var type = method.ReturnType;
                var result = type != typeof(void) && type.IsValueType ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private readonly Engine _engine = new Engine();
        private readonly Form _owner = new Form();
        /// <summary>
        /// The plugin sends to this fixed loopback port.
        /// </summary>
        private readonly UdpClient _v4 = new UdpClient(new IPEndPoint(IPAddress.Loopback, 57777));
        private readonly UdpClient _v6;

        public CallNotifierTests()
        {
            // A missing datagram throws after 5 s, so the test fails instead of hanging.
            _v4.Client.ReceiveTimeout = 5000;
            // Where the machine has an IPv6 loopback the plugin sends there too.
            try
            {
                _v6 = new UdpClient(new IPEndPoint(IPAddress.IPv6Loopback, 57777));
                _v6.Client.ReceiveTimeout = 5000;
            }
            catch (SocketException)
            {
                // With no IPv6 listener, every IPv6 check below is skipped.
                _v6 = null;
            }
        }

        public void Dispose()
        {
            _v4.Dispose();
            _v6?.Dispose();
            _owner.Dispose();
        }

        // As the console starts a plugin: Initialize, then OnApplicationFinishedLoading.
        private CallNotifier.CallNotifier Start()
        {
            var plugin = new CallNotifier.CallNotifier();
            Assert.True(plugin.Initialize(RunningMode.Operator, _owner, (IOperatorEngine)_engine.GetTransparentProxy()));
            plugin.OnApplicationFinishedLoading();
            return plugin;
        }

        // A delivered call as the feature set builds it for NotifyCallEvent.
        private static CallNotification Delivered(int callId)
        {
            var call = new CallNotification { Event = new CallNotification.DeliveredEventInfo() };
            call.Event.CallId.ID = callId;
            call.Event.CalledDevice.CalledDevice.DeviceNumber = "2001";
            call.Event.CalledDevice.CalledDevice.DeviceName = "Ann";
            return call;
        }

        private static string Receive(UdpClient listener, out IPEndPoint sender)
        {
            sender = null;
            // Receive fills sender with the remote endpoint. Its port tells which socket of the
            // plugin sent.
            return Encoding.UTF8.GetString(listener.Receive(ref sender));
        }

        [Fact]
        public void CallEventReachesTheLocalListenerAsXml()
        {
            var plugin = Start();
            var call = Delivered(42);

            plugin.OnCallNotification(call);

            var xml = Receive(_v4, out _);
            // The datagram is exactly the notification's UTF-8 XML, with nothing added.
            Assert.Equal(call.ToXML(Encoding.UTF8), xml);
            Assert.Contains("<Line_Delivered><InboundCallId>42</InboundCallId>", xml);
            Assert.Contains("<Number>2001</Number>", xml);
            if (_v6 != null)
                Assert.Equal(xml, Receive(_v6, out _));

            // An event without payload sends nothing.
            plugin.OnCallNotification(new CallNotification());
            // This receive must return 43. If the empty event had sent a datagram, it would have
            // arrived first.
            plugin.OnCallNotification(Delivered(43));
            Assert.Contains("<InboundCallId>43</InboundCallId>", Receive(_v4, out _));
        }

        [Fact]
        public void SendersRestartOnAnAddressChange()
        {
            var plugin = Start();
            plugin.OnCallNotification(Delivered(1));
            Receive(_v4, out var before);
            IPEndPoint before6 = null;
            if (_v6 != null)
                Receive(_v6, out before6);

            // The engine proxy is passed as the sender, as the console passes it.
            plugin.OnNetworkAddressChanged((IOperatorEngine)_engine.GetTransparentProxy(), EventArgs.Empty);
            plugin.OnCallNotification(Delivered(2));
            Assert.DoesNotContain(_engine.Log, line => line.Contains("Exception"));

            // A new socket sends from a new port.
            Assert.Contains("<InboundCallId>2</InboundCallId>", Receive(_v4, out var after));
            // A closed and rebound socket gets a fresh ephemeral port, so an equal port would mean
            // the old socket kept sending.
            Assert.NotEqual(before.Port, after.Port);
            if (_v6 != null)
            {
                Assert.Contains("<InboundCallId>2</InboundCallId>", Receive(_v6, out var after6));
                Assert.NotEqual(before6.Port, after6.Port);
            }
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EldaNix.Diagnostics;
using Xunit;

namespace EldaNix.Tests
{
    public class DiagnosticsTests
    {
        private static string ReadShared(string path)
        {
            if (!File.Exists(path)) return string.Empty;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        // As the main window sets it up: a rolling log under the given folder; an exception goes
        // to the log as a pointer and in full to the exception file.
        [Fact]
        public void TraceLogWriterWritesItsLogFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tlw" + Guid.NewGuid().ToString("N"));
            var writer = new TraceLogWriter("FilePath=" + dir);
            string log = writer.FileName + "." + writer.FileExtension;
            writer.WriteLine("first line");
            writer.WriteLine((object)new InvalidOperationException("boom"));
            Assert.True(SpinWait.SpinUntil(() => ReadShared(log).Contains("first line") && ReadShared(log).Contains("boom for more details"), 5000));
            Assert.StartsWith("Log file for ", ReadShared(log));
            Assert.Contains("System.InvalidOperationException: boom", ReadShared(writer.FileName + "ex." + writer.FileExtension));
            writer.Close();
            Directory.Delete(writer.FilePath, true);
        }

        // Past its size the log moves to name.1.ext and starts anew.
        [Fact]
        public void TraceLogWriterRollsOverAtItsSize()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tlw" + Guid.NewGuid().ToString("N"));
            var writer = new TraceLogWriter("FilePath=" + dir + ", FileSize=100k");
            Assert.Equal(102400UL, writer.FileSize);
            string line = new string('x', 1000);
            for (int i = 0; i < 120; i++)
                writer.WriteLine(line);
            string first = writer.FileName + ".1." + writer.FileExtension;
            Assert.True(SpinWait.SpinUntil(() => File.Exists(first) && ReadShared(writer.FileName + "." + writer.FileExtension).Contains(line), 10000));
            Assert.True(new FileInfo(first).Length <= 102400);
            writer.Close();
            // The writer's thread may still be finishing a file; the temp folder is left then.
            try { Directory.Delete(writer.FilePath, true); } catch (IOException) { }
        }

        // Also a server whose first address is IPv6, as the local machine on a dual-stack host.
        [Theory]
        [InlineData("127.0.0.1")]
        [InlineData("::1")]
        public void UdpPortWriterSendsTraceLinesToLoopbackPort(string address)
        {
            using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 0)))
            {
                receiver.Client.ReceiveTimeout = 5000;
                int port = ((IPEndPoint)receiver.Client.LocalEndPoint).Port;
                var writer = new UdpPortWriter("ServerAddress=" + address + ", Port=" + port);
                Assert.Equal(port, writer.Port);
                Assert.Equal(address, writer.ServerAddress);
                writer.WriteLine("trace over udp");
                IPEndPoint from = null;
                Assert.Equal("trace over udp" + Environment.NewLine, Encoding.Default.GetString(receiver.Receive(ref from)));
                writer.Close();
            }
        }

        private static string ReadUntil(NetworkStream stream, StringBuilder seen, string text)
        {
            var buffer = new byte[4096];
            while (!seen.ToString().Contains(text))
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n <= 0) break;
                seen.Append(Encoding.Default.GetString(buffer, 0, n));
            }
            return seen.ToString();
        }

        // The debug server (fixed port 55000) serves a telnet monitor, which sees a debug client
        // (TelnetTraceListener) connect, gets its trace lines live and runs commands.
        [Fact]
        public void TelnetDebugServerServesMonitorAndDebugClient()
        {
            // Bounded: a client that never gets its answer fails the test instead of holding the run.
            Assert.True(Task.Run(ServeMonitorAndDebugClient).Wait(60000));
        }

        private static void ServeMonitorAndDebugClient()
        {
            var server = new TelnetDebugServer();
            using (var monitor = new TcpClient())
            {
                monitor.ReceiveTimeout = 10000;
                monitor.Connect(IPAddress.Loopback, TelnetDebugServer.debugPort);
                NetworkStream terminal = monitor.GetStream();
                var seen = new StringBuilder();
                var negotiation = new byte[9];
                Assert.Equal(9, terminal.Read(negotiation, 0, 9));
                Assert.Equal(new byte[] { 255, 251, 1, 255, 252, 24, 255, 251, 3 }, negotiation);
                terminal.Write(new byte[] { 255, 253, 1 }, 0, 3);
                Assert.Contains("EldaNix Application Debugger", ReadUntil(terminal, seen, "EldaNix Dbg >"));

                var listener = new TelnetTraceListener(new DebugClientInformation("switchboard", "sb", "1.0", new DebugCommand[0]));
                listener.OnDebugCommand += (sender, data) => { };
                Assert.Contains("New application connected: sb [switchboard]", ReadUntil(terminal, seen, "[switchboard]"));
                listener.WriteLine("live trace line");
                Assert.Contains("live trace line", ReadUntil(terminal, seen, "live trace line"));

                seen.Clear();
                terminal.Write(Encoding.ASCII.GetBytes("ps\r\n"), 0, 4);
                Assert.Contains("Alias:sb", ReadUntil(terminal, seen, "Alias:sb"));
                seen.Clear();
                terminal.Write(Encoding.ASCII.GetBytes("nosuch\r\n"), 0, 8);
                Assert.Contains("Bad command", ReadUntil(terminal, seen, "Bad command"));
                listener.Dispose();
            }
        }
    }
}

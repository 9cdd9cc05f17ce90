using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EldaNix.Common;
using EldaNix.Cryptography;
using EldaNix.Net;
using EldaNix.Timers;
using Xunit;

namespace EldaNix.Tests
{
    public class EldaNixTests
    {
        [Fact]
        public void CryptoEncryptsDecryptsAndHashes()
        {
            // Encrypt and decrypt are called without a key, so the round trip holds only if both
            // use the same one; the 'ä' checks that non-ASCII text survives.
            string secret = Crypto.AesEncrypt("pässword 123");
            Assert.NotEqual("pässword 123", secret);
            Assert.Equal("pässword 123", Crypto.AesDecrypt(secret));
            // Input that is not Base64 gives an empty string instead of an exception.
            Assert.Equal(string.Empty, Crypto.AesDecrypt("not base64"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypto.GetMD5Hash("abc"));
            // The same text gives a different digest from the line above because the Unicode
            // variant hashes different bytes.
            Assert.Equal("ce1473cf80c6b3fda8e3dfc006adc315", Crypto.GetMD5UnicodeHash("abc"));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Crypto.GetSHA256Hash("abc"));
            // DES keys must be exactly 8 characters.
            Assert.Throws<InvalidOperationException>(() => Crypto.DESDecrypt("AAAA", "1234567"));
        }

        [Fact]
        public void ClockTimerFiresAtItsTime()
        {
            // The target is two seconds ahead so the timer is armed before it comes due; Time
            // holds whole seconds only, and the 6 s wait leaves room for that rounding.
            DateTime at = DateTime.Now.AddSeconds(2);
            var timer = new ClockTimer(new Time(at.Hour, at.Minute, at.Second));
            var fired = new ManualResetEventSlim();
            timer.OnTimeEvent += stamp => fired.Set();
            timer.Start();
            Assert.True(fired.Wait(6000));
            timer.Stop();
        }

        [Fact]
        public void ThreadTimerFiresFromItsStartTimeEverySecond()
        {
            var time = new Time(23, 59, 50);
            // Adding past midnight wraps with no day carried: 23:59:50 plus 20 s is 00:00:10.
            time.AddSeconds(20);
            Assert.Equal("00:00:10", time.ToString());

            DateTime at = DateTime.Now.AddSeconds(2);
            var timer = new ThreadTimer(new Time(at.Hour, at.Minute, at.Second), ClockTimer.IntervalType.Second, 1);
            int count = 0;
            var fired = new ManualResetEventSlim();
            // The timer raises this on its own thread, hence Interlocked; waiting for a second
            // firing shows it repeats rather than firing once.
            timer.OnThreadTimer += sender => { if (Interlocked.Increment(ref count) == 2) fired.Set(); };
            timer.Start();
            // 8 s covers the 2 s start delay, two 1 s intervals and slack.
            Assert.True(fired.Wait(8000));
            timer.Stop();
        }

        /// <summary>
        /// A network read may return fewer bytes than asked, so this loops until count bytes are
        /// in; if the stream ends first, the rest stay zero and the comparison fails instead of
        /// waiting.
        /// </summary>
        private static byte[] Read(Stream stream, int count)
        {
            var data = new byte[count];
            for (int n = 0; n < count; )
            {
                int r = stream.Read(data, n, count - n);
                if (r <= 0) break;
                n += r;
            }
            return data;
        }

        // A telnet server on loopback built on Telnet and VT100: greets, answers the client's
        // option negotiation and hands plain text on as text.
        [Fact]
        public void TelnetServerAnswersClientOnLoopback()
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var telnet = new Telnet();
            var vt100 = new VT100();
            using (var client = new TcpClient())
            {
                // With a timeout, a reply that never comes makes the read throw instead of
                // blocking the test.
                client.ReceiveTimeout = 5000;
                client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient connection = listener.AcceptTcpClient())
                {
                    connection.ReceiveTimeout = 5000;
                    NetworkStream server = connection.GetStream(), terminal = client.GetStream();
                    // Replies produced while parsing go straight back to the client over the
                    // server's stream.
                    telnet.OnTelnetCommand += (sender, cmd) => server.Write(cmd.Command, 0, cmd.Command.Length);

                    byte[] greeting = telnet.Init().Concat(vt100.ClearScreen()).Concat(Encoding.ASCII.GetBytes(telnet.PromptPS1)).ToArray();
                    server.Write(greeting, 0, greeting.Length);
                    // Ten bytes: IAC WILL ECHO (255 251 1), then ESC[2J to clear the screen and
                    // ESC[H to home the cursor.
                    Assert.Equal(new byte[] { 255, 251, 1, 27, (byte)'[', (byte)'2', (byte)'J', 27, (byte)'[', (byte)'H' }, Read(terminal, 10));
                    Assert.Equal("TellusDbg >", Encoding.ASCII.GetString(Read(terminal, 11)));

                    // DO SUPGA is answered WILL SUPGA, WILL TERMTYPE is refused WONT TERMTYPE.
                    terminal.Write(new byte[] { 255, 253, 3, 255, 251, 24 }, 0, 6);
                    // Negotiation bytes yield no text; the answers leave through OnTelnetCommand.
                    Assert.Equal(string.Empty, telnet.ParseTelnetData(Read(server, 6), 7));
                    Assert.Equal(new byte[] { 255, 251, 3, 255, 252, 24 }, Read(terminal, 6));

                    terminal.Write(Encoding.ASCII.GetBytes("help\r\n"), 0, 6);
                    // Plain text, CR LF included, is handed on unchanged.
                    Assert.Equal("help\r\n", telnet.ParseTelnetData(Read(server, 6), 7));
                }
            }
            listener.Stop();
        }

        // As 001 (window layout), 027 (customer name) and 023 (phone numbers) call it.
        [Fact]
        public void UtilitiesAsTheCallersUseThem()
        {
            Assert.Equal(new Size(800, 600), Utilities.StringToSize(Utilities.SizeToString(new Size(800, 600))));
            Assert.Equal(new Point(-8, 20), Utilities.StringToPoint(Utilities.PointToString(new Point(-8, 20))));
            Assert.Equal(Size.Empty, Utilities.StringToSize("800"));
            Assert.Equal(Point.Empty, Utilities.StringToPoint("x,1"));

            Assert.Equal("A &amp; B &lt;C&gt;", Utilities.HtmlEncode("A & B <C>"));
            Assert.Equal("A & B <C>", Utilities.HtmlDecode("A &amp; B &lt;C&gt;"));

            Assert.Equal("+46 (8)-123 4567", Utilities.FormatPhoneNumberDynamic(Utilities.DefaultFormatString, "46", "8", "", "123", "4567", false, true));
            Assert.Equal("46 (8)-123 4567", Utilities.FormatPhoneNumberDynamic(Utilities.DefaultFormatString, "46", "8", "", "123", "4567", false, false));
            Assert.Equal("****", Utilities.FormatPhoneNumberDynamic(Utilities.DefaultFormatString, "46", "8", "", "123", "4567", true, true));
        }
    }
}

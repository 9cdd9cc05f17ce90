// Stand-in for the telephony server's web services (see Server.cs): IcsServer <port> <users.json> [http]
using System;

namespace IcsServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: IcsServer <port> <users.json> [http]");
                return 1;
            }

            var server = new Server(args[1]);
            var https = args.Length < 3 || args[2] != "http";
            server.Start(int.Parse(args[0]), https);
            Console.WriteLine("Serving http{0}://127.0.0.1:{1}/api/rest and /api/services. " + Server.Commands, https ? "s" : string.Empty, args[0]);
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.WriteLine(server.Command(line));
            server.Stop();
            return 0;
        }
    }
}

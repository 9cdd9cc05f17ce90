// Stand-in for the telephony server's web services (see Server.cs): IcsServer <port> <users.json>
using System;

namespace IcsServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: IcsServer <port> <users.json>");
                return 1;
            }

            var server = new Server(args[1]);
            server.Start(int.Parse(args[0]));
            Console.WriteLine("Serving http://127.0.0.1:{0}/api/rest. " + Server.Commands, args[0]);
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.WriteLine(server.Command(line));
            server.Stop();
            return 0;
        }
    }
}

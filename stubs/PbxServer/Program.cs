// Stand-in for the PBX (see Server.cs): PbxServer [port] [operator device...]
using System;

namespace PbxServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5000;
            var server = new Server(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(args, 1))) { Folder = Server.Samples };
            server.Start(port);
            Console.WriteLine("PBX on 127.0.0.1:{0} (operator device setting: <device>@127.0.0.1:{0}), files from {1}. " + Server.Commands, port, server.Folder);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.WriteLine(server.Command(line));
            server.Stop();
            return 0;
        }
    }
}

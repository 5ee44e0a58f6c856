// Stand-in for a MongoDB server, for this project's tests and runs (no MongoDB server can be had here).
// Entry point: `mono MongoServer.exe [port]` listens on 127.0.0.1 (default port 27017) until stopped.
using System;
using System.Threading;

namespace MongoServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 27017;
            var server = new CWireServer(port);
            server.Start();
            Console.WriteLine("MongoServer stand-in listening on 127.0.0.1:{0}", server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

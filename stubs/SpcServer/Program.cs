// Stand-in for the SPC server (the real one can't be had): entry point.
// Usage: SpcServer.exe [prefix] [seedFile]   (defaults: http://127.0.0.1:9750/ and seed.json beside the exe)
using System;
using System.IO;
using System.Threading;

namespace SpcServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:9750/";
            var seed = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            try
            {
                var server = new Server(prefix, seed);
                server.Start();
                Console.WriteLine("SPC server stand-in listening on {0}", server.Prefix);
                Thread.Sleep(Timeout.Infinite);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}

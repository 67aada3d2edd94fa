// Stand-in for the game's vocabulary server (not the real one): command-line entry point.
using System;
using System.Threading;

namespace VocabServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string store = "vocabserver-store.json";
            int port = 8082;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--store" && i + 1 < args.Length) store = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else { Console.Error.WriteLine("usage: VocabServer [--store FILE] [--port N]"); return 2; }
            }
            Server server = new Server(store);
            port = server.Start(port);
            Console.WriteLine("VocabServer listening on 127.0.0.1:" + port);
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}

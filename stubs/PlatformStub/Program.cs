// Stand-in for the platform's REST services (part 007, GarroZo), started as a process:
//   mono PlatformStub.exe [--port 18007] [--data state.json] [--seed seed.json]
// --data keeps the store in that file (read at start, written after each change);
// --seed merges a store fragment (shops, members, coupons, orders, ...) at start.
using System;
using System.Threading;

namespace PlatformStub
{
    public static class Program
    {
        public const int DefaultPort = 18007;

        public static int Main(string[] args)
        {
            int port = DefaultPort;
            string data = null, seed = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--seed": seed = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            var store = Store.Load(data);
            if (seed != null) store.Merge(Store.Load(seed));
            store.Save(data);
            var server = new PlatformServer(store, data);
            server.Start(port);
            Console.WriteLine("platform stand-in listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

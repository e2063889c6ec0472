// Stand-in for the game's HTTP server (the maker's backend, absent from this copy), started as
// `dotnet run --project stubs/Backend -- PORT`: listens on 127.0.0.1:PORT until stopped.
using System;
using System.Globalization;

namespace Backend {
    static class Program {
        static int Main(string[] args) {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port)) {
                Console.Error.WriteLine("usage: Backend PORT");
                return 2;
            }
            new GameServer(port).Run();
            return 0;
        }
    }
}

// Stand-in for the game's HTTP server (the maker's backend, absent from this copy), started as
// `dotnet run --project stubs/Backend -- PORT [--data DIR]`: listens on 127.0.0.1:PORT until stopped.
// Its player is kept in DIR as the offline server keeps it (a Player's data folder serves too);
// without --data in a temporary folder, removed when the process is stopped (Ctrl+C or kill).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Backend {
    static class Program {
        static PosixSignalRegistration[] _stops;

        static int Main(string[] args) {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port)) {
                Console.Error.WriteLine("usage: Backend PORT [--data DIR]");
                return 2;
            }
            string data = args.Length > 2 && args[1] == "--data" ? args[2] : null;
            if (data == null) {
                data = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"));
                _stops = new[] { PosixSignal.SIGINT, PosixSignal.SIGTERM }.Select(signal => PosixSignalRegistration.Create(signal, stop => Directory.Delete(data, true))).ToArray();
            }
            new GameServer(port, data).Run();
            return 0;
        }
    }
}

// The start (stand-in for the Unity player's executable): loads the first scene, "Load", runs the
// loop and reads commands from standard input, one a line, until the end of input or `quit`.
// Options: --data DIR (player data folder), --scene NAME, --server URL (the online path against
// that server, e.g. stubs/Backend; default the offline server).
using System;

namespace Player {
    static class Program {
        static int Main(string[] args) {
            string data = null, scene = "Load";
            for (int i = 0; i + 1 < args.Length; i++) {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--scene") scene = args[++i];
                else if (args[i] == "--server") HeadlessPlayer.UseServer(args[++i]);
            }
            HeadlessPlayer player = new HeadlessPlayer(data, Console.Out);
            player.Start(scene);
            string line;
            while (!player.Quit && (line = Console.In.ReadLine()) != null) player.Execute(line);
            return 0;
        }
    }
}

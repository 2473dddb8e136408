// Usage: Player [--mock] [--scene Name] [--script File] [step ...]
// --mock: the game runs on Numer0nLoginMock/Numer0nAppMock with MockInfo's data (Numer0nSystem.MockMode), no server.
// Each step argument is one script line; with neither steps nor --script, lines are read from standard input.
// Steps: frames N | tap X Y | tap "Text" | swipe X1 Y1 X2 Y2 | key Space | type "text" | screen | wait-scene Name [maxFrames] | wait-text "Text" [maxFrames] | quit
using System;
using System.Collections.Generic;
using System.IO;

namespace Numer0n.Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "Login";
            List<string> steps = new List<string>();
            bool script = false;
            bool mock = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--mock") mock = true;
                else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (args[i] == "--script" && i + 1 < args.Length) { steps.AddRange(File.ReadAllLines(args[++i])); script = true; }
                else steps.Add(args[i]);
            }

            using (Player player = new Player(mock))
            {
                if (!player.Load(scene)) return 1;
                IEnumerable<string> lines = steps.Count > 0 || script ? steps : ReadInput();
                foreach (string line in lines)
                {
                    player.Run(line);
                    if (player.Stopped) break;
                }
                player.Quit();
            }
            return 0;
        }

        static IEnumerable<string> ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null) yield return line;
        }
    }
}

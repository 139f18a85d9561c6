// The start: does the Unity player's part. It starts the server stand-in (unless LUDO_SERVER names one
// already running), builds the first scene of the scene list, runs frames paced to the wall clock and
// carries out the commands typed on standard input, one a line.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using EngineHost;
using LudoServer;

namespace LudoPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("LUDO_SERVER")))
            {
                int port = int.Parse(Environment.GetEnvironmentVariable("LUDO_PORT") ?? "5055");
                ServerHost server = ServerHost.Start(port, port + 1);
                Environment.SetEnvironmentVariable("LUDO_SERVER", "http://127.0.0.1:" + server.HttpPort);
                Environment.SetEnvironmentVariable("LUDO_RELAY", "127.0.0.1:" + server.RelayPort);
                Console.WriteLine("server stand-in on http://127.0.0.1:" + server.HttpPort + ", relay on 127.0.0.1:" + server.RelayPort);
            }
            UnityEngine.PlayerPrefs.LoadFrom(Environment.GetEnvironmentVariable("LUDO_PREFS") ?? "player_prefs.txt");
            SceneList.Load(Path.Combine(AppContext.BaseDirectory, "scenes.txt"));
            Runner.Echo = true;
            var commands = new Commands();
            var input = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) input.Add(line);
                input.CompleteAdding();
            }) { IsBackground = true }.Start();

            Runner.Said += line => { if (line == "Quit") commands.Quit = true; };
            Runner.LoadSceneNow(SceneList.FirstScene);
            Stopwatch clock = Stopwatch.StartNew();
            double waitUntil = 0;
            while (!commands.Quit)
            {
                double due = Runner.Step * (UnityEngine.Time.frameCount + 1);
                double now = clock.Elapsed.TotalSeconds;
                if (now < due) Thread.Sleep((int)Math.Ceiling((due - now) * 1000));
                Runner.Frame();
                if (clock.Elapsed.TotalSeconds < waitUntil || UnityEngine.Time.frameCount <= Runner.SceneFrame + 1) continue;
                if (input.IsCompleted) break;
                if (!input.TryTake(out string command)) continue;
                Console.WriteLine("> " + command);
                string[] words = command.Trim().Split(' ');
                if (words[0] == "wait" && words.Length > 1)
                    waitUntil = clock.Elapsed.TotalSeconds + double.Parse(words[1], CultureInfo.InvariantCulture);
                else
                {
                    string said = commands.Run(command);
                    if (said.Length > 0) Console.WriteLine(said);
                }
            }
            Environment.Exit(0);
            return 0;
        }
    }
}

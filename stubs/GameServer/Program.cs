// A plain stand-in for the game's login, app and web servers.
// Usage: dotnet run --project stubs/GameServer -- [--login-port 10060] [--app-port 10061] [--web-port 80]
// Listens on 127.0.0.1 only; Ctrl+C stops it. A console line "drop USERID" cuts that user's app connection.
using System;
using System.Threading;

namespace Numer0n.Stubs
{
    /// <summary>
    /// Reads --login-port, --app-port and --web-port values (0 to 65535), exits with 2 on a bad
    /// value or unknown argument, then starts the server and blocks until Ctrl+C or process exit
    /// sets the stop event, while a background thread passes console "drop" lines to the app
    /// server.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int loginPort = GameServer.DefaultLoginPort;
            int appPort = GameServer.DefaultAppPort;
            int webPort = GameServer.DefaultWebPort;
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if ((arg == "--login-port" || arg == "--app-port" || arg == "--web-port") && i + 1 < args.Length)
                {
                    int value;
                    if (!int.TryParse(args[i + 1], out value) || value < 0 || value > 65535)
                    {
                        Console.Error.WriteLine("bad port: " + args[i + 1]);
                        return 2;
                    }
                    if (arg == "--login-port")
                    {
                        loginPort = value;
                    }
                    else if (arg == "--app-port")
                    {
                        appPort = value;
                    }
                    else
                    {
                        webPort = value;
                    }
                    i++;
                }
                else if (arg == "-h" || arg == "--help")
                {
                    Console.WriteLine("GameServer [--login-port N] [--app-port N] [--web-port N]   (defaults 10060, 10061 and 80, on 127.0.0.1)");
                    return 0;
                }
                else
                {
                    Console.Error.WriteLine("unknown argument: " + arg);
                    return 2;
                }
            }

            ManualResetEventSlim stop = new ManualResetEventSlim(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();

            using (GameServer server = GameServer.Start(loginPort, appPort, null, null, webPort))
            {
                // a line "drop USERID" on the console cuts that user's app connection as a lost network would
                new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                    {
                        if (line.StartsWith("drop "))
                        {
                            server.App.DropConnection(line.Substring(5).Trim());
                        }
                    }
                }) { IsBackground = true }.Start();
                stop.Wait();
            }
            return 0;
        }
    }
}

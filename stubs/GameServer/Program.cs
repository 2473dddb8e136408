// A plain stand-in for the game's login, app and web servers.
// Usage: dotnet run --project stubs/GameServer -- [--login-port 10060] [--app-port 10061]
// Listens on 127.0.0.1 only; Ctrl+C stops it.
using System;
using System.Threading;

namespace Numer0n.Stubs
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int loginPort = GameServer.DefaultLoginPort;
            int appPort = GameServer.DefaultAppPort;
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if ((arg == "--login-port" || arg == "--app-port") && i + 1 < args.Length)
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
                    else
                    {
                        appPort = value;
                    }
                    i++;
                }
                else if (arg == "-h" || arg == "--help")
                {
                    Console.WriteLine("GameServer [--login-port N] [--app-port N]   (defaults 10060 and 10061, on 127.0.0.1)");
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

            using (GameServer server = GameServer.Start(loginPort, appPort))
            {
                stop.Wait();
            }
            return 0;
        }
    }
}

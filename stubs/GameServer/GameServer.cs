// A plain stand-in for the game's login, app and web servers.
// The entry for programs and tests: GameServer.Start(loginPort, appPort) listens on 127.0.0.1
// only, and Dispose stops it (the ports can then be used again).
using System;
using System.Threading;

namespace Numer0n.Stubs
{
    public sealed class GameServer : IDisposable
    {
        /// <summary>The only address the stand-in listens on and hands out.</summary>
        public const string Host = "127.0.0.1";

        /// <summary>The login port the client has built in (Numer0nLogin: "login.example", 10060).</summary>
        public const int DefaultLoginPort = 10060;
        public const int DefaultAppPort = 10061;

        /// <summary>The web port: the game's URLs name none, so 80.</summary>
        public const int DefaultWebPort = 80;

        /// <summary>ServerID of the one app server in the login answer's host list.</summary>
        public const string AppServerID = "001";

        private readonly object _logLock = new object();
        private LoginServer _login;
        private AppServer _app;
        private WebServer _web;
        private int _disposed;

        private GameServer(UserStore users, Action<string> log)
        {
            Users = users ?? new UserStore();
            LogSink = log ?? Console.WriteLine;
        }

        /// <summary>
        /// Starts the three servers. Port 0 takes a free port (see LoginPort / AppPort).
        /// Pass a UserStore to keep users across a restart.
        /// </summary>
        public static GameServer Start(int loginPort, int appPort, UserStore users = null, Action<string> log = null, int webPort = DefaultWebPort)
        {
            GameServer server = new GameServer(users, log);
            try
            {
                server._app = new AppServer(server, appPort);
                server._login = new LoginServer(server, loginPort);
                server._web = new WebServer(server, webPort);
            }
            catch
            {
                server.Dispose();
                throw;
            }
            server.Log(string.Format("listening on {0}: login port {1}, app port {2}, web port {3}", Host, server.LoginPort, server.AppPort, webPort));
            return server;
        }

        /// <summary>The users, by user ID, in memory.</summary>
        public UserStore Users { get; private set; }

        public AppServer App { get { return _app; } }

        public int LoginPort { get { return _login == null ? 0 : _login.Port; } }

        public int AppPort { get { return _app == null ? 0 : _app.Port; } }

        /// <summary>Login connections the clients have not closed yet.</summary>
        public int OpenLoginConnections { get { return _login == null ? 0 : _login.OpenConnections; } }

        /// <summary>Where log lines go (the console by default).</summary>
        public Action<string> LogSink { get; set; }

        public void Log(string line)
        {
            string stamped = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
            lock (_logLock)
            {
                Action<string> sink = LogSink;
                if (sink != null)
                {
                    try
                    {
                        sink(stamped);
                    }
                    catch (Exception)
                    {
                        // a log sink that fails (e.g. a finished test's output) must not stop the server
                    }
                }
            }
        }

        /// <summary>One line per message received or sent: side, direction, kind, class, user.</summary>
        public void LogMessage(string side, string direction, string kind, string cls, string userID, string note)
        {
            Log(string.Format("{0}: {1} {2} {3} user={4}{5}", side, direction, kind, cls,
                string.IsNullOrEmpty(userID) ? "-" : userID,
                string.IsNullOrEmpty(note) ? string.Empty : " " + note));
        }

        /// <summary>Stops listening and closes every connection.</summary>
        public void Dispose()
        {
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
            {
                return;
            }
            if (_login != null)
            {
                _login.Dispose();
            }
            if (_app != null)
            {
                _app.Dispose();
            }
            if (_web != null)
            {
                _web.Dispose();
            }
            Log("stopped");
        }
    }
}

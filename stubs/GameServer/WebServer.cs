// A plain stand-in for the game's login, app and web servers.
// The web side: the game's HTTP pages (game-server.example and the other names, which the
// engine stand-in's WWW sends to NUMER0N_HOST), answered by path on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace Numer0n.Stubs
{
    public sealed partial class WebServer : IDisposable
    {
        private readonly GameServer _server;
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Func<HttpListenerRequest, string>> _pages;
        /// <summary>Binary pages by path (the stamp pack zips of stamp-server.example).</summary>
        private readonly Dictionary<string, Func<byte[]>> _files;

        public WebServer(GameServer server, int port)
        {
            _server = server;
            _pages = new Dictionary<string, Func<HttpListenerRequest, string>>(StringComparer.Ordinal)
            {
                // QustCompleteCheckWWW: "1" once the user has finished the first-play cycle (2001)
                { "/~game/quest/quest_complete_check.php", request => QuestComplete(request.QueryString["user_id"]) ? "1" : "0" },
                // MsQuestJSONWWW: the quest list (QuestMenuScript.ParseQuestJSON)
                { "/~game/quest/ms_quest_json.php", request => QuestService.QuestJson() },
                // UserNameWWW: "1" when no user has the name yet
                { "/~game/quest/username.php", request => NameFree(request.QueryString["user_name"]) ? "1" : "0" },
                // GoldExchangeSyncWWW: "gold,ticket,chip" of the user
                { "/~game/web/player_info.php", request => PlayerBalance(request.QueryString["user_id"]) },
                // the title room the web view shows from the profile (WebPageViewManager.PageType.Title)
                { "/~game/web/title.php", request => TitlePage(request.QueryString["user_id"]) },
                // SyncStampLibrary: the stamp library
                { "/~game/stamp/stamp_shop.php", request => Shop.StampLibraryJson() },
            };
            _files = Shop.PackFiles();
            Port = port;
            _listener.Prefixes.Add(string.Format("http://{0}:{1}/", GameServer.Host, port));
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "web" }.Start();
        }

        public int Port { get; private set; }

        private bool QuestComplete(string userID)
        {
            UserRecord user = _server.Users.Find(userID ?? string.Empty);
            return user != null && user.PlayCycleComplete;
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Func<HttpListenerRequest, string> page;
                string path = context.Request.Url.AbsolutePath;
                byte[] body = new byte[0];
                if (_pages.TryGetValue(path, out page))
                {
                    body = Encoding.UTF8.GetBytes(page(context.Request));
                }
                else if (TryImage(path, out body))
                {
                    context.Response.ContentType = "image/png";
                }
                else if (_files.ContainsKey(path))
                {
                    body = _files[path]();
                }
                else
                {
                    context.Response.StatusCode = 404;
                    body = new byte[0];
                }
                _server.Log(string.Format("web: GET {0} -> {1}", context.Request.Url.PathAndQuery, context.Response.StatusCode));
                try
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // the client went away
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}

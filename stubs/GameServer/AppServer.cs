// A plain stand-in for the game's login, app and web servers.
// The app (game) server: one long connection per client. Every received message goes through
// Dispatch, a switch on Header/Kind: add a case and a handler there for each new kind.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Numer0n.Core.Common;
using Numer0n.Core.Msg;

namespace Numer0n.Stubs
{
    /// <summary>One client connected to the app port.</summary>
    public sealed class AppSession
    {
        internal AppSession(MessageConnection connection)
        {
            Connection = connection;
        }

        public MessageConnection Connection { get; private set; }

        /// <summary>The user, once 1001 was answered OK; null before.</summary>
        public string UserID { get; internal set; }

        /// <summary>Header/Sysdate of the last battle or friend message sent to it (BattleRelay).</summary>
        internal DateTime LastSysdate;

        /// <summary>Set by 1901 NT: the user's CPU battle is a quest battle.</summary>
        public bool QuestMode { get; internal set; }

        /// <summary>Item IDs used in the quest battle (noted from the item messages while QuestMode is set).</summary>
        internal readonly HashSet<string> QuestItems = new HashSet<string>(StringComparer.Ordinal);
    }

    public sealed partial class AppServer : IDisposable
    {
        /// <summary>Times the client uses, in milliseconds (Numer0nApp.AppConnect; its own defaults).</summary>
        public const int KeepAliveInterval = 10000;
        public const int PlayerTimeout = 15000;
        public const int OpponentTimeout = 15000;
        public const int PlayerRetryTimeout = 65000;

        /// <summary>RewardInfo.GaveItemKind, one character: "0" = Item.</summary>
        public const string RewardItemKind = "0";
        public const int StampShopVersion = 1;

        private readonly GameServer _owner;
        private readonly TcpListener _listener;
        private readonly Thread _acceptThread;
        private readonly HashSet<AppSession> _sessions = new HashSet<AppSession>();
        private readonly Dictionary<string, AppSession> _byUser = new Dictionary<string, AppSession>(StringComparer.Ordinal);
        private volatile bool _stopping;
        private readonly BattleRelay _battles;

        internal AppServer(GameServer owner, int port)
        {
            _owner = owner;
            _battles = new BattleRelay(owner, this);
            // Listens on the loopback address only, so only clients on this machine can reach it,
            // whereas the game's own app server is reached by clients over the network.
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "app-accept" };
            _acceptThread.Start();
        }

        public int Port { get; private set; }

        /// <summary>The session of a connected user, or null.</summary>
        public AppSession FindSession(string userID)
        {
            lock (_sessions)
            {
                AppSession session;
                return _byUser.TryGetValue(userID ?? string.Empty, out session) ? session : null;
            }
        }

        private void AcceptLoop()
        {
            Wire.AcceptLoop(_listener, () => _stopping, Serve, "app-conn");
        }

        private void Serve(TcpClient client)
        {
            AppSession session = new AppSession(new MessageConnection(client));
            lock (_sessions)
            {
                if (_stopping)
                {
                    session.Connection.Dispose();
                    return;
                }
                _sessions.Add(session);
            }
            _owner.Log("app: " + session.Connection.Remote + " connected");
            try
            {
                while (true)
                {
                    byte[] message = session.Connection.Receive(0);
                    if (message == null)
                    {
                        break;
                    }
                    MsgHeader header = MsgHeader.Read(message);
                    _owner.LogMessage("app", "recv", header.Kind, header.Class, header.UserID, null);
                    if (!Dispatch(session, header, message))
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _owner.Log("app: error: " + ex);
            }
            finally
            {
                EndSession(session);
            }
        }

        /// <summary>
        /// Handles one message by its kind. Returns false to close the connection.
        /// </summary>
        private bool Dispatch(AppSession session, MsgHeader header, byte[] message)
        {
            switch (header.Kind)
            {
                case MsgKind.APP_CONNECT:
                    return OnConnect(session, header, message);
                case MsgKind.APP_DISCONNECT:
                    return OnDisconnect(session, header);
                case MsgKind.APP_PRACTICE_DATA_SYNC_RQ:
                    return QuestService.OnPracticeDataSync(this, _owner, session, header, message);
                case MsgKind.APP_BATTLE_QUEST_MODE_NT:
                    return QuestService.OnQuestMode(_owner, session, header);
                case MsgKind.APP_PLAY_CYCLE_COMPLETE_RQ:
                    return QuestService.OnPlayCycleComplete(this, _owner, session, header, message);
                case MsgKind.APP_CHANGE_ICON:
                    return OnChangeIcon(session, header, message);
                case MsgKind.APP_CHANGE_USER_NAME:
                    return OnChangeUserName(session, header, message);
                case MsgKind.APP_GET_RANKING:
                    return OnChipRanking(session, header);
                case MsgKind.APP_GET_GOLD_ROOM_RANKING:
                    return OnGoldRoomRanking(session, header);
                case MsgKind.APP_UNCONFIRMED_REWARD_RESULT:
                    return OnUnconfirmedReward(session, header);
                case MsgKind.APP_BUY_ITEM:
                    return Shop.BuyItem(_owner, session, header, message);
                case MsgKind.APP_BUY_STAMP:
                    return Shop.BuyStamp(_owner, session, header, message);
                default:
                    if (_battles.Handle(session, header, message))
                    {
                        return true;
                    }
                    _owner.Log(string.Format("app: kind {0} {1} from user {2} is not handled yet; ignored",
                        header.Kind, header.Class, Show(header.UserID)));
                    return true;
            }
        }

        /// <summary>Sends a message to a session, and logs it.</summary>
        public bool Send(AppSession session, string kind, string cls, string userID, byte[] bytes, string note)
        {
            _owner.LogMessage("app", "send", kind, cls, userID, note);
            return session.Connection.Send(bytes);
        }

        /// <summary>
        /// 1001 RQ {UserID, ServerID, TutorialFlag} -> 1001 CF (MsgAppConnectCf) with the user's data,
        /// or Result "NG" for an unknown user.
        /// </summary>
        private bool OnConnect(AppSession session, MsgHeader header, byte[] message)
        {
            MsgAppConnectRq rq = new MsgAppConnectRq();
            rq.ClearNm();
            rq.SetByteValue(message);
            string userID = rq.GetStringValue("Body/UserID").Trim();
            if (userID.Length == 0)
            {
                userID = header.UserID;
            }
            string tutorial = rq.GetStringValue("Body/TutorialFlag").Trim();

            MsgAppConnectCf cf = new MsgAppConnectCf();
            bool known = _owner.Users.WithUser(userID, user =>
            {
                if (user == null)
                {
                    return false;
                }
                WriteConnectCf(cf, user);
                user.ConnectCount++;
                user.Online = true;
                return true;
            });

            if (!known)
            {
                Wire.Initialize(cf, MsgKind.APP_CONNECT, userID);
                cf.SetStringValue("Body/Result", "NG");
                Send(session, MsgKind.APP_CONNECT, MsgClass.CONFIRM, userID, Wire.Finish(cf), "NG: unknown user");
                return true;
            }

            Bind(session, userID);
            Send(session, MsgKind.APP_CONNECT, MsgClass.CONFIRM, userID, Wire.Finish(cf), "OK (tutorial flag '" + tutorial + "')");
            return true;
        }

        /// <summary>
        /// Makes the session the user's connection (1001 CF OK, or 1562 NT on a reconnect): an older one is closed,
        /// its battle handed to the CPU at once (BattleRelay.Leave).
        /// </summary>
        internal void Bind(AppSession session, string userID)
        {
            AppSession previous = null;
            lock (_sessions)
            {
                _byUser.TryGetValue(userID, out previous);
                _byUser[userID] = session;
                session.UserID = userID;
            }
            if (previous != null && previous != session)
            {
                _owner.Log("app: user " + userID + " connected again; the older connection is closed");
                _battles.Leave(previous);
                previous.UserID = null;
                previous.Connection.Dispose();
            }
            _owner.Users.SetOnline(userID, true);
        }

        /// <summary>
        /// Cuts the user's connection as a lost network would (no 1002 NT): a battle waits for the user's
        /// 1562 NT (BattleRelay.Drop). The console's "drop USERID" calls it.
        /// </summary>
        public void DropConnection(string userID)
        {
            AppSession session = FindSession(userID);
            _owner.Log("app: user " + Show(userID) + (session == null ? " is not connected" : "'s connection is cut"));
            if (session != null)
            {
                session.Connection.Dispose();
            }
        }

        /// <summary>Fills 1001 CF from the user (called under the store's lock).</summary>
        private static void WriteConnectCf(MsgAppConnectCf cf, UserRecord user)
        {
            Wire.Initialize(cf, MsgKind.APP_CONNECT, user.UserID);
            cf.SetStringValue("Body/Result", "OK");
            cf.SetStringValue("Body/GetTitle", new string('0', 512));
            WriteLoginBonus(cf, user);

            const string u = "Body/UserInfo/";
            cf.SetStringValue(u + "UserName", user.UserName);
            cf.SetStringValue(u + "FacebookID", user.FacebookID);
            cf.SetStringValue(u + "Title", user.Title);
            cf.SetStringValue(u + "ConfrontCount", Wire.Num(user.ConfrontCount, 9));
            cf.SetStringValue(u + "WinCount", Wire.Num(user.WinCount, 9));
            cf.SetStringValue(u + "LostCount", Wire.Num(user.LostCount, 9));
            cf.SetStringValue(u + "Exp", Wire.Num(user.Exp, 9));
            cf.SetStringValue(u + "AuthorityID", user.AuthorityID);
            cf.SetStringValue(u + "InviteNum", Wire.Num(user.InviteNum, 9));
            cf.SetStringValue(u + "TotalChip", Wire.Num(user.TotalChip, 9));
            cf.SetStringValue(u + "Ticket", Wire.Num(user.Ticket, 9));
            cf.SetStringValue(u + "Chip", Wire.Num(user.Chip, 9));
            cf.SetStringValue(u + "Gold", Wire.Num(user.Gold, 9));
            cf.SetStringValue(u + "Level", Wire.Num(user.Level, 3));
            cf.SetStringValue(u + "IconImage", user.IconImage);
            cf.SetStringValue(u + "LastTitle", user.LastTitle);
            cf.SetStringValue(u + "FirstLoginFlag", user.ConnectCount == 0 ? "1" : "0");
            cf.SetStringValue(u + "Ranking", Wire.Num(user.Ranking, 9));
            cf.SetStringValue(u + "PlayerQuestLevel", Wire.Num(user.QuestLevel, 2));
            cf.SetStringValue(u + "PlayerQuestPoint", Wire.Num(user.QuestPoint, 9));

            int i = 0;
            foreach (KeyValuePair<string, int> item in user.Items)
            {
                if (i >= 300)
                {
                    break;
                }
                string p = string.Format("Body/ItemInfo/ItemInfoDet/{0}/", i);
                cf.SetStringValue(p + "ItemID", item.Key);
                cf.SetStringValue(p + "ItemClass", "01");
                cf.SetStringValue(p + "Num", Wire.Num(item.Value, 9));
                i++;
            }
            cf.SetStringValue("Body/ItemInfo/ItemNum", Wire.Num(i, 5));

            cf.SetStringValue("Body/RewardItemKind", RewardItemKind);
            cf.SetStringValue("Body/StampShopVersion", Wire.Num(StampShopVersion, 5));
            cf.SetStringValue("Body/StampPkgInfo/PkgNum", Wire.Num(user.StampPkgIDs.Count, 2));
            cf.SetStringValue("Body/StampPkgInfo/PkgIDArray", Shop.PkgIDArray(user));
            cf.SetStringValue("Body/SpecialStampInfo/StampNum", "000");
            cf.SetStringValue("Body/MsMenuBanner/MsMenuBannerNum", "000");
            cf.SetStringValue("Body/KeepAliveInterval", Wire.Num(KeepAliveInterval, 5));
            cf.SetStringValue("Body/PlayerTimeout", Wire.Num(PlayerTimeout, 5));
            cf.SetStringValue("Body/OpponentTimeout", Wire.Num(OpponentTimeout, 5));
            cf.SetStringValue("Body/PlayerRetryTimeout", Wire.Num(PlayerRetryTimeout, 5));
        }

        /// <summary>1002 NT (no body): the user goes offline and the connection is closed; its battle goes to the CPU at once.</summary>
        private bool OnDisconnect(AppSession session, MsgHeader header)
        {
            _owner.Log("app: user " + Show(session.UserID ?? header.UserID) + " disconnects (1002)");
            _battles.Leave(session);
            return false;
        }

        private void EndSession(AppSession session)
        {
            _battles.Drop(session);
            string userID = session.UserID;
            lock (_sessions)
            {
                _sessions.Remove(session);
                AppSession current;
                if (userID != null && _byUser.TryGetValue(userID, out current) && current == session)
                {
                    _byUser.Remove(userID);
                }
                else
                {
                    userID = null;
                }
            }
            if (userID != null)
            {
                _owner.Users.SetOnline(userID, false);
                _owner.Log("app: user " + userID + " is offline");
            }
            session.Connection.Dispose();
        }

        private static string Show(string userID)
        {
            return string.IsNullOrEmpty(userID) ? "-" : userID;
        }

        public void Dispose()
        {
            _stopping = true;
            try
            {
                _listener.Stop();
            }
            catch (SocketException)
            {
            }
            AppSession[] open;
            lock (_sessions)
            {
                open = new AppSession[_sessions.Count];
                _sessions.CopyTo(open);
            }
            foreach (AppSession session in open)
            {
                session.Connection.Dispose();
            }
            _acceptThread.Join(5000);
        }
    }
}

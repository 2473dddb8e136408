// A plain stand-in for the game's login, app and web servers.
// The login server: one request per connection (0101 login, 0102 create, 0103 Facebook), one
// answer (MsgNumer0nLoginCf with the user ID, the app host and the master data), then the
// client closes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Numer0n.Core.Common;
using Numer0n.Core.Ms;
using Numer0n.Core.Msg;

namespace Numer0n.Stubs
{
    public sealed class LoginServer : IDisposable
    {
        /// <summary>How long a connection may wait for its request, and for the client to close.</summary>
        private const int RequestTimeout = 30000;
        private const int CloseTimeout = 10000;

        private readonly GameServer _owner;
        private readonly TcpListener _listener;
        private readonly Thread _acceptThread;
        private readonly HashSet<MessageConnection> _open = new HashSet<MessageConnection>();
        private readonly MsManager _master;
        private volatile bool _stopping;

        internal LoginServer(GameServer owner, int port)
        {
            _owner = owner;
            _master = MasterData.Create();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "login-accept" };
            _acceptThread.Start();
        }

        public int Port { get; private set; }

        /// <summary>Connections not yet closed (a client closes its login connection after the answer).</summary>
        public int OpenConnections
        {
            get { lock (_open) { return _open.Count; } }
        }

        private void AcceptLoop()
        {
            Wire.AcceptLoop(_listener, () => _stopping, Serve, "login-conn");
        }

        private void Serve(TcpClient client)
        {
            MessageConnection conn = new MessageConnection(client);
            lock (_open)
            {
                if (_stopping)
                {
                    conn.Dispose();
                    return;
                }
                _open.Add(conn);
            }
            try
            {
                byte[] request = conn.Receive(RequestTimeout);
                if (request == null)
                {
                    _owner.Log("login: " + conn.Remote + " closed without a request");
                    return;
                }

                MsgHeader header = MsgHeader.Read(request);
                _owner.LogMessage("login", "recv", header.Kind, header.Class, header.UserID, null);

                byte[] answer = Answer(header, request);
                if (answer == null)
                {
                    return;
                }
                conn.Send(answer);
                conn.WaitForPeerClose(CloseTimeout);
            }
            catch (Exception ex)
            {
                _owner.Log("login: error: " + ex);
            }
            finally
            {
                lock (_open)
                {
                    _open.Remove(conn);
                }
                conn.Dispose();
            }
        }

        /// <summary>The answer to one request, by its Header/Kind; null for kinds it does not take.</summary>
        private byte[] Answer(MsgHeader header, byte[] request)
        {
            switch (header.Kind)
            {
                case MsgKind.NUMER0N_LOGIN:
                    return AnswerLogin(request);
                case MsgKind.NUMER0N_USER_CREATE:
                    return AnswerCreate(request);
                case MsgKind.FACEBOOK_LOGIN:
                    return AnswerFacebook(request);
                default:
                    _owner.Log("login: kind " + header.Kind + " " + header.Class + " is not a login request; ignored");
                    return null;
            }
        }

        /// <summary>0101 RQ {UserAccount, Password, Language, Platform}.</summary>
        private byte[] AnswerLogin(byte[] request)
        {
            MsgNumer0nUserLoginRq rq = new MsgNumer0nUserLoginRq();
            rq.ClearNm();
            rq.SetByteValue(request);
            string account = rq.GetStringValue("Body/UserAccount").Trim();
            string password = rq.GetStringValue("Body/Password").Trim();
            string language = rq.GetStringValue("Body/Language").Trim();
            string platform = rq.GetStringValue("Body/Platform").Trim();

            LoginOutcome outcome = _owner.Users.Login(account, password, language, platform);
            if (outcome.User != null)
            {
                _owner.Log(string.Format("login: 0101 account '{0}' -> user {1}{2}",
                    account, outcome.User.UserID, outcome.Created ? " (new user)" : string.Empty));
            }
            else
            {
                _owner.Log(string.Format("login: 0101 account '{0}' refused ({1})", account, outcome.ErrorCode));
            }
            return BuildAnswer(MsgKind.NUMER0N_LOGIN, outcome);
        }

        /// <summary>0102 RQ {UserAccount, Password, InvitationID, Language, Platform}.</summary>
        private byte[] AnswerCreate(byte[] request)
        {
            MsgNumer0nUserCreateRq rq = new MsgNumer0nUserCreateRq();
            rq.ClearNm();
            rq.SetByteValue(request);
            string account = rq.GetStringValue("Body/UserAccount").Trim();
            string password = rq.GetStringValue("Body/Password").Trim();
            string invitation = rq.GetStringValue("Body/InvitationID").Trim();
            string language = rq.GetStringValue("Body/Language").Trim();
            string platform = rq.GetStringValue("Body/Platform").Trim();

            LoginOutcome outcome = _owner.Users.Create(account, password, language, platform);
            if (outcome.User != null)
            {
                _owner.Log(string.Format("login: 0102 account '{0}' created user {1}{2}", account, outcome.User.UserID,
                    invitation.Length > 0 ? " (invitation " + invitation + " not used)" : string.Empty));
            }
            else
            {
                _owner.Log(string.Format("login: 0102 account '{0}' refused ({1})", account, outcome.ErrorCode));
            }
            return BuildAnswer(MsgKind.NUMER0N_USER_CREATE, outcome);
        }

        /// <summary>0103 RQ {FacebookID, FacebookName, Language, Platform}: always refused.</summary>
        private byte[] AnswerFacebook(byte[] request)
        {
            MsgFacebookUserLoginRq rq = new MsgFacebookUserLoginRq();
            rq.ClearNm();
            rq.SetByteValue(request);
            _owner.Log(string.Format("login: 0103 Facebook ID '{0}' refused ({1}): Facebook sign-in is not rebuilt",
                rq.GetStringValue("Body/FacebookID").Trim(), UserStore.ErrorFacebookUnsupported));
            return BuildAnswer(MsgKind.FACEBOOK_LOGIN, LoginOutcome.Error(UserStore.ErrorFacebookUnsupported));
        }

        /// <summary>
        /// MsgNumer0nLoginCf with Header/Kind = the request's kind, Class CF, Header/UserID and
        /// Body/UserID = the user, Result "OK", one host (ServerID "001", 127.0.0.1, the app port) and
        /// the master data; or Result "NG" with the error code.
        /// </summary>
        private byte[] BuildAnswer(string kind, LoginOutcome outcome)
        {
            MsgNumer0nLoginCf cf = new MsgNumer0nLoginCf();
            if (outcome.User == null)
            {
                Wire.Initialize(cf, kind, null);
                cf.SetStringValue("Body/Result", "NG");
                cf.SetStringValue("Body/ErrorCode", outcome.ErrorCode);
                cf.SetStringValue("Body/HostNum", "00");
                MasterData.WriteEmpty(cf);
                byte[] refused = Wire.Finish(cf);
                _owner.LogMessage("login", "send", kind, MsgClass.CONFIRM, string.Empty, "NG " + outcome.ErrorCode);
                return refused;
            }

            string userID = outcome.User.UserID;
            Wire.Initialize(cf, kind, userID);
            cf.SetStringValue("Body/Result", "OK");
            cf.SetStringValue("Body/UserID", userID);
            cf.SetStringValue("Body/ErrorCode", "0000");
            cf.SetStringValue("Body/HostNum", "01");
            cf.SetStringValue("Body/HostList/0/ServerID", GameServer.AppServerID);
            cf.SetStringValue("Body/HostList/0/IpAddress", GameServer.Host);
            cf.SetStringValue("Body/HostList/0/Port", Wire.Num(_owner.AppPort, 5));
            MasterData.Write(cf, _master);
            byte[] answer = Wire.Finish(cf);
            _owner.LogMessage("login", "send", kind, MsgClass.CONFIRM, userID, "OK, app " + GameServer.Host + ":" + _owner.AppPort);
            return answer;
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
            MessageConnection[] open;
            lock (_open)
            {
                open = new MessageConnection[_open.Count];
                _open.CopyTo(open);
                _open.Clear();
            }
            foreach (MessageConnection conn in open)
            {
                conn.Dispose();
            }
            _acceptThread.Join(5000);
        }
    }
}

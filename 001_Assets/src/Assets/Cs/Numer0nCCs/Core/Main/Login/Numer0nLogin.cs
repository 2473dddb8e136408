/*
 * Sends ID/password login, account creation and Facebook login requests to a login server over a
 * socket, and turns the reply into a LoginInfo plus a new set of master tables. Each flow opens a
 * client with an end-marker receiver, connects, starts asynchronous receive and sends one request
 * message. The flow then waits for its AsyncReceive handler, which runs ProcLoginInfo, stores
 * LoginInfo on success, reports through LoginResult and closes the socket. The ID and creation
 * flows connect and send on a new thread, handing their arguments over through fields; the
 * Facebook flow does this on the caller's thread and returns whether the send worked. All three
 * flows share ProcLoginInfo, UpdateURL and the one LoginResult callback, which is invoked without
 * a null check and so must be set before any flow starts.
 */
using System;
using System.Threading;
using Numer0n.Lib.Socket;
using Numer0n.Lib.Msg;
using Numer0n.Core.Msg;
using Numer0n.Core.Ms;
using System.Text.RegularExpressions;

namespace Numer0n.Core.Login
{
    /// <summary>
    /// The three socket fields are separate, so a login, a creation and a Facebook request each
    /// hold their own connection and their own reply and disconnect handlers.
    /// </summary>
    internal class Numer0nLogin : INumer0nLogin
    {
        /// <summary>
        /// Login connection. RunLoginNumer0nUser creates it, and it is set back to null by the
        /// failure path, the receive handler or the disconnect handler, whichever ends the
        /// exchange.
        /// </summary>
        private Numer0nSocketClient _sockUser = null;
        /// <summary>
        /// Worker thread for the current login. The finally block clears it once connect and send
        /// are done, not when the reply arrives.
        /// </summary>
        private Thread _threadUser = null;
        /// <summary>
        /// Arguments of LoginNumer0nUser, kept in fields because the thread start method takes no
        /// parameters.
        /// </summary>
        private string strNumer0nID;
        private string strPassword;
        private string strLang;
        /// <summary>
        /// Creation connection, run the same way as _sockUser but finished by the sockCreate
        /// handlers.
        /// </summary>
        private Numer0nSocketClient _sockCreate = null;
        private Thread _threadCreateUser = null;
        /// <summary>
        /// Arguments of CreateNumer0nUser, read by RunCreateNumer0nUser. strInvitationID is sent
        /// only when it is not null or empty.
        /// </summary>
        private string strCreateNumer0nID;
        private string strCreatePassword;
        private string strInvitationID;
        private string strLangCreate;
        /// <summary>
        /// Facebook connection. Each LoginFacebookUser call creates a new one, and its receive or
        /// disconnect handler clears it.
        /// </summary>
        private Numer0nSocketClient _sockFacebook = null;

        public Numer0nLogin()
        {
        }

        /// <summary>
        /// Takes (success, error code). Every flow reports through it; failures raised on this side
        /// (connect, send, disconnect, unknown reply kind) all use "0001". It may run on the worker
        /// thread started by LoginNumer0nUser or CreateNumer0nUser.
        /// </summary>
        public LoginResultDelegate LoginResult { get; set; }

        /// <summary>
        /// Set only when a reply parses with Result true. LoginNumer0nUser and CreateNumer0nUser
        /// reset it to null first, so after their failure it stays null; LoginFacebookUser does not
        /// reset it.
        /// </summary>
        public LoginInfo LoginInfo { get; private set; }

        /// <summary>
        /// Written by ProcLoginInfo, with surrounding whitespace trimmed, for every reply whose
        /// header kind is recognised, whether or not it reports success.
        /// </summary>
        public string UpdateURL { get; set; }

        /// <summary>
        /// Returns at once. The outcome arrives later through LoginResult, from either the worker
        /// thread or the receive and disconnect handlers.
        /// </summary>
        public void LoginNumer0nUser(string strNumer0nID, string strPassword, string strLang)
        {
            LoginInfo = null;

            this.strNumer0nID = strNumer0nID;
            this.strPassword = strPassword;
            this.strLang = strLang;

            // A fresh thread is started on each call, and the previous _threadUser reference is
            // simply replaced.
            _threadUser = new Thread(RunLoginNumer0nUser);
            _threadUser.Start();
        }

        /// <summary>
        /// Connects, starts receiving and sends the login request, then returns without waiting.
        /// The reply is handled by sockUser_AsyncReceive.
        /// </summary>
        private void RunLoginNumer0nUser()
        {
            try
            {
                // A socket left from an earlier attempt is closed first, so this object keeps at
                // most one login connection in _sockUser.
                if (_sockUser != null)
                {
                    _sockUser.Disconnect();
                    _sockUser = null;
                }
                // All three flows use the same host and port.
                _sockUser = new Numer0nSocketClient("login.example", 10060);

                // This method never reads the response itself. The reply and disconnect events
                // attached here are what finish the flow.
                _sockUser.AsyncReceive += new AsyncReceiveEventHandler(sockUser_AsyncReceive);
                _sockUser.AsyncDisconnect += new AsyncDisconnectEventHandler(sockUser_AsyncDisconnect);

                // All three flows set the same two-byte EOD marker, so their replies are framed
                // alike.
                var recver = new Numer0nSocketReceiverEOD();
                recver.EOD = new byte[] { (byte)0x3, (byte)0x4 };
                _sockUser.SocketReceiver = recver;

                var code = _sockUser.Connect();
                // On a connect failure the socket is dropped and "0001" is reported; no request is
                // sent.
                if (code.IsError || code.IsException)
                {
                    Numer0nLoginSocketDisconnect();
                    //コネクト失敗
                    UnityEngine.Debug.Log("Connect Error");
                    LoginResult(false, "0001");
                    return;
                }
                // Asynchronous receive starts before Send, so a reply is picked up whenever it
                // arrives.
                _sockUser.BeginAsyncReceive();

                var msg = MsgManager.MsgNumer0nUserLoginRq;
                msg.InitializeNm(null);
                msg.SetStringValue("Body/UserAccount", strNumer0nID);
                msg.SetStringValue("Body/Password", strPassword);
                msg.SetStringValue("Body/Language", strLang);
                // Platform takes only two values here; any build where IsAmazon is false reports
                // "android".
                if (Numer0nSystem.IsAmazon)
                {
                    msg.SetStringValue("Body/Platform", "amazon");
                }
                else
                {
                    msg.SetStringValue("Body/Platform", "android");
                }
                code = _sockUser.Send(msg.GetByteValue(), 0, msg.Size);
                // A send failure closes the socket and reports the same "0001" as a connect
                // failure, so the caller cannot tell the two apart by code.
                if (code.IsError || code.IsException)
                {
                    Numer0nLoginSocketDisconnect();
                    //メッセージ送信失敗
                    UnityEngine.Debug.Log("Login Message Send Error");
                    LoginResult(false, "0001");
                    return;
                }

            }
            finally
            {
                // Cleared in finally, so the field is null whether the method returned early, ran
                // to the end or threw.
                _threadUser = null;
            }
        }

        /// <summary>
        /// Runs when the connection closes. It reports failure with "0001" through
        /// DisconnectFromHost, then closes and drops the socket.
        /// </summary>
        private void sockUser_AsyncDisconnect(object source)
        {
            DisconnectFromHost();

            _sockUser.Disconnect();
            _sockUser = null;
        }

        /// <summary>
        /// One reply ends the exchange. The handler parses it, keeps LoginInfo only on success,
        /// reports the result and then closes the connection.
        /// </summary>
        private void sockUser_AsyncReceive(object source, Numer0nAsyncReceiveEventArgs e)
        {
            LoginInfo loginInfo = ProcLoginInfo(e.Message);
            if (loginInfo.Result)
            {
                this.LoginInfo = loginInfo;
            }

            LoginResult(loginInfo.Result, loginInfo.ErrorCode);

            // The socket is closed after LoginResult returns, so the callback runs while the
            // connection is still open.
            _sockUser.Disconnect();
            _sockUser = null;
        }

        /// <summary>
        /// Decodes a reply in two passes. A header-only message picks the login mode from
        /// Header/Kind, then the confirmation message layout reads the body. An unknown kind fails
        /// with "0001" before the body is read, which leaves UpdateURL unchanged.
        /// </summary>
        private LoginInfo ProcLoginInfo(byte[] message)
        {
            var headerMessage = MsgNumer0nBase.CreateHeaderMessage();
            headerMessage.SetByteValue(message);

            var loginInfo = new LoginInfo();

            // Example: "0101" and "0102" both map to Numer0nUser and "0103" maps to FacebookUser.
            // "0104" or an empty kind falls to default.
            string kind = headerMessage.GetStringValue("Header/Kind");
            switch (kind)
            {
                case "0101":
                    loginInfo.LoginMode = LoginMode.Numer0nUser;
                    break;
                case "0102":
                    loginInfo.LoginMode = LoginMode.Numer0nUser;
                    break;
                case "0103":
                    loginInfo.LoginMode = LoginMode.FacebookUser;
                    break;
                default:
                    loginInfo.Result = false;
                    loginInfo.ErrorCode = "0001";
                    return loginInfo;
            }

            // The same reply bytes are loaded a second time, into the confirmation message, to
            // read its Body and Header fields.
            var msg = MsgManager.MsgNumer0nLoginCf;
            msg.ClearNm();
            msg.SetByteValue(message);

            string strResult = msg.GetStringValue("Body/Result");
            //アップデート
            UpdateURL = msg.GetStringValue("Body/updateURL").Trim();
            // strResult is not trimmed and the comparison is exact. Only "OK" succeeds; "ok" or
            // "OK " takes the failure path.
            if (string.Equals(strResult, "OK"))
            {
                loginInfo.Result = true;
                loginInfo.UserID = msg.GetStringValue("Body/UserID");

                // HostNum is parsed with int.Parse, so a non-numeric value throws here instead of
                // being skipped the way the master table counts are.
                string strHostNum = msg.GetStringValue("Body/HostNum").Trim();
                int intHostNum = int.Parse(strHostNum);
                var lstAppServerInfo = new System.Collections.Generic.List<AppServerInfo>();
                for (int i = 0; i < intHostNum; i++)
                {
                    // With exactly one host the fields sit directly under Body/HostList/; with
                    // more they are indexed. Example: HostNum 1 reads Body/HostList/ServerID,
                    // while HostNum 2 reads Body/HostList/0/ServerID and Body/HostList/1/ServerID.
                    string strg = intHostNum == 1 ? "Body/HostList/" : string.Format("Body/HostList/{0}/", i);
                    string strid = msg.GetStringValue(strg + "ServerID").TrimEnd();
                    string strip = msg.GetStringValue(strg + "IpAddress").TrimEnd();
                    string strport = msg.GetStringValue(strg + "Port").TrimEnd();
                    // Entries with no address or no port are skipped, so AppServerInfo can hold
                    // fewer servers than HostNum, possibly none.
                    if (string.IsNullOrEmpty(strip) || string.IsNullOrEmpty(strport))
                    {
                        continue;
                    }

                    // A port that is present but not numeric throws from int.Parse.
                    int intPort = int.Parse(strport);
                    var appServerInfo = new AppServerInfo(strid, strip, intPort);
                    lstAppServerInfo.Add(appServerInfo);
                }
                // The array keeps the server order of the reply, minus any skipped entries.
                loginInfo.AppServerInfo = lstAppServerInfo.ToArray();

                var strHeaderSysdate = msg.GetStringValue("Header/Sysdate");
                DateTime dtHeaderSysdate;
                // Header/Sysdate must be exactly fourteen digits, year through second. If it does
                // not parse, InitializeDateTime is skipped and the login still succeeds.
                if (DateTime.TryParseExact(strHeaderSysdate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.RoundtripKind, out dtHeaderSysdate))
                {
                    Numer0nSystem.Instance.InitializeDateTime(dtHeaderSysdate);
                }

                //マスタ情報
                CreateMsManager(msg);

                // The master tables are built before returning, so by the time LoginResult reports
                // success, Numer0nSystem.Instance.MsManager already holds the new tables.
                return loginInfo;
            }

            // On failure the server's Body/ErrorCode is passed through as given, unlike the "0001"
            // this class produces itself.
            loginInfo.Result = false;
            loginInfo.ErrorCode = msg.GetStringValue("Body/ErrorCode");
            return loginInfo;
        }

        /// <summary>
        /// Builds a new MsManager from the reply and installs it on Numer0nSystem.Instance. Each
        /// table has a count field and indexed detail entries. A count that does not parse skips
        /// the whole table, which stays empty. An entry with a missing required text, number or
        /// date is dropped on its own, leaving that table shorter.
        /// </summary>
        private void CreateMsManager(MsgNumer0nLoginCf msg)
        {
            var mgr = new MsManager();

            string strMsInfoNum = msg.GetStringValue("Body/MsInfo/MsInfoNum");
            int MsInfoNum;
            if (int.TryParse(strMsInfoNum, out MsInfoNum))
            {
                // Example: MsInfoNum "3" reads MsInfoDet/0/ through MsInfoDet/2/. Unlike HostList,
                // detail paths are indexed even when the count is one.
                for (int i = 0; i < MsInfoNum; i++)
                {
                    string prefix = string.Format("Body/MsInfo/MsInfoDet/{0}/", i);
                    var strFileName = msg.GetStringValue(prefix + "FileName").Trim();
                    var strDetFileName = msg.GetStringValue(prefix + "DetFileName").Trim();
                    var strStartDate = msg.GetStringValue(prefix + "StartDate").Trim();
                    var strEndDate = msg.GetStringValue(prefix + "EndDate").Trim();
                    DateTime dtStartDate;
                    DateTime dtEndDate;
                    // FileName and DetFileName must be non-empty, and both dates must match
                    // yyyyMMddHHmmss exactly.
                    if (string.IsNullOrEmpty(strFileName) ||
                        string.IsNullOrEmpty(strDetFileName) ||
                        !DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtStartDate) ||
                        !DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtEndDate))
                    {
                        continue;
                    }

                    var item = new MsInfoItem();
                    item.FileName = strFileName;
                    item.DetFileName = strDetFileName;
                    item.StartDate = dtStartDate;
                    item.EndDate = dtEndDate;
                    mgr.MsInfo.Items.Add(item);
                }
            }

            string strMsGoldNum = msg.GetStringValue("Body/MsGold/MsGoldNum");
            int MsGoldNum;
            if (int.TryParse(strMsGoldNum, out MsGoldNum))
            {
                for (int i = 0; i < MsGoldNum; i++)
                {
                    string prefix = string.Format("Body/MsGold/MsGoldDet/{0}/", i);
                    var strProductID = msg.GetStringValue(prefix + "ProductID").Trim();
                    var strPrice = msg.GetStringValue(prefix + "Price").Trim();
                    var strNum = msg.GetStringValue(prefix + "Num").Trim();
                    var strStartDate = msg.GetStringValue(prefix + "StartDate").Trim();
                    var strEndDate = msg.GetStringValue(prefix + "EndDate").Trim();

                    // An entry with no ProductID is dropped before its numbers and dates are
                    // checked.
                    if (string.IsNullOrEmpty(strProductID))
                    {
                        continue;
                    }

                    int Price;
                    int Num;
                    DateTime dtStartDate;
                    DateTime dtEndDate;
                    // Price and Num must be integers and both dates must parse, or the entry is
                    // dropped.
                    if (!int.TryParse(strPrice, out Price) ||
                        !int.TryParse(strNum, out Num) ||
                        !DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtStartDate) ||
                        !DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtEndDate))
                    {
                        continue;
                    }

                    var item = new MsGoldItem();
                    item.ProductID = strProductID;
                    item.Price = Price;
                    item.Num = Num;
                    item.StartDate = dtStartDate;
                    item.EndDate = dtEndDate;
                    mgr.MsGold.Items.Add(item);
                }
            }

            string strMsPriceNum = msg.GetStringValue("Body/MsPrice/MsPriceNum");
            int MsPriceNum;
            if (int.TryParse(strMsPriceNum, out MsPriceNum))
            {
                for (int i = 0; i < MsPriceNum; i++)
                {
                    string prefix = string.Format("Body/MsPrice/MsPriceDet/{0}/", i);

                    var strItemID = msg.GetStringValue(prefix + "ItemID").Trim();
                    var strSubID = msg.GetStringValue(prefix + "SubID").Trim();
                    var strItemClass = msg.GetStringValue(prefix + "ItemClass").Trim();
                    var strSort = msg.GetStringValue(prefix + "Sort").Trim();
                    var strPriority = msg.GetStringValue(prefix + "Priority").Trim();
                    var strMonetaryUnit = msg.GetStringValue(prefix + "MonetaryUnit").Trim();
                    var strPrice = msg.GetStringValue(prefix + "Price").Trim();
                    var strNum = msg.GetStringValue(prefix + "Num").Trim();
                    var strStartDate = msg.GetStringValue(prefix + "StartDate").Trim();
                    var strEndDate = msg.GetStringValue(prefix + "EndDate").Trim();

                    int Sort;
                    int Priority;
                    int Price;
                    int Num;
                    DateTime dtStartDate;
                    DateTime dtEndDate;
                    // All four text fields must be non-empty and Sort, Priority, Price and Num
                    // must parse. Sort and Priority later decide ordering and duplicate selection
                    // in MsBase.
                    if (
                        string.IsNullOrEmpty(strItemID) ||
                        string.IsNullOrEmpty(strSubID) ||
                        string.IsNullOrEmpty(strItemClass) ||
                        string.IsNullOrEmpty(strMonetaryUnit) ||
                        !int.TryParse(strSort, out Sort) ||
                        !int.TryParse(strPriority, out Priority) ||
                        !int.TryParse(strPrice, out Price) ||
                        !int.TryParse(strNum, out Num) ||
                        !DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtStartDate) ||
                        !DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtEndDate))
                    {
                        continue;
                    }

                    var item = new MsPriceItem();
                    item.ItemID = strItemID;
                    item.SubID = strSubID;
                    item.ItemClass = strItemClass;
                    item.Sort = Sort;
                    item.Priority = Priority;
                    item.MonetaryUnit = strMonetaryUnit;
                    item.Price = Price;
                    item.Num = Num;
                    item.StartDate = dtStartDate;
                    item.EndDate = dtEndDate;
                    mgr.MsPrice.Items.Add(item);
                }
            }

            string strMsLevelNum = msg.GetStringValue("Body/MsLevel/MsLevelNum");
            int MsLevelNum;
            if (int.TryParse(strMsLevelNum, out MsLevelNum))
            {
                for (int i = 0; i < MsLevelNum; i++)
                {
                    string prefix = string.Format("Body/MsLevel/MsLevelDet/{0}/", i);

                    var strLevel = msg.GetStringValue(prefix + "Level").Trim();
                    var strLow = msg.GetStringValue(prefix + "Low").Trim();
                    var strHigh = msg.GetStringValue(prefix + "High").Trim();

                    int Level;
                    int Low;
                    int High;
                    // Level rows carry no dates, so only the three integers are checked.
                    if (!int.TryParse(strLevel, out Level) ||
                        !int.TryParse(strLow, out Low) ||
                        !int.TryParse(strHigh, out High))
                    {
                        continue;
                    }

                    var item = new MsLevelItem();
                    item.Level = Level;
                    item.Low = Low;
                    item.High = High;
                    mgr.MsLevel.Items.Add(item);
                }
            }

            string strMsGameSettingNum = msg.GetStringValue("Body/MsGameSetting/MsGameSettingNum");
            int MsGameSettingNum;
            if (int.TryParse(strMsGameSettingNum, out MsGameSettingNum))
            {
                for (int i = 0; i < MsGameSettingNum; i++)
                {
                    string prefix = string.Format("Body/MsGameSetting/MsGameSettingDet/{0}/", i);

                    var strCategoryID = msg.GetStringValue(prefix + "CategoryID").Trim();
                    var strSettingID = msg.GetStringValue(prefix + "SettingID").Trim();
                    var strPriority = msg.GetStringValue(prefix + "Priority").Trim();
                    var strValue = msg.GetStringValue(prefix + "Value").Trim();
                    var strStartDate = msg.GetStringValue(prefix + "StartDate").Trim();
                    var strEndDate = msg.GetStringValue(prefix + "EndDate").Trim();

                    int Priority;
                    DateTime dtStartDate;
                    DateTime dtEndDate;
                    // Value only needs to be non-empty. It stays text, and
                    // MsGameSetting.GetIntValue converts it on lookup.
                    if (string.IsNullOrEmpty(strCategoryID) ||
                        string.IsNullOrEmpty(strSettingID) ||
                        !int.TryParse(strPriority, out Priority) ||
                        string.IsNullOrEmpty(strValue) ||
                        !DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtStartDate) ||
                        !DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtEndDate))
                    {
                        continue;
                    }

                    var item = new MsGameSettingItem();
                    item.CategoryID = strCategoryID;
                    item.SettingID = strSettingID;
                    item.Priority = Priority;
                    item.Value = strValue;
                    item.StartDate = dtStartDate;
                    item.EndDate = dtEndDate;
                    mgr.MsGameSetting.Items.Add(item);
                }
            }

            string strMsRoomNum = msg.GetStringValue("Body/MsRoom/MsRoomNum");
            int MsRoomNum;
            if (int.TryParse(strMsRoomNum, out MsRoomNum))
            {
                for (int i = 0; i < MsRoomNum; i++)
                {
                    string prefix = string.Format("Body/MsRoom/MsRoomDet/{0}/", i);
                    var strRoomID = msg.GetStringValue(prefix + "RoomID").Trim();
                    var strBet = msg.GetStringValue(prefix + "Bet").Trim();
                    var strStartDate = msg.GetStringValue(prefix + "StartDate").Trim();
                    var strEndDate = msg.GetStringValue(prefix + "EndDate").Trim();

                    DateTime dtStartDate;
                    DateTime dtEndDate;
                    int Bet;
                    // RoomID only needs to be non-empty, Bet must be an integer and both dates
                    // must parse.
                    if (string.IsNullOrEmpty(strRoomID) ||
                        !int.TryParse(strBet, out Bet) ||
                        !DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtStartDate) ||
                        !DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtEndDate))
                    {
                        continue;
                    }

                    var item = new MsRoomItem();
                    item.RoomID = strRoomID;
                    item.Bet = Bet;
                    item.StartDate = dtStartDate;
                    item.EndDate = dtEndDate;
                    mgr.MsRoom.Items.Add(item);
                }
            }

            //称号を追加
            string strMsTitleNum = msg.GetStringValue("Body/MsTitle/MsTitleNum");
            int intMsTitleNum;
            if (int.TryParse(strMsTitleNum, out intMsTitleNum))
            {
                for (int i = 0; i < intMsTitleNum; i++)
                {
                    string prefix = string.Format("Body/MsTitle/MsTitleDet/{0}/", i);
                    var strTitleID = msg.GetStringValue(prefix + "TitleID").Trim();
                    var strCategory = msg.GetStringValue(prefix + "Category").Trim();
                    var strStartDate = msg.GetStringValue(prefix + "StartDate").Trim();
                    var strEndDate = msg.GetStringValue(prefix + "EndDate").Trim();
                    int titleID;
                    int category;
                    DateTime dtStartDate;
                    DateTime dtEndDate;
                    // The check is written the other way round, with no continue, but it has the
                    // same effect: the entry is added only when both IDs and both dates parse.
                    if (int.TryParse(strTitleID, out titleID) &&
                        int.TryParse(strCategory, out category) &&
                        DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtStartDate) &&
                        DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out dtEndDate))
                    {
                        var item = new MsTitleItem();
                        item.TitleID = titleID;
                        item.Category = category;
                        item.StartDate = dtStartDate;
                        item.EndDate = dtEndDate;
                        mgr.MsTitle.Items.Add(item);
                    }
                }
            }

            // The manager is installed only after every table is filled, so the previous tables
            // stay in place until then.
            Numer0nSystem.Instance.MsManager = mgr;
        }

        /// <summary>
        /// Closes and clears the login socket if there is one. Only the login thread's connect and
        /// send failure paths call it.
        /// </summary>
        private void Numer0nLoginSocketDisconnect()
        {
            if (_sockUser != null)
            {
                _sockUser.Disconnect();
                _sockUser = null;
            }
        }

        #region Create

        /// <summary>
        /// Follows the LoginNumer0nUser pattern but sends a creation request on its own socket and
        /// thread. Success is reported through the same LoginResult and yields a LoginInfo, as a
        /// login does.
        /// </summary>
        public void CreateNumer0nUser(string strNumer0nID, string strPassword, string strInvitationID, string strLang)
        {
            LoginInfo = null;

            this.strCreateNumer0nID = strNumer0nID;
            this.strCreatePassword = strPassword;
            this.strInvitationID = strInvitationID;
            this.strLangCreate = strLang;

            _threadCreateUser = new Thread(this.RunCreateNumer0nUser);
            _threadCreateUser.Start();
        }

        private void RunCreateNumer0nUser()
        {
            try
            {
                if (_sockCreate != null)
                {
                    _sockCreate.Disconnect();
                    _sockCreate = null;
                }
                _sockCreate = new Numer0nSocketClient("login.example", 10060);

                _sockCreate.AsyncReceive += new AsyncReceiveEventHandler(this.sockCreate_AsyncReceive);
                _sockCreate.AsyncDisconnect += new AsyncDisconnectEventHandler(this.sockCreate_AsyncDisconnect);

                var recver = new Numer0nSocketReceiverEOD();
                recver.EOD = new byte[] { (byte)0x3, (byte)0x4 };
                _sockCreate.SocketReceiver = recver;

                // On a connect failure this flow drops the reference without calling Disconnect,
                // then reports "0001".
                var code = _sockCreate.Connect();
                if (code.IsError || code.IsException)
                {
                    //コネクト失敗
                    _sockCreate = null;
                    LoginResult(false, "0001");
                    return;
                }
                _sockCreate.BeginAsyncReceive();

                var msg = MsgManager.MsgNumer0nUserCreateRq;
                msg.InitializeNm(null);
                msg.SetStringValue("Body/UserAccount", strCreateNumer0nID);
                msg.SetStringValue("Body/Password", strCreatePassword);
                // InvitationID is optional; when none is given the field is left as InitializeNm
                // set it.
                if (!string.IsNullOrEmpty(strInvitationID))
                {
                    msg.SetStringValue("Body/InvitationID", strInvitationID);
                }
                msg.SetStringValue("Body/Language", this.strLangCreate.ToString());
                if (Numer0nSystem.IsAmazon)
                {
                    msg.SetStringValue("Body/Platform", "amazon");
                }
                else
                {
                    msg.SetStringValue("Body/Platform", "android");
                }

                // A send failure closes the socket and reports "0001"; on success the thread
                // simply ends and the reply handler takes over.
                code = _sockCreate.Send(msg.GetByteValue(), 0, msg.Size);
                if (code.IsError || code.IsException)
                {
                    _sockCreate.Disconnect();
                    _sockCreate = null;
                    //メッセージ送信失敗
                    LoginResult(false, "0001");
                }
            }
            finally
            {
                _threadCreateUser = null;
            }
        }

        /// <summary>
        /// Same as sockUser_AsyncDisconnect, but for the creation socket.
        /// </summary>
        private void sockCreate_AsyncDisconnect(object source)
        {
            DisconnectFromHost();

            _sockCreate.Disconnect();
            _sockCreate = null;
        }

        /// <summary>
        /// A creation reply goes through the same ProcLoginInfo, so it must carry a header kind of
        /// 0101, 0102 or 0103 or it fails with "0001".
        /// </summary>
        private void sockCreate_AsyncReceive(object source, Numer0nAsyncReceiveEventArgs e)
        {
            LoginInfo loginInfo = ProcLoginInfo(e.Message);
            if (loginInfo.Result)
            {
                this.LoginInfo = loginInfo;
            }

            LoginResult(loginInfo.Result, loginInfo.ErrorCode);

            _sockCreate.Disconnect();
            _sockCreate = null;
        }

        #endregion

        #region Facebook

        /// <summary>
        /// Facebookログイン後処理開始
        /// </summary>
        /// <param name="strFacebookID">Facebook ID</param>
        /// <param name="strFacebookName">Facebook Name</param>
        /// <returns>成功 true</returns>
        public bool LoginFacebookUser(string strFacebookID, string strFacebookName, string strLang)
        {
            // The character class covers every printable ASCII character from space to tilde. Any
            // name with another character, such as an accented letter, becomes "User". An empty
            // name also fails, because the pattern needs at least one character.
            var reg = new Regex("^[a-zA-Z0-9 -/:-@\\[-\\`\\{-\\~]+$");
            if (!reg.IsMatch(strFacebookName))
            {
                strFacebookName = "User";
            }

            //message
            var msg = MsgManager.MsgFacebookUserLoginRq;
            // This flow runs on the caller's thread, so Connect and Send block the caller until
            // they return.
            msg.InitializeNm(null);
            msg.SetStringValue("Body/FacebookID", strFacebookID);
            msg.SetStringValue("Body/FacebookName", strFacebookName);
            msg.SetStringValue("Body/Language", strLang);
            if (Numer0nSystem.IsAmazon)
            {
                msg.SetStringValue("Body/Platform", "amazon");
            }
            else
            {
                msg.SetStringValue("Body/Platform", "android");
            }

            //接続情報
            _sockFacebook = new Numer0nSocketClient("login.example", 10060);

            //接続完了イベント
            _sockFacebook.AsyncReceive += new AsyncReceiveEventHandler(_sockFacebook_AsyncReceive);
            // The reply and disconnect handlers are attached before connecting, as in the other
            // two flows.
            _sockFacebook.AsyncDisconnect += new AsyncDisconnectEventHandler(this._sockFacebook_AsyncDisconnect);

            // Uses the same end marker as the other flows.
            var recver = new Numer0nSocketReceiverEOD();
            recver.EOD = new byte[] { (byte)0x3, (byte)0x4 };
            _sockFacebook.SocketReceiver = recver;

            //通信開始
            var code = _sockFacebook.Connect();
            // Unlike the threaded flows, connect and send failures come back as false, LoginResult
            // is not called, and _sockFacebook keeps the client.
            if (code.IsError || code.IsException)
            {
                return false;
            }
            _sockFacebook.BeginAsyncReceive();

            //送信
            code = _sockFacebook.Send(msg.GetByteValue(), 0, msg.Size);
            if (code.IsError || code.IsException)
            {
                return false;
            }

            // true only means the request was sent. The login outcome still arrives later through
            // _sockFacebook_AsyncReceive and LoginResult.
            return true;
        }

        /// <summary>
        /// Reports failure through DisconnectFromHost, then closes and drops the Facebook socket.
        /// </summary>
        private void _sockFacebook_AsyncDisconnect(object source)
        {
            DisconnectFromHost();

            _sockFacebook.Disconnect();
            _sockFacebook = null;
        }

        /// <summary>
        /// The login mode comes from the reply header, not from which socket received the reply.
        /// </summary>
        private void _sockFacebook_AsyncReceive(object source, Numer0nAsyncReceiveEventArgs e)
        {
            LoginInfo loginInfo = ProcLoginInfo(e.Message);
            if (loginInfo.Result)
            {
                this.LoginInfo = loginInfo;
            }

            LoginResult(loginInfo.Result, loginInfo.ErrorCode);

            _sockFacebook.Disconnect();
            _sockFacebook = null;
        }

        #endregion

        /// <summary>
        /// The AsyncDisconnect handlers of all three flows end here, and each reports failure with
        /// "0001".
        /// </summary>
        private void DisconnectFromHost()
        {
            LoginResult(false, "0001");
        }


    }
}

/*
 * Stands in for the socket login without any network. Each request starts a thread that builds a
 * LoginInfo from Numer0nSystem.MockInfo and reports it through LoginResult. Credentials and
 * language are ignored. On success it returns a fixed user ID and one local app server, resets the
 * system time to now and installs MockInfo's MsManager.
 */
using System.Threading;

namespace Numer0n.Core.Login
{
    internal class Numer0nLoginMock : INumer0nLogin
    {
        private Thread trdLogin = null;
        /// <summary>
        /// Drives the two-step Facebook overload. It starts at Complate, so the first call returns
        /// Processing.
        /// </summary>
        private FacebookLoginProcess fbProc = FacebookLoginProcess.Complate;

        public Numer0nLoginMock()
        {
        }

        public LoginResultDelegate LoginResult { get; set; }

        public LoginInfo LoginInfo { get; private set; }

        public string UpdateURL { get; set; }

        /// <summary>
        /// 認証
        /// </summary>
        public void LoginNumer0nUser(string strNumer0nID, string strPassword, string strLang)
        {
            LoginInfo = null;

            trdLogin = new Thread(RunLoginNumer0nUser);
            trdLogin.Start();
        }

        /// <summary>
        /// Account creation and the second Facebook step reuse this method, so all of them report
        /// LoginMode.Numer0nUser.
        /// </summary>
        public void RunLoginNumer0nUser()
        {
            LoginInfo loginInfo = ProcLoninInfo(LoginMode.Numer0nUser);
            if (loginInfo.Result)
            {
                this.LoginInfo = loginInfo;
            }

            LoginResult(loginInfo.Result, loginInfo.ErrorCode);
        }

        /// <summary>
        /// アカウント作成
        /// </summary>
        public void CreateNumer0nUser(string strNumer0nID, string strPassword, string strInvitationID, string strLang)
        {
            LoginInfo = null;

            // Creation behaves exactly like a login here; none of the arguments are used.
            trdLogin = new Thread(RunLoginNumer0nUser);
            trdLogin.Start();
        }

        public bool LoginFacebookUser(string strFacebookID, string strFacebookName, string strLang)
        {
            // Always reports the request as sent and never calls LoginResult.
            return true;
        }

        /// <summary>
        /// Alternates on each call. From Complate it switches to Processing and returns without
        /// logging in; the next call switches back to Complate, starts the mock login and returns
        /// Complate.
        /// </summary>
        public FacebookLoginProcess LoginFacebookUser(string strLang)
        {
            if (fbProc == FacebookLoginProcess.Complate)
            {
                fbProc = FacebookLoginProcess.Processing;
                return FacebookLoginProcess.Processing;
            }
            else
            {
                fbProc = FacebookLoginProcess.Complate;
                trdLogin = new Thread(RunLoginNumer0nUser);
                trdLogin.Start();
                return FacebookLoginProcess.Complate;
            }
        }

        private LoginInfo ProcLoninInfo(LoginMode mode)
        {
            var loginInfo = new LoginInfo();
            loginInfo.LoginMode = mode;

            // MockInfo.LoginResult decides success; on failure its configured error code is
            // returned.
            if (!Numer0nSystem.MockInfo.LoginResult)
            {
                loginInfo.Result = false;
                loginInfo.ErrorCode = Numer0nSystem.MockInfo.LoginResultErrorCode;
                return loginInfo;
            }

            loginInfo.Result = true;
            loginInfo.UserID = "1234567890";
            loginInfo.AppServerInfo = new AppServerInfo[] { new AppServerInfo("mok", "127.0.0.1", 4649) };
            Numer0nSystem.Instance.InitializeDateTime(System.DateTime.Now);
            Numer0nSystem.Instance.MsManager = Numer0nSystem.MockInfo.MsManager;
            return loginInfo;
        }
    }
}

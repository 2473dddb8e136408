// A plain stand-in for the game's login, app and web servers.
// The users it knows, kept in memory only (lost when the process stops).
using System;
using System.Collections.Generic;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;

namespace Numer0n.Stubs
{
    /// <summary>One user as the stand-in keeps it.</summary>
    public sealed class UserRecord
    {
        /// <summary>10-digit user ID; the client takes it from Header/UserID.</summary>
        public string UserID;
        /// <summary>Account name: the user ID for users made by an empty 0101, the given one for 0102.</summary>
        public string Account;
        public string Password;

        public string UserName;
        /// <summary>"00000000000000000000" for a Numer0n (non-Facebook) user.</summary>
        public string FacebookID;
        /// <summary>512 characters, '1' for each title held.</summary>
        public string Title;
        public int ConfrontCount;
        public int WinCount;
        public int LostCount;
        public int Exp;
        /// <summary>"0" general, "1" special, "2" developer.</summary>
        public string AuthorityID;
        public int InviteNum;
        public int TotalChip;
        public int Ticket;
        public int Chip;
        public int Gold;
        public int Level;
        /// <summary>3 characters, e.g. "000".</summary>
        public string IconImage;
        /// <summary>3 characters, "000" = none.</summary>
        public string LastTitle;
        /// <summary>Place in its store's chip ranking (1083), counted when read; 0 outside a store.</summary>
        public int Ranking
        {
            get { return Store == null ? 0 : Store.RankOf(this); }
        }
        internal UserStore Store;
        public int QuestLevel;
        public int QuestPoint;
        public bool PlayCycleComplete;
        /// <summary>Gold-room battles (rooms with a gold bet), won and played: the gold-room ranking (1086).</summary>
        public int GoldRoomWinCount;
        public int GoldRoomBattleCount;
        /// <summary>The day of the last login bonus (1001 CF BonusInfo), DateTime.MinValue before the first.</summary>
        public DateTime LoginBonusDate;
        /// <summary>Held items by item ID ("00110" High&amp;Low ... "00170" Slash), all item class "01".</summary>
        public SortedDictionary<string, int> Items = new SortedDictionary<string, int>(StringComparer.Ordinal);
        /// <summary>Stamp packs held (bought, or presented by a friend).</summary>
        public List<int> StampPkgIDs = new List<int>();
        /// <summary>User IDs this user registered as friends (1101), in order.</summary>
        public List<string> Friends = new List<string>();

        public string Language;
        public string Platform;
        public DateTime Created;
        public DateTime LastLogin;
        /// <summary>How many 1001 connects were answered (0 before the first: FirstLoginFlag "1").</summary>
        public int ConnectCount;
        public bool Online;
    }

    /// <summary>The result of a login or create request.</summary>
    public sealed class LoginOutcome
    {
        public UserRecord User;
        /// <summary>4-digit error code when User is null.</summary>
        public string ErrorCode;
        public bool Created;

        public static LoginOutcome Ok(UserRecord user, bool created)
        {
            return new LoginOutcome { User = user, Created = created };
        }

        public static LoginOutcome Error(string code)
        {
            return new LoginOutcome { ErrorCode = code };
        }
    }

    /// <summary>All users, by user ID, with an index by account name. Thread-safe.</summary>
    public sealed class UserStore
    {
        /// <summary>Unknown account, or wrong password.</summary>
        public const string ErrorUnknownAccount = MessageBox.CON_LOGIN_ERR;
        /// <summary>0102 for an account name that is taken.</summary>
        public const string ErrorAccountExists = MessageBox.CON_ACCOUNT_REPETITION_ERR;
        /// <summary>Facebook sign-in (0103) is not rebuilt.</summary>
        public const string ErrorFacebookUnsupported = "0005";
        /// <summary>0102 with an empty account name or password (the client's own input-error code).</summary>
        public const string ErrorBadInput = MessageBox.CON_ID_PW_ERR;

        /// <summary>Battle items a new user starts with: each kind (item class "01").</summary>
        public static readonly string[] BattleItemIDs = new string[]
        {
            "00110", // High & Low
            "00120", // Double
            "00130", // Target
            "00140", // Time
            "00150", // Shuffle
            "00160", // Change
            "00170", // Slash
        };

        public const int StartItemCount = 3;
        public const string NonFacebookID = "00000000000000000000";

        private readonly object _lock = new object();
        private readonly Dictionary<string, UserRecord> _byID = new Dictionary<string, UserRecord>(StringComparer.Ordinal);
        private readonly Dictionary<string, UserRecord> _byAccount = new Dictionary<string, UserRecord>(StringComparer.Ordinal);
        private readonly Random _random = new Random();

        public int Count
        {
            get { lock (_lock) { return _byID.Count; } }
        }

        public UserRecord Find(string userID)
        {
            if (string.IsNullOrEmpty(userID))
            {
                return null;
            }
            lock (_lock)
            {
                UserRecord user;
                return _byID.TryGetValue(userID, out user) ? user : null;
            }
        }

        /// <summary>
        /// 0101. An empty account and password make a new user whose account name and password are
        /// its new user ID: the client keeps only the returned UserID and sends it as both account
        /// and password next time (LoginScript.LoginResult). A known account with its password logs in
        /// as that user; so does a known user ID with that user ID or the user's password as the
        /// password (a user made by 0102 is cached by the client the same way after its first login).
        /// Anything else is refused with ErrorUnknownAccount.
        /// </summary>
        public LoginOutcome Login(string account, string password, string language, string platform)
        {
            account = (account ?? string.Empty).Trim();
            password = (password ?? string.Empty).Trim();

            lock (_lock)
            {
                if (account.Length == 0 && password.Length == 0)
                {
                    return LoginOutcome.Ok(CreateLocked(null, null, language, platform), true);
                }

                UserRecord user;
                if (_byAccount.TryGetValue(account, out user) && string.Equals(user.Password, password, StringComparison.Ordinal))
                {
                    user.LastLogin = DateTime.Now;
                    return LoginOutcome.Ok(user, false);
                }

                if (_byID.TryGetValue(account, out user) &&
                    (string.Equals(password, user.UserID, StringComparison.Ordinal) ||
                     string.Equals(password, user.Password, StringComparison.Ordinal)))
                {
                    user.LastLogin = DateTime.Now;
                    return LoginOutcome.Ok(user, false);
                }

                return LoginOutcome.Error(ErrorUnknownAccount);
            }
        }

        /// <summary>0102: a new user with the given account name and password.</summary>
        public LoginOutcome Create(string account, string password, string language, string platform)
        {
            account = (account ?? string.Empty).Trim();
            password = (password ?? string.Empty).Trim();
            if (account.Length == 0 || password.Length == 0)
            {
                return LoginOutcome.Error(ErrorBadInput);
            }

            lock (_lock)
            {
                if (_byAccount.ContainsKey(account) || _byID.ContainsKey(account))
                {
                    return LoginOutcome.Error(ErrorAccountExists);
                }
                return LoginOutcome.Ok(CreateLocked(account, password, language, platform), true);
            }
        }

        /// <summary>Marks a user online or offline.</summary>
        public void SetOnline(string userID, bool online)
        {
            lock (_lock)
            {
                UserRecord user;
                if (_byID.TryGetValue(userID ?? string.Empty, out user))
                {
                    user.Online = online;
                }
            }
        }

        /// <summary>A user's place among all users by chips held, as the chip ranking (1083, AppServer.Rank) gives it.</summary>
        public int RankOf(UserRecord user)
        {
            lock (_lock)
            {
                return AppServer.Rank(_byID.Values, u => u.Chip).FirstOrDefault(r => r.Value == user).Key;
            }
        }

        /// <summary>Runs an action on all users under the store's lock (for reading them together).</summary>
        public T WithAll<T>(Func<IEnumerable<UserRecord>, T> action)
        {
            lock (_lock)
            {
                return action(_byID.Values);
            }
        }

        /// <summary>Runs an action on a user under the store's lock (for reading or changing its state).</summary>
        public T WithUser<T>(string userID, Func<UserRecord, T> action)
        {
            lock (_lock)
            {
                UserRecord user;
                _byID.TryGetValue(userID ?? string.Empty, out user);
                return action(user);
            }
        }

        private UserRecord CreateLocked(string account, string password, string language, string platform)
        {
            string userID;
            do
            {
                userID = _random.NextInt64(1000000000L, 10000000000L).ToString();
            }
            while (_byID.ContainsKey(userID) || _byAccount.ContainsKey(userID));

            UserRecord user = NewUser(userID);
            user.Store = this;
            user.Account = account ?? userID;
            user.Password = password ?? userID;
            if (account != null && account.Length <= 10)
            {
                user.UserName = account;
            }
            user.Language = (language ?? string.Empty).Trim();
            user.Platform = (platform ?? string.Empty).Trim();

            _byID.Add(user.UserID, user);
            _byAccount.Add(user.Account, user);
            return user;
        }

        /// <summary>
        /// A new user's starting values, taken from MockInfo's PlayerInfo (the game's own mock)
        /// for chips, gold, tickets, level, experience and titles; a fresh battle record, the chips it
        /// starts with as its total, general authority, no Facebook ID, and each battle item StartItemCount times.
        /// </summary>
        public static UserRecord NewUser(string userID)
        {
            PlayerInfo mock = new MockInfo().PlayerInfo;
            UserRecord user = new UserRecord();
            user.UserID = userID;
            user.UserName = "User" + userID.Substring(userID.Length - 4);
            user.FacebookID = NonFacebookID;
            user.Title = (mock.Title ?? string.Empty).PadRight(512, '0').Substring(0, 512);
            user.ConfrontCount = 0;
            user.WinCount = 0;
            user.LostCount = 0;
            user.Exp = mock.Exp;
            user.AuthorityID = "0";
            user.InviteNum = 0;
            user.TotalChip = mock.Chip;
            user.Ticket = mock.Ticket;
            user.Chip = mock.Chip;
            user.Gold = mock.Gold;
            user.Level = mock.Level;
            user.IconImage = string.IsNullOrEmpty(mock.IconImage) ? "000" : mock.IconImage;
            user.LastTitle = "000";
            user.QuestLevel = 1;
            user.QuestPoint = 0;
            foreach (string itemID in BattleItemIDs)
            {
                user.Items[itemID] = StartItemCount;
            }
            user.Created = DateTime.Now;
            user.LastLogin = user.Created;
            return user;
        }
    }
}

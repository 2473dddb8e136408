// A plain stand-in for the game's login, app and web servers.
// Battles on the app port: room select and pairing (first come, first paired), the relay of each
// battle message to the opponent under its "use"/"notice" kind, the CPU request (the client then
// plays the CPU itself), results with chips and experience moved by the room's bet, and friend
// lists and friend battle requests. The clients judge EAT/BITE, items and wins themselves; the
// server only keeps each player's current number to hand to the other.
using System;
using System.Collections.Generic;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Common;
using Numer0n.Core.Ms;
using Numer0n.Core.Msg;
using Numer0n.Lib.Msg;

namespace Numer0n.Stubs
{
    /// <summary>One player in a room or a battle.</summary>
    internal sealed class Seat
    {
        public AppSession Session;
        public string UserID;
        /// <summary>The player's number (1023, changed by 1035/1036); null before 1023.</summary>
        public string Number;
        /// <summary>1075 intention ("00"/"01"), null before.</summary>
        public string Continue;
        public Battle Battle;
        /// <summary>A friend request (1021 BattleType 1): the friend asked; else null.</summary>
        public string FriendID;
        public string TreatMode;
        /// <summary>Its connection closed without 1002 NT (1561 sent); it waits for the user's 1562 NT.</summary>
        public bool Dropped;
    }

    internal sealed class Battle
    {
        public RoomInfo Room;
        public Seat A;
        /// <summary>The other player; null for a CPU battle (the client plays the CPU).</summary>
        public Seat B;
        /// <summary>1022 was sent: nobody else can join.</summary>
        public bool Started;
        public bool Over;

        public Seat Other(Seat seat)
        {
            return seat == A ? B : A;
        }
    }

    public sealed class BattleRelay
    {
        /// <summary>Experience a battle gives the winner and the loser.</summary>
        public const int WinExp = 15;
        public const int LostExp = 5;

        /// <summary>Kind of each attacker/defender message -> the kind the opponent gets, its message classes and fields.</summary>
        private static readonly Dictionary<string, Func<MsgNumer0nBase>> UseMessages = new Dictionary<string, Func<MsgNumer0nBase>>
        {
            { MsgKind.APP_HIGH_AND_LOW_SEL, () => new MsgAppHighAndLowUseNt() },
            { MsgKind.APP_1STEP_ITEM_SEL, () => new MsgApp1StepItemUseNt() },
            { MsgKind.APP_TARGET_START_SEL, () => new MsgAppTargetStartUseNt() },
            { MsgKind.APP_TARGET_SEL, () => new MsgAppTargetUseNt() },
            { MsgKind.APP_TIME_SEL, () => new MsgAppTimeUseNt() },
            { MsgKind.APP_DOUBLE_SEL, () => new MsgAppDoubleUseNt() },
            { MsgKind.APP_DOUBLE_OPEN, () => new MsgAppDoubleOpenUseNt() },
            { MsgKind.APP_DOUBLE_CALL1_SEL, () => new MsgAppDoubleCall1UseNt() },
            { MsgKind.APP_DOUBLE_CALL2_SEL, () => new MsgAppDoubleCall2UseNt() },
        };

        private static readonly Dictionary<string, Func<MsgNumer0nBase>> SelMessages = new Dictionary<string, Func<MsgNumer0nBase>>
        {
            { MsgKind.APP_HIGH_AND_LOW_SEL, () => new MsgAppHighAndLowSelNt() },
            { MsgKind.APP_1STEP_ITEM_SEL, () => new MsgApp1StepItemSelNt() },
            { MsgKind.APP_TARGET_START_SEL, () => new MsgAppTargetStartSelNt() },
            { MsgKind.APP_TARGET_SEL, () => new MsgAppTargetSelNt() },
            { MsgKind.APP_TIME_SEL, () => new MsgAppTimeSelNt() },
            { MsgKind.APP_DOUBLE_SEL, () => new MsgAppDoubleSelNt() },
            { MsgKind.APP_DOUBLE_OPEN, () => new MsgAppDoubleOpenSelNt() },
            { MsgKind.APP_DOUBLE_CALL1_SEL, () => new MsgAppDoubleCall1SelNt() },
            { MsgKind.APP_DOUBLE_CALL2_SEL, () => new MsgAppDoubleCall2SelNt() },
        };

        private static readonly string[] RelayedFields = { "ItemID", "TargetNumber", "OpenDigit", "CallValue" };

        private readonly GameServer _owner;
        private readonly AppServer _app;
        private readonly MsManager _master = MasterData.Create();
        private readonly Random _random = new Random();
        private readonly object _lock = new object();
        private readonly Dictionary<AppSession, Seat> _seats = new Dictionary<AppSession, Seat>();

        internal BattleRelay(GameServer owner, AppServer app)
        {
            _owner = owner;
            _app = app;
        }

        /// <summary>Handles a battle or friend message; false when the kind is not one of them.</summary>
        internal bool Handle(AppSession session, MsgHeader header, byte[] message)
        {
            lock (_lock)
            {
                Seat seat;
                _seats.TryGetValue(session, out seat);
                QuestService.OnQuestItem(session, header.Kind, message);
                switch (header.Kind)
                {
                    case MsgKind.APP_SELECT_ROOM:
                        SelectRoom(session, message);
                        return true;
                    case MsgKind.APP_CANCEL_SELECT_ROOM:
                        CancelRoom(session, seat, message);
                        return true;
                    case MsgKind.APP_BATTLE_RESUME:
                        Resume(session, header.UserID);
                        return true;
                    case MsgKind.APP_CPU_GAME:
                        StartCpuBattle(session, seat);
                        return true;
                    case MsgKind.APP_SET_NUMBER:
                        SetNumber(seat, message);
                        return true;
                    case MsgKind.APP_DEFENCE_ITEM_USE:
                        DefenceItem(seat, message);
                        return true;
                    case MsgKind.APP_SHUFFLE_SEL:
                    case MsgKind.APP_CHANGE_SEL:
                        NewNumber(seat, header.Kind, message);
                        return true;
                    case MsgKind.APP_CALL_SEL:
                        Call(seat, message);
                        return true;
                    case MsgKind.APP_HIGH_AND_LOW_SEL:
                    case MsgKind.APP_1STEP_ITEM_SEL:
                    case MsgKind.APP_TARGET_START_SEL:
                    case MsgKind.APP_TARGET_SEL:
                    case MsgKind.APP_TIME_SEL:
                    case MsgKind.APP_DOUBLE_SEL:
                    case MsgKind.APP_DOUBLE_OPEN:
                    case MsgKind.APP_DOUBLE_CALL1_SEL:
                    case MsgKind.APP_DOUBLE_CALL2_SEL:
                        Relay(seat, header.Kind, message);
                        return true;
                    case MsgKind.APP_WIN:
                    case MsgKind.APP_BATTLE_CPU_WIN_NT:
                        End(seat, header.Kind == MsgKind.APP_WIN);
                        return true;
                    case MsgKind.APP_GIVE_UP:
                        GiveUp(seat);
                        return true;
                    case MsgKind.APP_CONTINUE:
                        Continue(session, seat, message);
                        return true;
                    case MsgKind.APP_ID_BATTLE_STAMP:
                        string stampID = Read<MsgAppIdBattleStampCt>(message).GetStringValue("Body/Stamp/StampID").Trim();
                        KeepAlive(session, message, stampID);
                        if (seat != null && seat.Battle != null && seat.Battle.Other(seat) != null)
                        {
                            Seat other = seat.Battle.Other(seat);
                            _app.Send(other.Session, MsgKind.APP_ID_BATTLE_STAMP, MsgClass.STAMP, other.UserID, message, "stamp " + stampID + (stampID == "999" ? " (keep-alive)" : string.Empty) + " from " + seat.UserID);
                        }
                        return true;
                    case MsgKind.APP_BATTLE_CPU_SELECT_CALL_LG:
                    case MsgKind.APP_BATTLE_CPU_ITEM_USE_LG:
                        return true;
                    case MsgKind.APP_ID_REGIST:
                    case MsgKind.APP_ID_DELETE:
                        RegistFriend(session, header.Kind == MsgKind.APP_ID_REGIST, message);
                        return true;
                    case MsgKind.APP_REGIST_ID_LIST:
                        SendFriendList(session);
                        return true;
                    case MsgKind.APP_GET_FACEBOOK_STATUS:
                        SendFacebookFriends(session);
                        return true;
                    case MsgKind.APP_ID_BATTLE_DENIAL:
                        DenyFriendBattle(session);
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>A user leaves (1002 NT, or no return after a drop): leave the room; an opponent in a battle not over goes on against the CPU (1061).</summary>
        internal void Leave(AppSession session)
        {
            lock (_lock)
            {
                Seat seat;
                if (!_seats.TryGetValue(session, out seat))
                {
                    return;
                }
                _seats.Remove(session);
                NotifyFriendCancel(seat);
                seat.Continue = "00";
                Battle battle = seat.Battle;
                Seat other = battle.Other(seat);
                if (other != null && !battle.Over)
                {
                    battle.A = other;
                    battle.B = null;
                    Send(other, new MsgAppChangeCpuNt(), "opponent " + seat.UserID + " left: the client plays the CPU");
                }
            }
        }

        /// <summary>
        /// A user's connection closed without 1002 NT. In a battle with an opponent this is a drop: the opponent gets
        /// 1561 NT and the seat waits PlayerRetryTimeout for the user's 1562 NT on a new connection (Resume); none
        /// in time: 1563 NT (the opponent's battle ends), then Leave with the battle over (no 1061). Anywhere else: Leave at once.
        /// </summary>
        internal void Drop(AppSession session)
        {
            lock (_lock)
            {
                Seat seat;
                Seat other = _seats.TryGetValue(session, out seat) ? Opponent(seat) : null;
                if (other == null)
                {
                    Leave(session);
                    return;
                }
                Send(other, new MsgAppBattleSuspendNt(), "opponent " + seat.UserID + " dropped: waiting for its return");
                seat.Dropped = true;
                System.Threading.Tasks.Task.Delay(AppServer.PlayerRetryTimeout).ContinueWith(delay =>
                {
                    lock (_lock)
                    {
                        if (seat.Session != session)
                        {
                            return;
                        }
                        Seat opponent = Opponent(seat);
                        if (opponent != null)
                        {
                            Send(opponent, new MsgAppBattleReconnectTimeoutNt(), "opponent " + seat.UserID + " did not come back");
                        }
                        seat.Battle.Over = true;
                        Leave(session);
                    }
                });
            }
        }

        /// <summary>
        /// 1562 NT {} on a new connection, with no 1001 before it (Numer0nApp.ReopenConnection; Header/UserID is the
        /// user): the user's seat on its old connection becomes this connection's, and the opponent gets 1562 NT
        /// (1561 first when the old connection was not seen closed yet).
        /// </summary>
        private void Resume(AppSession session, string userID)
        {
            Seat seat = null;
            foreach (Seat waiting in _seats.Values)
            {
                if (waiting.UserID == userID && waiting.Session != session)
                {
                    seat = waiting;
                }
            }
            if (seat == null)
            {
                _owner.Log("app: no battle waits for user " + userID + "; 1562 ignored");
                return;
            }
            _seats.Remove(seat.Session);
            session.LastSysdate = seat.Session.LastSysdate;
            seat.Session = session;
            _seats[session] = seat;
            _app.Bind(session, userID);
            Seat other = Opponent(seat);
            if (other != null && !seat.Dropped)
            {
                Send(other, new MsgAppBattleSuspendNt(), "opponent " + userID + " dropped (its old connection not seen closed yet)");
            }
            if (other != null)
            {
                Send(other, new MsgAppBattleResumeNt(), "opponent " + userID + " is back");
            }
            seat.Dropped = false;
        }

        /// <summary>
        /// The keep-alive stamp (1301 CT, StampID 999: every KeepAliveInterval in a room or battle, and after 1562) goes
        /// back to its sender too: a 1301 with its own user ID tells the client its connection lives (Numer0nApp
        /// sock_AsyncReceive; BattleScript reconnects after PlayerTimeout without a message), and no stamp 990+ shows.
        /// </summary>
        private void KeepAlive(AppSession session, byte[] message, string stampID)
        {
            if (stampID == "999")
            {
                _app.Send(session, MsgKind.APP_ID_BATTLE_STAMP, MsgClass.STAMP, session.UserID, message, "keep-alive back to its sender");
            }
        }

        /// <summary>
        /// 1021 RQ {RoomID, Bet, OpponentUserID, BattleType, TreatMode} -> 1021 CF. BattleType 0: paired with the
        /// first user waiting in the same room (1022 to both). 1: a request to a friend (1105 NT to the friend, or
        /// 1107 CF back when the friend is not connected). 2: the friend accepts the request of OpponentUserID.
        /// </summary>
        private void SelectRoom(AppSession session, byte[] message)
        {
            MsgAppSelectRoomRq rq = Read<MsgAppSelectRoomRq>(message);
            string roomID = rq.GetStringValue("Body/RoomID").Trim();
            int bet;
            int.TryParse(rq.GetStringValue("Body/Bet").Trim(), out bet);
            string opponentID = rq.GetStringValue("Body/OpponentUserID").Trim();
            string battleType = rq.GetStringValue("Body/BattleType").Trim();

            Seat seat = new Seat { Session = session, UserID = session.UserID };
            seat.Battle = new Battle { Room = new RoomInfo(roomID, bet), A = seat };
            Leave(session);
            _seats[session] = seat;

            MsgAppSelectRoomCf cf = new MsgAppSelectRoomCf();
            Prepare(cf, seat);
            cf.SetStringValue("Body/RoomID", roomID);
            cf.SetStringValue("Body/Result", "OK");
            cf.SetStringValue("Body/StampShopVersion", Wire.Num(AppServer.StampShopVersion, 5));
            Deliver(seat, cf, "room " + roomID + " bet " + bet + " type " + battleType);

            if (battleType == "1")
            {
                seat.FriendID = opponentID;
                seat.TreatMode = rq.GetStringValue("Body/TreatMode").Trim();
                AppSession friend = _app.FindSession(opponentID);
                if (friend == null)
                {
                    Send(seat, new MsgAppIdBattleDenialCf(), "friend " + opponentID + " is not connected");
                    _seats.Remove(session);
                    return;
                }
                MsgAppIdBattleNt nt = new MsgAppIdBattleNt();
                Prepare(nt, friend.UserID, friend);
                WriteFriendUser(nt, "Body/UserInfo/", seat.UserID);
                nt.SetStringValue("Body/RoomID", roomID);
                nt.SetStringValue("Body/BetNum", Wire.Num(bet, 9));
                nt.SetStringValue("Body/TreatFlag", seat.TreatMode);
                _app.Send(friend, MsgKind.APP_ID_BATTLE, MsgClass.NOTIFY, friend.UserID, Wire.Finish(nt), "battle request from " + seat.UserID);
                return;
            }

            Seat partner = null;
            foreach (Seat waiting in _seats.Values)
            {
                bool match = battleType == "2"
                    ? waiting.UserID == opponentID && waiting.FriendID == seat.UserID
                    : waiting.FriendID == null && waiting.Battle.Room.RoomID == roomID && waiting.UserID != seat.UserID;
                if (match && !waiting.Battle.Started)
                {
                    partner = waiting;
                    break;
                }
            }
            if (partner == null)
            {
                if (battleType == "2")
                {
                    Send(seat, new MsgAppIdBattleDenialCf(), "the request of " + opponentID + " is gone");
                    _seats.Remove(session);
                }
                return;
            }
            partner.FriendID = null;
            seat.Battle = partner.Battle;
            partner.Battle.B = seat;
            StartGame(partner.Battle);
        }

        /// <summary>1022 NT to both players with the other's user data and items.</summary>
        private void StartGame(Battle battle)
        {
            battle.Started = true;
            foreach (Seat seat in new[] { battle.A, battle.B })
            {
                seat.Number = null;
                seat.Continue = null;
                Seat other = battle.Other(seat);
                MsgAppStartGameNt nt = new MsgAppStartGameNt();
                Prepare(nt, seat);
                _owner.Users.WithUser(other.UserID, user =>
                {
                    nt.SetStringValue("Body/OpponentInfo/UserID", user.UserID);
                    WriteUser(nt, "Body/OpponentInfo/", user, false);
                    WriteItems(nt, "Body/ItemInfo/", user, 20);
                    return true;
                });
                bool bookmarked = _owner.Users.WithUser(seat.UserID, user => user.Friends.Contains(other.UserID));
                nt.SetStringValue("Body/BookmarkInfo", bookmarked ? "1" : "0");
                nt.SetStringValue("Body/AppVersion", "00.00.00");
                Deliver(seat, nt, "opponent " + other.UserID);
            }
        }

        /// <summary>1024 RQ -> 1024 CF; a friend asked by this user gets 1106 NT.</summary>
        private void CancelRoom(AppSession session, Seat seat, byte[] message)
        {
            MsgAppCancelSelectRoomRq rq = Read<MsgAppCancelSelectRoomRq>(message);
            if (seat != null && seat.Battle.B == null)
            {
                NotifyFriendCancel(seat);
                _seats.Remove(session);
            }
            MsgAppCancelSelectRoomCf cf = new MsgAppCancelSelectRoomCf();
            Prepare(cf, session.UserID, session);
            cf.SetStringValue("Body/RoomID", rq.GetStringValue("Body/RoomID").Trim());
            cf.SetStringValue("Body/Result", "OK");
            _app.Send(session, MsgKind.APP_CANCEL_SELECT_ROOM, MsgClass.CONFIRM, session.UserID, Wire.Finish(cf), null);
        }

        private void NotifyFriendCancel(Seat seat)
        {
            AppSession friend = seat.FriendID == null ? null : _app.FindSession(seat.FriendID);
            if (friend != null)
            {
                MsgAppIdBattleCancelNt nt = new MsgAppIdBattleCancelNt();
                Prepare(nt, friend.UserID, friend);
                WriteFriendUser(nt, "Body/UserInfo/", seat.UserID);
                nt.SetStringValue("Body/BetNum", Wire.Num(seat.Battle.Room.MessageBet, 9));
                _app.Send(friend, MsgKind.APP_ID_BATTLE_CANCEL, MsgClass.NOTIFY, friend.UserID, Wire.Finish(nt), "request of " + seat.UserID + " withdrawn");
            }
            seat.FriendID = null;
        }

        /// <summary>1062 RQ (waiting in a room): 1061 NT and 1022 NT with a CPU opponent; the client then plays the CPU itself.</summary>
        private void StartCpuBattle(AppSession session, Seat seat)
        {
            if (seat == null || seat.Battle.B != null)
            {
                return;
            }
            seat.Battle.Started = true;
            NotifyFriendCancel(seat);
            seat.Number = null;
            seat.Continue = null;
            Send(seat, new MsgAppChangeCpuNt(), "CPU battle");

            MsgAppStartGameNt nt = new MsgAppStartGameNt();
            Prepare(nt, seat);
            int level = _owner.Users.WithUser(seat.UserID, user => user.Level);
            nt.SetStringValue("Body/OpponentInfo/UserID", "CPU");
            nt.SetStringValue("Body/OpponentInfo/UserName", "CPU");
            nt.SetStringValue("Body/OpponentInfo/FacebookID", UserStore.NonFacebookID);
            nt.SetStringValue("Body/OpponentInfo/Level", Wire.Num(level, 3));
            nt.SetStringValue("Body/ItemInfo/ItemNum", "00000");
            nt.SetStringValue("Body/BookmarkInfo", "0");
            Deliver(seat, nt, "opponent CPU");
        }

        /// <summary>
        /// 1023 NT {Number, ItemInfo}: the opponent gets the chosen items (1026 NT). Once both are set, the order:
        /// 1031 NT with "*****" to the first, 1033 IN to the second. Against the CPU the server picks the CPU's
        /// number and, when the player goes first, lets the CPU use no defence item (1032 NT).
        /// </summary>
        private void SetNumber(Seat seat, byte[] message)
        {
            if (seat == null || seat.Battle.Over)
            {
                return;
            }
            MsgAppSetNumberNt rq = Read<MsgAppSetNumberNt>(message);
            seat.Number = rq.GetStringValue("Body/Number").Trim();
            Battle battle = seat.Battle;
            Seat other = battle.Other(seat);
            bool first = _random.Next(2) == 0;

            if (other == null)
            {
                string cpuNumber = CpuNumber(seat.Number.Length);
                if (first)
                {
                    SendWait(seat, cpuNumber, "*****");
                    SendOffence(seat, cpuNumber, null, null, null, null);
                }
                else
                {
                    SendDefenceIn(seat, cpuNumber);
                }
                return;
            }

            MsgAppSelectItemNt items = new MsgAppSelectItemNt();
            Prepare(items, other);
            int.TryParse(rq.GetStringValue("Body/ItemNum").Trim(), out int count);
            int sent = 0;
            for (int i = 0; i < count && i < 10; i++)
            {
                string itemID = rq.GetStringValue(string.Format("Body/ItemInfo/{0}/ItemID", i)).Trim();
                if (itemID.Length > 0)
                {
                    items.SetStringValue("Body/ItemNum", Wire.Num(sent + 1, 2));
                    items.SetStringValue(string.Format("Body/ItemInfo/{0}/ItemID", sent), itemID);
                    sent++;
                }
            }
            items.SetStringValue("Body/ItemNum", Wire.Num(sent, 2));
            Deliver(other, items, sent + " items of " + seat.UserID);

            if (other.Number == null)
            {
                return;
            }
            Seat before = first ? seat : other;
            Seat after = battle.Other(before);
            SendWait(before, after.Number, "*****");
            SendDefenceIn(after, before.Number);
        }

        /// <summary>1033 RE {ItemID, ItemClass} from the defender: no item -> 1032 NT to the attacker; Shuffle/Change -> 1034 CF to the attacker.</summary>
        private void DefenceItem(Seat seat, byte[] message)
        {
            Seat other = Opponent(seat);
            if (other == null)
            {
                return;
            }
            MsgAppDefenceItemUseRe re = Read<MsgAppDefenceItemUseRe>(message);
            string itemID = re.GetStringValue("Body/ItemID").Trim();
            if (itemID.Length == 0)
            {
                SendOffence(other, seat.Number, null, null, null, null);
                return;
            }
            MsgAppDefenceItemUseCf cf = new MsgAppDefenceItemUseCf();
            Prepare(cf, other);
            cf.SetStringValue("Body/ItemID", itemID);
            cf.SetStringValue("Body/ItemClass", re.GetStringValue("Body/ItemClass").Trim());
            Deliver(other, cf, "opponent uses " + itemID);
        }

        /// <summary>1035 NT {PlayerAnser} (Shuffle) / 1036 NT {PlayerAnser, ChangeDigit, OldValue, NewValue} (Change) -> 1032 NT to the attacker.</summary>
        private void NewNumber(Seat seat, string kind, byte[] message)
        {
            Seat other = Opponent(seat);
            if (other == null)
            {
                return;
            }
            if (kind == MsgKind.APP_SHUFFLE_SEL)
            {
                seat.Number = Read<MsgAppShuffleSelNt>(message).GetStringValue("Body/PlayerAnser").Trim();
                SendOffence(other, seat.Number, "00150", null, null, null);
                return;
            }
            MsgAppChangeSelNt nt = Read<MsgAppChangeSelNt>(message);
            seat.Number = nt.GetStringValue("Body/PlayerAnser").Trim();
            SendOffence(other, seat.Number, "00160", nt.GetStringValue("Body/ChangeDigit").Trim(),
                nt.GetStringValue("Body/OldValue").Trim(), nt.GetStringValue("Body/NewValue").Trim());
        }

        /// <summary>1051 NT {CallValue} from the attacker: 1031 NT with the call to the defender, 1033 IN to the attacker.</summary>
        private void Call(Seat seat, byte[] message)
        {
            Seat other = Opponent(seat);
            if (other == null)
            {
                return;
            }
            string call = Read<MsgAppCallSelNt>(message).GetStringValue("Body/CallValue").Trim();
            SendWait(other, seat.Number, call);
            SendDefenceIn(seat, other.Number);
        }

        /// <summary>An attack item's message, passed to the defender under its "use" kind with the same fields.</summary>
        private void Relay(Seat seat, string kind, byte[] message)
        {
            Seat other = Opponent(seat);
            if (other == null)
            {
                return;
            }
            MsgNumer0nBase sel = SelMessages[kind]();
            sel.ClearNm();
            sel.SetByteValue(message);
            MsgNumer0nBase use = UseMessages[kind]();
            Prepare(use, other);
            foreach (string field in RelayedFields)
            {
                if (use.GetChildNode("Body/" + field) != null && sel.GetChildNode("Body/" + field) != null)
                {
                    use.SetStringValue("Body/" + field, sel.GetStringValue("Body/" + field).Trim());
                }
            }
            Deliver(other, use, null);
        }

        /// <summary>
        /// 1071 RQ (the sender won) -> 1071 CF to the winner, 1072 NT to the loser; 1701 NT (the client's CPU won)
        /// -> 1072 NT to the player.
        /// </summary>
        private void End(Seat seat, bool senderWon)
        {
            if (seat == null || seat.Battle.Over)
            {
                return;
            }
            Seat other = seat.Battle.Other(seat);
            seat.Battle.Over = true;
            Seat winner = senderWon ? seat : other;
            Seat loser = senderWon ? other : seat;
            if (winner != null)
            {
                SendResult(winner, new MsgAppWinCf(), true, seat.Battle.Room);
            }
            if (loser != null)
            {
                SendResult(loser, new MsgAppLostNt(), false, seat.Battle.Room);
            }
        }

        /// <summary>1073 RQ -> 1073 CF to the one giving up (a loss), 1074 NT to the opponent (a win).</summary>
        private void GiveUp(Seat seat)
        {
            if (seat == null || seat.Battle.Over)
            {
                return;
            }
            seat.Battle.Over = true;
            SendResult(seat, new MsgAppGiveUpCf(), false, seat.Battle.Room);
            Seat other = seat.Battle.Other(seat);
            if (other != null)
            {
                SendResult(other, new MsgAppGiveUpNt(), true, seat.Battle.Room);
            }
        }

        /// <summary>
        /// 1075 RQ {Intention} after a result: "00" -> 1075 CF "00" to it and to an opponent waiting to continue;
        /// "01" from both -> 1075 CF "01" and a new 1022 to both; "01" against the CPU -> 1075 CF "01", 1061 and 1022.
        /// </summary>
        private void Continue(AppSession session, Seat seat, byte[] message)
        {
            string intention = Read<MsgAppContinueRq>(message).GetStringValue("Body/Intention").Trim();
            if (seat == null || !seat.Battle.Over)
            {
                SendContinue(session, "00");
                return;
            }
            Battle battle = seat.Battle;
            Seat other = battle.Other(seat);
            seat.Continue = intention;
            if (intention != "01" || (other != null && other.Continue == "00"))
            {
                _seats.Remove(session);
                SendContinue(session, "00");
                if (other != null && other.Continue == "01")
                {
                    _seats.Remove(other.Session);
                    SendContinue(other.Session, "00");
                }
                return;
            }
            if (other == null)
            {
                SendContinue(session, "01");
                battle.Over = false;
                StartCpuBattle(session, seat);
                return;
            }
            if (other.Continue == "01")
            {
                SendContinue(seat.Session, "01");
                SendContinue(other.Session, "01");
                battle.Over = false;
                StartGame(battle);
            }
        }

        /// <summary>1101 NT / 1102 NT {RegistID}: adds the user to, or removes it from, the sender's friends.</summary>
        private void RegistFriend(AppSession session, bool add, byte[] message)
        {
            string friendID = Read<MsgAppIdRegistNt>(message).GetStringValue("Body/RegistID").Trim();
            bool known = _owner.Users.Find(friendID) != null;
            _owner.Users.WithUser(session.UserID, user =>
            {
                user.Friends.Remove(friendID);
                if (add && known && friendID != user.UserID)
                {
                    user.Friends.Add(friendID);
                }
                return true;
            });
            _owner.Log(string.Format("app: user {0} {1} friend {2}", session.UserID, add ? "registers" : "deletes", friendID));
        }

        /// <summary>1103 RQ -> 1103 with each friend's ID, name, icon, status (0 offline, 1 online, 2 in battle) and app server.</summary>
        private void SendFriendList(AppSession session)
        {
            List<string> friends = _owner.Users.WithUser(session.UserID, user => user == null ? new List<string>() : new List<string>(user.Friends));
            MsgAppRegistIdListCf cf = new MsgAppRegistIdListCf();
            Prepare(cf, session.UserID, session);
            int i = 0;
            foreach (string friendID in friends)
            {
                if (i >= 30)
                {
                    break;
                }
                string p = string.Format("Body/UserInfoDet/{0}/", i);
                cf.SetStringValue("Body/UserInfoNum", Wire.Num(i + 1, 5));
                WriteFriendUser(cf, p, friendID);
                AppSession friend = _app.FindSession(friendID);
                Seat seat;
                bool inBattle = friend != null && _seats.TryGetValue(friend, out seat) && seat.Battle.B != null;
                cf.SetStringValue(p + "Status", friend == null ? "0" : inBattle ? "2" : "1");
                cf.SetStringValue(p + "ServerID", GameServer.AppServerID);
                cf.SetStringValue(p + "ServerAddress", GameServer.Host);
                cf.SetStringValue(p + "Port", Wire.Num(_app.Port, 5));
                i++;
            }
            cf.SetStringValue("Body/UserInfoNum", Wire.Num(i, 5));
            _app.Send(session, MsgKind.APP_REGIST_ID_LIST, MsgClass.CONFIRM, session.UserID, Wire.Finish(cf), i + " friends");
        }

        /// <summary>1104 RQ -> 1104 CF with no users: nobody signs in with Facebook here.</summary>
        private void SendFacebookFriends(AppSession session)
        {
            MsgAppGetFacebookStatusCf cf = new MsgAppGetFacebookStatusCf();
            Prepare(cf, session.UserID, session);
            cf.SetStringValue("Body/UserInfoNum", "00000");
            _app.Send(session, MsgKind.APP_GET_FACEBOOK_STATUS, MsgClass.CONFIRM, session.UserID, Wire.Finish(cf), "0 Facebook friends");
        }

        /// <summary>1107 RE from a friend who was asked: each request to it is refused (1107 CF to the requester).</summary>
        private void DenyFriendBattle(AppSession session)
        {
            foreach (Seat seat in new List<Seat>(_seats.Values))
            {
                if (seat.FriendID == session.UserID)
                {
                    seat.FriendID = null;
                    _seats.Remove(seat.Session);
                    Send(seat, new MsgAppIdBattleDenialCf(), "denied by " + session.UserID);
                }
            }
        }

        /// <summary>
        /// The result of a battle for one player: records, chips (and tickets and gold) moved by the room's bet
        /// (each pays the tickets; the loser's chips and gold go to the winner), the gold-room counts in a room with a
        /// gold bet, experience and level, with the
        /// user's new data, items and the room table.
        /// </summary>
        private void SendResult(Seat seat, MsgAppGameResult msg, bool won, RoomInfo room)
        {
            Prepare(msg, seat);
            int afterLevel = 0;
            _owner.Users.WithUser(seat.UserID, user =>
            {
                int before = user.Level;
                user.ConfrontCount++;
                user.Ticket = Math.Max(0, user.Ticket - room.BetTicket);
                if (won)
                {
                    user.WinCount++;
                    user.Chip += room.BetChip;
                    user.TotalChip += room.BetChip;
                    user.Gold += room.BetGold;
                    user.Exp += WinExp;
                }
                else
                {
                    user.LostCount++;
                    user.Chip = Math.Max(0, user.Chip - room.BetChip);
                    user.Gold = Math.Max(0, user.Gold - room.BetGold);
                    user.Exp += LostExp;
                }
                if (room.BetGold > 0)
                {
                    user.GoldRoomBattleCount++;
                    user.GoldRoomWinCount += won ? 1 : 0;
                }
                foreach (MsLevelItem level in _master.MsLevel.Items)
                {
                    if (user.Exp >= level.Low && user.Exp <= level.High)
                    {
                        user.Level = level.Level;
                    }
                }
                afterLevel = user.Level > before ? user.Level : 0;
                msg.SetStringValue("Body/BonusInfo/BonusNum", "00");
                if (seat.Session.QuestMode)
                {
                    QuestService.OnQuestBattleResult(seat.Session, user, msg, won);
                }
                WriteUser(msg, "Body/UserInfo/", user, true);
                WriteItems(msg, "Body/ItemInfo/", user, 300);
                return true;
            });
            msg.SetStringValue("Body/GetTitle", new string('0', 512));
            msg.SetStringValue("Body/VsResultInfo/GetExp", Wire.Num(won ? WinExp : LostExp, 9));
            msg.SetStringValue("Body/VsResultInfo/GetChip", Wire.Num(won ? room.BetChip : 0, 9));
            msg.SetStringValue("Body/VsResultInfo/LostChip", Wire.Num(won ? 0 : room.BetChip, 9));
            if (afterLevel > 0)
            {
                msg.SetStringValue("Body/LevelUpInfo/AfterLevel", Wire.Num(afterLevel, 3));
            }
            int count = Math.Min(_master.MsRoom.Items.Count, 50);
            msg.SetStringValue("Body/MsRoom/MsRoomNum", Wire.Num(count, 3));
            for (int i = 0; i < count; i++)
            {
                MsRoomItem item = _master.MsRoom.Items[i];
                string p = string.Format("Body/MsRoom/MsRoomDet/{0}/", i);
                msg.SetStringValue(p + "RoomID", item.RoomID);
                msg.SetStringValue(p + "Bet", Wire.Num(item.Bet, 9));
                msg.SetStringValue(p + "StartDate", Wire.Date(item.StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(item.EndDate));
            }
            Deliver(seat, msg, won ? "won" : "lost");
        }

        private void SendContinue(AppSession session, string result)
        {
            MsgAppContinueCf cf = new MsgAppContinueCf();
            Prepare(cf, session.UserID, session);
            cf.SetStringValue("Body/Result", result);
            _app.Send(session, MsgKind.APP_CONTINUE, MsgClass.CONFIRM, session.UserID, Wire.Finish(cf), result);
        }

        /// <summary>1031 NT {OpponentAnser, OpponentCall}: the opponent's number and its call ("*****": this player goes first).</summary>
        private void SendWait(Seat seat, string opponentNumber, string call)
        {
            MsgAppDefenceItemUseWaitNt nt = new MsgAppDefenceItemUseWaitNt();
            Prepare(nt, seat);
            nt.SetStringValue("Body/OpponentAnser", opponentNumber);
            nt.SetStringValue("Body/OpponentCall", call);
            Deliver(seat, nt, "call " + (call.Length == 0 ? "(timeout)" : call));
        }

        /// <summary>1033 IN {OpponentAnser}: the defence-item window of this player.</summary>
        private void SendDefenceIn(Seat seat, string opponentNumber)
        {
            MsgAppDefenceItemUseIn nt = new MsgAppDefenceItemUseIn();
            Prepare(nt, seat);
            nt.SetStringValue("Body/OpponentAnser", opponentNumber);
            Deliver(seat, nt, null);
        }

        /// <summary>1032 NT {OpponentAnser, UseItemID, UseItemClass, Param1-3}: this player's offence.</summary>
        private void SendOffence(Seat seat, string opponentNumber, string itemID, string param1, string param2, string param3)
        {
            MsgAppStartOffenceNt nt = new MsgAppStartOffenceNt();
            Prepare(nt, seat);
            nt.SetStringValue("Body/OpponentAnser", opponentNumber);
            if (itemID != null)
            {
                nt.SetStringValue("Body/UseItemID", itemID);
                nt.SetStringValue("Body/UseItemClass", "01");
                nt.SetStringValue("Body/Param1", param1 ?? string.Empty);
                nt.SetStringValue("Body/Param2", param2 ?? string.Empty);
                nt.SetStringValue("Body/Param3", param3 ?? string.Empty);
            }
            Deliver(seat, nt, itemID == null ? null : "after " + itemID);
        }

        private Seat Opponent(Seat seat)
        {
            return seat == null || seat.Battle.Over ? null : seat.Battle.Other(seat);
        }

        private string CpuNumber(int length)
        {
            List<char> digits = new List<char>("0123456789");
            char[] number = new char[Math.Max(1, Math.Min(length, 5))];
            for (int i = 0; i < number.Length; i++)
            {
                int pick = _random.Next(digits.Count);
                number[i] = digits[pick];
                digits.RemoveAt(pick);
            }
            return new string(number);
        }

        /// <summary>Friend data of a user (1103, 1105, 1106 UserInfo): FacebookID, UserID, UserName, Icon.</summary>
        private void WriteFriendUser(NmMessage msg, string p, string userID)
        {
            _owner.Users.WithUser(userID, user =>
            {
                msg.SetStringValue(p + "FacebookID", user == null ? UserStore.NonFacebookID : user.FacebookID);
                msg.SetStringValue(p + "UserID", userID);
                msg.SetStringValue(p + "UserName", user == null ? string.Empty : user.UserName);
                msg.SetStringValue(p + "Icon", user == null ? "000" : user.IconImage);
                return true;
            });
        }

        /// <summary>A user's data as 1022 OpponentInfo or a result's UserInfo (the latter with the quest fields).</summary>
        private static void WriteUser(NmMessage msg, string p, UserRecord user, bool withQuest)
        {
            msg.SetStringValue(p + "UserName", user.UserName);
            msg.SetStringValue(p + "FacebookID", user.FacebookID);
            msg.SetStringValue(p + "Title", user.Title);
            msg.SetStringValue(p + "ConfrontCount", Wire.Num(user.ConfrontCount, 9));
            msg.SetStringValue(p + "WinCount", Wire.Num(user.WinCount, 9));
            msg.SetStringValue(p + "LostCount", Wire.Num(user.LostCount, 9));
            msg.SetStringValue(p + "Exp", Wire.Num(user.Exp, 9));
            msg.SetStringValue(p + "AuthorityID", user.AuthorityID);
            msg.SetStringValue(p + "InviteNum", Wire.Num(user.InviteNum, 9));
            msg.SetStringValue(p + "TotalChip", Wire.Num(user.TotalChip, 9));
            msg.SetStringValue(p + "Ticket", Wire.Num(user.Ticket, 9));
            msg.SetStringValue(p + "Chip", Wire.Num(user.Chip, 9));
            msg.SetStringValue(p + "Gold", Wire.Num(user.Gold, 9));
            msg.SetStringValue(p + "Level", Wire.Num(user.Level, 3));
            msg.SetStringValue(p + "IconImage", user.IconImage);
            msg.SetStringValue(p + "LastTitle", user.LastTitle);
            msg.SetStringValue(p + "FirstLoginFlag", "0");
            msg.SetStringValue(p + "Ranking", Wire.Num(user.Ranking, 9));
            if (withQuest)
            {
                msg.SetStringValue(p + "PlayerQuestLevel", Wire.Num(user.QuestLevel, 2));
                msg.SetStringValue(p + "PlayerQuestPoint", Wire.Num(user.QuestPoint, 9));
            }
        }

        private static void WriteItems(NmMessage msg, string p, UserRecord user, int max)
        {
            int i = 0;
            foreach (KeyValuePair<string, int> item in user.Items)
            {
                if (i >= max)
                {
                    break;
                }
                string d = string.Format(p + "ItemInfoDet/{0}/", i);
                msg.SetStringValue(p + "ItemNum", Wire.Num(i + 1, 5));
                msg.SetStringValue(d + "ItemID", item.Key);
                msg.SetStringValue(d + "ItemClass", "01");
                msg.SetStringValue(d + "Num", Wire.Num(item.Value, 9));
                i++;
            }
            msg.SetStringValue(p + "ItemNum", Wire.Num(i, 5));
        }

        private static T Read<T>(byte[] message) where T : MsgNumer0nBase, new()
        {
            T msg = new T();
            msg.ClearNm();
            msg.SetByteValue(message);
            return msg;
        }

        private void Prepare(MsgNumer0nBase msg, Seat seat)
        {
            Prepare(msg, seat.UserID, seat.Session);
        }

        /// <summary>
        /// Header for a message to a session, with a Sysdate later than the last one it got: the client drops a
        /// message whose Kind, Class and Sysdate (to the second) it has seen in this battle.
        /// </summary>
        private static void Prepare(MsgNumer0nBase msg, string userID, AppSession session)
        {
            Wire.Initialize(msg, null, userID);
            DateTime now = DateTime.Now;
            now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            session.LastSysdate = now > session.LastSysdate ? now : session.LastSysdate.AddSeconds(1);
            msg.SetStringValue("Header/Sysdate", Wire.Date(session.LastSysdate));
        }

        private void Send(Seat seat, MsgNumer0nBase msg, string note)
        {
            Prepare(msg, seat);
            Deliver(seat, msg, note);
        }

        private void Deliver(Seat seat, MsgNumer0nBase msg, string note)
        {
            byte[] bytes = Wire.Finish(msg);
            _app.Send(seat.Session, msg.GetStringValue("Header/Kind").Trim(), msg.GetStringValue("Header/Class").Trim(), seat.UserID, bytes, note);
        }
    }
}

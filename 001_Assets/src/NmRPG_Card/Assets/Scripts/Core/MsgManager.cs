/*
 * Keeps one lazily created instance of each message type in a private static field and hands it
 * out through a read-only static property of the same type. Each getter checks only its own field
 * with ??, builds the object on the first read, stores it, and returns that stored reference on
 * every later read, so all code reading a property works on one shared object. Reading one
 * property never creates another message, and nothing here sets a field back to null. Because the
 * object is shared, whatever one caller writes into it is still there when the next caller reads
 * the property.
 */
namespace Numer0n.Core.Msg    
{
  
    /// <summary>
    /// メッセージを管理するクラス
    /// 不要なメモリを確保しないよう、インスタンスを生成するのではなく
    /// プロパティにてメッセージインスタンスを取得する。
    /// 各処理で 都度払い出されるて使われるのを防ぐ
    /// </summary>
    public static class MsgManager
    {
        /// <summary>
        /// Each field is the only storage for its message and is named after its property in camel
        /// case, which is how the matching getter below finds it; the exceptions are
        /// msgSetNumberBeforeDisconnectNt and the two msgAppConfirmedRewardResult fields, whose
        /// names differ from their property or their type.
        /// </summary>
        private static MsgNumer0nUserCreateRq msgNumer0nUserCreateRq;
        private static MsgNumer0nLoginCf msgNumer0nLoginCf;
        private static MsgAppConnectRq msgAppConnectRq;
        private static MsgAppConnectCf msgAppConnectCf;
        private static MsgAppDisconnectNt msgAppDisconnectNt;
        private static MsgFacebookUserLoginRq msgFacebookUserLoginRq;
        

        //=================================================
        // AppAPI
        //=================================================
        private static MsgAppSelectRoomRq msgAppSelectRoomRq;
        private static MsgAppSelectRoomCf msgAppSelectRoomCf;
        private static MsgAppCancelSelectRoomRq msgAppCancelSelectRoomRq;
        private static MsgAppCancelSelectRoomCf msgAppCancelSelectRoomCf;
        /// <summary>
        /// The field name leaves out the App part of its type name; only the
        /// MsgAppSetNumberBeforeDisconnectNt getter touches it, so a rename must change both names
        /// used in that getter together.
        /// </summary>
        private static MsgAppSetNumberBeforeDisconnectNt msgSetNumberBeforeDisconnectNt;
        private static MsgAppSelectItemNt msgAppSelectItemNt;
        private static MsgAppStartGameNt msgAppStartGameNt;
        private static MsgAppSetNumberNt msgAppSetNumberNt;
        private static MsgAppDefenceItemUseWaitNt msgAppDefenceItemUseWaitNt;
        private static MsgAppStartOffenceNt msgAppStartOffenceNt;
        /// <summary>
        /// The defence-item wait, In, Re and Cf messages sit in four separate fields, so filling
        /// one of them never alters the others.
        /// </summary>
        private static MsgAppDefenceItemUseIn msgAppDefenceItemUseIn;
        private static MsgAppDefenceItemUseRe msgAppDefenceItemUseRe;
        private static MsgAppDefenceItemUseCf msgAppDefenceItemUseCf;
        private static MsgAppShuffleSelNt msgAppShuffleSelNt;
        private static MsgAppChangeSelNt msgAppChangeSelNt;
        private static MsgAppHighAndLowSelNt msgAppHighAndLowSelNt;
        private static MsgAppHighAndLowUseNt msgAppHighAndLowUseNt;
        private static MsgAppDoubleSelNt msgAppDoubleSelNt;
        private static MsgAppDoubleUseNt msgAppDoubleUseNt;
        private static MsgAppDoubleOpenSelNt msgAppDoubleOpenSelNt;
        private static MsgAppDoubleOpenUseNt msgAppDoubleOpenUseNt;
        /// <summary>
        /// The two double-call steps, Call1 and Call2, each have a Sel and a Use message with their
        /// own fields, giving four independent objects rather than one reused per step.
        /// </summary>
        private static MsgAppDoubleCall1SelNt msgAppDoubleCall1SelNt;
        private static MsgAppDoubleCall1UseNt msgAppDoubleCall1UseNt;
        private static MsgAppDoubleCall2SelNt msgAppDoubleCall2SelNt;
        private static MsgAppDoubleCall2UseNt msgAppDoubleCall2UseNt;
        private static MsgAppTargetStartSelNt msgAppTargetStartSelNt;
        private static MsgAppTargetStartUseNt msgAppTargetStartUseNt;
        private static MsgAppTargetSelNt msgAppTargetSelNt;
        private static MsgAppTargetUseNt msgAppTargetUseNt;
        private static MsgAppTimeSelNt msgAppTimeSelNt;
        private static MsgAppTimeUseNt msgAppTimeUseNt;
        private static MsgAppCallSelNt msgAppCallSelNt;
        private static MsgAppChangeCpuNt msgAppChangeCpuNt;
        private static MsgAppCpuGameRq msgAppCpuGameRq;
        private static MsgApp1StepItemSelNt msgApp1StepItemSelNt;
        private static MsgApp1StepItemUseNt msgApp1StepItemUseNt;
        /// <summary>
        /// Win and give-up messages are split the same way: each request, confirmation and notice
        /// is a distinct object, so a handler writing MsgAppGiveUpNt leaves MsgAppGiveUpRq as it
        /// was.
        /// </summary>
        private static MsgAppWinRq msgAppWinRq;
        private static MsgAppWinCf msgAppWinCf;
        private static MsgAppLostNt msgAppLostNt;
        private static MsgAppGiveUpRq msgAppGiveUpRq;
        private static MsgAppGiveUpCf msgAppGiveUpCf;
        private static MsgAppGiveUpNt msgAppGiveUpNt;
        private static MsgAppContinueRq msgAppContinueRq;
        private static MsgAppContinueCf msgAppContinueCf;

        private static MsgAppChangeIconRq msgAppChangeIconRq;
        private static MsgAppChangeIconCf msgAppChangeIconCf;

        private static MsgAppChangeUserNameRq msgAppChangeUserNameRq;
        private static MsgAppChangeUserNameCf msgAppChangeUserNameCf;

        private static MsgAppGetRankingInfoRq msgAppGetRankingInfoRq;
        private static MsgAppGetRankingInfoCf msgAppGetRankingInfoCf;

        private static MsgAppBuyItemRq msgAppBuyItemRq;
        private static MsgAppBuyItemCf msgAppBuyItemCf;
        private static MsgAppBuyItemNt msgAppBuyItemNt;

        private static MsgAppGetGoldRoomRankingInfoRq msgAppGetGoldRoomRankingInfoRq;
        private static MsgAppGetGoldRoomRankingInfoCf msgAppGetGoldRoomRankingInfoCf;

        private static MsgAppExceptionNt msgAppExceptionNt;
        private static MsgAppIdRegistNt msgAppIdRegistNt;
        private static MsgAppIdDeleteNt msgAppIdDeleteNt;
        private static MsgAppRegistIdListRq msgAppRegistIdListRq;
        private static MsgAppRegistIdListCf msgAppRegistIdListCf;
       
        private static MsgAppGetFacebookStatusRq msgAppGetFacebookStatusRq;
        private static MsgAppGetFacebookStatusCf msgAppGetFacebookStatusCf;

        private static MsgAppIdBattleNt msgAppIdBattleNt;
        private static MsgAppIdBattleCancelNt msgAppIdBattleCancelNt;
        private static MsgAppIdBattleDenialRe msgAppIdBattleDenialRe;
        private static MsgAppIdBattleDenialCf msgAppIdBattleDenialCf;

        /// <summary>
        /// These two fields hold the Unconfirmed reward types under Confirmed names, and their
        /// properties keep the Confirmed names too, so code finds these instances as
        /// MsgAppConfirmedRewardResultRq and MsgAppConfirmedRewardResultCf rather than by the type
        /// names.
        /// </summary>
        private static MsgAppUnconfirmedRewardResultRq msgAppConfirmedRewardResultRq;
        private static MsgAppUnconfirmedRewardResultCf msgAppConfirmedRewardResultCf;

        private static MsgAppIdBattleStampCt msgAppIdBattleStampCt;
        private static MsgAppBuyStampRq msgAppBuyStampRq;
        private static MsgAppBuyStampCf msgAppBuyStampCf;

        /// <summary>
        /// The suspend, resume and reconnect-timeout notices each get a field here, so all three
        /// can be held at once, each with its own contents.
        /// </summary>
        private static MsgAppBattleSuspendNt msgAppBattleSuspendNt ;
        private static MsgAppBattleResumeNt msgAppBattleResumeNt ;
        private static MsgAppBattleReconnectTimeoutNt msgAppBattleReconnectTimeoutNt ;


        private static MsgAppCPUSelectCallNt msgAppCPUSelectCallNt;
        private static MsgAppCPUSelectItemNt msgAppCPUSelectItemNt;
        private static MsgAppBattleCPUWinNt msgAppBattleCPUWinNt;

        private static MsgAppQuestModeNt msgAppQuestModeNt;

        private static MsgAppPracticeDataSyncRq msgAppPracticeDataSyncRq;
        private static MsgAppPracticeDataSyncCf msgAppPracticeDataSyncCf;

        private static MsgAppPlayCycleCompleteRq msgAppPlayCycleCompleteRq;
        private static MsgAppPlayCycleCompleteCf msgAppPlayCycleCompleteCf;

        /// <summary>
        /// Declared beside its property rather than with the other fields; the explicit null is the
        /// value a static reference field gets anyway, so this getter starts from the same state as
        /// every other.
        /// </summary>
        private static MsgNumer0nUserLoginRq msgNumer0nUserLoginRq = null;
        /// <summary>
        /// Read-only: without a setter no caller can swap in its own instance or clear this one, so
        /// the object created below is the only MsgNumer0nUserLoginRq this class ever hands out.
        /// </summary>
        public static MsgNumer0nUserLoginRq MsgNumer0nUserLoginRq
        {
            get
            {
                // First read: the field is null, so the right side of ?? runs, and the assignment
                // expression yields the new object, which is both stored and returned. Second
                // read: the field is set, ?? returns it, and the constructor is not called again,
                // so a hundred reads cost one allocation.
                return (msgNumer0nUserLoginRq ?? (msgNumer0nUserLoginRq = new MsgNumer0nUserLoginRq()));
            }
        }

        public static MsgNumer0nUserCreateRq MsgNumer0nUserCreateRq
        {
            get
            {
                // If the MsgNumer0nUserCreateRq constructor throws, the assignment never
                // completes, the field stays null, and the next read runs the constructor again.
                return (msgNumer0nUserCreateRq ?? (msgNumer0nUserCreateRq = new MsgNumer0nUserCreateRq()));
            }
        }

        public static MsgFacebookUserLoginRq MsgFacebookUserLoginRq
        {
            get
            {
                // Each getter calls new with no arguments, so every message type kept here needs
                // an accessible parameterless constructor; a type whose constructor takes
                // arguments cannot be added with this exact pattern.
                return (msgFacebookUserLoginRq ?? (msgFacebookUserLoginRq = new MsgFacebookUserLoginRq()));
            }
        }

        public static MsgNumer0nLoginCf MsgNumer0nLoginCf
        {
            get
            {
                // ?? on this field compiles only because the message types are reference types,
                // which is also why every reader receives the same object and not a copy.
                return (msgNumer0nLoginCf ?? (msgNumer0nLoginCf = new MsgNumer0nLoginCf()));
            }
        }

        public static MsgAppConnectRq MsgAppConnectRq
        {
            get
            {
                // The instance keeps whatever it held from its last use, so code that fills
                // MsgAppConnectRq must set or clear every item it relies on before using it.
                return (msgAppConnectRq ?? (msgAppConnectRq = new MsgAppConnectRq()));
            }
        }

        public static MsgAppConnectCf MsgAppConnectCf
        {
            get
            {
                // Reading MsgAppConnectCf creates only the Cf object; MsgAppConnectRq has its own
                // field and stays unallocated until its own property is read.
                return (msgAppConnectCf ?? (msgAppConnectCf = new MsgAppConnectCf()));
            }
        }
        
        public static MsgAppDisconnectNt MsgAppDisconnectNt
        {
            get
            {
                // Once read, the object stays referenced by the static field for the rest of the
                // run, whether or not a disconnect notice is ever used again.
                return (msgAppDisconnectNt ?? (msgAppDisconnectNt = new MsgAppDisconnectNt()));
            }
        }
        
        public static MsgAppSelectRoomRq MsgAppSelectRoomRq
        {
            get
            {
                // Two locals taken from MsgAppSelectRoomRq are the same object; to hold two
                // different select-room requests at once, a caller has to construct the second one
                // itself.
                return ( msgAppSelectRoomRq ?? ( msgAppSelectRoomRq = new MsgAppSelectRoomRq() ) );
            }
        }

        public static MsgAppSelectRoomCf MsgAppSelectRoomCf
        {
            get
            {
                return ( msgAppSelectRoomCf ?? ( msgAppSelectRoomCf = new MsgAppSelectRoomCf() ) );
            }
        }

        public static MsgAppCancelSelectRoomRq MsgAppCancelSelectRoomRq
        {
            get
            {
                // Adding a message means adding a private static field and a getter shaped exactly
                // like this one, with the same field name on both sides of ?? and the type after
                // new matching the property type.
                return ( msgAppCancelSelectRoomRq ?? ( msgAppCancelSelectRoomRq = new MsgAppCancelSelectRoomRq() ) );
            }
        }

        public static MsgAppCancelSelectRoomCf MsgAppCancelSelectRoomCf
        {
            get
            {
                return ( msgAppCancelSelectRoomCf ?? ( msgAppCancelSelectRoomCf = new MsgAppCancelSelectRoomCf() ) );
            }
        }

        public static MsgAppSetNumberBeforeDisconnectNt MsgAppSetNumberBeforeDisconnectNt
        {
            get
            {
                return ( msgSetNumberBeforeDisconnectNt ?? ( msgSetNumberBeforeDisconnectNt = new MsgAppSetNumberBeforeDisconnectNt() ) );
            }
        }

        public static MsgAppSelectItemNt MsgAppSelectItemNt
        {
            get
            {
                return ( msgAppSelectItemNt ?? ( msgAppSelectItemNt = new MsgAppSelectItemNt() ) );
            }
        }

        public static MsgAppStartGameNt MsgAppStartGameNt
        {
            get
            {
                // Getting the property has no effect beyond the first allocation: it does not
                // reset, fill or send the message, so a game-start notice read here carries
                // whatever was last written into it.
                return ( msgAppStartGameNt ?? ( msgAppStartGameNt = new MsgAppStartGameNt() ) );
            }
        }

        public static MsgAppSetNumberNt MsgAppSetNumberNt
        {
            get
            {
                return ( msgAppSetNumberNt ?? ( msgAppSetNumberNt = new MsgAppSetNumberNt() ) );
            }
        }

        public static MsgAppDefenceItemUseWaitNt MsgAppDefenceItemUseWaitNt
        {
            get
            {
                return ( msgAppDefenceItemUseWaitNt ?? ( msgAppDefenceItemUseWaitNt = new MsgAppDefenceItemUseWaitNt() ) );
            }
        }

        public static MsgAppStartOffenceNt MsgAppStartOffenceNt
        {
            get
            {
                return ( msgAppStartOffenceNt ?? ( msgAppStartOffenceNt = new MsgAppStartOffenceNt() ) );
            }
        }

        public static MsgAppDefenceItemUseIn MsgAppDefenceItemUseIn
        {
            get
            {
                return ( msgAppDefenceItemUseIn ?? ( msgAppDefenceItemUseIn = new MsgAppDefenceItemUseIn() ) );
            }
        }

        public static MsgAppDefenceItemUseRe MsgAppDefenceItemUseRe
        {
            get
            {
                return ( msgAppDefenceItemUseRe ?? ( msgAppDefenceItemUseRe = new MsgAppDefenceItemUseRe() ) );
            }
        }

        public static MsgAppDefenceItemUseCf MsgAppDefenceItemUseCf
        {
            get
            {
                // The parentheses make the assignment the right operand of ??, so the value of the
                // whole expression is the newly stored object and the getter returns it in the
                // same step.
                return ( msgAppDefenceItemUseCf ?? ( msgAppDefenceItemUseCf = new MsgAppDefenceItemUseCf() ) );
            }
        }

        public static MsgAppShuffleSelNt MsgAppShuffleSelNt
        {
            get
            {
                return ( msgAppShuffleSelNt ?? ( msgAppShuffleSelNt = new MsgAppShuffleSelNt() ) );
            }
        }

        public static MsgAppChangeSelNt MsgAppChangeSelNt
        {
            get
            {
                return ( msgAppChangeSelNt ?? ( msgAppChangeSelNt = new MsgAppChangeSelNt() ) );
            }
        }

        public static MsgAppHighAndLowSelNt MsgAppHighAndLowSelNt
        {
            get
            {
                return ( msgAppHighAndLowSelNt ?? ( msgAppHighAndLowSelNt = new MsgAppHighAndLowSelNt() ) );
            }
        }

        public static MsgAppHighAndLowUseNt MsgAppHighAndLowUseNt
        {
            get
            {
                return ( msgAppHighAndLowUseNt ?? ( msgAppHighAndLowUseNt = new MsgAppHighAndLowUseNt() ) );
            }
        }

        public static MsgAppDoubleSelNt MsgAppDoubleSelNt
        {
            get
            {
                // Reading MsgAppDoubleSelNt and MsgAppDoubleUseNt in either order gives the same
                // two objects; creation order does not matter because no getter depends on another
                // field.
                return ( msgAppDoubleSelNt ?? ( msgAppDoubleSelNt = new MsgAppDoubleSelNt() ) );
            }
        }

        public static MsgAppDoubleUseNt MsgAppDoubleUseNt
        {
            get
            {
                return ( msgAppDoubleUseNt ?? ( msgAppDoubleUseNt = new MsgAppDoubleUseNt() ) );
            }
        }

        public static MsgAppDoubleOpenSelNt MsgAppDoubleOpenSelNt
        {
            get
            {
                return ( msgAppDoubleOpenSelNt ?? ( msgAppDoubleOpenSelNt = new MsgAppDoubleOpenSelNt() ) );
            }
        }

        public static MsgAppDoubleOpenUseNt MsgAppDoubleOpenUseNt
        {
            get
            {
                return ( msgAppDoubleOpenUseNt ?? ( msgAppDoubleOpenUseNt = new MsgAppDoubleOpenUseNt() ) );
            }
        }

        public static MsgAppDoubleCall1SelNt MsgAppDoubleCall1SelNt
        {
            get
            {
                // A caller that keeps the returned MsgAppDoubleCall1SelNt in a field of its own
                // still holds the shared object, and later writes made through this property show
                // up there too.
                return ( msgAppDoubleCall1SelNt ?? ( msgAppDoubleCall1SelNt = new MsgAppDoubleCall1SelNt() ) );
            }
        }

        public static MsgAppDoubleCall1UseNt MsgAppDoubleCall1UseNt
        {
            get
            {
                return ( msgAppDoubleCall1UseNt ?? ( msgAppDoubleCall1UseNt = new MsgAppDoubleCall1UseNt() ) );
            }
        }

        public static MsgAppDoubleCall2SelNt MsgAppDoubleCall2SelNt
        {
            get
            {
                return ( msgAppDoubleCall2SelNt ?? ( msgAppDoubleCall2SelNt = new MsgAppDoubleCall2SelNt() ) );
            }
        }

        public static MsgAppDoubleCall2UseNt MsgAppDoubleCall2UseNt
        {
            get
            {
                return ( msgAppDoubleCall2UseNt ?? ( msgAppDoubleCall2UseNt = new MsgAppDoubleCall2UseNt() ) );
            }
        }

        public static MsgAppTargetStartSelNt MsgAppTargetStartSelNt
        {
            get
            {
                // The class is static and not partial, so its set of messages is fixed by the
                // fields in this file and each one is reachable only through its own named
                // property; there is no lookup by name or type.
                return ( msgAppTargetStartSelNt ?? ( msgAppTargetStartSelNt = new MsgAppTargetStartSelNt() ) );
            }
        }

        public static MsgAppTargetStartUseNt MsgAppTargetStartUseNt
        {
            get
            {
                return ( msgAppTargetStartUseNt ?? ( msgAppTargetStartUseNt = new MsgAppTargetStartUseNt() ) );
            }
        }

        public static MsgAppTargetSelNt MsgAppTargetSelNt
        {
            get
            {
                return ( msgAppTargetSelNt ?? ( msgAppTargetSelNt = new MsgAppTargetSelNt() ) );
            }
        }

        public static MsgAppTargetUseNt MsgAppTargetUseNt
        {
            get
            {
                // Reading MsgAppTargetUseNt ten times allocates one object and returns it ten
                // times; without the null check each read would allocate, and writes made through
                // one read would be lost to the next.
                return ( msgAppTargetUseNt ?? ( msgAppTargetUseNt = new MsgAppTargetUseNt() ) );
            }
        }

        public static MsgAppTimeSelNt MsgAppTimeSelNt
        {
            get
            {
                return ( msgAppTimeSelNt ?? ( msgAppTimeSelNt = new MsgAppTimeSelNt() ) );
            }
        }

        public static MsgAppTimeUseNt MsgAppTimeUseNt
        {
            get
            {
                return ( msgAppTimeUseNt ?? ( msgAppTimeUseNt = new MsgAppTimeUseNt() ) );
            }
        }

        public static MsgAppCallSelNt MsgAppCallSelNt
        {
            get
            {
                return ( msgAppCallSelNt ?? ( msgAppCallSelNt = new MsgAppCallSelNt() ) );
            }
        }

        public static MsgAppChangeCpuNt MsgAppChangeCpuNt
        {
            get
            {
                return ( msgAppChangeCpuNt ?? ( msgAppChangeCpuNt = new MsgAppChangeCpuNt() ) );
            }
        }

        public static MsgAppCpuGameRq MsgAppCpuGameRq
        {
            get
            {
                return ( msgAppCpuGameRq ?? ( msgAppCpuGameRq = new MsgAppCpuGameRq() ) );
            }
        }

        public static MsgApp1StepItemSelNt MsgApp1StepItemSelNt
        {
            get
            {
                // Construction cost falls on the first read: the MsgApp1StepItemSelNt object is
                // built when game code first asks for it, not when MsgManager itself is first
                // touched, since no static constructor or field initializer creates it earlier.
                return ( msgApp1StepItemSelNt ?? ( msgApp1StepItemSelNt = new MsgApp1StepItemSelNt() ) );
            }
        }

        public static MsgApp1StepItemUseNt MsgApp1StepItemUseNt
        {
            get
            {
                return ( msgApp1StepItemUseNt ?? ( msgApp1StepItemUseNt = new MsgApp1StepItemUseNt() ) );
            }
        }

        public static MsgAppWinRq MsgAppWinRq
        {
            get
            {
                return ( msgAppWinRq ?? ( msgAppWinRq = new MsgAppWinRq() ) );
            }
        }

        public static MsgAppWinCf MsgAppWinCf
        {
            get
            {
                return ( msgAppWinCf ?? ( msgAppWinCf = new MsgAppWinCf() ) );
            }
        }

        public static MsgAppLostNt MsgAppLostNt
        {
            get
            {
                return ( msgAppLostNt ?? ( msgAppLostNt = new MsgAppLostNt() ) );
            }
        }

        public static MsgAppGiveUpRq MsgAppGiveUpRq
        {
            get
            {
                return ( msgAppGiveUpRq ?? ( msgAppGiveUpRq = new MsgAppGiveUpRq() ) );
            }
        }

        public static MsgAppGiveUpCf MsgAppGiveUpCf
        {
            get
            {
                // The property type is the concrete MsgAppGiveUpCf, the same as its field, so
                // callers reach its members directly without a cast.
                return ( msgAppGiveUpCf ?? ( msgAppGiveUpCf = new MsgAppGiveUpCf() ) );
            }
        }

        public static MsgAppGiveUpNt MsgAppGiveUpNt
        {
            get
            {
                return ( msgAppGiveUpNt ?? ( msgAppGiveUpNt = new MsgAppGiveUpNt() ) );
            }
        }

        public static MsgAppContinueRq MsgAppContinueRq
        {
            get
            {
                return ( msgAppContinueRq ?? ( msgAppContinueRq = new MsgAppContinueRq() ) );
            }
        }

        public static MsgAppContinueCf MsgAppContinueCf
        {
            get
            {
                return ( msgAppContinueCf ?? ( msgAppContinueCf = new MsgAppContinueCf() ) );
            }
        }

        public static MsgAppChangeIconRq MsgAppChangeIconRq
        {
            get
            {
                return ( msgAppChangeIconRq ?? ( msgAppChangeIconRq = new MsgAppChangeIconRq() ) );
            }
        }

        public static MsgAppChangeIconCf MsgAppChangeIconCf
        {
            get
            {
                // Each getter is a single expression with no logging or checks, so a breakpoint on
                // this line stops on every read of MsgAppChangeIconCf, the first one included.
                return ( msgAppChangeIconCf ?? ( msgAppChangeIconCf = new MsgAppChangeIconCf() ) );
            }
        }

        public static MsgAppChangeUserNameRq MsgAppChangeUserNameRq
        {
            get
            {
                return ( msgAppChangeUserNameRq ?? ( msgAppChangeUserNameRq = new MsgAppChangeUserNameRq() ) );
            }
        }

        public static MsgAppChangeUserNameCf MsgAppChangeUserNameCf
        {
            get
            {
                return ( msgAppChangeUserNameCf ?? ( msgAppChangeUserNameCf = new MsgAppChangeUserNameCf() ) );
            }
        }

        public static MsgAppGetRankingInfoRq MsgAppGetRankingInfoRq
        {
            get
            {
                return ( msgAppGetRankingInfoRq ?? ( msgAppGetRankingInfoRq = new MsgAppGetRankingInfoRq() ) );
            }
        }

        public static MsgAppGetRankingInfoCf MsgAppGetRankingInfoCf
        {
            get
            {
                return ( msgAppGetRankingInfoCf ?? ( msgAppGetRankingInfoCf = new MsgAppGetRankingInfoCf() ) );
            }
        }

        public static MsgAppBuyItemRq MsgAppBuyItemRq
        {
            get
            {
                return ( msgAppBuyItemRq ?? ( msgAppBuyItemRq = new MsgAppBuyItemRq() ) );
            }
        }

        public static MsgAppBuyItemCf MsgAppBuyItemCf
        {
            get
            {
                return ( msgAppBuyItemCf ?? ( msgAppBuyItemCf = new MsgAppBuyItemCf() ) );
            }
        }

        public static MsgAppBuyItemNt MsgAppBuyItemNt
        {
            get
            {
                return ( msgAppBuyItemNt ?? ( msgAppBuyItemNt = new MsgAppBuyItemNt() ) );
            }
        }

        public static MsgAppGetGoldRoomRankingInfoRq MsgAppGetGoldRoomRankingInfoRq
        {
            get
            {
                return ( msgAppGetGoldRoomRankingInfoRq ?? ( msgAppGetGoldRoomRankingInfoRq = new MsgAppGetGoldRoomRankingInfoRq() ) );
            }
        }

        public static MsgAppGetGoldRoomRankingInfoCf MsgAppGetGoldRoomRankingInfoCf
        {
            get
            {
                return ( msgAppGetGoldRoomRankingInfoCf ?? ( msgAppGetGoldRoomRankingInfoCf = new MsgAppGetGoldRoomRankingInfoCf() ) );
            }
        }

        public static MsgAppExceptionNt MsgAppExceptionNt
        {
            get
            {
                // Like every getter here, this one never returns null: either the stored object or
                // a freshly built one comes back, so callers need no null check on
                // MsgAppExceptionNt.
                return ( msgAppExceptionNt ?? ( msgAppExceptionNt = new MsgAppExceptionNt() ) );
            }
        }
                
        public static MsgAppIdRegistNt MsgAppIdRegistNt
        {
            get
            {
                return ( msgAppIdRegistNt ?? ( msgAppIdRegistNt = new MsgAppIdRegistNt() ) );
            }
        }

        public static MsgAppIdDeleteNt MsgAppIdDeleteNt
        {
            get
            {
                // The field is private and only this getter assigns it, so the first read here is
                // the one point where the MsgAppIdDeleteNt object comes into being.
                return ( msgAppIdDeleteNt ?? ( msgAppIdDeleteNt = new MsgAppIdDeleteNt() ) );
            }
        }

        public static MsgAppRegistIdListRq MsgAppRegistIdListRq
        {
            get
            {
                return ( msgAppRegistIdListRq ?? ( msgAppRegistIdListRq = new MsgAppRegistIdListRq() ) );
            }
        }

        public static MsgAppRegistIdListCf MsgAppRegistIdListCf
        {
            get
            {
                return ( msgAppRegistIdListCf ?? ( msgAppRegistIdListCf = new MsgAppRegistIdListCf() ) );
            }
        }
        
        public static MsgAppGetFacebookStatusRq MsgAppGetFacebookStatusRq
        {
            get
            {
                return ( msgAppGetFacebookStatusRq ?? ( msgAppGetFacebookStatusRq = new MsgAppGetFacebookStatusRq() ) );
            }
        }

        public static MsgAppGetFacebookStatusCf MsgAppGetFacebookStatusCf
        {
            get
            {
                return ( msgAppGetFacebookStatusCf ?? ( msgAppGetFacebookStatusCf = new MsgAppGetFacebookStatusCf() ) );
            }
        }

        public static MsgAppIdBattleNt MsgAppIdBattleNt
        {
            get
            {
                return ( msgAppIdBattleNt ?? ( msgAppIdBattleNt = new MsgAppIdBattleNt() ) );
            }
        }

        public static MsgAppIdBattleCancelNt MsgAppIdBattleCancelNt
        {
            get
            {
                // Reading or filling MsgAppIdBattleCancelNt leaves the MsgAppIdBattleNt object
                // untouched, since each getter touches only its own field.
                return ( msgAppIdBattleCancelNt ?? ( msgAppIdBattleCancelNt = new MsgAppIdBattleCancelNt() ) );
            }
        }

        public static MsgAppIdBattleDenialRe MsgAppIdBattleDenialRe
        {
            get
            {
                return ( msgAppIdBattleDenialRe ?? ( msgAppIdBattleDenialRe = new MsgAppIdBattleDenialRe() ) );
            }
        }

        public static MsgAppIdBattleDenialCf MsgAppIdBattleDenialCf
        {
            get
            {
                return ( msgAppIdBattleDenialCf ?? ( msgAppIdBattleDenialCf = new MsgAppIdBattleDenialCf() ) );
            }
        }

        public static MsgAppUnconfirmedRewardResultRq MsgAppConfirmedRewardResultRq
        {
            get
            {
                // The property's name says Confirmed while its type and the object built after new
                // are MsgAppUnconfirmedRewardResultRq; renaming the type means changing the
                // property type, the field type and this new expression together.
                return ( msgAppConfirmedRewardResultRq ?? ( msgAppConfirmedRewardResultRq = new MsgAppUnconfirmedRewardResultRq() ) );
            }
        }

        public static MsgAppUnconfirmedRewardResultCf MsgAppConfirmedRewardResultCf
        {
            get
            {
                return ( msgAppConfirmedRewardResultCf ?? ( msgAppConfirmedRewardResultCf = new MsgAppUnconfirmedRewardResultCf() ) );
            }
        }

        public static MsgAppIdBattleStampCt MsgAppIdBattleStampCt
        {
            get
            {
                return ( msgAppIdBattleStampCt ?? ( msgAppIdBattleStampCt = new MsgAppIdBattleStampCt() ) );
            }
        }

        public static MsgAppBuyStampRq MsgAppBuyStampRq
        {
            get
            {
                return ( msgAppBuyStampRq ?? ( msgAppBuyStampRq = new MsgAppBuyStampRq() ) );
            }
        }

        public static MsgAppBuyStampCf MsgAppBuyStampCf
        {
            get
            {
                return ( msgAppBuyStampCf ?? ( msgAppBuyStampCf = new MsgAppBuyStampCf() ) );
            }
        }

        public static MsgAppBattleSuspendNt MsgAppBattleSuspendNt
        {
            get
            {
                return ( msgAppBattleSuspendNt ?? ( msgAppBattleSuspendNt = new MsgAppBattleSuspendNt() ) );
            }
        }

        public static MsgAppBattleResumeNt MsgAppBattleResumeNt
        {
            get
            {
                return ( msgAppBattleResumeNt ?? ( msgAppBattleResumeNt = new MsgAppBattleResumeNt() ) );
            }
        }

        public static MsgAppBattleReconnectTimeoutNt MsgAppBattleReconnectTimeoutNt
        {
            get
            {
                return ( msgAppBattleReconnectTimeoutNt ?? ( msgAppBattleReconnectTimeoutNt = new MsgAppBattleReconnectTimeoutNt() ) );
            }
        }

        public static MsgAppCPUSelectCallNt MsgAppCPUSelectCallNt
        {
            get
            {
                return ( msgAppCPUSelectCallNt ?? ( msgAppCPUSelectCallNt = new MsgAppCPUSelectCallNt() ) );
            }
        }

        public static MsgAppCPUSelectItemNt MsgAppCPUSelectItemNt
        {
            get
            {
                // The CPU notices MsgAppCPUSelectCallNt, MsgAppCPUSelectItemNt and
                // MsgAppBattleCPUWinNt use the identical getter pattern; nothing in this class
                // treats them differently from the other messages.
                return ( msgAppCPUSelectItemNt ?? ( msgAppCPUSelectItemNt = new MsgAppCPUSelectItemNt() ) );
            }
        }

        public static MsgAppBattleCPUWinNt MsgAppBattleCPUWinNt
        {
            get
            {
                return ( msgAppBattleCPUWinNt ?? ( msgAppBattleCPUWinNt = new MsgAppBattleCPUWinNt() ) );
            }
        }

        public static MsgAppQuestModeNt MsgAppQuestModeNt
        {
            get
            {
                return ( msgAppQuestModeNt ?? ( msgAppQuestModeNt = new MsgAppQuestModeNt() ) );
            }
        }

        public static MsgAppPracticeDataSyncRq MsgAppPracticeDataSyncRq
        {
            get
            {
                // MsgAppPracticeDataSyncRq is created on its first read only; if it is never read
                // in a run, this class never builds an object of this type.
                return ( msgAppPracticeDataSyncRq ?? ( msgAppPracticeDataSyncRq = new MsgAppPracticeDataSyncRq() ) );
            }
        }

        public static MsgAppPracticeDataSyncCf MsgAppPracticeDataSyncCf
        {
            get
            {
                return ( msgAppPracticeDataSyncCf ?? ( msgAppPracticeDataSyncCf = new MsgAppPracticeDataSyncCf() ) );
            }
        }

        public static MsgAppPlayCycleCompleteRq MsgAppPlayCycleCompleteRq
        {
            get
            {
                return ( msgAppPlayCycleCompleteRq ?? ( msgAppPlayCycleCompleteRq = new MsgAppPlayCycleCompleteRq() ) );
            }
        }
        
        public static MsgAppPlayCycleCompleteCf MsgAppPlayCycleCompleteCf
        {
            get
            {
                // Last getter in the class; a message added after it follows the same
                // field-plus-getter pattern and becomes reachable as a MsgManager property of its
                // own name.
                return ( msgAppPlayCycleCompleteCf ?? ( msgAppPlayCycleCompleteCf = new MsgAppPlayCycleCompleteCf() ) );
            }
        }
    }
    
}

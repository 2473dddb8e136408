using System.Collections.Generic;

namespace Numer0n.Core.App
{
    /// <summary>
    /// ボーナスと称号の権利情報（ログインボーナス、対戦結果の報酬）。
    /// </summary>
    public class BonusTitleInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        public BonusTitleInfo()
        {
            this.BonusInfo = null;
            this.GetTitleInfo = null;
            this.LevelUpInfo = null;
            this.GameResultInfo = null;
        }

        /// <summary>
        /// ボーナス情報。
        /// </summary>
        public BonusInfo[] BonusInfo { get; set; }
        /// <summary>
        /// 獲得した称号の情報。
        /// </summary>
        public AcquistionTitleInfo GetTitleInfo { get; set; }
        /// <summary>
        /// レベルアップ情報。
        /// </summary>
        public LevelUpInfo LevelUpInfo { get; set; }
        /// <summary>
        /// 勝敗の結果情報。
        /// </summary>
        public GameResultInfo GameResultInfo { get; set; }

        /// <summary>
        /// ボーナス情報があるかどうか。
        /// </summary>
        public bool ExistBonusInfo
        {
            get
            {
                return this.BonusInfo != null && this.BonusInfo.Length > 0;
            }
        }
        /// <summary>
        /// 獲得した称号の情報があるかどうか。
        /// </summary>
        public bool ExistGetTitleInfo
        {
            get
            {
                return this.GetTitleInfo != null
                    && this.GetTitleInfo.GetTitleID != null
                    && this.GetTitleInfo.GetTitleID.Length > 0;
            }
        }
        /// <summary>
        /// レベルアップ情報があるかどうか。
        /// </summary>
        public bool ExistLevelUpInfo
        {
            get
            {
                return this.LevelUpInfo != null;
            }
        }
    }

    /// <summary>
    /// ボーナス情報。
    /// </summary>
    public class BonusInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        public BonusInfo()
        {
            this.Items = new List<ItemInfo>();
        }

        /// <summary>
        /// ボーナス種別。
        /// </summary>
        public string BonusClass { get; set; }
        /// <summary>
        /// ボーナスID（"000201"：レベルアップ報酬、"000202"：称号報酬 など）。
        /// </summary>
        public string BonusID { get; set; }
        /// <summary>
        /// 獲得アイテム。
        /// </summary>
        public List<ItemInfo> Items { get; private set; }
    }

    /// <summary>
    /// レベルアップ情報。
    /// </summary>
    public class LevelUpInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        public LevelUpInfo()
        {
            this.Items = new List<ItemInfo>();
        }

        /// <summary>
        /// レベルアップ後のレベル。
        /// </summary>
        public int AfterLevel { get; set; }
        /// <summary>
        /// レベルアップ報酬のアイテム。
        /// </summary>
        public List<ItemInfo> Items { get; private set; }
    }

    /// <summary>
    /// 獲得した称号の情報。
    /// </summary>
    public class AcquistionTitleInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        public AcquistionTitleInfo()
        {
            this.GetTitleID = new string[0];
            this.Items = new List<ItemInfo>();
        }

        /// <summary>
        /// 獲得した称号のID（"1" から始まる称号番号）。
        /// </summary>
        public string[] GetTitleID { get; set; }
        /// <summary>
        /// 称号獲得報酬のアイテム。
        /// </summary>
        public List<ItemInfo> Items { get; private set; }
    }
}

/*
 * A game setting table with a lookup that reads the setting enabled at the system's current time
 * as an integer, falling back to a default the caller supplies.
 */
namespace Numer0n.Core.Ms
{
    public class MsGameSetting : MsBase<MsGameSettingItem>
    {
        public MsGameSetting()
        {
        }

        /// <summary>
        /// int型の設定値を検索
        /// </summary>
        /// <param name="intDefaultValue">検索値が変換情報がなかった場合のデフォルト値</param>
        public int GetIntValue(string strSettingID, int intDefaultValue)
        {
            var lst = this.GetEnalbeList(Numer0nSystem.Instance.DateTime);
            // Matches on SettingID alone, so if two categories share an ID, the first enabled row
            // in list order wins. A missing row, or a Value such as "abc", returns the default.
            var item = lst.Find(ele => string.Equals(strSettingID, ele.SettingID));
            if (item == null)
            {
                return intDefaultValue;
            }

            int ret;
            if (!int.TryParse(item.Value, out ret))
            {
                ret = intDefaultValue;
            }
            return ret;
        }

    }
}

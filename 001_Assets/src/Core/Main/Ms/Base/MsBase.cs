/*
 * A generic master table: a list of items, plus a query for the items enabled at a given time.
 * Which query steps apply depends on the interfaces the item type implements, checked by interface
 * name at run time. The steps run in this order: date filter, one winner per priority key,
 * ascending sort.
 */
using System;
using System.Collections.Generic;

namespace Numer0n.Core.Ms
{
    public class MsBase<T> where T : IMsBaseItem
    {
        public MsBase()
        {
            Items = new List<T>();
        }

        public List<T> Items { get; private set; }

        /// <summary>
        /// Item内のインターフェイスで指定した項目で取得を行う
        /// IMsBaseItem IMsDateItem
        /// </summary>
        public List<T> GetEnalbeList(DateTime dtm)
        {
            // For item types without IMsDateItem, the result starts as Items itself rather than a
            // copy.
            var ret = Items;
            if (typeof(T).GetInterface(typeof(IMsDateItem).Name) != null)
            {
                ret = Items.FindAll(ele =>
                {
                    var item = (IMsDateItem)ele;
                    // Start is inclusive and end is exclusive, so an item whose EndDate equals dtm
                    // is already excluded.
                    if (item.StartDate <= dtm && dtm < item.EndDate)
                    {
                        return true;
                    }
                    return false;
                });
            }
            if (typeof(T).GetInterface(typeof(IMsPriorityItem).Name) != null)
            {
                var result = new List<T>();
                foreach (var ele in ret)
                {
                    var item = (IMsPriorityItem)ele;
                    var chk = (IMsPriorityItem)result.Find(ele2 =>
                    {
                        return ((IMsPriorityItem)ele2).PriorityKey.Equals(item.PriorityKey);
                    });
                    if (chk == null)
                    {
                        result.Add((T)item);
                        continue;
                    }
                    // Only a strictly greater priority wins, and the winner moves to the end of
                    // the result. Example: three rows with the same key and priorities 1, 3, 3
                    // keep the first 3.
                    if (item.Priority > chk.Priority)
                    {
                        result.Remove((T)chk);
                        result.Add((T)item);
                    }
                }
                ret = result;
            }
            if (typeof(T).GetInterface(typeof(IMsSortItem).Name) != null)
            {
                // Sorts ascending by Sort. List.Sort is unstable, so items with equal Sort may
                // come back in any order.
                ret.Sort(delegate (T x, T y)
                {
                    var xx = (IMsSortItem)x;
                    var yy = (IMsSortItem)y;
                    return xx.Sort - yy.Sort;
                });
            }
            return ret;
        }

        public T[] GetEnable(DateTime dtm)
        {
            return GetEnalbeList(dtm).ToArray();
        }
    }
}

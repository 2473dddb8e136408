/*
 * Holds CPU opponent settings and picks a CPU type from 1 to 6 for a given user level. CPUType is
 * a settings holder whose constructor turns every item flag off and sets Offence and Defence to 0.
 * CPUTypeInfo.GetCPUType finds the UserLevelSegments row that contains the level. It then draws a
 * number from 1 to 100 and walks that row of segmentProbilityLimit as cumulative bands to choose
 * the type.
 */
using System;
using UnityEngine;

namespace Numer0n.Core.App
{
    /// <summary>
    /// CPUプレイヤーの種別 : 1～6
    /// </summary>
    public class CPUType
    {
        /// <summary>
        /// Type is not assigned here, so it keeps the int default of 0 until a caller sets it.
        /// </summary>
        public CPUType()
        {
            Change = false;
            HighLow = false;
            Shuffle = false;
            Slash = false;
            Target = false;
            Double = false;
            Offence = 0;
            Defence = 0;
        }

        public int Type { get; set; }

        public int Offence { get; set; }

        public int Defence { get; set; }

        public bool Slash { get; set; }

        public bool HighLow { get; set; }

        public bool Double { get; set; }

        public bool Target { get; set; }

        public bool Shuffle { get; set; }

        public bool Change { get; set; }
    }

    /// <summary>
    /// CPUタイプの情報
    /// </summary>
    public class CPUTypeInfo
    {
        /// <summary>
        /// Rows follow the six UserLevelSegments ranges, and column i belongs to returned type i +
        /// 1. Every row sums to 100, so each entry is the percent chance of that type, and a 0
        /// entry can never be chosen.
        /// </summary>
        private int[,] segmentProbilityLimit = new int[6,6]{
                                                    { 50, 50, 0, 0, 0, 0},
                                                    { 30, 40, 20, 10, 0, 0},
                                                    { 5, 10, 30, 50 , 5, 0},
                                                    { 0, 5, 20, 60, 10, 5},
                                                    { 0, 0, 10, 40, 40, 10},
                                                    { 0, 0, 10, 20, 30, 40}
                                                    };
        // ユーザーレベルのセグメント
        public int[,] UserLevelSegments = {{1, 5}, {6, 10}, {11, 20}, {21, 35}, {36, 50}, {51, 100}};

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CPUTypeInfo()
        {

        }

        /// <summary>
        /// CPUタイプを取得する
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetCPUType(int level)
        {          
            System.Random rand = new System.Random();
            // Random.Next excludes its upper bound, so the draw runs from 1 to 100 inclusive and
            // matches the row totals.
            int randVal = rand.Next(1, 100 + 1);
            UnityEngine.Debug.Log("randVal = " + randVal);
            
            // 自分のレベルがどのセグメントに入っているのか
            int in_segment = 0;
            // A level outside every range, such as 0 or 101, matches nothing and keeps in_segment
            // at 0, so it uses the first row.
            for(int i = 0; i < 6; i++)
            {
                if(UserLevelSegments[i, 0] <= level && UserLevelSegments[i, 1] >= level)
                {
                    in_segment = i;
                    break;
                }
            }

            // セグメントを見つける
            int lower = 0; // 下限
            int seg = 1; // セグメント
            for(int i = 0; i < 6; i++)
            {
                // Example: level 8 falls in {6, 10}, giving row {30, 40, 20, 10, 0, 0}. A draw of
                // 75 misses 1–30 and 31–70, lands in 71–90, and returns 3.
                if(lower < randVal && randVal <= (lower + segmentProbilityLimit[in_segment, i]))
                {
                    seg = i + 1;
                    break;
                }
                lower += segmentProbilityLimit[in_segment, i];
            }

            return seg;
        }
    }
}

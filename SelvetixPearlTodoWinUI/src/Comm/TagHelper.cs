/*
 * Supplies the preset review-time choices as a new list on each call, so callers may change it
 * freely. Each entry is a two-element array with the display label first and its code string
 * second. TAG_HIDE_COLOR is a shared static colour.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Selvetix.PearlTodo.WinUI.Comm
{
    sealed class TagHelper
    {
        internal static Color TAG_HIDE_COLOR = Color.DarkGray;

        /// <summary>
        /// 获得统计时间
        /// </summary>
        internal IList<string[]> GetReviewTime()
        {
            List<string[]> ls = new List<string[]> { 
                new string [] {"今天","R:0d+0d"}, 
                new string [] {"昨天","R:-1d+-1d"},
                new string [] {"前天","R:-2d+-2d"}, 
                new string [] {"前昨今","R:-2d+0d"}, 
                new string [] {"本周","R:0w+0w"}, 
                new string [] {"上周","R:-1w+-1w"}, 
                new string [] {"本月","R:0M+0M"}, 
                new string [] {"上月","R:-1M+-1M"}, 
                new string [] {"本年","R:0y+0y"}, 
                new string [] {"去年","R:-1y+-1y"}
            };
            return ls;
        }
    }
}

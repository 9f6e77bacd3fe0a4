/*
 * Describes one toolbar button or desktop-window entry: what it lists (Type and Factor), its shown
 * Text and, for windows, a DeskWinPara with position, size, visibility and background colour. Two
 * entries are equal when Type and Factor match, which ConfigSys uses to spot duplicates.
 * DeskWinPara turns itself into, and back from, a '*'-separated string that ConfigSys embeds in
 * its stored settings.
 */
using System;
using Selvetix.PearlTodo.Entity;
using System.Drawing;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// 右侧Tool窗对象
    /// </summary>
    public sealed class ToolBtnDeskWinConfig
    {
        private emEventDisType _type;
        private string _factor;
        private string _text;
        private DeskWinPara _deskWinProp;

        /// <summary>
        /// 条目类型
        /// </summary>
        public emEventDisType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// 条目要素名称
        /// </summary>
        public string Factor
        {
            get
            {
                return _factor;
            }
            set
            {
                _factor = value;
            }
        }

        /// <summary>
        /// 条目显示名称
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        /// <summary>
        /// 最小窗口属性
        /// </summary>
        public DeskWinPara DeskWinProp
        {
            get
            {
                return _deskWinProp;
            }
            set
            {
                _deskWinProp = value;
            }
        }

        public class DeskWinPara
        {
            /// <summary>
            /// True when the window is hidden; stored as "0" in the string form and "1" when shown.
            /// </summary>
            public bool hide;
            public int x=500; 
            public int y=100; 
            public int w=230; 
            public int h=300;
            public Color backColor = Color.FromArgb(234, 234  , 234);

            public DeskWinPara()
            {
            }

            /// <summary>
            /// An empty string keeps the field defaults. Otherwise six '*' fields are read in
            /// order: x, y, width, height, the hide flag and an R'G'B colour, as in
            /// "500*100*230*300*1*234'234'234". A missing or non-numeric field throws.
            /// </summary>
            public DeskWinPara(string s)
            {
                if (s == string.Empty)
                {
                    return;
                }
                string[] ss = s.Split('*');
                x = int.Parse(ss[0]);
                y = int.Parse(ss[1]);
                w = int.Parse(ss[2]);
                h = int.Parse(ss[3]);
                hide = ss[4] == "0";
                string[] bc = ss[5].Split('\'');
                backColor = Color.FromArgb(int.Parse(bc[0]), int.Parse(bc[1]), int.Parse(bc[2]));
            }

            public override string ToString()
            {
                // Inverse of the string constructor; alpha is not written, so the colour reads
                // back fully opaque.
                return x.ToString() + "*" + y.ToString() + "*" + w.ToString() + "*" + h.ToString() + "*" + (hide ? "0" : "1") + "*" + backColor.R.ToString() + "'" + backColor.G.ToString() + "'" + backColor.B.ToString() ;
            }
        }

        /// <summary>
        /// 是否相同
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            ToolBtnDeskWinConfig t = (ToolBtnDeskWinConfig)obj;
            // Text and DeskWinProp are ignored, so two entries with the same type and factor but
            // different captions are equal.
            return Type == t.Type && Factor == t.Factor;
        }

        /// <summary>
        /// HashCode一样
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Built from the same two fields as Equals, so equal entries share a hash code.
            return Type.GetHashCode() + Factor.GetHashCode() ;
        }
    }
}

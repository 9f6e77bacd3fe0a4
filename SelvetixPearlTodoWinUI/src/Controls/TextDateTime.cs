/*
 * A date-and-time text box that keeps its text in the fixed form yyyy-MM-dd HH:mm and lets the
 * user edit one field at a time instead of typing freely. The text is mirrored in dateArr, which
 * holds five strings for year, month, day, hour and minute. Key, mouse and wheel handlers find the
 * field under the caret with GetCurLocation, change the matching dateArr entry, rebuild the text
 * and reselect that field with SetSelection. Value parses the text on every read, while its setter
 * clamps, formats, refills dateArr and raises ValueChanged; leaving the control pushes the edited
 * text back through that setter.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    public sealed class TextDateTime : TextBox
    {
        //私有：
        const string dateFormatStr = "yyyy-MM-dd HH:mm";
        private System.ComponentModel.IContainer components;
        private ToolTip toolTip1;

        /// <summary>
        /// Field texts indexed from 0 (year) to 4 (minute); while typing, an entry may hold a
        /// partial value left-padded with spaces, such as "  20" or " 1", until
        /// SetTextFromDateArrPadLeft completes it.
        /// </summary>
        private string[] dateArr = new string[] { "","","","","" };
        /// <summary>
        /// Holds the last value assigned through the setter; the getter overwrites it from Text,
        /// and the setter compares against it to skip unchanged assignments.
        /// </summary>
        private DateTime? _value = null;
        /// <summary>
        /// These bounds clamp values in the Value setter and limit and wrap the year in typing,
        /// stepping and Home/End; changing them does not re-clamp a value already shown.
        /// </summary>
        private DateTime maxDate = DateTime.MaxValue;
        private DateTime minDate = DateTime.MinValue;
        /// <summary>
        /// When false, a null assignment becomes DateTime.Now and the Delete key changes nothing.
        /// </summary>
        private bool allowNull = true;
        /// <summary>
        /// The numeric values 1 to 5 follow the field order, which SetSelectionMove relies on when
        /// it steps by adding or subtracting one.
        /// </summary>
        enum emCurLocation { noCur = 0, year, month, day, hour, minute }//光标位置

        //公开：
        //1.属性
        /// <summary>
        /// 值
        /// </summary>
        public DateTime? Value
        {
            // Reparses the text on every read rather than trusting _value, so edits made through
            // dateArr (typing, wheel, Home/End) show up here; empty, blank or unparsable text gives
            // null and is left as it is.
            get
            {
                if (this.Text.Trim() == string.Empty)
                    _value = null;
                else
                {
                    DateTime dtTemp;
                    if (DateTime.TryParse(this.Text.Trim(), out dtTemp))
                        _value = dtTemp;
                    else
                        _value = null;
                }
                return _value;
            }
            set
            {
                // An equal value that the text already shows returns early, so no ValueChanged is
                // raised and the text is not reformatted.
                if (_value == value && this.Text == (value == null ? "" : value.Value.ToString(dateFormatStr)))
                    return;

                if (value == null && !allowNull) value = DateTime.Now;
                if (value == null)
                {
                    this.Text = "";
                    toolTip1.SetToolTip(this, "");
                }
                else
                {
                    // Out-of-range values are clamped; for example, with MaxDate 2030-12-31 00:00,
                    // assigning 2031-05-01 shows 2030-12-31 00:00.
                    if (value > maxDate)
                        value = maxDate;
                    else if (value < minDate)
                        value = minDate;
                    // Seconds and smaller parts are left out of the text, so the next get returns
                    // the time truncated to the minute.
                    this.Text = value.Value.ToString(dateFormatStr);

                    if (allowNull)
                        toolTip1.SetToolTip(this, "Del 删除");
                }

                //类内部值设置完成
                GetTextToDateArr();
                // dateArr has already been refreshed from the new text, so both agree by the time
                // ValueChanged handlers run.
                _value = value;
                
                //自定义的ValueChanged事件
                if (ValueChanged != null)
                    ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// 最大日期
        /// </summary>
        public DateTime MaxDate
        {
            get { return maxDate; }
            set { maxDate = value; }
        }
        /// <summary>
        /// 最小日期
        /// </summary>
        public DateTime MinDate
        {
            get { return minDate; }
            set { minDate = value; }
        }
        /// <summary>
        /// 允许为空（默认允许）
        /// </summary>
        public bool AllowNull
        {
            get { return allowNull; }
            set { allowNull = value; }
        }


        //2.构造函数
        //初始化基础属性
        public TextDateTime()
        {
            BorderStyle = BorderStyle.None;
            Cursor = Cursors.Default;
            // toolTip1 must exist before any Value assignment because the setter uses it; the
            // empty ContextMenu replaces the TextBox's default menu, so no paste or cut command is
            // offered.
            ContextMenu = new ContextMenu();
            toolTip1 = new ToolTip();
        }

        //4.私有方法

        emCurLocation GetCurLocation()
        {
            // Without focus the caret position means nothing, so noCur is returned and
            // SetSelection only clears the selection.
            if (!Focused) return emCurLocation.noCur;

            // Boundaries follow the separators in yyyy-MM-dd HH:mm: positions 0-4 are year
            // (including just after its last digit), 5-7 month, 8-10 day, 11-13 hour and 14 onward
            // minute; for example, a caret at 9 gives day.
            int cur = SelectionStart;
            if (cur < 5)
                return emCurLocation.year;
            else if (cur < 8)
                return emCurLocation.month;
            else if (cur < 11)
                return emCurLocation.day;
            else if (cur < 14)
                return emCurLocation.hour;
            else
                return emCurLocation.minute;
        }
        /// <summary>
        /// Selects one field at its fixed offset: year at 0 with length 4, and the others with
        /// length 2 at 5, 8, 11 and 14.
        /// </summary>
        void SetSelection(emCurLocation curLoca)
        {
            switch (curLoca)
            {
                case emCurLocation.year:
                    this.SelectionStart = 0;
                    this.SelectionLength = 4;
                    break;
                case emCurLocation.month:
                    this.SelectionStart = 5;
                    this.SelectionLength = 2;
                    break;
                case emCurLocation.day:
                    this.SelectionStart = 8;
                    this.SelectionLength = 2;
                    break;
                case emCurLocation.hour:
                    this.SelectionStart = 11;
                    this.SelectionLength = 2;
                    break;
                case emCurLocation.minute:
                    this.SelectionStart = 14;
                    this.SelectionLength = 2;
                    break;
                case emCurLocation.noCur:
                    this.SelectionLength = 0;
                    break;
            }
        }
        //隐藏光标
        [DllImport("user32", EntryPoint = "HideCaret")]
        static extern bool HideCaret(IntPtr hWnd);

        protected override void WndProc(ref Message m)
        {
            //禁止双击
            const int WM_LBUTTONDBLCLK = 0x0203;
            // Double-clicks are swallowed so the TextBox's word selection cannot replace the
            // single-field selection.
            if (m.Msg == WM_LBUTTONDBLCLK)
                return;

            base.WndProc(ref m);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The caret is hidden after each press so only the selected field stands out.
            HideCaret(this.Handle);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Reading Value reparses the text; nothing is adjusted when it is empty or unparsable.
            if (!this.Value.HasValue) return;

            // The field under the click is read before the text is rewritten, because assigning
            // Text moves the caret; SetSelection then selects that field again. The rewrite also
            // completes any partially typed field.
            emCurLocation eclTemp = GetCurLocation();
            SetTextFromDateArrPadLeft();
            SetSelection(eclTemp);
        }

        protected override void OnEnter(EventArgs e)
        {
            // An empty box is filled with the current time on entry, so every later handler works
            // on a full text; the year field is selected first.
            if (!this.Value.HasValue)
                Value = DateTime.Now;
            this.SelectionStart = 0;
            this.SelectionLength = 4;
            base.OnEnter(e);
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+V is swallowed so pasted text cannot break the fixed layout.
            if (keyData == (Keys.Control | Keys.V))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        bool IsNum(KeyEventArgs e)
        {
            // Key codes 48-57 are the top-row digits and 96-105 are the numeric keypad digits.
            return ((int)e.KeyCode >= 48 && (int)e.KeyCode <= 57) ||
                                ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            //允许的按键：
            //1.只允许alt键
            if (e.Modifiers == Keys.Alt)
                return;
            //2.只允许shift键
            if (e.Modifiers == Keys.Shift)
            {
                // Any Shift combination is discarded, while Alt combinations above return without
                // handling or suppression.
                e.SuppressKeyPress = true;
                return;
            }
            //3.只允许Home End Left Right Up Down Return Del F4
            //并且允许键盘数字
            if (!IsNum(e))
            {
                //Home=36, End=35, Left = 37, Up = 38, Right = 39, Down = 40
                if ((int)e.KeyCode < 35 || (int)e.KeyCode > 40)
                {
                    //加号条
                    //107 	NumPadAdd   +号键（小键盘）
                    //109 	NumPadSubtract   -号键（小键盘）
                    //106 	NumPadMultiply   *号键（小键盘）
                    //111 	NumPadDivide   /号键（小键盘）
                    //110 	NumPadDecimal   .号键（小键盘）
                    if ((int)e.KeyCode < 107 || (int)e.KeyCode > 111)
                    {
                        //186 	OemSemicolon   ;号键（主键盘）,187+ :
                        //188 	Oemcomma   ,号键（主键盘） <
                        //189 	OemMinus   -号键（主键盘）_  
                        //190 	OemPeriod   .号键（主键盘）>
                        //191 	OemQuestion   ？号键（主键盘） /
                        if (e.KeyValue < 187 || e.KeyValue > 191)
                        {
                            // Past this point a non-digit key is suppressed unless it is Home,
                            // End, an arrow, a keypad operator (107-111), an OEM punctuation key
                            // (187-191), Return, Delete or F4.
                            if (e.KeyCode != Keys.Return
                                && e.KeyCode != Keys.Delete && e.KeyCode != Keys.F4)
                            {
                                e.SuppressKeyPress = true;/*禁止按键*/
                                return;
                            }
                        }
                    }
                }
            }

            //移动
            if (e.KeyValue >= 187 && e.KeyValue <= 191 || e.KeyValue == 111)
            {
                // Punctuation keys and the keypad slash act as field separators and jump to the
                // next field like Right; for example, typing "-" after the year moves to the
                // month.
                SetSelectionMove(false);
                e.SuppressKeyPress = true;
                return;
            }

            //处理按键
            base.OnKeyDown(e);
            // Handled keys are suppressed so the TextBox does not insert or move text itself;
            // digits reach the default branch unsuppressed so OnKeyPress still receives them.
            bool isSuppress = true;
            switch (e.KeyCode)
            {
                case Keys.Down:
                case Keys.Subtract:
                    SetAdd(false);
                    break;
                case Keys.Up:
                case Keys.Add:
                    SetAdd(true);
                    break;
                case Keys.Left:
                    SetSelectionMove(true);
                    break;
                case Keys.Right:
                case Keys.Decimal:
                    SetSelectionMove(false);
                    break;
                case Keys.Home:
                    SetHomeEnd(true);
                    break;
                case Keys.End:
                    SetHomeEnd(false);
                    break;
                case Keys.Delete:
                    // Delete clears only when nulls are allowed; otherwise the key is suppressed
                    // and nothing changes.
                    if (allowNull)
                        Value = null;
                    break;
                case Keys.Enter:
                    // Enter is passed to Common.ToNextControl and, unlike the other handled keys,
                    // is not suppressed.
                    Common.ToNextControl(this, true);
                    isSuppress = false;
                    break;
                case Keys.F4:
                    if (F4KeyDown != null)
                        F4KeyDown(this, new EventArgs());
                    break;
                default:
                    isSuppress = false;
                    break;
            }
            e.SuppressKeyPress = isSuppress;
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            //数字
            if (!Char.IsDigit(e.KeyChar))
            {
                return;
            }
            //许可输入的数字
            e.Handled = true;
            // Digits are marked handled so the TextBox inserts nothing, and SetKeyNum writes them
            // into the field under the caret instead; other characters fall through unchanged.
            SetKeyNum(e.KeyChar.ToString());
        }

        /// <summary>
        /// Year digits build up from the right. From an empty year, typing 2, 0, 2, 4 gives "   2",
        /// "  20", " 202" and then "2024". The full year is checked as a whole date and against the
        /// Min/MaxDate years, and it is replaced by the current year if either check fails. A digit
        /// typed into a full year starts over, so typing 5 into "2024" gives "   5".
        /// </summary>
        void SetKeyNum(string c)
        {
            int temp;
            emCurLocation eclTemp = GetCurLocation();
            switch (eclTemp)
            {
                case emCurLocation.year:
                    string str0 = dateArr[0].Trim();
                    int le = str0.Length;//添加之前的长度（3或者1）
                    if (le < 3)//可以递补
                    {
                        dateArr[0] = (str0 + c).PadLeft(4);
                    }
                    else if (le == 3)//可以递补（已是完整的4的长度）
                    {
                        dateArr[0] = str0 + c;
                        //dateArr[0]*dateArr[1]*dateArr[2]是否构成日期
                        if (!TryDateArrIsDate())
                            dateArr[0] = DateTime.Now.Year.ToString();
                        //dateArr[0]是否属于取值范围
                        temp = Int32.Parse((str0 + c).Trim());
                        if (temp > maxDate.Year || temp < minDate.Year)
                            dateArr[0] = DateTime.Now.Year.ToString();
                    }
                    else//不能递补
                    {
                        dateArr[0] = c.PadLeft(4);
                    }
                    break;
                case emCurLocation.month:
                    SetKeyNum2Bit(c,1);
                    break;
                case emCurLocation.day:
                    SetKeyNum2Bit(c, 2);
                    break;
                case emCurLocation.hour:
                    SetKeyNum2Bit(c, 3);
                    break;
                case emCurLocation.minute:
                    SetKeyNum2Bit(c, 4);
                    break;
            }

            // The text is rebuilt without padding, so partial fields stay space-padded and the
            // same field is reselected for the next digit.
            SetTextFromDateArr();
            SetSelection(eclTemp);
        }
        /// <summary>
        /// Two-digit fields work the same way: typing 1 then 2 into month "05" gives " 1" and then
        /// "12". A second digit that makes no valid date, such as 34 for a month, resets the field
        /// to the current month, day, hour or minute with a leading zero.
        /// </summary>
        void SetKeyNum2Bit(string c, int dateArrIdx)
        {
            string strTemp = dateArr[dateArrIdx].Trim();
            int le = strTemp.Length;//添加之前的长度（1或者0）
            if (le < 1)//可以递补
            {
                dateArr[dateArrIdx] = c.PadLeft(2);
            }
            else if (le == 1)//可以递补（已是完整的2的长度）
            {
                dateArr[dateArrIdx] = strTemp + c;
                //dateArr[0]*dateArr[1]*dateArr[2]是否构成日期
                if (!TryDateArrIsDate())
                    dateArr[dateArrIdx] =
                        (dateArrIdx == 1 ? DateTime.Now.Month : (dateArrIdx == 2 ? DateTime.Now.Day : 
                        (dateArrIdx == 3?DateTime.Now.Hour:DateTime.Now.Minute)))
                        .ToString().PadLeft(2, '0');
            }
            else//不能递补
            {
                dateArr[dateArrIdx] = c.PadLeft(2);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // Leaving completes partly typed fields and commits the text through the Value setter,
            // which clamps and reformats it and may raise ValueChanged; text that does not parse
            // becomes null, or the current time when nulls are not allowed.
            base.OnLeave(e);
            if (this.Text.Trim() != string.Empty)
                SetTextFromDateArrPadLeft();
            DateTime dtTemp;
            if (DateTime.TryParse(this.Text.Trim(), out dtTemp))
                Value = dtTemp;
            else
                Value = null;
        }

        //dataArr操作
        void GetTextToDateArr()
        {
            // Non-empty text is expected in the full 16-character form, with year at 0, month at
            // 5, day at 8, hour at 11 and minute at 14.
            string strTemp = this.Text;
            if (strTemp.Trim() == string.Empty)
            {
                for(int i=0;i<5;i++)
                {
                    dateArr[i] = "";
                }
                return;
            }
            dateArr[0] = strTemp.Substring(0,4);
            dateArr[1] = strTemp.Substring(5, 2);
            dateArr[2] = strTemp.Substring(8, 2);
            dateArr[3] = strTemp.Substring(11, 2);
            dateArr[4] = strTemp.Substring(14, 2);
        }
        void SetTextFromDateArr()
        {
            this.Text = dateArr[0] + "-" + dateArr[1] + "-" + dateArr[2] + " " + dateArr[3] + ":" + dateArr[4];
        }
        void SetTextFromDateArrPadLeft()
        {
            // A short year is completed from the current year's leading digits, so in 2024 a typed
            // "5" becomes 2025 and "31" becomes 2031; the other fields are zero-padded, so " 7"
            // becomes "07".
            string str0 = dateArr[0].Trim();
            switch (str0.Length)
            {
                case 0:
                    dateArr[0] = DateTime.Now.Year.ToString();
                    break;
                case 1:
                    dateArr[0] = DateTime.Now.Year.ToString().Substring(0, 3) + str0;
                    break;
                case 2:
                    dateArr[0] = DateTime.Now.Year.ToString().Substring(0, 2) + str0;
                    break;
                case 3:
                    dateArr[0] = DateTime.Now.Year.ToString().Substring(0, 1) + str0;
                    break;
            }
            for (int i = 1; i < 5; i++)
            {
                dateArr[i] = dateArr[i].Trim().PadLeft(2, '0');
            }
            this.Text = dateArr[0] + "-" + dateArr[1] + "-" + dateArr[2] + " "
                                + dateArr[3] + ":" + dateArr[4];
        }
        bool TryDateArrIsDate()
        {
            DateTime dtTemp;
            // Builds the text with any space padding intact and reports only whether
            // DateTime.TryParse accepts it.
            return DateTime.TryParse(dateArr[0] + "-" + dateArr[1] + "-" + dateArr[2] + " "
                                + dateArr[3] + ":" + dateArr[4], out dtTemp);
        }

        void SetAdd(bool isAdd)
        {
            // Changes apply to the field under the caret and wrap around instead of stopping;
            // Value is read here only to require a parsable text.
            if (!Value.HasValue) return;

            emCurLocation eclTemp = GetCurLocation();
            int temp;
            switch (eclTemp)
            {
                case emCurLocation.year:
                    temp = Int32.Parse(dateArr[0].Trim());
                    temp = isAdd ? temp + 1 : temp - 1;
                    // Years wrap across the bounds, so stepping up past MaxDate's year lands on
                    // MinDate's year, and stepping down below MinDate's year lands on MaxDate's
                    // year.
                    if (temp > maxDate.Year)
                        temp = minDate.Year;
                    else if (temp < minDate.Year)
                        temp = maxDate.Year;
                    dateArr[0] = temp.ToString().PadLeft(4, '0');
                    break;
                case emCurLocation.month:
                    temp = Int32.Parse(dateArr[1].Trim());
                    temp = isAdd ? temp + 1 : temp - 1;
                    if (temp > 12)
                        temp = 1;
                    else if (temp < 1)
                        temp = 12;
                    dateArr[1] = temp.ToString();
                    break;
                case emCurLocation.day:
                    temp = Int32.Parse(dateArr[2].Trim());
                    temp = isAdd ? temp + 1 : temp - 1;
                    // The day range comes from the year and month fields; February 2024 gives 29,
                    // so day 29 stepped up becomes 1.
                    int dim = DateTime.DaysInMonth(Int32.Parse(dateArr[0].Trim()), Int32.Parse(dateArr[1].Trim()));
                    if (temp > dim)
                        temp = 1;
                    else if (temp < 1)
                        temp = dim;
                    dateArr[2] = temp.ToString();
                    break;
                case emCurLocation.hour:
                    temp = Int32.Parse(dateArr[3].Trim());
                    temp = isAdd ? temp + 1 : temp - 1;
                    if (temp > 23)
                        temp = 00;
                    else if (temp < 0)
                        temp = 23;
                    dateArr[3] = temp.ToString();
                    break;
                case emCurLocation.minute:
                    temp = Int32.Parse(dateArr[4].Trim());
                    temp = isAdd ? temp + 1 : temp - 1;
                    if (temp > 59)
                        temp = 00;
                    else if (temp < 0)
                        temp = 59;
                    dateArr[4] = temp.ToString();
                    break;
            }
            // A day past the end of the new month or year, such as 31 in April, becomes its last day.
            int dimNew = DateTime.DaysInMonth(Int32.Parse(dateArr[0].Trim()), Int32.Parse(dateArr[1].Trim()));
            if (Int32.Parse(dateArr[2].Trim()) > dimNew) dateArr[2] = dimNew.ToString();

            // Padding restores two-digit fields, so minute 59 stepped up becomes 0 and is shown as
            // "00".
            SetTextFromDateArrPadLeft();
            SetSelection(eclTemp);
            // ValueChanged is raised directly without going through the setter; _value is not
            // updated, but the Value getter reparses the new text.
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        void SetHomeEnd(bool isHome)
        {
            if (!Value.HasValue) return;

            emCurLocation eclTemp = GetCurLocation();
            switch (eclTemp)
            {
                case emCurLocation.year:
                    // Home sets the field to its lowest value and End to its highest, taking the
                    // year from MinDate/MaxDate and the last day from the current year and month
                    // fields.
                    dateArr[0] = (isHome ?
                        minDate.Year.ToString() : maxDate.Year.ToString()).PadLeft(4, '0');
                    break;
                case emCurLocation.month:
                    dateArr[1] = isHome ? "1" : "12";
                    break;
                case emCurLocation.day:
                    dateArr[2] = isHome ? "1" : DateTime.DaysInMonth(
                        Int32.Parse(dateArr[0].Trim()), Int32.Parse(dateArr[1].Trim())).ToString();
                    break;
                case emCurLocation.hour:
                    dateArr[3] = isHome ? "0" : "23";
                    break;
                case emCurLocation.minute:
                    dateArr[4] = isHome ? "0" : "59";
                    break;
            }
            int dimNew = DateTime.DaysInMonth(Int32.Parse(dateArr[0].Trim()), Int32.Parse(dateArr[1].Trim()));
            if (Int32.Parse(dateArr[2].Trim()) > dimNew) dateArr[2] = dimNew.ToString();
            SetTextFromDateArrPadLeft();
            SetSelection(eclTemp);
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }
        void SetSelectionMove(bool isBack)
        {
            if (!this.Value.HasValue)
                return;

            // Without focus GetCurLocation returns noCur (0), so Right selects the year and Left
            // wraps to the minute; from the minute, Right wraps back to the year.
            int cur = (int)GetCurLocation();
            int curNew = isBack ? cur - 1 : cur + 1;
            if (curNew < 1) curNew = 5;
            if (curNew > 5) curNew = 1;

            SetTextFromDateArrPadLeft();
            SetSelection((emCurLocation)curNew);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel event makes one step whatever the size of the delta; a positive delta
            // increases the field.
            SetAdd( e.Delta > 0 );
        }



        //UI采用VS编辑器编写
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }

        //事件
        /// <summary>
        /// 自定义的值变更事件
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// F4键按下
        /// </summary>
        public event EventHandler F4KeyDown;
    }
}

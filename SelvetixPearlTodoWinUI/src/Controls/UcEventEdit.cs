/*
 * Loads an existing task into the child editors or seeds a new one, then builds an Event back from
 * what the user entered. ValidInput is meant to run before GetSetEvent: it rejects an empty title,
 * a start not before the end, reminders that need a missing start, and a repeat rule without an
 * end time. Both date pickers and the reminder and repeat selectors share change handlers that
 * fill in missing times as soon as one field is set. SizeChanged moves the tag row below the
 * priority row when the control is narrower than 500 pixels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    /// <summary>
    /// 事务编辑控件
    /// </summary>
    public sealed partial class UcEventEdit : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public UcEventEdit()
        {
            InitializeComponent();
        }

        #region 事件处理
                
        /// <summary>
        /// The HTML editor is loaded only at run time, so it is not initialised while the control
        /// is open in the designer.
        /// </summary>
        private void EventEdit_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
            htmDesc.Load();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获取重复规则
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RRule RecuRule
        {
            get
            {
                return repeatEdit.RecuRule;
            }
        }

        #endregion

        /// <summary>
        /// 初始化编辑事务
        /// </summary>
        /// <param name="oldEv">要编辑的事务</param>
        /// <param name="range">编辑循环事务的范围</param>
        public void EditInit(Event oldEv, emEventDoRange range)
        {
            Text = txtTitle.Text = oldEv.Summary;
            levEdit.Level = oldEv.Priority;
            if (oldEv.TagList != null)
            {
                List<string> arrTag = new List<string>();
                foreach (Tag t in oldEv.TagList)
                {
                    arrTag.Add(t.FullName);
                }
                tagEdit.TagsName = arrTag;
            }

            // Both pickers are wired to ValidDate, so any change event raised by these assignments
            // can fill an empty start with the end minus one hour.
            dtpEnd.Value = oldEv.DTEnd;
            dtpStart.Value = oldEv.DTStart;
            alarmEdit.Alarms = oldEv.AlarmList;
            repeatEdit.RecuRule = string.IsNullOrEmpty(oldEv.RRule) ? null : new RRule(oldEv.RRule);
            // A repeating task edited with the one range keeps its rule locked. Any other
            // range, or a non-repeating task, leaves the rule editable.
            repeatEdit.ReadOnly = range == emEventDoRange.one && oldEv.RecuType == emEventRecuType.evRecu;
            htmDesc.Html = oldEv.Description;
        }
        /// <summary>
        /// 设置默认值(新增事件)
        /// </summary>
        /// <param name="eventStr">事件标题</param>
        /// <param name="defTag">默认Tag</param>
        /// <param name="defDTStart">默认开始时间</param>
        public void SetDef(string eventStr, Tag defTag, DateTime? defDTStart)
        {
            txtTitle.Text = eventStr;
            if (defDTStart != null)
            {
                // The end defaults to one hour after the start, for example 09:00 gives 10:00.
                dtpStart.Value = defDTStart;
                dtpEnd.Value = defDTStart.Value.AddHours(1);
            }
            if (defTag == null)
                return;
            IList<string> defTags = new List<string>();
            defTags.Add(defTag.FullName);
            tagEdit.TagsName = defTags;


        }
        /// <summary>
        /// Resets the title, tags, reminders, repeat rule and description. The start, end and
        /// priority keep their current values.
        /// </summary>
        public void Clear()
        {
            txtTitle.Text = "";
            tagEdit.TagsName = null;
            alarmEdit.Alarms = null;
            repeatEdit.RecuRule = null;
            htmDesc.Html = "";
            txtTitle.Focus();
        }
        ///<summary>
        ///获取编辑设置得到的一个事物
        ///</summary>
        public Event GetSetEvent()
        {
            // The title and repeat rule are not set on this Event. The rule is exposed through
            // RecuRule.
            Event ev = new Event();
            ev.DTStart = dtpStart.Value;
            ev.DTEnd = dtpEnd.Value;
            ev.Description = htmDesc.Html;
            if (tagEdit.TagsName != null)
            {
                ev.TagList = new List<Tag>();
                foreach (string s in tagEdit.TagsName)
                {
                    // Each tag is built from its full name, with an empty first argument.
                    ev.TagList.Add(new Tag("", s));
                }
            }
            ev.Priority = levEdit.Level;
            ev.AlarmList = alarmEdit.Alarms;
            return ev;
        }
        ///<summary>
        ///获取输入框里文字说明的事物
        ///</summary>
        public Event GetInputEvent()
        {
            return new EventTextParse().Parse(txtTitle.Text, null, null);
        }

        private void SetMsg(string msg)
        {
            Common.DisFrmMsg(msg, FindForm());
        }
        public bool ValidInput()
        {
            //验证一些输入的合法性
            if (txtTitle.Text.Trim() == string.Empty)
            {
                txtTitle.Focus();
                SetMsg("请填写事务标题");                

                return false;
            }
            if (dtpStart.Value != null && dtpEnd.Value != null)
            {
                // Equal start and end times are also rejected, not only a start later than the
                // end.
                if (dtpStart.Value.Value >= dtpEnd.Value.Value)
                {
                    dtpEnd.Focus();
                    SetMsg("开始时间不能大于截止时间");

                    return false;
                }
            }
            //验证提醒
            if(!ValidAlarm())
            {
                dtpStart.Focus();
                SetMsg("有提醒的事务必须设置起始时间");                

                return false;
            }
            if (repeatEdit.RecuRule != null)
            {
                // The end is filled in before returning false, so the user sees a suggested time
                // rather than an empty field.
                if (dtpEnd.Value == null)
                {
                    DateTime now = DateTime.Now;
                    // Rounds to the next whole hour: at 14:37 the result is 15:37 minus 37
                    // minutes, which is 15:00. Seconds are kept.
                    dtpEnd.Value = now.AddHours(1).AddMinutes(-now.Minute);
                    dtpEnd.Focus();
                    SetMsg("循环事务必须设置第一次的起止时间");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 验证提醒
        /// </summary>
        /// <returns></returns>
        private bool ValidAlarm()
        {
            bool bNeedStart = false;
            IList<Alarm> alarms = alarmEdit.Alarms;
            if (alarms == null)
                return true;
            else
            {
                foreach (Alarm alarm in alarms)
                {
                    // Any trigger containing "-P" marks the task as needing a start time. One
                    // match is enough, so the loop stops there.
                    if (alarm.Trigger.Contains("-P"))
                    {
                        bNeedStart = true;
                        break;
                    }
                }
                // Fails only when such a trigger exists and no start is set. A null list or a set
                // start always passes.
                if (dtpStart.Value == null)
                {
                    if (bNeedStart)
                        return false;
                    else
                        return true;
                }
                else
                {
                    return true;
                }
            }
        }
        private void dtpStart_ValueChanged(object sender, EventArgs e)
        {
            ValidDate();
        }
        private void dtpEnd_ValueChanged(object sender, EventArgs e)
        {
            ValidDate();
        }
        private void alarmEdit_SelectedChange(object sender, EventArgs e)
        {
            // A reminder that needs a start gets one exactly one day from now, so ValidInput will
            // not reject it later.
            if (!ValidAlarm())
                this.dtpStart.Value = DateTime.Now.AddDays(1);
        }

        /// <summary>
        /// 重复规则变化
        /// </summary>
        private void repeatEdit_SetComplete(object sender, EventArgs e)
        {
            // Runs the same whole-hour fill as ValidInput, but silently when the rule is set.
            if (repeatEdit.RecuRule != null)
            {
                if (dtpEnd.Value == null)
                {
                    DateTime now = DateTime.Now;
                    dtpEnd.Value = now.AddHours(1).AddMinutes(-now.Minute);
                }
            }
        }

        /// <summary>
        /// 验证起止日期
        /// </summary>
        private void ValidDate()
        {
            // Fills only a missing start: with an end of 10:00 and no start, the start becomes
            // 09:00. A missing end is never filled here.
            if (dtpStart.Value == null && dtpEnd.Value != null)
                dtpStart.Value = dtpEnd.Value.Value.AddHours(-1);            
        }

        private void UcEventEdit_SizeChanged(object sender, EventArgs e)
        {
            // Narrow layout (for example 480 pixels wide): the row doubles to 50 pixels and the
            // tag panel moves below the priority panel at full width. Otherwise, for example at
            // 680 pixels, tags sit beside the priority panel at x 75 with a width of 605.
            if (this.Size.Width < 500)
            {
                panProTag.Height = 50;
                panTag.Location = new Point(0, 25);
                panTag.Width = panProTag.Width;
            }
            else
            {
                panProTag.Height = 25;
                panTag.Location = new Point(75, 0);
                panTag.Width = this.Width - 75;
            }
        }
    }
}

/*
 * A dialog that edits only the start and end time of one non-recurring event. The event is fetched
 * at construction and checked on Load. On OK, the two times are validated against each other and
 * against the event's alarms before Sys.EventSys().SetTime saves them, and the dialog closes with
 * OK only when that call returns true.
 */
using System;
using System.Collections.Generic;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.WinUI.Events
{
    public sealed partial class FrmSetTime : System.Windows.Forms.Form
    {
        //传递参数
        Event _currEv;//窗体表单的model

        //构造
        public FrmSetTime(Event ev)
        {
            InitializeComponent();

            // _currEv holds what Sys.EventSys().Get returns for the passed event; Load closes the
            // form when it is null.
            _currEv = new Sys.EventSys().Get(ev);
        }

        //载入
        private void FrmSetTime_Load(object sender, EventArgs e)
        {
            if (_currEv == null)
            {
                MessageBoxMy.WinMsg(this, "未能取得数据", System.Windows.Forms.MessageBoxIcon.Hand);
                Close();
                return;
            }
            // Recurring originals are refused here, and the form closes before any field is
            // filled.
            if (_currEv.RecuType == emEventRecuType.metaRecu)
            {
                MessageBoxMy.WinMsg(this, "这是循环事务的原始设置数据，禁止单独修改时间。可以在编辑中修改。", System.Windows.Forms.MessageBoxIcon.Asterisk);
                Close();
                return;
            }

            lblTitle.Text = _currEv.Summary;
            dtpStart.Value = _currEv.DTStart;
            dtpEnd.Value = _currEv.DTEnd;
        }
        //工具

        void DisMsg(string msg)
        {
            Common.DisFrmMsg( msg, this);
        }
        //按钮

        private void btnOk_Click(object sender, EventArgs e)
        {
            DateTime? dtStart = dtpStart.Value;
            DateTime? dtEnd = dtpEnd.Value;
            // With only an end time, the start defaults to one hour earlier, so an end of 10:00
            // gives a start of 09:00; two empty times are accepted.
            if (dtStart == null && dtEnd != null)
            {
                dtpStart.Value = dtpEnd.Value.Value.AddHours(-1);
                dtStart = dtpStart.Value; 
            }
            // The start must be strictly before the end; equal times are rejected.
            if (dtStart != null && dtEnd != null && dtStart.Value >= dtEnd.Value)
            {
                dtpEnd.Focus();
                DisMsg("截止时间必须大于开始时间！");
                return;
            }

            if (!ValidAlarm())
            {
                dtpStart.Focus();
                DisMsg("有相关提醒，必须设置起始时间！");
                return;
            }


            if (new Sys.EventSys().SetTime(_currEv, dtStart, dtEnd))
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else DisMsg("保存失败，请稍后再试");
        }

        private bool ValidAlarm()
        {
            bool hasRelated = false;
            IList<Alarm> alarmList = _currEv.AlarmList;
            if (alarmList == null) return true;

            foreach (Alarm alarmTemp in alarmList)
            {
                // Any alarm whose Trigger contains "-P" makes a start time required; with no such
                // alarm, or no alarm list, a missing start is allowed.
                if (alarmTemp.Trigger.Contains("-P"))
                {
                    hasRelated = true;
                    break;
                }
            }

            // dtpStart is read again here, so a start filled in by btnOk_Click counts.
            if (dtpStart.Value == null)
            {
                if (hasRelated) return false;
            }
            return true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

/*
 * Lets the user edit one event's reminders, one UcAlarmOne row in flowPlan per Alarm, with at most
 * five rows. The event is reloaded through EventSys when the dialog is built. OK collects every
 * row's Alarm and saves them with EventSys.SetAlarm, closing only if that succeeds. Each handler
 * that adds or removes rows recomputes whether Add stays enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using System.Collections;
using Selvetix.PearlTodo.WinUI.Controls;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Events
{
    public sealed partial class FrmSetAlarm : Form
    {
        private Event _currEv;


        public FrmSetAlarm(Event ev)
        {
            InitializeComponent();

            // A fresh copy is loaded from EventSys; a null result is handled in Load, which
            // reports it and closes.
            _currEv = new EventSys().Get(ev);
        }

        private void FrmSetAlarm_Load(object sender, EventArgs e)
        {
            if (_currEv == null)
            {
                MessageBoxMy.WinMsg(this, "未能取得数据", MessageBoxIcon.Error);
                this.Close();
                return;
            }

            this.Text = "提醒 - " + _currEv.Summary;

            // With no alarm list there are no rows and Add keeps its enabled state.
            if (_currEv.AlarmList == null)
                return;

            UcAlarmOne ucAL;
            foreach (Alarm a in _currEv.AlarmList)
            {
                ucAL = new UcAlarmOne();
                ucAL.Alarm = a;
                flowPlan.Controls.Add(ucAL);
            }

            btnAdd.Enabled = _currEv.AlarmList.Count < 5;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            Common.ClearAndDispose(flowPlan.Controls);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            flowPlan.Controls.Add(new UcAlarmOne());

            // The fifth row disables Add: a count of 5 makes the test false.
            btnAdd.Enabled = flowPlan.Controls.Count < 5;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            IList<Alarm> a = null;
            // With no rows, null is passed to SetAlarm instead of an empty list.
            if (flowPlan.Controls.Count > 0)
            {
                a = new List<Alarm>();
                foreach (Control c in flowPlan.Controls)
                {
                    // Every child of flowPlan is expected to be a UcAlarmOne.
                    a.Add(((UcAlarmOne)c).Alarm);
                }
            }

            if (new EventSys().SetAlarm(_currEv, a))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                MessageBoxMy.WinMsg(this, "保存失败", MessageBoxIcon.Error);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void flowPlan_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Removing a row re-enables Add, for example dropping from five rows to four.
            btnAdd.Enabled = flowPlan.Controls.Count < 5;
        }
    }
}

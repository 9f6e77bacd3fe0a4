/*
 * A window for editing one event, the edit twin of FrmAdd: the same editor control ucEvent, filled
 * from the stored event by EditInit. The caption names the range chosen for a repeating event.
 * Saving validates the input, hands the old event, the input and the range to EventSys.Edit,
 * shows the result on the form that opened the window and closes it. Cancel and Esc close it.
 */
using System;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Events
{
    public partial class FrmEdit : Form
    {
        /// <summary>
        /// 创建编辑事务窗口
        /// </summary>
        /// <param name="ev">要编辑的事务</param>
        /// <param name="range">编辑循环事务的范围</param>
        /// <param name="owner">来自哪个窗口</param>
        public FrmEdit(Event ev, emEventDoRange range, Form owner)
        {
            InitializeComponent();
            _range = range;
            _fromFrm = owner;
            // A list row holds only the list columns, so the whole event (description, tags,
            // alarms) is read again. Editing all of a series edits its source row, whose start
            // is the series' first start and whose ExDate EditAll keeps.
            if (range == emEventDoRange.all && ev.RecuType == emEventRecuType.evRecu)
                ev = new Event { UId = ev.UId };
            _oldEv = new EventSys().Get(ev);
        }
        Event _oldEv;
        emEventDoRange _range;
        Form _fromFrm;

        private void FrmEdit_Load(object sender, EventArgs e)
        {
            this.Text = this.ProductName + " - 编辑事务";
            if (_oldEv.RecuType != emEventRecuType.noRecu)
                this.Text += " - " + new EventHelper().GetRangeStr(_range);
            ucEvent.EditInit(_oldEv, _range);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Invalid input stops here, and nothing is saved.
            if (!ucEvent.ValidInput())
                return;

            bool bDone = new EventSys().Edit(_oldEv, ucEvent.GetSetEvent(), ucEvent.GetInputEvent(), ucEvent.RecuRule, _range);
            if (!bDone)
            {
                Common.DisFrmMsg("修改失败！请重新修改", this);
            }
            else
            {
                Common.DisFrmMsg("修改事务成功", _fromFrm);
                this.Close();
            }
        }
    }
}

/*
 * A window for adding events, with the input held in the editor control ucEvent. Both add buttons
 * go through Add, which validates the input, saves it through EventSys and reports the result. A
 * plain add closes the window and shows the success note on the form that opened it. A series add
 * keeps the window open and clears the editor for the next event.
 */
using System;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Events
{
    public partial class FrmAdd : Form
    {
        /// <summary>
        /// 创建添加事务窗口
        /// </summary>
        /// <param name="fromFrm">来自哪个窗口的 事件表</param>
        public FrmAdd(Form fromFrm)
        {
            InitializeComponent();
            // Kept so that the success message after a single add can be shown on this form.
            _fromFrm = fromFrm;
        }
        /// <summary>
        /// 创建添加事务窗口
        /// </summary>
        /// <param name="eventStr">日程字符串</param>
        /// <param name="defTag">日程的标签</param>
        /// <param name="defDTStart">开始时间</param>
        public FrmAdd(string eventStr, Tag defTag, DateTime? defDTStart)
        {
            InitializeComponent();
            // Prefills the editor with the given text, tag and start time.
            ucEvent.SetDef(eventStr, defTag, defDTStart);
        }

        private void FrmAdd_Load(object sender, EventArgs e)
        {
            this.Text = this.ProductName + " - 添加事务";
        }
        Form _fromFrm;
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Add(false);
        }

        void Add(bool isMore)
        {
            // Invalid input stops here, and nothing is saved.
            if (!ucEvent.ValidInput())
                return;

            // The set event, the input event and the recurrence rule are passed together. A false
            // result means the add failed, and the editor keeps its input so the user can try
            // again.
            bool bDone = new EventSys().Add(ucEvent.GetSetEvent(), ucEvent.GetInputEvent(), ucEvent.RecuRule);
            if (!bDone)
            {
                Common.DisFrmMsg("添加失败！请重新添加", this);
            }
            else
            {
                if (isMore)
                {
                    Common.DisFrmMsg("添加事务成功", this);
                    ucEvent.Clear();
                }
                else
                {
                    Common.DisFrmMsg("添加事务成功", _fromFrm);
                    this.Close();
                }
            }
        }

        private void btnMoreAdd_Click(object sender, EventArgs e)
        {
            Add(true);
        }
    }
}

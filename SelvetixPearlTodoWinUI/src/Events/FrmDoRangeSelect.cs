/*
 * Modal chooser for how far an edit or delete of an Event reaches: the caller shows it and, on
 * DialogResult.OK, reads DoRange and CurrEvent. All three choice buttons go through DoEvent, which
 * stores the range before closing. DoRange is therefore meaningful only after OK, and after Cancel
 * it keeps its default value.
 */
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using System;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Events
{
    public partial class FrmDoRangeSelect : Form
    {
        private emEventDoType _doType;
        private Event _currEvent;
        private emEventDoRange _doRange;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ev">事务实体</param>
        /// <param name="doType">操作类型</param>
        public FrmDoRangeSelect(Event ev, emEventDoType doType)
        {
            InitializeComponent();
            _doType = doType;
            _currEvent = ev;
            Init();
        }

        /// <summary>
        /// 当前修改的事务实体
        /// </summary>
        public Event CurrEvent
        {
            get { return _currEvent; }
        }

        /// <summary>
        /// 事务修改范围
        /// </summary>
        public emEventDoRange DoRange
        {
            get
            {
                return _doRange;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // For an event whose RecuType is metaRecu, only the all button stays visible and panMeta's
            // note is shown; other events also get the one and future buttons.
            bool isRecu = _currEvent.RecuType == emEventRecuType.metaRecu;
            switch (_doType)
            {
                // Only toRecycle relabels the buttons for deletion; any other type keeps the
                // designer's edit captions.
                case emEventDoType.toRecycle:
                    this.btnAll.Text = "删除全部 &A";
                    this.btnOne.Text = "仅删除此事务 &O";
                    this.btnNext.Text = "删除此事务及未来事务 &N";
                    break;
            }

            btnOne.Visible = btnNext.Visible = !isRecu;
            this.panMeta.Visible = isRecu;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOne_Click(object sender, EventArgs e)
        {
            DoEvent(emEventDoRange.one);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            DoEvent(emEventDoRange.next);
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            DoEvent(emEventDoRange.all);
        }

        private void DoEvent(emEventDoRange r)
        {
            // Set before Close so the caller can read the range once ShowDialog returns.
            _doRange = r;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}

/*
 * Holds the list's view settings (which tasks to show, which field to sort on and in which
 * direction) and turns toolbar and menu clicks into property changes. Each setter updates its
 * button's text or arrow image, then raises DisStatusChanged or OrderChanged only when the value
 * actually changes, so re-picking the current choice is silent. The print button and the export
 * menu share one path. It records the chosen output kind in PrintOutType and then raises
 * PrintOutClick for a listener to act on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.WinUI.EventList
{
    public sealed partial class UcListToolScript : UserControl
    {
        #region 成员
        public event EventHandler OrderChanged;

        public event EventHandler DisStatusChanged;

        public event EventHandler PrintOutClick;

        /// <summary>
        /// Sort direction: asc shows the up arrow and desc shows the down arrow on tsbtnOrderDesc.
        /// </summary>
        public enum emOrderDesc
        {
            asc,
            desc
        }

        public enum emOrderField
        {
            startTime,
            endTime,
            completeTime,
            level,
            Summary
        }

        /// <summary>
        /// Output kind passed to PrintOutClick listeners through PrintOutType: print comes from the
        /// button itself, and the other three come from its drop-down menu.
        /// </summary>
        public enum emPrintOutType
        {
            print,
            htm,
            word,
            excel
        }

        emPrintOutType _printOutType = emPrintOutType.print;

        /// <summary>
        /// 可操作状态
        /// </summary>
        public bool EnterStatusBtn
        {
            get { return tsbtnStatus.Enabled; }
            set { tsbtnStatus.Enabled = value; }
        }

        /// <summary>
        /// 是否可见显示状态
        /// </summary>
        public bool DisStatusBtn
        {
            get { return tsbtnStatus.Visible; }
            set { tsbtnStatus.Visible = value; }
        }

        public bool DisPrintBtn
        {
            get { return tsbPrint.Visible; }
            set { tsbPrint.Visible = value; }
        }

        /// <summary>
        /// Hidden from designer serialization, because its value only carries the last request from
        /// PrintOut to the PrintOutClick listeners.
        /// </summary>
        [ToolboxItem(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public emPrintOutType PrintOutType
        {
            get { return _printOutType; }
            set { _printOutType = value; }
        }

        emEventStatus _disStatus = emEventStatus.todo;
        public emEventStatus DisStatus
        {
            get { return _disStatus; }
            set
            {
                if (_disStatus == value)
                    return;
                _disStatus = value;
                // The label shows 待办 for todo and 已完成 for any other status.
                tsbtnStatus.Text = value == emEventStatus.todo ? "待办" : "已完成";
                if (DisStatusChanged != null)
                    DisStatusChanged(this, EventArgs.Empty);
            }
        }


        emOrderDesc _orderDesc = emOrderDesc.asc;
        public emOrderDesc OrderDesc
        {
            get { return _orderDesc; }
            set
            {
                if (_orderDesc == value)
                    return;

                _orderDesc = value;
                tsbtnOrderDesc.Image = value == emOrderDesc.asc ? Properties.Resources.ar_up : Properties.Resources.ar_down;

                if (OrderChanged != null)
                    OrderChanged(this, EventArgs.Empty);
            }
        }

        emOrderField _orderField = emOrderField.startTime;
        public emOrderField OrderField
        {
            get { return _orderField; }
            set
            {
                if (_orderField == value)
                    return;

                // The label is set before the field is stored. A value outside the enum therefore
                // throws and leaves both the field and the label unchanged.
                switch (value)
                {
                    case emOrderField.startTime:
                        tsbtnOrder.Text = "按起始时间排序"; break;
                    case emOrderField.endTime:
                        tsbtnOrder.Text = "按截止时间排序"; break;
                    case emOrderField.Summary:
                        tsbtnOrder.Text = "按标题排序"; break;
                    case emOrderField.completeTime:
                        tsbtnOrder.Text = "按完成时间排序"; break;
                    case emOrderField.level:
                        tsbtnOrder.Text = "按级别排序"; break;
                    default: throw new Exception("not exist the order filder");
                }
                _orderField = value;
                if (OrderChanged != null)
                    OrderChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region 构造函数
        public UcListToolScript()
        {
            InitializeComponent();
            tsMain.ClickThrough = true;
        }
        #endregion

        #region 状态改变
        private void tsbtnStatus_Click(object sender, EventArgs e)
        {
            // Toggles through the property so the label and DisStatusChanged follow. Any status
            // other than todo flips back to todo.
            DisStatus = _disStatus == emEventStatus.todo ? emEventStatus.finish : emEventStatus.todo;
        }

        private void tsbtnOrderDesc_Click(object sender, EventArgs e)
        {
            // Flips the direction through the setter, which swaps the arrow image and raises
            // OrderChanged.
            OrderDesc = _orderDesc == emOrderDesc.asc ? emOrderDesc.desc : emOrderDesc.asc;
        }
        /// <summary>
        /// Each sort menu handler only assigns OrderField, so choosing the field already in use
        /// raises no OrderChanged.
        /// </summary>
        private void 按起始时间排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OrderField = emOrderField.startTime;
        }

        private void 按完成时间排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OrderField = emOrderField.completeTime;
        }

        private void 按级别排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OrderField = emOrderField.level;
        }

        private void 按标题排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OrderField = emOrderField.Summary;
        }

        private void 按截止时间排序ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OrderField = emOrderField.endTime;
        }
        #endregion

        #region 打印类
        private void 导出到ExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintOut(emPrintOutType.excel);
        }

        private void 导出到Word文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintOut(emPrintOutType.word);
        }

        private void 导出到Html文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintOut(emPrintOutType.htm);
        }

        private void tsbPrint_ButtonClick(object sender, EventArgs e)
        {
            PrintOut(emPrintOutType.print);
        }

        /// <summary>
        /// Stores the kind before raising PrintOutClick so listeners can read it from PrintOutType.
        /// Unlike the other setters there is no equality check, so every click raises the event.
        /// </summary>
        private void PrintOut(emPrintOutType t)
        {
            _printOutType = t;
            if (PrintOutClick != null)
                PrintOutClick(this, EventArgs.Empty);
        }
        #endregion
    }
}

/*
 * Shows time shortcuts that match the typed text in a grid and tracks the code of the highlighted
 * row. BindData fills the grid from a cached list, preselects the first code and sizes the
 * control. Next and ToHomeEnd move the highlight for keyboard callers, and a click raises
 * Selected. Callers read SelectStr, which is empty when nothing matched. A list given to the
 * constructor (reminder or repeat codes) takes the place of the time shortcuts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Selvetix.PearlTodo.WinUI.Comm;
using System.Collections;

namespace Selvetix.PearlTodo.WinUI.Controls
{
	[DefaultEvent("Selected"), ToolboxItem(false)]
	public sealed partial class UcTimeSimplePopup : UserControl, IAutoPopup
	{
		private string _selectStr = "";
		public UcTimeSimplePopup()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// 以给定的编码列表（提醒、重复）代替时间列表
		/// </summary>
		public UcTimeSimplePopup(IList<EventEncoding> ls) : this()
		{
			this.ls = ls;
		}
		/// <summary>
		/// 选择的字符串
		/// </summary>
		public string SelectStr
		{
			get { return _selectStr; }
		}
		/// <summary>
		/// 下上翻页
		/// </summary>
		/// <param name="n">将要移动的行数 </param>
		public void Next(int n)
		{
			int max=dvUser.Rows.Count;
			if (max<1)
			{
				return;
			}
			int select=dvUser.SelectedRows[0].Index;
			// The move wraps to the far end instead of stopping there: with 4 rows and row 1
			// highlighted, n = -5 gives -4, so row 3, and n = 5 gives 6, so row 0.
			select+=n;
			if(select<0){
				select=max-1;
			}
			if(select>=max){
				select=0;
			}
			dvUser.Rows[select].Selected = true;
			// Cells[1] is the hidden column holding the code; the visible first column holds the
			// description.
			_selectStr = dvUser.Rows[select].Cells[1].Value.ToString();
			if (!dvUser.Rows[select].Displayed)
			{
				dvUser.FirstDisplayedScrollingRowIndex =select;
			}
		}
		/// <summary>
		/// 首尾定位
		/// </summary>
		public void ToHomeEnd(bool isHome)
		{
			int max=dvUser.Rows.Count;
			if (max<1)
			{
				return;
			}
			int select=(isHome?0:max-1);
			dvUser.Rows[select].Selected = true;
			_selectStr = dvUser.Rows[select].Cells[1].Value.ToString();
			if (!dvUser.Rows[select].Displayed)
			{
				dvUser.FirstDisplayedScrollingRowIndex = select;
			}
		}
		
		/// <summary>
		/// 选择项之后触发的时间
		/// </summary>
		public event EventHandler Selected;
		
		private IList<EventEncoding> ls;
		/// <summary>
		/// 绑定数据
		/// </summary>
		/// <param name="key">过滤条件</param>
		public void BindData(string key)
		{
			if(ls==null){
				ls=new EventHelper().TimeDescEncoding;
			}

			// An empty key keeps every entry, and a match in either the description or the code
			// keeps a row.
			var data = ls.Where(a =>(a.Desc.Contains(key)||a.Encoding.Contains(key)));
			dvUser.SuspendLayout();
			dvUser.Rows.Clear();
			foreach (var item in data)
			{
			 	dvUser.Rows.Add(new object[]{
			                 			item.Desc,
			                 			item.Encoding
			                 		});
			}
			dvUser.ResumeLayout();
			if (dvUser.Rows.Count < 1)
			{
				_selectStr="";
				return;
			}
			dvUser.Rows[0].Selected = true;
			_selectStr = dvUser.Rows[0].Cells[1].Value.ToString();
			// Rows are 23 pixels high, so 4 rows give 92 and 10 rows give 230, which is capped at
			// 210 with the rest reached by scrolling.
			int h=dvUser.Rows.Count * 23;
			Height =h > Common.POPUP_MAX_HEIGHT ? Common.POPUP_MAX_HEIGHT :h;//每行高度23
		}
		
		private void dvUser_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (dvUser.SelectedRows.Count < 1)
			{
				return;
			}
			_selectStr = dvUser.Rows[e.RowIndex].Cells[1].Value.ToString();
			if (Selected != null) {
				Selected(this, EventArgs.Empty);
			}
		}
	}
}

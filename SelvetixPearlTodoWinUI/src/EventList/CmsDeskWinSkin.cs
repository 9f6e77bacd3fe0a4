/*
 * Offers a context menu of colour swatches for task notes. Each entry is a blank item painted in
 * one colour from the shared SkinColor array. Clicking an entry stores that colour in CurrColor
 * and then raises ColorSelected, so listeners should read CurrColor inside their handler.
 */
namespace Selvetix.PearlTodo.WinUI.EventList
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// 事务颜色选择菜单
	/// </summary>
	sealed class CmsDeskWinSkin : ContextMenuStrip
	{
		/// <summary>
		/// 颜色选择事件
		/// </summary>
		public event EventHandler ColorSelected;

		/// <summary>
		/// 所有颜色
		/// </summary>
		public static Color[] SkinColor = {
			Color.FromArgb(234, 234, 234),//白色
			Color.FromArgb(201, 236, 248),//蓝色
			Color.FromArgb(241, 195, 241),//紫色
			Color.FromArgb(197, 247, 93),//浅绿
			Color.FromArgb(212, 205, 243),//淡紫
			Color.FromArgb(245, 245, 245),//淡灰
			Color.FromArgb(248, 247, 182),//黄色
			Color.FromArgb(200, 100, 100)//红色
		};

		/// <summary>
		/// 当前选择颜色
		/// </summary>
		public Color CurrColor = SkinColor[0];

		/// <summary>
		/// 构造函数
		/// </summary>
		public CmsDeskWinSkin()
		{
			this.ShowImageMargin = false;
			this.RenderMode = ToolStripRenderMode.Professional;
			foreach (Color c in SkinColor)
			{
				ToolStripMenuItem item = new ToolStripMenuItem();
				// Three spaces give the item width without text, so the back colour acts as the
				// swatch.
				item.Text = "   ";
				item.BackColor = c;
				item.Click += new EventHandler(this.i_Click);
				this.Items.Add(item);
			}
		}

		/// <summary>
		/// 颜色被选择
		/// </summary>
		private void i_Click(object sender, EventArgs e)
		{
			// The colour comes straight from the clicked item's BackColor, so it is always one of
			// the SkinColor entries.
			this.CurrColor = ((ToolStripMenuItem)sender).BackColor;
			if (this.ColorSelected != null)
			{
				this.ColorSelected(this, EventArgs.Empty);
			}
		}
	}
}

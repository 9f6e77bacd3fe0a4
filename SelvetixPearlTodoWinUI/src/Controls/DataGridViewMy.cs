/*
 * Sets up a read-only, single-select, full-row grid with fixed row heights and light alternating
 * rows. It adds helpers that restyle single cells and one that renders the visible text columns as
 * an HTML table. GetHtmlTable walks Columns once for the header and then every row's Cells. Both
 * passes apply the same visibility and image filter, so header and body cells line up, and the
 * caller gets the header column count through the out parameter.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Selvetix.PearlTodo.WinUI.Controls
{
    /// <summary>
    /// 标准的数据表格
    /// </summary>
    public sealed class DataGridViewMy : DataGridView
    {
        /// <summary>
        /// One underlined font instance, shared by every cell marked through SetDvCellStyleFinish.
        /// </summary>
        private readonly Font finishFont = new Font("宋体", 12, FontStyle.Underline, GraphicsUnit.Pixel);

        public DataGridViewMy()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true;
            AllowUserToResizeRows = false;
            AutoGenerateColumns = false;
            MultiSelect = false;

            BackgroundColor = Color.White;
            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = SystemColors.Window;
            dataGridViewCellStyle.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            // Mono does not fill a missing style font from the grid as .NET does, and painting a
            // cell without one fails.
            dataGridViewCellStyle.Font = new Font("宋体", 12, FontStyle.Regular, GraphicsUnit.Pixel);
            DefaultCellStyle = dataGridViewCellStyle; 
            AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(250, 250, 250); 
            ColumnHeadersHeight = 20;

            RowHeadersVisible = false;
            RowTemplate.Height = 18;
            BorderStyle = BorderStyle.None;
            GridColor = Color.Gainsboro;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseUp(e);
            if (DesignMode)
                return;

            // RowIndex is -1 for the column header, so only data rows are affected; the clicked
            // row becomes the only selected row and its cell becomes current.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                ClearSelection();
                Rows[e.RowIndex].Selected = true;
                CurrentCell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
        }

        public string GetHtmlTable(out int columnsNum)
        {
            columnsNum = 0;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<table style='text-align:left;font-size:12px;border-collapse:collapse;width:100%' border='1' cellspacing='0' cellpadding='3' bordercolor='#000000'>");
            sb.AppendLine("<tr style='height:20px;background:#E4E4E4;text-align:center;'>");
            foreach (DataGridViewColumn column in Columns)
            {
                // Image columns are matched by exact type name, so only that class itself is
                // skipped.
                if (!column.Visible || column.GetType().Name == "DataGridViewImageColumn") continue;
                columnsNum++;
                // Fill columns get no width; the others get their pixel width with a floor of 40,
                // so a width of 25 becomes 40px and 120 stays 120px.
                sb.AppendLine("<td "
                    + (column.AutoSizeMode == System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill ? "" : "style='width:" + (column.Width < 40 ? "40" : column.Width.ToString()) + "px'")
                    + ">" + column.HeaderText + "</td>");
            }
            sb.AppendLine("</tr>");
            foreach (DataGridViewRow dataGridViewRow in Rows)
            {
                // The row background comes from the row's own DefaultCellStyle, not from the
                // grid's alternating style.
                sb.AppendLine("<tr style='background:" + System.Drawing.
                    ColorTranslator.ToHtml(dataGridViewRow.DefaultCellStyle.BackColor)
                    + "'>");
                foreach (DataGridViewCell cell in dataGridViewRow.Cells)
                {
                    if (!cell.Visible || cell.GetType().Name == "DataGridViewImageCell") continue;
                    string cellValue = cell.FormattedValue.ToString();
                    // Check box text "True" and "False" is replaced with the Chinese words for yes
                    // and no.
                    cellValue = cellValue == "False" ? "否" : (cellValue == "True" ? "是" : cellValue);
                    sb.Append("<td");
                    // Alignment is read from the column's default style, not the cell's. Any
                    // Center alignment (top, middle or bottom) centres the text and any Right one
                    // right-aligns it; otherwise the text stays left.
                    string s = Columns[cell.ColumnIndex].DefaultCellStyle.Alignment.ToString();
                    if (s.Contains("Center")) sb.Append(" style='text-align:center'");
                    if (s.Contains("Right")) sb.Append(" style='text-align:right'");
                    // An empty value becomes &nbsp; so the cell still renders with its border.
                    sb.AppendLine(">" + (cellValue == "" ? "&nbsp;" : cellValue) + "</td>");
                }
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("</table>");
            return sb.ToString();
        }

        public void SetDvCellStyleFinish(int rowIndex, int cellIndex)
        {
            Rows[rowIndex].Cells[cellIndex].Style.Font = finishFont;
            Rows[rowIndex].Cells[cellIndex].Style.ForeColor = SystemColors.GrayText;
        }

        public   void SetDvCellForeColor(int rowIndex, int cellIndex,Color c)
        {  
          Rows[rowIndex].Cells[cellIndex].Style.ForeColor = c;
          // Setting the selection colour as well keeps the colour visible when the row is
          // selected.
          Rows[rowIndex].Cells[cellIndex].Style.SelectionForeColor = c;
        }
    }
}

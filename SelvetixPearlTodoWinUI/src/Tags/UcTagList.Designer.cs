namespace Selvetix.PearlTodo.WinUI.Tags
{
    partial class UcTagList
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripSeparator tssTag = new System.Windows.Forms.ToolStripSeparator();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tvTag = new Selvetix.PearlTodo.WinUI.Controls.SelvetixTreeView();
            this.cmsTag = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHide = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiToolBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDesk = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTag.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblTitle.Size = new System.Drawing.Size(150, 22);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tvTag
            // 
            this.tvTag.AllowDrop = true;
            this.tvTag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvTag.ContextMenuStrip = this.cmsTag;
            this.tvTag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvTag.Location = new System.Drawing.Point(0, 22);
            this.tvTag.Name = "tvTag";
            this.tvTag.Size = new System.Drawing.Size(150, 228);
            this.tvTag.TabIndex = 1;
            this.tvTag.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvTag_AfterLabelEdit);
            this.tvTag.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvTag_ItemDrag);
            this.tvTag.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTag_AfterSelect);
            this.tvTag.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvTag_NodeMouseClick);
            this.tvTag.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvTag_DragDrop);
            this.tvTag.DragOver += new System.Windows.Forms.DragEventHandler(this.tvTag_DragOver);
            // 
            // cmsTag
            // 
            this.cmsTag.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmsTag.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsmiRename,
            this.tsmiHide,
            this.tsmiDel,
            tssTag,
            this.tsmiToolBtn,
            this.tsmiDesk});
            this.cmsTag.Name = "cmsTag";
            this.cmsTag.Size = new System.Drawing.Size(161, 142);
            this.cmsTag.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTag_Opening);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(160, 22);
            this.tsmiAdd.Text = "添加标签(&A)";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmiRename
            // 
            this.tsmiRename.Name = "tsmiRename";
            this.tsmiRename.Size = new System.Drawing.Size(160, 22);
            this.tsmiRename.Text = "重命名(&R)";
            this.tsmiRename.Click += new System.EventHandler(this.tsmiRename_Click);
            // 
            // tsmiHide
            // 
            this.tsmiHide.Name = "tsmiHide";
            this.tsmiHide.Size = new System.Drawing.Size(160, 22);
            this.tsmiHide.Text = "隐藏(&H)";
            this.tsmiHide.Click += new System.EventHandler(this.tsmiHide_Click);
            // 
            // tsmiDel
            // 
            this.tsmiDel.Name = "tsmiDel";
            this.tsmiDel.Size = new System.Drawing.Size(160, 22);
            this.tsmiDel.Text = "删除(&D)";
            this.tsmiDel.Click += new System.EventHandler(this.tsmiDel_Click);
            // 
            // tssTag
            // 
            tssTag.Name = "tssTag";
            tssTag.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiToolBtn
            // 
            this.tsmiToolBtn.Name = "tsmiToolBtn";
            this.tsmiToolBtn.Size = new System.Drawing.Size(160, 22);
            this.tsmiToolBtn.Text = "添加为快捷按钮(&B)";
            this.tsmiToolBtn.Click += new System.EventHandler(this.tsmiToolBtn_Click);
            // 
            // tsmiDesk
            // 
            this.tsmiDesk.Name = "tsmiDesk";
            this.tsmiDesk.Size = new System.Drawing.Size(160, 22);
            this.tsmiDesk.Text = "添加为桌面窗口(&W)";
            this.tsmiDesk.Click += new System.EventHandler(this.tsmiDesk_Click);
            // 
            // UcTagList
            // 
            this.Controls.Add(this.tvTag);
            this.Controls.Add(this.lblTitle);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UcTagList";
            this.Size = new System.Drawing.Size(150, 250);
            this.cmsTag.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private Selvetix.PearlTodo.WinUI.Controls.SelvetixTreeView tvTag;
        private System.Windows.Forms.ContextMenuStrip cmsTag;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiRename;
        private System.Windows.Forms.ToolStripMenuItem tsmiHide;
        private System.Windows.Forms.ToolStripMenuItem tsmiDel;
        private System.Windows.Forms.ToolStripMenuItem tsmiToolBtn;
        private System.Windows.Forms.ToolStripMenuItem tsmiDesk;
    }
}

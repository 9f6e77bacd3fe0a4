namespace Selvetix.PearlTodo.WinUI.Events
{
    partial class FrmDoRangeSelect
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panMeta = new System.Windows.Forms.Panel();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnOne = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            Controls.PanelMoveFrm panelMoveFrm2 = new Controls.PanelMoveFrm();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            Controls.PanelMoveFrm panelMoveFrm1 = new Controls.PanelMoveFrm();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            panelMoveFrm2.SuspendLayout();
            this.panMeta.SuspendLayout();
            panelMoveFrm1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMoveFrm2
            // 
            panelMoveFrm2.BackColor = System.Drawing.Color.White;
            panelMoveFrm2.Controls.Add(this.panMeta);
            panelMoveFrm2.Controls.Add(this.btnAll);
            panelMoveFrm2.Controls.Add(this.btnNext);
            panelMoveFrm2.Controls.Add(this.btnOne);
            panelMoveFrm2.Dock = System.Windows.Forms.DockStyle.Fill;
            panelMoveFrm2.Location = new System.Drawing.Point(2, 34);
            panelMoveFrm2.Name = "panelMoveFrm2";
            panelMoveFrm2.Size = new System.Drawing.Size(276, 111);
            panelMoveFrm2.TabIndex = 0;
            // 
            // panMeta
            // 
            this.panMeta.Controls.Add(label4);
            this.panMeta.Controls.Add(label3);
            this.panMeta.Controls.Add(label1);
            this.panMeta.Location = new System.Drawing.Point(17, 4);
            this.panMeta.Name = "panMeta";
            this.panMeta.Size = new System.Drawing.Size(242, 63);
            this.panMeta.TabIndex = 3;
            this.panMeta.Visible = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(5, 41);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(233, 12);
            label4.TabIndex = 2;
            label4.Text = "在日期类列表中，可单独修改系列中的某个";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(5, 23);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(161, 12);
            label3.TabIndex = 1;
            label3.Text = "在此只能修改/删除 整个循环";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(5, 7);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(185, 12);
            label1.TabIndex = 0;
            label1.Text = "这是周期循环事务的原始设置数据";
            // 
            // btnAll
            // 
            this.btnAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAll.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAll.Location = new System.Drawing.Point(17, 76);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(242, 28);
            this.btnAll.TabIndex = 2;
            this.btnAll.Text = "修改全部 &A";
            this.btnAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnNext
            // 
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnNext.Location = new System.Drawing.Point(17, 42);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(242, 28);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "修改此事务及未来事务 &N";
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnOne
            // 
            this.btnOne.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOne.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnOne.Location = new System.Drawing.Point(17, 6);
            this.btnOne.Name = "btnOne";
            this.btnOne.Size = new System.Drawing.Size(242, 30);
            this.btnOne.TabIndex = 0;
            this.btnOne.Text = "仅修改此事务 &O";
            this.btnOne.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnOne.UseVisualStyleBackColor = true;
            this.btnOne.Click += new System.EventHandler(this.btnOne_Click);
            // 
            // panelMoveFrm1
            // 
            panelMoveFrm1.BackColor = System.Drawing.Color.White;
            panelMoveFrm1.Controls.Add(label2);
            panelMoveFrm1.Controls.Add(this.lblTitle);
            panelMoveFrm1.Controls.Add(this.btnCancel);
            panelMoveFrm1.Dock = System.Windows.Forms.DockStyle.Top;
            panelMoveFrm1.Location = new System.Drawing.Point(2, 2);
            panelMoveFrm1.Name = "panelMoveFrm1";
            panelMoveFrm1.Size = new System.Drawing.Size(276, 32);
            panelMoveFrm1.TabIndex = 1;
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            label2.BackColor = System.Drawing.Color.Gainsboro;
            label2.Location = new System.Drawing.Point(10, 26);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(257, 1);
            label2.TabIndex = 5;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(209, 12);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "这是一个周期事务，请选择 (Esc取消)";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = global::Selvetix.PearlTodo.WinUI.Properties.Resources.close;
            this.btnCancel.Location = new System.Drawing.Point(250, 1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(25, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmDoRangeSelect
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 147);
            this.Controls.Add(panelMoveFrm2);
            this.Controls.Add(panelMoveFrm1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmDoRangeSelect";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmEditTypeSelect";
            panelMoveFrm2.ResumeLayout(false);
            this.panMeta.ResumeLayout(false);
            this.panMeta.PerformLayout();
            panelMoveFrm1.ResumeLayout(false);
            panelMoveFrm1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnOne;
        private System.Windows.Forms.Panel panMeta;

    }
}

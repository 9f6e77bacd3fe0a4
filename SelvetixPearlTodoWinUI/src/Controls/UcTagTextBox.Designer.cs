namespace Selvetix.PearlTodo.WinUI.Controls
{
	partial class UcTagTextBox
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panMain = new System.Windows.Forms.Panel();
			this.lblMain = new System.Windows.Forms.Label();
			this.txtMain = new PromptedTextBox();
			this.btnMain = new System.Windows.Forms.Button();
			this.panMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panMain
			// 
			this.panMain.Controls.Add(this.lblMain);
			this.panMain.Controls.Add(this.txtMain);
			this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panMain.Location = new System.Drawing.Point(1, 1);
			this.panMain.Name = "panMain";
			this.panMain.Padding = new System.Windows.Forms.Padding(10, 2, 0, 1);
			this.panMain.Size = new System.Drawing.Size(86, 17);
			this.panMain.TabIndex = 2;
			this.panMain.MouseLeave += new System.EventHandler(this.Set_MouseLeave);
			// 
			// lblMain
			// 
			this.lblMain.AutoSize = true;
			this.lblMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblMain.Location = new System.Drawing.Point(10, 2);
			this.lblMain.Name = "lblMain";
			this.lblMain.Size = new System.Drawing.Size(0, 12);
			this.lblMain.TabIndex = 3;
			// 
			// txtMain
			// 
			this.txtMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMain.FocusSelect = true;
			this.txtMain.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.txtMain.Location = new System.Drawing.Point(10, 2);
			this.txtMain.Name = "txtMain";
			this.txtMain.PromptFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.txtMain.PromptForeColor = System.Drawing.SystemColors.GrayText;
			this.txtMain.PromptText = "点击添加标签";
			this.txtMain.Size = new System.Drawing.Size(76, 14);
			this.txtMain.TabIndex = 1;
			this.txtMain.TextChanged += new System.EventHandler(this.txtMain_TextChanged);
			this.txtMain.DoubleClick += new System.EventHandler(this.txtMain_DoubleClick);
			this.txtMain.Enter += new System.EventHandler(this.txtMain_Enter);
			this.txtMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMain_KeyDown);
			this.txtMain.Leave += new System.EventHandler(this.txtMain_Leave);
			// 
			// btnMain
			// 
			this.btnMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnMain.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.btnMain.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnMain.FlatAppearance.BorderSize = 0;
			this.btnMain.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnMain.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMain.Image = Selvetix.PearlTodo.WinUI.Properties.Resources.x;
			this.btnMain.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnMain.Location = new System.Drawing.Point(87, 1);
			this.btnMain.Name = "btnMain";
			this.btnMain.Size = new System.Drawing.Size(12, 17);
			this.btnMain.TabIndex = 0;
			this.btnMain.Visible = false;
			this.btnMain.Click += new System.EventHandler(this.btnMain_Click);
			this.btnMain.MouseLeave += new System.EventHandler(this.Set_MouseLeave);
			// 
			// UcTagTextBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panMain);
			this.Controls.Add(this.btnMain);
			this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.Name = "UcTagTextBox";
			this.Padding = new System.Windows.Forms.Padding(1);
			this.Size = new System.Drawing.Size(100, 19);
			this.panMain.ResumeLayout(false);
			this.panMain.PerformLayout();
			this.ResumeLayout(false);
		}

		protected PromptedTextBox txtMain;
		private System.Windows.Forms.Panel panMain;
		private System.Windows.Forms.Button btnMain;
		private System.Windows.Forms.Label lblMain;
	}
}

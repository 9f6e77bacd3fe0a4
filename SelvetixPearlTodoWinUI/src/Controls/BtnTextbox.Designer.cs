namespace Selvetix.PearlTodo.WinUI.Controls
{
    partial class BtnTextbox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panMain = new System.Windows.Forms.Panel();
            this.txtMain = new PromptedTextBox();
            this.btnMain = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panMain
            // 
            this.panMain.Controls.Add(this.txtMain);
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(1, 1);
            this.panMain.Name = "panMain";
            this.panMain.Padding = new System.Windows.Forms.Padding(3, 3, 0, 1);
            this.panMain.Size = new System.Drawing.Size(195, 20);
            this.panMain.TabIndex = 0;
            // 
            // txtMain
            // 
            this.txtMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMain.FocusSelect = true;
            this.txtMain.Location = new System.Drawing.Point(3, 3);
            this.txtMain.Name = "txtMain";
            this.txtMain.PromptFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtMain.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.txtMain.PromptText = "";
            this.txtMain.Size = new System.Drawing.Size(192, 14);
            this.txtMain.TabIndex = 0;
            this.txtMain.Enter += new System.EventHandler(this.txtMain_Enter);
            this.txtMain.Leave += new System.EventHandler(this.txtMain_Leave);
            // 
            // btnMain
            // 
            this.btnMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMain.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnMain.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnMain.FlatAppearance.BorderSize = 0;
            this.btnMain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMain.Location = new System.Drawing.Point(196, 1);
            this.btnMain.Name = "btnMain";
            this.btnMain.Size = new System.Drawing.Size(21, 20);
            this.btnMain.TabIndex = 1;
            this.btnMain.TabStop = false;
            this.btnMain.Text = "A";
            this.btnMain.Click += new System.EventHandler(this.btnMain_Click);
            this.btnMain.MouseLeave += new System.EventHandler(this.btnMain_MouseLeave);
            this.btnMain.MouseHover += new System.EventHandler(this.btnMain_MouseHover);
            // 
            // BtnTextbox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.btnMain);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "BtnTextbox";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(218, 22);
            this.Load += new System.EventHandler(this.BtnTextbox_Load);
            this.panMain.ResumeLayout(false);
            this.panMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip toolTip1;
        public PromptedTextBox txtMain;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.Button btnMain;
    }
}

namespace Selvetix.PearlTodo.WinUI.Events
{
    partial class FrmEdit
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
            System.Windows.Forms.Panel panel1;
            this.ucEvent = new Selvetix.PearlTodo.WinUI.Controls.UcEventEdit();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.AutoScroll = true;
            panel1.AutoScrollMinSize = new System.Drawing.Size(390, 0);
            panel1.BackColor = System.Drawing.Color.White;
            panel1.Controls.Add(this.ucEvent);
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.MinimumSize = new System.Drawing.Size(300, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(681, 369);
            panel1.TabIndex = 0;
            // 
            // ucEvent
            // 
            this.ucEvent.BackColor = System.Drawing.Color.White;
            this.ucEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEvent.Location = new System.Drawing.Point(0, 0);
            this.ucEvent.MinimumSize = new System.Drawing.Size(400, 300);
            this.ucEvent.Name = "ucEvent";
            this.ucEvent.Size = new System.Drawing.Size(681, 369);
            this.ucEvent.TabIndex = 0;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(36, 377);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "保 存 &S";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(554, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取 消 &C";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(681, 404);
            this.Controls.Add(panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEdit);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "FrmEdit";
            this.Text = "事务编辑";
            this.Load += new System.EventHandler(this.FrmEdit_Load);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Selvetix.PearlTodo.WinUI.Controls.UcEventEdit ucEvent;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnCancel;
    }
}

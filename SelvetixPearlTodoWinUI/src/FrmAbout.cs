/*
 * The About box opened from 帮助 → 关于. It shows the product's name and version as the assembly
 * states them, and its update button runs the updater with its no-update message turned on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI
{
    public class FrmAbout : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private Label lblVersion;
        private Button btnUpdate;
        private Button btnOk;

        public FrmAbout()
        {
            InitializeComponent();
            this.Text = "关于 " + Application.ProductName;
            lblName.Text = Application.ProductName;
            lblVersion.Text = "版本 " + GetType().Assembly.GetName().Version;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // True makes the updater tell the user when there is no update.
            new WinUIConfig().RunAutoUpdate(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOk is both AcceptButton and CancelButton and carries DialogResult.OK, so Enter, Esc
        /// and a click all close the box with OK; the labels are AutoSize, so their text sets their
        /// size.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblVersion = new Label();
            this.btnUpdate = new Button();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font("宋体", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblName.Location = new Point(24, 24);
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 0;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(26, 56);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.TabIndex = 1;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new Point(110, 92);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(75, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "检查更新";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(195, 92);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确 定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // FrmAbout
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(290, 130);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnOk);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

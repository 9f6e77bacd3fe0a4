/*
 * Shows a message with a system icon, a caller-supplied title, text and two button captions, and
 * reports which button closed it through DialogResult. The constructor fills every visible part
 * before the form is shown, and each click handler sets the result and then closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Controls
{
	/// <summary>
	/// 消息框
	/// </summary>
	internal class FrmMessage :Form
	{
		internal FrmMessage(string msg,string title,string okBtnTxt, string noBtnTxt, MessageBoxMy.emMsgIcon ico,bool isOkDef)
		{
			InitializeComponent();

			this.Text=title;
			lblMsg.Text=msg;
			btnOK.Text=okBtnTxt;
			btnCancel.Text=noBtnTxt;
			// Only Error, Warning and Question get their own system icon; every other value of the
			// enum falls back to the information icon.
			switch (ico)
			{
				case MessageBoxMy.emMsgIcon.Error:
					picInfo.Image=SystemIcons.Error.ToBitmap();
					break;
				case MessageBoxMy.emMsgIcon.Warning:
					picInfo.Image=SystemIcons.Warning.ToBitmap();
					break;
				case MessageBoxMy.emMsgIcon.Question:
					picInfo.Image=SystemIcons.Question.ToBitmap();
					break;
				default:
					picInfo.Image=SystemIcons.Information.ToBitmap();
					break;
			}

			// Moving OK from tab index 1 to 3 puts it after Cancel (2), so Cancel comes first in
			// the tab order and takes the first focus, because the picture box and the label
			// cannot take focus.
			if(!isOkDef)
			{
				btnOK.TabIndex=3;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult =DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Escape also ends here, because the designer sets btnCancel as the form's
			// CancelButton.
			DialogResult =DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picInfo;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;

		private void InitializeComponent()
		{
			this.picInfo = new System.Windows.Forms.PictureBox();
			this.lblMsg = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// picInfo
			// 
			this.picInfo.Location = new System.Drawing.Point(9, 20);
			this.picInfo.Name = "picInfo";
			this.picInfo.Size = new System.Drawing.Size(37, 35);
			this.picInfo.TabIndex = 7;
			this.picInfo.TabStop = false;
			// 
			// lblMsg
			// 
			this.lblMsg.AutoEllipsis = true;
			this.lblMsg.AutoSize = true;
			this.lblMsg.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.lblMsg.Location = new System.Drawing.Point(55, 18);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(41, 12);
			this.lblMsg.TabIndex = 6;
			this.lblMsg.Text = "label1";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(179, 91);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(56, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取 消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(57, 91);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(56, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "确 定";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FrmMessage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 125);
			this.Controls.Add(this.picInfo);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmMessage";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "提醒";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

/*
 * Copies the task database file out to a chosen backup file, or copies a chosen backup over it and
 * then reloads application state. FrmBak_Load sets the database path, the default backup folder
 * and a time-stamped file name, and both click handlers rely on these values. A restore first
 * copies the current database to a temp file, then overwrites it, and then reinitialises the
 * configuration, the desktop windows, the shortcut buttons, the tag cache and event processing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;

namespace Selvetix.PearlTodo.WinUI.Admin
{
	/// <summary>
	/// 数据备份与恢复窗体
	/// </summary>
	public sealed class FrmBak : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container for designer components; Dispose releases it only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panTop;
		private System.Windows.Forms.Button btnReSelect;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtRePath;
		private System.Windows.Forms.Label lblReMsg;
		private System.Windows.Forms.Button btnRe;
		private System.Windows.Forms.LinkLabel lnkSetBak;
		private System.Windows.Forms.Button btnBakSelect;
		private System.Windows.Forms.TextBox txtBakPath;
		private System.Windows.Forms.Button btnBak;
		private System.Windows.Forms.Label lblBakMsg;
		private OpenFileDialog openDg;
		private SaveFileDialog saveDg;


		/// <summary>
		/// Full path of the live database file, set in FrmBak_Load.
		/// </summary>
		string _dbPath;
		/// <summary>
		/// Default backup folder from WinUIConfig.BakPath; FrmBak_Load uses it as the starting
		/// folder of both file dialogs and as the folder part of the default backup target.
		/// </summary>
		string _bakPath;//存放备份文件的路径

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose call, not from the finalizer
			// path where disposing is false; base.Dispose runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnReSelect = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtRePath = new System.Windows.Forms.TextBox();
			this.lblReMsg = new System.Windows.Forms.Label();
			this.btnRe = new System.Windows.Forms.Button();
			this.lnkSetBak = new System.Windows.Forms.LinkLabel();
			this.btnBakSelect = new System.Windows.Forms.Button();
			this.txtBakPath = new System.Windows.Forms.TextBox();
			this.btnBak = new System.Windows.Forms.Button();
			this.lblBakMsg = new System.Windows.Forms.Label();
			this.panTop = new System.Windows.Forms.Panel();
			this.openDg = new System.Windows.Forms.OpenFileDialog();
			this.saveDg = new System.Windows.Forms.SaveFileDialog();
			System.Windows.Forms.Label label3;
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.Label label1;
			label3 = new System.Windows.Forms.Label();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			groupBox2 = new System.Windows.Forms.GroupBox();
			groupBox1 = new System.Windows.Forms.GroupBox();
			label1 = new System.Windows.Forms.Label();
			tableLayoutPanel1.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox1.SuspendLayout();
			this.panTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			label3.ForeColor = System.Drawing.Color.Black;
			label3.Image = Selvetix.PearlTodo.WinUI.Properties.Resources.skin;
			label3.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			label3.Location = new System.Drawing.Point(8, 5);
			label3.Name = "lbltitle";
			label3.Size = new System.Drawing.Size(108, 20);
			label3.TabIndex = 0;
			label3.Text = "数据备份与恢复";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.BackColor = System.Drawing.Color.White;
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(groupBox2, 0, 1);
			tableLayoutPanel1.Controls.Add(groupBox1, 0, 0);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 30);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Size = new System.Drawing.Size(694, 401);
			tableLayoutPanel1.TabIndex = 7;
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.btnReSelect);
			groupBox2.Controls.Add(this.label2);
			groupBox2.Controls.Add(this.txtRePath);
			groupBox2.Controls.Add(this.lblReMsg);
			groupBox2.Controls.Add(this.btnRe);
			groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			groupBox2.Location = new System.Drawing.Point(8, 188);
			groupBox2.Margin = new System.Windows.Forms.Padding(8);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(678, 111);
			groupBox2.TabIndex = 1;
			groupBox2.TabStop = false;
			groupBox2.Text = "恢  复";
			// 
			// btnReSelect
			// 
			this.btnReSelect.BackColor = System.Drawing.SystemColors.Control;
			this.btnReSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnReSelect.Location = new System.Drawing.Point(379, 44);
			this.btnReSelect.Name = "btnReSelect";
			this.btnReSelect.Size = new System.Drawing.Size(53, 23);
			this.btnReSelect.TabIndex = 0;
			this.btnReSelect.Text = "选 择";
			this.btnReSelect.UseVisualStyleBackColor = false;
			this.btnReSelect.Click += new System.EventHandler(this.btnReSelect_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(35, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(173, 12);
			this.label2.TabIndex = 12;
			this.label2.Text = "请选择用来恢复数据的备份文件";
			// 
			// txtRePath
			// 
			this.txtRePath.Location = new System.Drawing.Point(38, 46);
			this.txtRePath.Name = "txtRePath";
			this.txtRePath.Size = new System.Drawing.Size(337, 21);
			this.txtRePath.TabIndex = 2;
			// 
			// lblReMsg
			// 
			this.lblReMsg.AutoSize = true;
			this.lblReMsg.ForeColor = System.Drawing.Color.DimGray;
			this.lblReMsg.Location = new System.Drawing.Point(36, 73);
			this.lblReMsg.Name = "lblReMsg";
			this.lblReMsg.Size = new System.Drawing.Size(245, 12);
			this.lblReMsg.TabIndex = 5;
			this.lblReMsg.Text = "选中用来恢复的备份文件后，点击‘恢复’。";
			// 
			// btnRe
			// 
			this.btnRe.BackColor = System.Drawing.SystemColors.Control;
			this.btnRe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRe.Location = new System.Drawing.Point(465, 44);
			this.btnRe.Name = "btnRe";
			this.btnRe.Size = new System.Drawing.Size(53, 23);
			this.btnRe.TabIndex = 1;
			this.btnRe.Text = "恢 复";
			this.btnRe.UseVisualStyleBackColor = false;
			this.btnRe.Click += new System.EventHandler(this.btnRe_Click);
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.lnkSetBak);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(this.btnBakSelect);
			groupBox1.Controls.Add(this.txtBakPath);
			groupBox1.Controls.Add(this.btnBak);
			groupBox1.Controls.Add(this.lblBakMsg);
			groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			groupBox1.Location = new System.Drawing.Point(8, 8);
			groupBox1.Margin = new System.Windows.Forms.Padding(8);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(678, 141);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "备  份";
			// 
			// lnkSetBak
			// 
			this.lnkSetBak.AutoSize = true;
			this.lnkSetBak.Location = new System.Drawing.Point(158, 46);
			this.lnkSetBak.Name = "lnkSetBak";
			this.lnkSetBak.Size = new System.Drawing.Size(77, 12);
			this.lnkSetBak.TabIndex = 12;
			this.lnkSetBak.TabStop = true;
			this.lnkSetBak.Text = "设置自动备份";
			this.lnkSetBak.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSetBak_LinkClicked);
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(36, 46);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(113, 12);
			label1.TabIndex = 11;
			label1.Text = "请选择备份存放地址";
			// 
			// btnBakSelect
			// 
			this.btnBakSelect.BackColor = System.Drawing.SystemColors.Control;
			this.btnBakSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBakSelect.Location = new System.Drawing.Point(379, 62);
			this.btnBakSelect.Name = "btnBakSelect";
			this.btnBakSelect.Size = new System.Drawing.Size(53, 23);
			this.btnBakSelect.TabIndex = 0;
			this.btnBakSelect.Text = "选 择";
			this.btnBakSelect.UseVisualStyleBackColor = false;
			this.btnBakSelect.Click += new System.EventHandler(this.btnBakSelect_Click);
			// 
			// txtBakPath
			// 
			this.txtBakPath.Location = new System.Drawing.Point(38, 64);
			this.txtBakPath.Name = "txtBakPath";
			this.txtBakPath.Size = new System.Drawing.Size(337, 21);
			this.txtBakPath.TabIndex = 2;
			// 
			// btnBak
			// 
			this.btnBak.BackColor = System.Drawing.SystemColors.Control;
			this.btnBak.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBak.Location = new System.Drawing.Point(465, 62);
			this.btnBak.Name = "btnBak";
			this.btnBak.Size = new System.Drawing.Size(53, 23);
			this.btnBak.TabIndex = 1;
			this.btnBak.Text = "备 份";
			this.btnBak.UseVisualStyleBackColor = false;
			this.btnBak.Click += new System.EventHandler(this.btnBak_Click);
			// 
			// lblBakMsg
			// 
			this.lblBakMsg.AutoSize = true;
			this.lblBakMsg.ForeColor = System.Drawing.Color.DimGray;
			this.lblBakMsg.Location = new System.Drawing.Point(36, 90);
			this.lblBakMsg.Name = "lblBakMsg";
			this.lblBakMsg.Size = new System.Drawing.Size(209, 12);
			this.lblBakMsg.TabIndex = 7;
			this.lblBakMsg.Text = "选择备份保存目录后，点击‘备份’。";
			// 
			// panTop
			// 
			this.panTop.AllowDrop = true;
			this.panTop.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panTop.Controls.Add(label3);
			this.panTop.Cursor = System.Windows.Forms.Cursors.Default;
			this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panTop.Location = new System.Drawing.Point(0, 0);
			this.panTop.Name = "panTop";
			this.panTop.Size = new System.Drawing.Size(694, 30);
			this.panTop.TabIndex = 2;
			// 
			// openDg
			// 
			this.openDg.Filter = "水滴事务备份文件(*.todoBak)|*.todoBak|所有文件|*.*";
			this.openDg.Title = "选择备份文件";
			// 
			// saveDg
			// 
			this.saveDg.DefaultExt = "bak";
			this.saveDg.Filter = "水滴事务备份文件|*.todobak";
			this.saveDg.Title = "选择备份保存地址";
			// 
			// FrmBak
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(694, 431);
			this.Controls.Add(tableLayoutPanel1);
			this.Controls.Add(this.panTop);
			this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FrmBak";
			this.Text = "FrmBak";
			this.Load += new System.EventHandler(this.FrmBak_Load);
			tableLayoutPanel1.ResumeLayout(false);
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.panTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public FrmBak()
		{
			InitializeComponent();
		}

		#region 加载

		private void FrmBak_Load(object sender, EventArgs e)
		{
			// Built by appending a fixed relative path under ConfigSys.AppPath; backup reads from
			// this file and restore overwrites it.
			_dbPath=ConfigSys.AppPath+@"\data\PearlTodo.db";	
			_bakPath=new WinUIConfig().BakPath;
			// The name has minute resolution (yyyyMMdd-HHmm), so two backups made in the same
			// minute get the same default name, and the second replaces the first because the copy
			// overwrites.
			string nameTemp="PearlTodo"+ System.DateTime.Now.ToString("yyyyMMdd-HHmm")+".todoBak";
			// The default target is shown in the text box, so btnBak_Click can copy straight away
			// without the user opening the save dialog.
			txtBakPath.Text=_bakPath+@"\"+nameTemp;

			// Presetting both folder and file name makes the save dialog open on the same target
			// already shown in the text box.
			saveDg.InitialDirectory =_bakPath;
			saveDg.FileName=nameTemp;
			
			openDg.InitialDirectory =_bakPath;
					
			btnBak.Focus();
		}
		#endregion

		#region 备份
		private void btnBakSelect_Click(object sender, System.EventArgs e)
		{
			// Cancelling the dialog leaves the current text unchanged.
			if (saveDg.ShowDialog() != DialogResult.OK)return;
			
			// Only the path is stored here; the copy itself happens in btnBak_Click.
			txtBakPath.Text=saveDg.FileName;
		}
		private void btnBak_Click(object sender, System.EventArgs e)
		{
			// Trimmed first, so a path made only of spaces counts as empty.
			string bakTo=txtBakPath.Text.Trim();
			// An empty path opens the save dialog and returns without copying; the chosen file
			// fills the path, so the user presses Backup again.
			if(bakTo==string.Empty)
			{
				btnBakSelect_Click(sender,e);
				return;
			}

			try 
			{
				// The third argument allows overwriting an existing target. Only IOException is
				// caught here.
				System.IO.File.Copy(_dbPath,bakTo,true);				
				Common.DisFrmMsg("备份成功",this);
			}
			catch (System.IO.IOException ex)
			{
				Common.DisFrmMsg("备份失败!"+ex.Message,this);
			}
		}
		#endregion

		#region 恢复
		private void btnReSelect_Click(object sender, EventArgs e)
		{
			SelectRePath();
		}

		private void SelectRePath()
		{
			if(openDg.ShowDialog()!=DialogResult.OK)return;

			// The chosen file is only recorded; nothing is restored until Restore is pressed
			// again.
			txtRePath.Text=openDg.FileName;
		}

		private void btnRe_Click(object sender, System.EventArgs e)
		{
			//判断路径是否合法

			string reFrom=txtRePath.Text.Trim();
			// A path that does not exist opens the file picker and returns without restoring.
			if(!File.Exists(reFrom))
			{
				SelectRePath();
				return;
			}

			//备份原来的文件
			string reBakPath=Application.StartupPath +@"\temp\reBakTemp"+System.DateTime.Now.Ticks.ToString()+".bak";
			// The Ticks suffix gives each safety copy its own name. This copy sits outside the try
			// block, so an IOException here is not caught in this method and the live database
			// stays untouched.
			File.Copy(_dbPath,reBakPath,true) ;

			//恢复
			try 
			{
				// An IOException from this copy or any later step goes to the catch below, which
				// only shows the message.
				File.Copy(reFrom,_dbPath,true);
				ConfigSys cm=new ConfigSys();
				// By this point the database has already been replaced. A false result puts the
				// safety copy back and reads it again before showing the message.
				bool breRead=cm.Init(ConfigSys.AppPath);
				if(!breRead)
				{
					File.Copy(reBakPath,_dbPath,true);
					cm.Init(ConfigSys.AppPath);
					Common.DisFrmMsg("恢复失败，请检查恢复文件是否是此软件备份文件！或备份文件已损坏",this);
					return;
				}
				
				//重新初始化桌面窗体
				WinUIConfig winUIConfig=new WinUIConfig();
				// These refresh steps run only after Init has accepted the restored file.
				winUIConfig.ReDeskWin();
				//重新生成快捷按钮
				WinUIConfig.MainForm.InitToolBtn();
				//重新缓存 标签信息
				TagSys.TagAllCache=null;
				//执行推送线程
				new EventSys().DoEventDoAfter();

				Common.DisFrmMsg("恢复成功",this);
			}
			catch (System.IO.IOException ex)
			{
				Common.DisFrmMsg("恢复失败!"+ex.Message,this);
			}
		}
		#endregion
				
		private void lnkSetBak_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Passes the full type name of the settings form for WinUIConfig.SetInnerForm to open.
			WinUIConfig.SetInnerForm("Selvetix.PearlTodo.WinUI.Admin.FrmSet");
		}


	}
}

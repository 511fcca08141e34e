/*
 * Shows a borderless, centered wait dialog with a message and a progress bar; loading starts the
 * progress display, and the bStart flag keeps StartProgressBar looping until closing begins.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace telberix
{
	/// <summary>
	/// Summary description for DlgWait.
	/// </summary>
	public partial class DlgWait : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbMsg;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.ComponentModel.Container components = null;
		private bool bStart;

		private delegate void StartSyncSqrDelegate(int i, int dvalue);

		public DlgWait()
		{
			InitializeComponent();
			bStart = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lbMsg = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lbMsg
			// 
			this.lbMsg.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.lbMsg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbMsg.ForeColor = System.Drawing.Color.Blue;
			this.lbMsg.Location = new System.Drawing.Point(86, 8);
			this.lbMsg.Name = "lbMsg";
			this.lbMsg.Size = new System.Drawing.Size(160, 16);
			this.lbMsg.TabIndex = 0;
			this.lbMsg.Text = "正在更新数据库，请稍候...";
			this.lbMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(2, 24);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(340, 22);
			this.progressBar1.Step = 5;
			this.progressBar1.TabIndex = 1;
			// 
			// DlgWait
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(344, 48);
			this.Controls.Add(this.lbMsg);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DlgWait";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DlgWait";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DlgWait_Closing);
			this.Load += new System.EventHandler(this.DlgWait_Load);
			this.ResumeLayout(false);
		}

		private void DlgWait_Load(object sender, System.EventArgs e)
		{
			StartShowLoadDataProgress();

		}

		private void StartProgressBar()
		{
			progressBar1.Maximum = 100;
			progressBar1.Minimum = 0;
			int i = 0;
			// Reports i against a maximum of 100 every 50 ms; i runs 0 to 100 then wraps, so one
			// sweep takes about 5 s.
			while(bStart)
			{
				StartSyncSqr(i, progressBar1.Maximum);
				i++;
				if(i > 100)
					i = 0;
				System.Threading.Thread.Sleep(50);
			}
		}

		private void DlgWait_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Clearing the flag ends that loop; the 50 ms sleep gives it one cycle to notice.
			bStart = false;
			System.Threading.Thread.Sleep(50);
		}
	}
}

/*
 * Shows a fixed-size log viewer dialog: a multiline text box with both scroll bars above a close
 * button, filled by initData once the controls exist.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Resources;

using telberix.log;

namespace telberix
{
	/// <summary>
	/// Summary description for DlgLogProcess.
	/// </summary>
	public partial class DlgLogProcess : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TextBox txtContent;
		private System.ComponentModel.Container components = null;

		public DlgLogProcess()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so txtContent and btnClose already exist when
			// initData runs.
			initData();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.txtContent = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(168, 336);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(96, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.TabStop = false;
			this.btnClose.Text = "关闭(&C)";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// txtContent
			// 
			this.txtContent.Location = new System.Drawing.Point(4, 5);
			this.txtContent.Multiline = true;
			this.txtContent.Name = "txtContent";
			this.txtContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtContent.Size = new System.Drawing.Size(427, 323);
			this.txtContent.TabIndex = 3;
			this.txtContent.TabStop = false;
			this.txtContent.Text = "";
			// 
			// DlgLogProcess
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 367);
			this.Controls.Add(this.txtContent);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgLogProcess";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "日志查看器";
			this.ResumeLayout(false);

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}

/*
 * Shows a fixed-size notice dialog, centered and kept out of the taskbar, with a caller-supplied
 * message in a blue label beside an image read from the form's resources; with the control box
 * hidden, its button is the visible way to close it.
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
	/// Summary description for DisplayInfo.
	/// </summary>
	public class DisplayInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnClose;
		private string strDisplay;
		private System.Windows.Forms.Label lblDisplay;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.IContainer components;
		public int nResult;

		public DisplayInfo(string Display)
		{
			InitializeComponent();
			// Trimming runs before the label is set, so the message replaces the designer's
			// default label text; a null argument throws here.
			strDisplay = Display.Trim();
			lblDisplay.Text = strDisplay;		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DisplayInfo));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblDisplay = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblDisplay);
			this.groupBox1.Location = new System.Drawing.Point(124, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(272, 230);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// lblDisplay
			// 
			this.lblDisplay.Font = new System.Drawing.Font("新宋体-18030", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lblDisplay.ForeColor = System.Drawing.Color.Blue;
			this.lblDisplay.Location = new System.Drawing.Point(7, 18);
			this.lblDisplay.Name = "lblDisplay";
			this.lblDisplay.Size = new System.Drawing.Size(256, 179);
			this.lblDisplay.TabIndex = 0;
			this.lblDisplay.Text = "感谢使用九城软件！                      九城真诚的为您提供优质服务，您所使用的软件已经超出了服务期限，请您与九城分支机构联系交服务费事宜。  " +
				"                        联系电话：010-12345678";
			// 
			// btnClose
			// 
			this.btnClose.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnClose.ForeColor = System.Drawing.Color.Black;
			this.btnClose.Location = new System.Drawing.Point(321, 237);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "关 闭";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 6);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(106, 254);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// DisplayInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(406, 266);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DisplayInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "提示";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DisplayInfo_Closing);
			this.Load += new System.EventHandler(this.DisplayInfo_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
		
			Close();
		}

		private void DisplayInfo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void DisplayInfo_Load(object sender, System.EventArgs e)
		{
		}

	}
}

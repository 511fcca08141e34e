using System;

namespace telberix
{
	public partial class DlgWait
	{
		/// <summary>
		/// 在后台线程中运行进度条，直到对话框关闭
		/// </summary>
		private void StartShowLoadDataProgress()
		{
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(StartProgressBar));
			thread.IsBackground = true;
			thread.Start();
		}
	}
}

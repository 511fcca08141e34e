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
			// A background thread does not keep the process alive after the dialog closes.
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// 设置进度（0～dvalue），从后台线程调用时交给窗体线程
		/// </summary>
		private void StartSyncSqr(int i, int dvalue)
		{
			if (progressBar1.InvokeRequired)
			{
				// Re-enters this method on the form thread without blocking the caller.
				progressBar1.BeginInvoke(new StartSyncSqrDelegate(StartSyncSqr), new object[] { i, dvalue });
				return;
			}
			// Capped at dvalue. i must not be below the bar's Minimum.
			progressBar1.Value = Math.Min(i, dvalue);
		}
	}
}

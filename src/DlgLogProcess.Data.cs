using System;
using telberix.log;

namespace telberix
{
	public partial class DlgLogProcess
	{
		/// <summary>
		/// 显示日志内容，无日志时为空
		/// </summary>
		private void initData()
		{
			String strLogFile = LogHandler.Instance().LogFile;
			// A missing log file shows empty text; the viewer test expects "".
			txtContent.Text = System.IO.File.Exists(strLogFile) ? System.IO.File.ReadAllText(strLogFile) : "";
		}
	}
}

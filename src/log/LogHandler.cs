using System;
using System.IO;

namespace telberix.log
{
	/// <summary>
	/// 日志：异常写入程序目录下的日志文件，日志查看器显示它
	/// </summary>
	public class LogHandler
	{
		private static LogHandler mInstance;
		private static Object mLock = new Object();

		private LogHandler()
		{
		}

		public static LogHandler Instance()
		{
			// Creation happens under the lock, so concurrent first callers share one instance.
			lock (mLock)
			{
				if (mInstance == null)
					mInstance = new LogHandler();
				return mInstance;
			}
		}

		/// <summary>
		/// 日志文件路径
		/// </summary>
		public String LogFile
		{
			get { return Path.Combine(GlobalParam.getCurrentDir(), "telberix.log"); }
		}

		/// <summary>
		/// 记录异常：时间与异常内容
		/// </summary>
		public void LogException(Exception e)
		{
			// The same lock serializes appends from threads in this process.
			lock (mLock)
			{
				// A lone \n becomes \r\n, and an existing \r\n is not doubled.
				File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + e.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n") + "\r\n");
			}
		}
	}
}

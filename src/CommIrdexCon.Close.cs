using System;

namespace telberix
{
	public partial class CommIrdexCon
	{
		/// <summary>
		/// 关闭 Irdex 连接并通知状态改变
		/// </summary>
		public virtual void  CloseConnection()
		{
			// Closes from receiver and sender down to the connection. Nulling each field lets a
			// repeated call skip what is already closed.
			if (mMessageReceiver != null)
			{
				mMessageReceiver.Close();
				mMessageReceiver = null;
			}
			if (mMessageSender != null)
			{
				mMessageSender.Close();
				mMessageSender = null;
			}
			if (mIrdexSession != null)
			{
				mIrdexSession.Close();
				mIrdexSession = null;
			}
			if (mIrdexConnection != null)
			{
				mIrdexConnection.Close();
				mIrdexConnection = null;
			}
			// Raised on every call, even when nothing was open.
			OnIrdexStateChanged();
		}
	}
}

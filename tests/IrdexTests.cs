using System;
using System.IO;
using System.Reflection;
using telberix;
using Xunit;

namespace telberix.Tests
{
	public class IrdexTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance per test and calls Dispose after each one, so every test
		/// starts without these files.
		/// </summary>
		private readonly string current = GlobalParam.getCurrentDir();
		private readonly string openNew = Path.Combine(Path.GetTempPath(), "telberix-isopennew.ini");

		public void Dispose()
		{
			File.Delete(Path.Combine(current, "IrdexConfig.xml"));
			File.Delete(Path.Combine(current, "IrdexServerConfig.xml"));
			File.Delete(openNew);
		}

		[Fact]
		public void LoadCommReadsBothXmlFilesAndTheAccounts()
		{
			File.WriteAllText(openNew, "[Irdex]\r\nIrdexAccounts=recv01\r\n");
			// The static setting points at the temporary INI, and IrdexAccounts supplies the
			// receiver ID.
			GlobalParam.strIsOpenNewFile = openNew;
			File.WriteAllText(Path.Combine(current, "IrdexConfig.xml"), "<config><userName>u1</userName><password>p1</password><isProxy>true</isProxy>"
				+ "<UseAuth>1</UseAuth><proxytype>http</proxytype><ProxyHost>proxy</ProxyHost><ProxyPort>8080</ProxyPort>"
				+ "<ProxyUserName>pu</ProxyUserName><ProxyPassword>pp</ProxyPassword></config>");
			ClsCommIRdex comm = new ClsCommIRdex();
			// IrdexConfig.xml alone is not enough; IrdexServerConfig.xml is also required.
			Assert.False(comm.loadComm());

			File.WriteAllText(Path.Combine(current, "IrdexServerConfig.xml"), "<server><serverName>10.0.0.5</serverName><serverPort>7001</serverPort></server>");
			comm = new ClsCommIRdex();
			Assert.True(comm.loadComm());
			Assert.Equal("10.0.0.5", comm.strServerIP);
			Assert.Equal("7001", comm.strServerPort);
			Assert.Equal("u1", comm.strSendID);
			Assert.Equal("p1", comm.strSendPwd);
			Assert.Equal("recv01", comm.strRevID);
			// isProxy "true" is stored as "1".
			Assert.Equal("1", comm.strUseProxy);
			Assert.Equal("1", comm.strUseAuth);
			Assert.Equal("http", comm.strProxyType);
			Assert.Equal("proxy", comm.strProxyIP);
			Assert.Equal("8080", comm.strProxyPort);
			Assert.Equal("pu", comm.strPorxyUsr);
			Assert.Equal("pp", comm.strProxyPwd);

			// "True" with a capital letter gives "0", so the comparison is case-sensitive.
			File.WriteAllText(Path.Combine(current, "IrdexConfig.xml"), "<config><isProxy>True</isProxy></config>");
			Assert.True(comm.loadComm());
			Assert.Equal("0", comm.strUseProxy);
		}

		/// <summary>
		/// The handlers bind to these methods by name, so renaming them breaks the tests.
		/// </summary>
		public class Listener
		{
			public int changes;
			public string title, message;
			public void stateChanged() { changes++; }
			public void show(string strTitle, string strMsg) { title = strTitle; message = strMsg; }
		}

		[Fact]
		public void ConnectionHolderClosesOnItsTimerAndRaisesStateChanged()
		{
			File.WriteAllText(openNew, "[Irdex]\r\nAutoClose=1\r\nCircleTime=1000\r\n");
			GlobalParam.strIsOpenNewFile = openNew;
			CommIrdexCon con = CommIrdexCon.Instance();
			Assert.Same(con, CommIrdexCon.Instance());
			// The private timer is reached through reflection, so renaming mCloseTimer breaks this
			// test.
			System.Timers.Timer timer = (System.Timers.Timer)typeof(CommIrdexCon).GetField("mCloseTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(con);
			try
			{
				Assert.True(timer.Enabled);
				Assert.Equal(30000, timer.Interval);

				Listener listener = new Listener();
				con.IrdexStateChanged = new CommIrdexCon.IrdexStateChangedHandler(listener, "stateChanged");
				// Calls the private elapsed handler directly instead of waiting. It raises one
				// change and leaves the timer running.
				typeof(CommIrdexCon).GetMethod("CloseTimerElapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(con, new object[] { null, null });
				Assert.Equal(1, listener.changes);
				Assert.True(timer.Enabled);
				// CloseConnection raises a change even when nothing is open.
				con.CloseConnection();
				Assert.Equal(2, listener.changes);
				Assert.Null(con.GetConnection());
				Assert.Null(con.GetSession());

				con.StopAutoCloseConnection();
				Assert.False(timer.Enabled);
				con.StartAutoCloseConnection();
				Assert.True(timer.Enabled);

				Assert.NotNull(con.GetIrdexConfig());
				// Both counts are -1 with nothing connected.
				Assert.Equal(-1, con.GetIrdexSendCount());
				Assert.Equal(-1, con.GetIrdexReciveCount());
			}
			finally
			{
				// The instance is shared across tests, so its handler is cleared and the timer
				// stopped.
				con.IrdexStateChanged = null;
				timer.Stop();
			}
		}

		[Fact]
		public void ShowMsgNotifyCallsTheBoundMethod()
		{
			Listener listener = new Listener();
			ShowMsgNotify notify = new ShowMsgNotify(listener, "show");
			notify.invoke("标题", "message");
			Assert.Equal("标题", listener.title);
			Assert.Equal("message", listener.message);
			// A null method name throws at construction, not on invoke.
			Assert.Throws<java.lang.NullPointerException>(() => new ShowMsgNotify(listener, null));
		}
	}
}

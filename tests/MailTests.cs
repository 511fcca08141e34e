using System;
using System.IO;
using System.Threading;
using telberix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace telberix.Tests
{
	// Against Exim (127.0.0.1:2525) and Dovecot (127.0.0.1:1110) started by example/mail/mail.sh.
	public class MailTests
	{
		/// <summary>
		/// Builds a client for the local Exim account; a wrong password is passed to test the
		/// sign-on failure path.
		/// </summary>
		private static CommSmtp Smtp(bool ehlo, string password = "secret")
		{
			return new CommSmtp("127.0.0.1", 2525, "sender", password, 20, ehlo, false);
		}

		private static CommPop3 Pop3(bool apop, string password = "pass")
		{
			return new CommPop3("127.0.0.1", 1110, "recv", password, 20, apop, false);
		}

		private static CommEDIHeader Header(string id)
		{
			CommEDIHeader header = new CommEDIHeader();
			header.X_Sender = "sender@localhost";
			header.X_Receiver = "recv@localhost";
			header.X_SNRF = "SN" + id;
			header.X_APRF = "AP01";
			header.X_MessageID = id;
			return header;
		}

		/// <summary>
		/// POP3 only removes messages marked with DELE when the session quits, so MailSignOff is
		/// what actually empties the box.
		/// </summary>
		private static void EmptyMailbox()
		{
			CommPop3 pop3 = Pop3(false);
			Assert.Equal(0, pop3.MailSignOn());
			for (int i = 1; i <= pop3.MailStatMsg(); i++)
				Assert.Equal(0, pop3.MailDeleMsg(i));
			pop3.MailSignOff();
		}

		/// <summary>
		/// Delivery is asynchronous, so this polls up to 50 times 200 ms apart, about ten seconds.
		/// It returns a session that is still signed on, and the caller must sign it off.
		/// </summary>
		private static CommPop3 WaitForMessages(bool apop, int count)
		{
			for (int i = 0; i < 50; i++)
			{
				CommPop3 pop3 = Pop3(apop);
				Assert.Equal(0, pop3.MailSignOn());
				if (pop3.MailStatMsg() >= count)
					return pop3;
				pop3.MailSignOff();
				Thread.Sleep(200);
			}
			throw new Exception("messages not delivered");
		}

		/// <summary>
		/// Covers EHLO with a plain POP3 login, and HELO with APOP.
		/// </summary>
		[Theory]
		[InlineData(true, false)]
		[InlineData(false, true)]
		public void SendTwoMessagesThenReceiveTopRetrieveAndDeleteTheLast(bool ehlo, bool apop)
		{
			EmptyMailbox();
			for (int n = 1; n <= 2; n++)
			{
				CommSmtp smtp = Smtp(ehlo);
				Assert.Equal(0, smtp.MailSignOn());
				Assert.Equal(0, smtp.MailSendMsg(Header("MSG" + n), "第一行 line " + n + "\r\nsecond line"));
				Assert.Equal(0, smtp.MailSignOff());
			}

			CommPop3 pop3 = WaitForMessages(apop, 2);
			Assert.Equal(2, pop3.MailStatMsg());
			CommMsgInfo[] list = pop3.MailListMsg();
			Assert.Equal(2, list.Length);
			Assert.NotEqual("", list[0].serviceref);
			Assert.NotEqual(list[0].serviceref, list[1].serviceref);

			CommEDIHeader got = new CommEDIHeader();
			Assert.Equal(0, pop3.MailTopMsg(list[1].serviceref, got));
			Assert.Equal("recv@localhost", got.X_Receiver);
			// The sender is read back as "EDI", not as the address that was sent.
			Assert.Equal("EDI", got.X_Sender);
			Assert.Equal("SNMSG2", got.X_SNRF);
			Assert.Equal("AP01", got.X_APRF);
			Assert.Equal("MSG2", got.X_MessageID);
			Assert.Matches("^" + DateTime.Now.ToString("yyyy'/'MM'/'dd") + @" \d\d:\d\d:\d\d$", got.X_RecvTime);
			CommEDIHeader last = new CommEDIHeader();
			// Messages can be addressed either by 1-based index or by serviceref, so index 2 is
			// the same message as list[1].
			Assert.Equal(0, pop3.MailTopMsg(2, last));
			Assert.Equal("MSG2", last.X_MessageID);

			string file = Path.GetTempFileName();
			Assert.Equal(0, pop3.MailRecvMsg(list[1].serviceref, file));
			// The body is stored in the system default encoding, exactly as sent and with no
			// trailing CRLF.
			Assert.Equal(System.Text.Encoding.Default.GetBytes("第一行 line 2\r\nsecond line"), File.ReadAllBytes(file));
			File.Delete(file);
			Assert.Equal(0, pop3.MailRecvMsg(2, file));
			Assert.True(File.Exists(file));
			File.Delete(file);

			Assert.Equal(0, pop3.MailDeleMsg(2));
			// Signing off commits the deletion, so a new session sees one message.
			pop3.MailSignOff();
			pop3 = Pop3(apop);
			Assert.Equal(0, pop3.MailSignOn());
			Assert.Equal(1, pop3.MailStatMsg());
			pop3.MailSignOff();
		}

		[Fact]
		public void SignOnAndSendErrorPaths()
		{
			Assert.Equal(ConstError.ERROR_SMTP_IPEMPTY, new CommSmtp("", 2525, "sender", "secret", 20, true, false).MailSignOn());
			Assert.Equal(ConstError.ERROR_POP3_IPEMPTY, new CommPop3("", 1110, "recv", "pass", 20, true, false).MailSignOn());
			Assert.NotEqual(0, Smtp(true, "wrong").MailSignOn());
			Assert.NotEqual(0, Pop3(true, "wrong").MailSignOn());
			Assert.NotEqual(0, Pop3(false, "wrong").MailSignOn());

			CommSmtp smtp = Smtp(false);
			Assert.Equal(0, smtp.MailSignOn());
			CommEDIHeader header = Header("MSG9");
			header.X_Sender = "";
			// An empty sender is refused before anything is sent, and the session stays usable for
			// the next send.
			Assert.Equal(ConstError.ERROR_SMTP_SENDEREMPTY, smtp.MailSendMsg(header, "x"));
			Assert.Equal(0, smtp.MailSendMsg(Header("MSG9"), "x"));
			smtp.MailSignOff();

			CommPop3 pop3 = WaitForMessages(false, 1);
			int count = pop3.MailStatMsg();
			// Indexes past the count, index 0 and unknown refs all give ERROR_POP3_INDEX.
			Assert.Equal(ConstError.ERROR_POP3_INDEX, pop3.MailTopMsg(count + 1, new CommEDIHeader()));
			Assert.Equal(ConstError.ERROR_POP3_INDEX, pop3.MailRecvMsg(0, Path.GetTempFileName()));
			Assert.Equal(ConstError.ERROR_POP3_INDEX, pop3.MailDeleMsg("no-such-ref"));
			pop3.MailSignOff();
			EmptyMailbox();
		}
	}
}

// Sends one EDI message by SMTP (EHLO + CRAM-MD5) and receives it back by POP3 into a file, as a module
// of the client does. Run mail/mail.sh start first: it starts Exim and Dovecot on loopback.
using System;
using System.IO;
using System.Threading;
using telberix;

class Program
{
	static int Fail(string step, int code, string detail)
	{
		Console.WriteLine(step + " failed: " + code + " " + ConstError.getDesc(code) + " " + detail);
		return 1;
	}

	static int Main()
	{
		CommEDIHeader header = new CommEDIHeader();
		header.X_Sender = "sender@localhost";
		header.X_Receiver = "recv@localhost";
		// Ticks make X-SNRF differ on every run.
		header.X_SNRF = "SN" + DateTime.Now.Ticks;
		header.X_APRF = "DECL01";
		// The receive loop picks the message by this ID, which changes once a second, so two runs
		// within one second could match each other's message.
		header.X_MessageID = "EDI-" + DateTime.Now.ToString("yyyyMMddHHmmss");
		string content = "<Declaration><No>1</No></Declaration>\r\n<Declaration><No>2</No></Declaration>";

		CommSmtp smtp = new CommSmtp("127.0.0.1", 2525, "sender", "secret", 20, true, false);
		int code = smtp.MailSignOn();
		if (code == 0) code = smtp.MailSendMsg(header, content);
		if (code != 0) return Fail("send", code, smtp.errDetail);
		smtp.MailSignOff();
		Console.WriteLine("sent " + header.X_MessageID);

		// Up to 50 tries, 200 ms apart, about 10 seconds. Each try signs on again because the
		// message count and refs are read only at sign-on.
		for (int attempt = 0; attempt < 50; attempt++)
		{
			CommPop3 pop3 = new CommPop3("127.0.0.1", 1110, "recv", "pass", 20, true, false);
			code = pop3.MailSignOn();
			if (code != 0) return Fail("receive", code, pop3.errDetail);
			CommMsgInfo[] list = pop3.MailListMsg();
			for (int i = 0; list != null && i < list.Length; i++)
			{
				CommEDIHeader got = new CommEDIHeader();
				// Only the header is fetched, so the ID can be compared before the whole message
				// is retrieved.
				pop3.MailTopMsg(list[i].serviceref, got);
				if (got.X_MessageID != header.X_MessageID)
					continue;
				string file = Path.Combine(Path.GetTempPath(), got.X_MessageID + ".edi");
				code = pop3.MailRecvMsg(list[i].serviceref, file);
				if (code != 0) return Fail("retrieve", code, pop3.errDetail);
				// The message is deleted only after it has been written to the file.
				pop3.MailDeleMsg(list[i].serviceref);
				pop3.MailSignOff();
				Console.WriteLine("received " + got.X_MessageID + ": X-Sender " + got.X_Sender + ", X-Receiver " + got.X_Receiver
					+ ", X-SNRF " + got.X_SNRF + ", X-APRF " + got.X_APRF);
				Console.WriteLine("content of " + file + ":");
				Console.WriteLine(File.ReadAllText(file));
				return 0;
			}
			pop3.MailSignOff();
			Thread.Sleep(200);
		}
		Console.WriteLine("the message did not arrive");
		return 1;
	}
}

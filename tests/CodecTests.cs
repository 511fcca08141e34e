using System;
using System.IO;
using telberix;
using Xunit;

namespace telberix.Tests
{
	public class CodecTests
	{
		[Fact]
		public void ErrorTextsForKnownAndUnknownCodes()
		{
			Assert.Equal("发送服务器IP地址为空！", ConstError.getDesc(ConstError.ERROR_SMTP_IPEMPTY));
			Assert.Equal("接收数据时超时！", ConstError.getDesc(ConstError.ERROR_POP3_TIMEOUT));
			// An unknown code gives an empty text, not null.
			Assert.Equal("", ConstError.getDesc(12345));
		}

		[Fact]
		public void IrdexErrorTextsTakeProductNameAndUserTextFromTheEditionFile()
		{
			string edition = Path.Combine(Path.GetTempPath(), "telberix-edition.ini");
			// Without the edition file, the built-in product name and user text are used.
			File.Delete(edition);
			GlobalParam.strEditionFile = edition;
			GlobalParam.setIsTelnoto(true);
			Assert.Equal("通讯连接超时，请重新启动iDecl！", IrdexError.getIrdexDesc(-1));
			Assert.StartsWith("当前用户已被抢占", IrdexError.getIrdexDesc(500));
			Assert.Equal("", IrdexError.getIrdexDesc(777));

			// The [messageInfo] values replace them, trimmed of the spaces around "=".
			File.WriteAllText(edition, "[messageInfo]\r\niDecl = 报关通\r\nUser=用户已在别处登录\r\n");
			try
			{
				Assert.Equal("通讯连接超时，请重新启动报关通！", IrdexError.getIrdexDesc(-1));
				Assert.Equal("用户已在别处登录", IrdexError.getIrdexDesc(500));
			}
			finally
			{
				File.Delete(edition);
				// Restores the flag for other tests.
				GlobalParam.setIsTelnoto(true);
			}
		}

		[Fact]
		public void Rc4OfBufferAndFileRoundTrips()
		{
			Encryption enc = new Encryption();
			sbyte[] seed = com.ms.vjsharp.lang.StringImpl.getBytes("seed");
			sbyte[] data = com.ms.vjsharp.lang.StringImpl.getBytes("2026-01-08\r3");
			sbyte[] copy = (sbyte[])data.Clone();
			// A second RC4 pass with the same seed restores the data.
			enc.RC4(copy, copy.Length, seed);
			Assert.False(enc.bytCompare(data, copy));
			enc.RC4(copy, copy.Length, seed);
			Assert.True(enc.bytCompare(data, copy));

			string dir = Path.Combine(Path.GetTempPath(), "telberix-rc4");
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
			byte[] original = new byte[10000];
			new Random(1).NextBytes(original);
			File.WriteAllBytes(Path.Combine(dir, "a"), original);
			Assert.Equal(0, enc.RC4(Path.Combine(dir, "a"), Path.Combine(dir, "b"), "key"));
			Assert.NotEqual(original, File.ReadAllBytes(Path.Combine(dir, "b")));
			// The source is held open with FileShare.Read, so RC4 must open its source for reading
			// only.
			using (new FileStream(Path.Combine(dir, "b"), FileMode.Open, FileAccess.Read, FileShare.Read))
				Assert.Equal(0, enc.RC4(Path.Combine(dir, "b"), Path.Combine(dir, "e"), "key"));
			Assert.Equal(original, File.ReadAllBytes(Path.Combine(dir, "e")));
			Assert.Equal(0, enc.RC4(Path.Combine(dir, "b"), Path.Combine(dir, "c"), "key"));
			Assert.Equal(original, File.ReadAllBytes(Path.Combine(dir, "c")));
			// A missing source returns 1. A target that already exists ("c" was written above)
			// returns 2.
			Assert.Equal(1, enc.RC4(Path.Combine(dir, "missing"), Path.Combine(dir, "d"), "key"));
			Assert.Equal(2, enc.RC4(Path.Combine(dir, "a"), Path.Combine(dir, "c"), "key"));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void DigestIsBase64OfMd5()
		{
			Encryption enc = new Encryption();
			// This is the MD5 of "abc" in Base64. Empty input gives "", not the digest of nothing.
			Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", enc.makeDigest(com.ms.vjsharp.lang.StringImpl.getBytes("abc")));
			Assert.Equal("", enc.makeDigest(new sbyte[0]));
		}

		[Fact]
		public void Base64WrapsAt64AndPadsShortTails()
		{
			sbyte[] data = new sbyte[100];
			for (int i = 0; i < data.Length; i++) data[i] = (sbyte)(i * 7 - 128);
			string encoded = new CommBASE64Encoder().encodeBuffer(data);
			// Lines wrap at 64 characters with CRLF, so 100 bytes (136 characters) break after 64
			// and 128. Inserting at 128 first keeps the 64 offset valid.
			Assert.Equal(Convert.ToBase64String((byte[])(Array)data).Insert(128, "\r\n").Insert(64, "\r\n"), encoded);
			Assert.Equal(data, new CommBASE64Decoder().decodeBuffer(encoded));

			Assert.Equal("YQ==", new CommBASE64Encoder().encodeBuffer(new sbyte[] { 97 }));
			Assert.Equal("YWI=", new CommBASE64Encoder().encodeBuffer(new sbyte[] { 97, 98 }));
			Assert.Equal(new sbyte[] { 97 }, new CommBASE64Decoder().decodeBuffer("YQ=="));
			Assert.Equal(new sbyte[] { 97, 98 }, new CommBASE64Decoder().decodeBuffer("YWI="));

			CommEDIHeader header = new CommEDIHeader();
			CommPop3 pop3 = new CommPop3("", 1110, "recv", "pass", 20, false, false);
			// The day name is optional, and the time comes out as yyyy/MM/dd HH:mm:ss.
			pop3.HandleTime("from a by b; Mon, 14 Dec 2026 03:13:13 +0000", header);
			Assert.Equal("2026/12/14 03:13:13", header.X_RecvTime);
			pop3.HandleTime("from a by b; 14 Dec 2026 03:13:13 +0000", header);
			Assert.Equal("2026/12/14 03:13:13", header.X_RecvTime);
		}
	}
}

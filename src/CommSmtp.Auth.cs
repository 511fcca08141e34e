using System;
using System.Text;
using com.ms.vjsharp.lang;

namespace telberix
{
	public partial class CommSmtp
	{
		/// <summary>
		/// 2xx、3xx 应答为成功，其余为失败
		/// </summary>
		virtual public int HandleMsg(String Response)
		{
			// Null, or shorter than a three-digit reply code, counts as failure.
			if (Response == null || StringImpl.length(Response) < 3)
				return ConstError.ERROR_UNKNOWN;
			// Only the first digit is checked, so a 334 challenge during AUTH counts as success.
			if (Response[0] == '2' || Response[0] == '3')
				return ConstError.ERROR_SUCCESS;
			return ConstError.ERROR_UNKNOWN;
		}

		/// <summary>
		/// 应答 CRAM-MD5 质询：发送 Base64("用户名 HMAC-MD5(质询, 密码)的小写十六进制")
		/// </summary>
		virtual public int smtpAuthCramDigest(String strUser, String strPassword, String strSeed)
		{
			String Response = null;
			try
			{
				byte[] digest;
				// The password is the HMAC key, and the challenge is the hashed data.
				using (System.Security.Cryptography.HMACMD5 hmac = new System.Security.Cryptography.HMACMD5((byte[])(Array)StringImpl.getBytes(strPassword)))
				{
					digest = hmac.ComputeHash((byte[])(Array)StringImpl.getBytes(strSeed));
				}
				StringBuilder strDigest = new StringBuilder();
				for (int i = 0; i < digest.Length; i++)
				{
					// digest holds unsigned bytes, so >> 4 already gives 0..15.
					strDigest.Append(inttoox(digest[i] >> 4));
					strDigest.Append(inttoox(digest[i] & 0x0F));
				}
				// For example, user "sender" yields "sender " followed by 32 hex digits, then
				// Base64.
				String strAuth = new CommBASE64Encoder().encodeBuffer(StringImpl.getBytes(strUser + " " + strDigest.ToString()));

				byte[] data = Encoding.ASCII.GetBytes(strAuth + "\r\n");
				smtpSocket.Send(data);
				Response = this.readResponse("\r\n");
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_SENDAUTH;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}

			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
			return this.errCode;
		}
	}
}

using System;

namespace telberix
{
	public partial class Encryption
	{
		/// <summary>
		/// MD5 摘要（16 字节）
		/// </summary>
		public sbyte[] MD5string(sbyte[] source)
		{
			using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				return (sbyte[])(Array)md5.ComputeHash((byte[])(Array)source);
			}
		}

		/// <summary>
		/// 字符串字节的 MD5 摘要（16 字节）
		/// </summary>
		public sbyte[] MD5string(String source)
		{
			return MD5string(com.ms.vjsharp.lang.StringImpl.getBytes(source));
		}
	}
}

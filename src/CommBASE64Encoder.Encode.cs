using System;

namespace telberix
{
	public partial class CommBASE64Encoder
	{
		/// <summary>
		/// 将 1 至 3 个字节编码为 4 个字符，不足 3 字节时以 64 表示填充 '='
		/// </summary>
		private void  encode64(sbyte[] buffer, int offset, int len, java.lang.StringBuffer sb)
		{
			// & 0xFF turns the signed bytes into 0..255 so the right shifts bring in no sign bits.
			int b0 = buffer[offset] & 0xFF;
			int b1 = len > 1 ? buffer[offset + 1] & 0xFF : 0;
			int b2 = len > 2 ? buffer[offset + 2] & 0xFF : 0;
			append64(sb, (sbyte) (b0 >> 2));
			append64(sb, (sbyte) (((b0 & 0x03) << 4) | (b1 >> 4)));
			// 64 marks a missing byte and becomes '='. For example, the single byte 97 gives
			// "YQ==".
			append64(sb, (sbyte) (len > 1 ? ((b1 & 0x0F) << 2) | (b2 >> 6) : 64));
			append64(sb, (sbyte) (len > 2 ? b2 & 0x3F : 64));
		}
	}
}

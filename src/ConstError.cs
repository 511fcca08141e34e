/*
 * Defines the integer result codes shared by the communication classes, and getDesc turns each one
 * into a user-facing Chinese message. Zero means success and the negative values are general
 * failures. The positive codes are grouped by area in blocks of a hundred: 100xx for HTTP, 102xx
 * for POP3, 103xx for the database and resources, and 104xx for SMTP.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using com.ms.vjsharp.lang;
using telberix;

namespace telberix
{
	public class ConstError
	{
		/// <summary>
		/// ERROR_UNKNOWN and ERROR_EXCEPTION are small negatives, while ERROR_FEENOTSEND sits apart
		/// at -20010; all three have messages in getDesc.
		/// </summary>
		public const int ERROR_UNKNOWN = -1;
		public const int ERROR_SUCCESS = 0;
		public const int ERROR_FEENOTSEND = -20010;
		public const int ERROR_EXCEPTION = -2;
		
		/* http */
		public const int ERROR_HTTP_SecurityException = 10001;
		public const int ERROR_HTTP_ArgumentException = 10002;
		public const int ERROR_HTTP_PathTooLongException = 10003;
		public const int ERROR_HTTP_DirectoryNotFoundException = 10004;
		public const int ERROR_HTTP_UnauthorizedAccessException = 10005;
		public const int ERROR_HTTP_NotSupportedException = 10006;
		public const int ERROR_HTTP_IOException = 10007;
		public const int ERROR_HTTP_Exception = 10008;
		public const int ERROR_HTTP_ObjectDisposedException = 10009;
		public const int ERROR_HTTP_WebException = 10010;
		public const int ERROR_HTTP_UriFormatException = 10011;
		
		/* comm database */
		public const int ERROR_COMM_DATABASE = 10302;
		/// <summary>
		/// The COMM codes have no case in getDesc, so each of them is described by an empty string.
		/// </summary>
		public const int ERROR_COMM_RESOURCE = 10303;
		public const int ERROR_COMM_SHORTPARAM = 10304;
		public const int ERROR_COMM_NOPARAM = 10305;
		
		/* pop3 */
		public const int ERROR_POP3_IPEMPTY			= 10202;
		public const int ERROR_POP3_USEREMPTY		= 10203;
		public const int ERROR_POP3_PASSEMPTY		= 10204;
		public const int ERROR_POP3_INDEX			= 10205;
		public const int ERROR_POP3_FILECREATE		= 10206;
		public const int ERROR_POP3_APOP			= 10207;
		public const int ERROR_POP3_MD5PASS			= 10208;
		public const int ERROR_POP3_TIMEOUT			= 10209;
		
		/* smtp */
		public const int ERROR_SMTP_IPEMPTY			= 10402;
		/// <summary>
		/// ERROR_SMTP_TIMEOUT is also what CommSmtp returns for most unexpected exceptions, not
		/// only for timeouts.
		/// </summary>
		public const int ERROR_SMTP_SENDEREMPTY		= 10403;
		public const int ERROR_SMTP_RECVEREMPTY		= 10404;
		public const int ERROR_SMTP_RECVAUTH		= 10405;
		public const int ERROR_SMTP_SENDAUTH		= 10406;
		public const int ERROR_SMTP_TIMEOUT			= 10407;

        /// <summary>
        /// Maps a code to its message with a switch. Any value without a case returns an empty
        /// string; that includes the COMM codes and the literal 100 and 101 that CommSmtp sets, so
        /// callers that need text for those must supply it themselves.
        /// </summary>
        public static string getDesc(int nErrCode)
		{
			switch (nErrCode)
			{
				case ConstError.ERROR_UNKNOWN:					return "未知错误！";
                case ConstError.ERROR_EXCEPTION:                return "激活平台连接失败，请稍候再试！";
				case ConstError.ERROR_SUCCESS:					return "成功！";
				case ConstError.ERROR_HTTP_SecurityException:		return "访问安全错误！";
				case ConstError.ERROR_HTTP_ArgumentException:		return "输入参数错误！";
				case ConstError.ERROR_HTTP_PathTooLongException:	return "目录名称过长！";
				case ConstError.ERROR_HTTP_DirectoryNotFoundException:	return "指定的目录不存在！";
				case ConstError.ERROR_HTTP_UnauthorizedAccessException:	return "无法将数据写入只读文件！";
				case ConstError.ERROR_HTTP_NotSupportedException:	return "试图执行系统不支持的操作！";
				case ConstError.ERROR_HTTP_IOException:			return "输入输出引起的错误！";
				case ConstError.ERROR_HTTP_Exception:				return "原因无法判断的错误！";
				case ConstError.ERROR_HTTP_ObjectDisposedException:	return "试图访问已经释放的对象错误！";
				case ConstError.ERROR_HTTP_WebException:			return "无法获取指定的数据！";
				case ConstError.ERROR_HTTP_UriFormatException:		return "Url的格式不正确！";
				case ConstError.ERROR_SMTP_IPEMPTY:					return "发送服务器IP地址为空！";
				case ConstError.ERROR_SMTP_SENDEREMPTY:				return "发送者地址为空！";
				case ConstError.ERROR_SMTP_RECVEREMPTY:				return "接收者地址为空！";
				case ConstError.ERROR_SMTP_SENDAUTH:                return "发送数据认证未通过！";
				case ConstError.ERROR_SMTP_RECVAUTH:                return "接收数据认证未通过！";
				case ConstError.ERROR_SMTP_TIMEOUT:                 return "发送数据时超时！";
				case ConstError.ERROR_POP3_IPEMPTY:				return "接收服务器IP地址为空！";
				case ConstError.ERROR_POP3_USEREMPTY:				return "邮箱账号为空！";
				case ConstError.ERROR_POP3_PASSEMPTY:				return "邮箱密码为空！";
				case ConstError.ERROR_POP3_INDEX:					return "邮箱序号有误！";
				case ConstError.ERROR_POP3_FILECREATE:				return "创建文件有误！";
				case ConstError.ERROR_POP3_APOP:					return "APOP命令失败！";
				case ConstError.ERROR_POP3_MD5PASS:				return "邮箱密码加密失败！";
				case ConstError.ERROR_POP3_TIMEOUT:				return "接收数据时超时！";
				case ConstError.ERROR_FEENOTSEND:					return "有计费数据，没有发送成功！";
				
				default:										return "";
			}
        }
    }
}

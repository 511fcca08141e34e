/*
 * Defines integer result codes for connection and login outcomes and turns a code into a Chinese
 * message for the user. Most codes reuse HTTP status numbers. The codes -1, 0, 300 and 510 belong
 * to the application. getIrdexDesc first checks GlobalParam and, when it applies, reads
 * replacement text from the edition file. It then picks the message with a switch, so the
 * replacements affect only the -1 and 500 messages.
 */
using System;

using telberix.common;

namespace telberix
{
	/// <summary>
	/// IrdexError 的摘要说明。
	/// </summary>
	public class IrdexError
	{
		/* 应用错误 */
		public const int IRDEX_ERROR_UNKNOWN = (-1);				/* 未知错误 */
		/// <summary>
		/// Zero is the only success value, and every other constant here describes a failure.
		/// </summary>
		public const int IRDEX_ERROR_SUCCESS = 0;					/* 正常 */

		/* HTTP Error */
		public const int IRDEX_ERROR_LINK = 300;					/* 链接意外断开	*/
		public const int IRDEX_ERROR_REQUEST = 400;					/* 请求错误  */
		public const int IRDEX_ERROR_ATTESTATION = 401;				/* 未认证，没有足够的权限访问资源 */
		public const int IRDEX_ERROR_PAYMENT_REQUIRED = 402;		/* 要求付款 */
		public const int IRDEX_ERROR_FORBIDDEN = 403;				/* 拒绝访问 */
		public const int IRDEX_ERROR_NOT_FOUND = 404;				/* 所访问的页面不存在，远程站点的虚拟目录已经停止服务器上的网站或者根本不存在 */
		public const int IRDEX_ERROR_NOT_ALLOWED = 405;				/* 所请求的资源的方法（GET/POST）禁用，远程站点可能基于虚拟目录进行了特定配置 */
		public const int IRDEX_ERROR_NOT_ACCEPTABLE = 406;			/* 请求资源的内容特性与浏览器设置的不符 */
		public const int IRDEX_ERROR_REGISTRATION_REQUIRED = 407;	/* 代理服务器要求浏览器进行身份认证 */
		public const int IRDEX_ERROR_REQUEST_TIMEOUT = 408;			/* 请求超时	*/
		public const int IRDEX_ERROR_CONFLICT = 409;				/* 用户已经上线 */

		public const int IRDEX_ERROR_INTERNAL_SERVER = 500;
		public const int IRDEX_ERROR_NOT_IMPLEMENTED = 501;			/* 功能不支持 */
		public const int IRDEX_ERROR_REMOTE_SERVER = 502;			/* 服务器错误 */
		public const int IRDEX_ERROR_SERVICE_UNAVAILABLE = 503;		/* 服务不支持 */
		public const int IRDEX_ERROR_REMOTE_SERVER_TIMEOUT = 504;	/* 服务器超时 */
		public const int IRDEX_ERROR_DISCONNECTED = 510;			/* 连接断开 */

		public static String getIrdexDesc(int nErrCode)
		{
			// This default product name is spliced into the -1 message, which becomes the fixed
			// prefix, this name and an exclamation mark.
			String strIdecl = "iDecl";
			// This default text is returned for code 500, which this class uses to say that the
			// current user's session was taken over, not for a generic server fault.
			String strUser = "当前用户已被抢占，请联系当地恒远机构解决，或者尝试重新登陆！";
			// When getIsTelnoto is false, the product name and the 500 message may be overridden
			// from the [messageInfo] section of the edition file; empty values keep the defaults.
			if (!GlobalParam.getIsTelnoto())
			{
				String strFind = GlobalFunc.getPrivateProfilestring("messageInfo","iDecl",GlobalParam.strEditionFile);
				if (!strFind.Equals(""))
					strIdecl = strFind;
				strFind = GlobalFunc.getPrivateProfilestring("messageInfo","User",GlobalParam.strEditionFile);
				if (!strFind.Equals(""))
					strUser = strFind;
			}
			// Each listed code returns at once. Codes 409 and 500 both concern the user already
			// being online, but only the text for 500 can be replaced.
			switch(nErrCode)
			{
				case IRDEX_ERROR_UNKNOWN:
					return "通讯连接超时，请重新启动"+strIdecl+"！";
				case IRDEX_ERROR_SUCCESS:
					return "连接并认证成功！";
				case IRDEX_ERROR_LINK:
					return "网络故障，请确认网络运行正常，并检查服务器地址与端口号是否填写正确，或者尝试重新登陆！";
				case IRDEX_ERROR_REQUEST:
					return "请求错误！";
				case IRDEX_ERROR_ATTESTATION:
					return "帐号认证失败，请检查用户名与密码是否填写正确，并尝试重新登陆！";
				case IRDEX_ERROR_PAYMENT_REQUIRED:
					return "PAYMENT REQUIRED！";
				case IRDEX_ERROR_FORBIDDEN:
					return "访问被拒绝！";
				case IRDEX_ERROR_NOT_FOUND:
					return "目标未找到！";
				case IRDEX_ERROR_NOT_ALLOWED:
					return "被禁止！";
				case IRDEX_ERROR_NOT_ACCEPTABLE:
					return "拒绝接收！";
				case IRDEX_ERROR_REGISTRATION_REQUIRED:
					return "需要注册！";
				case IRDEX_ERROR_REQUEST_TIMEOUT:
					return "请求超时，服务器状况忙，请稍后再登陆！";
				case IRDEX_ERROR_CONFLICT:
					return "用户已经上线！";
				case IRDEX_ERROR_INTERNAL_SERVER:
					return strUser;
				case IRDEX_ERROR_NOT_IMPLEMENTED:
					return "功能未实现！";
				case IRDEX_ERROR_REMOTE_SERVER:
					return "远端服务器错误！";
				case IRDEX_ERROR_SERVICE_UNAVAILABLE:
					return "服务未提供！";
				case IRDEX_ERROR_REMOTE_SERVER_TIMEOUT:
					return "远端服务器超时！";
				case IRDEX_ERROR_DISCONNECTED:
					return "连接断开！";
			}

			// Any code that is not listed, for example 200 or 499, falls through to an empty
			// string, so an empty result means the code was not recognised.
			return "";
		}
	}
}

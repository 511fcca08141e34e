using System;

namespace telberix
{
	/// <summary>
	/// 公用函数：INI 文件读取、授权开关与限制
	/// </summary>
	public class GlobalFunc
	{
		/// <summary>
		/// 判断是否为点分 IPv4 地址
		/// </summary>
		/// <returns>true:IP 地址, false:主机名</returns>
		public static bool isIPAddress(String strAddress)
		{
			if (strAddress == null)
			{
				return false;
			}
			String[] parts = strAddress.Split('.');
			if (parts.Length != 4)
			{
				return false;
			}
			foreach (String part in parts)
			{
				int value;
				// NumberStyles.None rejects signs and spaces, so "+1" and " 1" fail, while "010"
				// passes.
				if (part.Length == 0 || part.Length > 3 || !int.TryParse(part, System.Globalization.NumberStyles.None, null, out value) || value > 255)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 读取 INI 文件的值
		/// </summary>
		/// <returns>值, 不存在时为 ""</returns>
		public static String getPrivateProfilestring(String strSection, String strKey, String strFile)
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(1024);
			// A missing key gives the "" default. The value is limited by the 1024-character
			// buffer.
			com.ms.win32.Kernel32.GetPrivateProfileString(strSection, strKey, "", buf, 1024, strFile);
			return buf.ToString();
		}

		/// <summary>
		/// 获取授权文件中模块的权限开关
		/// </summary>
		/// <returns>开关状态, 无授权或无此开关时为 bDefault</returns>
		public static bool getSwitchState(String strModule, String strKey, bool bDefault)
		{
			// Only an exact "1" is on. Any other present value, such as "true", is off.
			String strValue = getLicenseValue(GlobalParam.getLicense() == null ? null : GlobalParam.getLicense().hashSwitch, strModule, strKey);
			if (strValue == null)
			{
				return bDefault;
			}
			return strValue.Equals("1");
		}

		/// <summary>
		/// 获取授权文件中模块的限制值
		/// </summary>
		/// <returns>限制值, 无授权或无此限制时为 ""</returns>
		public static String getRestrictionValue(String strModule, String strKey)
		{
			String strValue = getLicenseValue(GlobalParam.getLicense() == null ? null : GlobalParam.getLicense().hashRest, strModule, strKey);
			return strValue == null ? "" : strValue;
		}

		// 授权表按小写模块名保存各模块的 键=值 表
		private static String getLicenseValue(System.Collections.Hashtable hashModules, String strModule, String strKey)
		{
			if (hashModules == null)
			{
				return null;
			}
			// The module name is lowercased for lookup, but the key must match its stored case.
			System.Collections.Hashtable hashValues = (System.Collections.Hashtable)hashModules[strModule.ToLower()];
			return hashValues == null ? null : (String)hashValues[strKey];
		}
	}
}

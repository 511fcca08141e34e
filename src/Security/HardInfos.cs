using System;
using System.IO;
using System.Net.NetworkInformation;

namespace telberix.Security
{
	/// <summary>
	/// 本机硬件信息：硬盘序列号、第一块网卡的 MAC 地址、CPU 标识
	/// </summary>
	public class HardInfos
	{
		/// <summary>
		/// 返回 &lt;HardwareNo&gt;硬盘&lt;/HardwareNo&gt;&lt;MacNo&gt;网卡&lt;/MacNo&gt;&lt;CpuNo&gt;CPU&lt;/CpuNo&gt;，本机不提供的值为空
		/// </summary>
		public static String GetHardInfo()
		{
			return "<HardwareNo>" + iCSP.CommonUtil.HDInfo.getHDInfo() + "</HardwareNo><MacNo>" + GetMacNo()
				+ "</MacNo><CpuNo>" + GetCpuNo() + "</CpuNo>";
		}

		private static String GetMacNo()
		{
			foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
			{
				String strMac = adapter.GetPhysicalAddress().ToString();
				// Returns the first non-loopback adapter whose MAC is not all zeros, in
				// enumeration order.
				if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback && strMac.Trim('0').Length > 0)
				{
					return strMac;
				}
			}
			return "";
		}

		// CPU 标识：CPUID 的处理器签名（family、model、stepping），取自 /proc/cpuinfo
		private static String GetCpuNo()
		{
			if (!File.Exists("/proc/cpuinfo"))
			{
				return "";
			}
			int family = -1, model = -1, stepping = -1;
			// Only the first processor block is used: the blank line after it ends the loop once
			// family is set.
			foreach (String line in File.ReadAllLines("/proc/cpuinfo"))
			{
				int iPos = line.IndexOf(':');
				if (iPos < 0)
				{
					if (family >= 0) break;
					continue;
				}
				String key = line.Substring(0, iPos).Trim();
				int value;
				// Entries with non-numeric values are skipped.
				if (!int.TryParse(line.Substring(iPos + 1).Trim(), out value)) continue;
				if (key == "cpu family") family = value;
				else if (key == "model") model = value;
				else if (key == "stepping") stepping = value;
			}
			if (family < 0 || model < 0 || stepping < 0)
			{
				return "";
			}
			// Stepping goes in bits 0-3, model low in 4-7, family up to 15 in 8-11, model high in
			// 16-19, and family above 15 from bit 20. For example, family 6, model 158, stepping
			// 10 gives "000906EA".
			int signature = (stepping & 0xF) | ((model & 0xF) << 4) | (Math.Min(family, 0xF) << 8)
				| (((model >> 4) & 0xF) << 16) | (Math.Max(family - 0xF, 0) << 20);
			return signature.ToString("X8");
		}
	}
}

// Stand-in for the maker's iCSP.CommonUtil library: the physical serial of this machine's first disk that
// tells one (from /sys/block), empty when none does.
using System;
using System.IO;

namespace iCSP.CommonUtil
{
	public class HDInfo
	{
		public static String getHDInfo()
		{
			if (!Directory.Exists("/sys/block"))
				return String.Empty;
			String[] disks = Directory.GetDirectories("/sys/block");
			Array.Sort(disks, StringComparer.Ordinal);
			foreach (String disk in disks)
			{
				foreach (String file in new String[] { "device/serial", "serial" })
				{
					String path = Path.Combine(disk, file);
					String serial = File.Exists(path) ? File.ReadAllText(path).Trim() : "";
					if (serial.Length > 0)
						return serial;
				}
			}
			return String.Empty;
		}
	}
}

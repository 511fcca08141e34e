// Stand-in for the J# runtime's com.ms.win32.Kernel32: the Win32 calls the library makes, done on this
// system. INI files are read as Windows reads them; the volume serial comes from this machine's root volume.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace com.ms.win32
{
	public class Kernel32
	{
		/// <summary>
		/// The value of key in section of the INI file, trimmed, sections and keys matched without regard to
		/// case; lpDefault when the file, section or key is missing. The result replaces what buf held.
		/// </summary>
		public static int GetPrivateProfileString(String section, String key, String lpDefault, java.lang.StringBuffer buf, int nSize, String fileName)
		{
			String value = readIniValue(section, key, fileName) ?? lpDefault ?? "";
			if (value.Length > nSize - 1)
				value = value.Substring(0, Math.Max(nSize - 1, 0));
			buf.setText(value);
			return value.Length;
		}

		/// <summary>The key's value read as an integer (its leading digits), nDefault when it is missing.</summary>
		public static int GetPrivateProfileInt(String section, String key, int nDefault, String fileName)
		{
			String value = readIniValue(section, key, fileName);
			if (value == null)
				return nDefault;
			int i = value.StartsWith("-") ? 1 : 0;
			while (i < value.Length && Char.IsDigit(value[i])) i++;
			int result;
			return int.TryParse(value.Substring(0, i), out result) ? result : 0;
		}

		public static int GetSystemDirectory(java.lang.StringBuffer buf, int nSize)
		{
			String dir = Environment.SystemDirectory;
			if (String.IsNullOrEmpty(dir))
				dir = Path.GetDirectoryName(typeof(Object).Assembly.Location);
			buf.setText(dir);
			return dir.Length;
		}

		/// <summary>Fills serial[0] with the serial number of this machine's root volume (its file system id).</summary>
		public static bool GetVolumeInformation(String rootPath, java.lang.StringBuffer volumeName, int volumeNameSize, int[] serial, int[] maxComponentLength, int[] flags, java.lang.StringBuffer fileSystemName, int fileSystemNameSize)
		{
			Statvfs st;
			if (statvfs("/", out st) != 0)
				return false;
			serial[0] = (int)((st.f_fsid ^ (st.f_fsid >> 32)) & 0x7fffffff);
			maxComponentLength[0] = (int)st.f_namemax;
			return true;
		}

		private static String readIniValue(String section, String key, String fileName)
		{
			if (fileName == null)
				return null;
			fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
			if (!File.Exists(fileName))
				return null;
			bool inSection = false;
			foreach (String raw in File.ReadAllLines(fileName, Encoding.Default))
			{
				String line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					inSection = String.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
					continue;
				}
				int eq = line.IndexOf('=');
				if (inSection && eq > 0 && String.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					return line.Substring(eq + 1).Trim();
			}
			return null;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct Statvfs
		{
			public ulong f_bsize, f_frsize, f_blocks, f_bfree, f_bavail, f_files, f_ffree, f_favail, f_fsid, f_flag, f_namemax;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public int[] spare;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int statvfs(String path, out Statvfs buf);
	}
}

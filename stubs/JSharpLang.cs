// Stand-in for the Visual J# runtime (vjslib): the java.lang, java.util, java.io and java.net classes
// that the library calls, written from its callers with Java's meaning. No registry serves vjslib.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace java.lang
{
	public class StringBuffer
	{
		private readonly StringBuilder text;

		public StringBuffer(int capacity) { text = new StringBuilder(capacity); }
		public StringBuffer(String str) { text = new StringBuilder(str); }

		public StringBuffer append(char c)
		{
			text.Append(c);
			return this;
		}

		/// <summary>Replaces what the buffer held, as a Win32 call writing into it does.</summary>
		internal void setText(String value)
		{
			text.Length = 0;
			text.Append(value);
		}

		public override String ToString() { return text.ToString(); }
	}

	public class Integer
	{
		public static int parseInt(String s)
		{
			return int.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class NullPointerException : Exception
	{
	}
}

namespace java.util
{
	public class Vector
	{
		private readonly List<Object> items = new List<Object>();

		public int size() { return items.Count; }
		public Object elementAt(int index) { return items[index]; }
		public void addElement(Object obj) { items.Add(obj); }
		public void insertElementAt(Object obj, int index) { items.Insert(index, obj); }
		public bool isEmpty() { return items.Count == 0; }
	}
}

namespace java.io
{
	public class File
	{
		internal readonly String path;

		/// <summary>Paths written with backslashes, as on Windows, are taken with this system's separator.</summary>
		public File(String pathname) { path = pathname.Replace('\\', Path.DirectorySeparatorChar); }

		public bool exists() { return System.IO.File.Exists(path) || Directory.Exists(path); }
		public bool isDirectory() { return Directory.Exists(path); }
		public long length() { return System.IO.File.Exists(path) ? new FileInfo(path).Length : 0; }

		public bool delete()
		{
			if (System.IO.File.Exists(path)) { System.IO.File.Delete(path); return true; }
			if (Directory.Exists(path) && Directory.GetFileSystemEntries(path).Length == 0) { Directory.Delete(path); return true; }
			return false;
		}

		/// <summary>The names of the entries of this directory, null when it is not one.</summary>
		public String[] list()
		{
			if (!Directory.Exists(path))
				return null;
			String[] entries = Directory.GetFileSystemEntries(path);
			for (int i = 0; i < entries.Length; i++)
				entries[i] = Path.GetFileName(entries[i]);
			return entries;
		}
	}

	public class RandomAccessFile
	{
		private readonly FileStream stream;

		/// <summary>Mode "r" reads, "rw" reads and writes (creating the file); Java takes no other mode.</summary>
		public RandomAccessFile(File file, String mode)
		{
			if (mode == "r")
				stream = new FileStream(file.path, FileMode.Open, FileAccess.Read);
			else if (mode == "rw")
				stream = new FileStream(file.path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
			else
				throw new ArgumentException("Bad mode: " + mode);
		}

		public int read(sbyte[] b, int off, int len)
		{
			int n = stream.Read((byte[])(Array)b, off, len);
			return n == 0 && len > 0 ? -1 : n;
		}

		public void write(sbyte[] b) { stream.Write((byte[])(Array)b, 0, b.Length); }
		public void close() { stream.Close(); }
	}

	public class ByteArrayOutputStream
	{
		private readonly MemoryStream buffer = new MemoryStream();

		public void write(int b) { buffer.WriteByte((byte)b); }
		public sbyte[] toByteArray()
		{
			sbyte[] bytes = new sbyte[buffer.Length];
			Buffer.BlockCopy(buffer.ToArray(), 0, bytes, 0, bytes.Length);
			return bytes;
		}
		public void close() { }
	}
}

namespace java.net
{
	public class URLEncoder
	{
		/// <summary>Form-encodes s: letters, digits and ".-*_" stay, a space becomes '+', every other byte %XX.</summary>
		public static String encode(String s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || ".-*_".IndexOf(c) >= 0)
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}

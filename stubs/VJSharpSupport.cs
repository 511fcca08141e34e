// Stand-in for the Visual J# runtime's support classes (com.ms.vjsharp, com.ms.lang, com.ms.wfc.data):
// Java's String methods over System.String, the J# delegate base and the attributes the compiler emitted.
using System;
using System.Text;

namespace com.ms.vjsharp.lang
{
	public class StringImpl
	{
		public static int length(String s) { return s.Length; }
		public static bool equals(String s, Object o) { return s != null && s.Equals(o); }
		public static String substring(String s, int beginIndex) { return s.Substring(beginIndex); }
		public static bool startsWith(String s, String prefix) { return s.StartsWith(prefix, StringComparison.Ordinal); }
		public static String toUpperCase(String s) { return s.ToUpper(); }
		public static int indexOf(String s, String str) { return s.IndexOf(str, StringComparison.Ordinal); }
		public static int compareTo(String s, String other) { return String.CompareOrdinal(s, other); }
		public static String valueOf(int i) { return i.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		public static String valueOf(Object o) { return o == null ? "null" : o.ToString(); }

		/// <summary>Java's trim: drops every character up to ' ' at both ends.</summary>
		public static String trim(String s)
		{
			int begin = 0, end = s.Length;
			while (begin < end && s[begin] <= ' ') begin++;
			while (end > begin && s[end - 1] <= ' ') end--;
			return s.Substring(begin, end - begin);
		}

		/// <summary>The string's bytes in the system's default encoding, as Java's getBytes().</summary>
		public static sbyte[] getBytes(String s)
		{
			byte[] bytes = Encoding.Default.GetBytes(s);
			sbyte[] result = new sbyte[bytes.Length];
			Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
			return result;
		}
		public static String createString(sbyte[] bytes) { return Encoding.Default.GetString((byte[])(Array)bytes); }
	}

	public class ObjectImpl
	{
		/// <summary>Java's Object.toString: class name, '@', hash code in hex.</summary>
		public static String jloToString(Object o) { return o.GetType().FullName + "@" + o.GetHashCode().ToString("x"); }
	}
}

namespace com.ms.vjsharp.cor
{
	[AttributeUsage(AttributeTargets.All)]
	public class JavaFlags : Attribute
	{
		public JavaFlags(int flags) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class InnerAttribute : Attribute
	{
	}
}

namespace com.ms.lang
{
	/// <summary>
	/// Base of the J# delegates: binds the named method of the target through the subclass's own helper
	/// delegate type, which its invoke then calls.
	/// </summary>
	public abstract class Delegate
	{
		protected System.Delegate __sysDelegate;

		protected Delegate(Object target, String methodName, String signature)
		{
			__sysDelegate = createDelegateHelper(target, methodName);
		}

		public abstract System.Delegate createDelegateHelper(Object target, String methodName);
		public abstract Object dynamicInvokeHelper(Object[] args);
	}
}

namespace com.ms.wfc.data
{
	public class Connection { }
	public class Command { }
	public class Recordset { }
}

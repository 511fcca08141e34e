/*
 * Declares P/Invoke entry points into the native localdll library for dial items, RAS dial,
 * hang-up and status, and number formatting; each is a direct static call.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace telberix
{
	/// <summary>
	/// Summary description for DllLocal.
	/// </summary>
	public class DllLocal
	{
		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="newDialItem", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern void newDialItem();

		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="rasHangup", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int rasHangup();

		/// <summary>
		/// The buffer is marshaled In and Out, so what the native side writes into it is visible to
		/// the caller afterwards; editDialItem takes its buffer the same way.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="rasDial", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int rasDial([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] sbyte[] byteCnt,
											int nSize);

		/// <summary>
		/// With CharSet.Auto the StringBuilder travels as a wide-character buffer on Unicode
		/// Windows; its capacity should cover nSize.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="getDialItem", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern void getDialItem(StringBuilder sbItem,
											  int nSize);

		/// <summary>
		/// Receives a format array of length nLen and an int value and writes the result into
		/// sbResult of size nSize; getFmtStrDbl does the same for a double.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="getFmtStrInt", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern void getFmtStrInt([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] sbyte[] byteFmtDbl,
											   int nLen,
											   int value,
											   StringBuilder sbResult,
											   int nSize);

		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="getFmtStrDbl", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern void getFmtStrDbl([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] sbyte[] byteFmtDbl,
											   int nLen,
											   double value,
											   StringBuilder sbResult,
											   int nSize);

		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="rasGetStatus", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int rasGetStatus();

		[System.Runtime.InteropServices.DllImportAttribute("localdll", EntryPoint="editDialItem", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern void editDialItem([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] sbyte[] byteCnt,
											   int nSize);
	}
}

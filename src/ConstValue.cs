/*
 * Groups integer flags for transfer direction, archiving, import, viewed status and send state,
 * plus the list filters that refer to those states.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using com.ms.vjsharp.lang;
using telberix;

namespace telberix
{
	public class ConstValue
	{
        public const int COMM_DIRECTSEND = 1;
        public const int COMM_DIRECTRECV = 2;
        /// <summary>
        /// 3 is the bitwise OR of COMM_DIRECTSEND 1 and COMM_DIRECTRECV 2.
        /// </summary>
        public const int COMM_DIRECTALL = 3;

		public const int PIGEONHOLE = 1;
		public const int NOTPIGEONHOLE = 0;

		/// <summary>
		/// IMPORT is 0 and NOTIMPORT is 1, the reverse of PIGEONHOLE's 1 and NOTPIGEONHOLE's 0.
		/// </summary>
		public const int IMPORT = 0;
		public const int NOTIMPORT = 1;

		public const int NOTLOOK = 0;
		public const int LOOKED = 1;

		public const int NOTSEND = 0;
		public const int PRESEND = 1;
		public const int ENDSEND = 2;
		public const int RSPSEND = 3;
		
		/// <summary>
		/// The filter values are not interchangeable with the send states: TYPE_NOTSEND is 1 while
		/// NOTSEND is 0, and 0 here means all.
		/// </summary>
		public const int TYPE_ALL = 0;
		public const int TYPE_NOTSEND = 1;
		public const int TYPE_PRESEND = 2;
		public const int TYPE_SENDED = 3;
		public const int TYPE_RSPSEND = 4;
		public const int TYPE_DELETE = 5;
		public const int TYPE_ENDASUNDERED = 6;
    }
}

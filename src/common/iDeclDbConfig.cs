/*
 * Holds one opened OLE DB connection together with the module ID, table-space name and decoded
 * connection string used to build it.
 */
using System;
using System.Data.OleDb;

namespace telberix.common
{
	/// <summary>
	/// iDeclDbconfig 的摘要说明。
	/// </summary>
	public class iDeclDbconfig
	{
		public String _ModuleId;
		public String _SpaceName;
		public String _ConnectionString;
		public OleDbConnection _DbConnection;
		public iDeclDbconfig()
		{
			_ModuleId = "";
			_SpaceName = "";
			_ConnectionString = "";
			_DbConnection = null;
		}
	}
}

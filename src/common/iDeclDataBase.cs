/*
 * Gives modules OLE DB access to databases whose connection strings are stored Base64-encoded in
 * each module's INI file. getiDeclDbconfigFormIni reads, decodes and opens a connection.
 * getStaticConnection caches one connection per module and table space, while getNewConnection
 * opens a fresh one on every call. The execute methods accept either a connection or a module and
 * table-space pair, which they resolve through the cache. All work runs under one static lock, and
 * errors are mostly reported as null or -1 plus text in an optional StringBuilder.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using telberix;

namespace telberix.common
{
	/// <summary>
	/// iDeclDataBase 的摘要说明。
	/// </summary>
	public class iDeclDataBase
	{
		/// <summary>
		/// This file name is looked up inside each module's folder, e.g.
		/// &lt;currentDir&gt;/&lt;ModuleId&gt;/databasecfg.ini.
		/// </summary>
		private static String _Dbconfig = "databasecfg.ini";
		/// <summary>
		/// One lock is shared by every method. A C# lock is reentrant on the same thread, so the
		/// nested calls from getStaticConnection down to getiDeclDbconfigFormIni do not block
		/// themselves.
		/// </summary>
		private static Object _Lock = new Object();
		/// <summary>
		/// Caches iDeclDbconfig entries. Only getStaticiDeclDbconfig adds to it, and only entries
		/// whose connection opened.
		/// </summary>
		private static ArrayList _ConnectionList = new System.Collections.ArrayList();
		
		public iDeclDataBase()
		{
		}
		/// <summary>
		/// Replaces rather than appends, so sbMsg holds only the latest error tagged with the
		/// method name. A null builder leaves only the console line.
		/// </summary>
		private static void setErrorMsg(StringBuilder sbMsg,string strFunction,string strMsg)
		{
			if (sbMsg == null) return;
			sbMsg.Remove(0,sbMsg.Length);
			sbMsg.Append("位置：["+strFunction+"] 消息："+strMsg);
		}
		/// <summary>
		/// 获取由配置3C表空间数据库连接配置文件配置的静态连接
		/// </summary>
		public static OleDbConnection getStaticConnection(String ModuleId,String SpaceName,StringBuilder sbMsg)
		{
			OleDbConnection conn=null;
			iDeclDbconfig dbconfig;
			// Returns the cached connection, which all later calls share. Its state is not checked
			// here, because the execute methods reopen it when needed.
			lock(_Lock)
			{
				dbconfig = getStaticiDeclDbconfig(ModuleId,SpaceName,sbMsg);
				if (dbconfig == null) return null;
				if (dbconfig._DbConnection == null) return null;
				conn = dbconfig._DbConnection;
			}
			return conn;
		}
		/// <summary>
		/// 创建新的连接
		/// </summary>
		public static OleDbConnection getNewConnection(String ModuleId,String SpaceName,StringBuilder sbMsg)
		{
			OleDbConnection conn=null;
			iDeclDbconfig dbconfig;
			lock(_Lock)
			{
				// SpaceName is upper-cased here, and the result is not cached, so each call opens
				// a separate connection that the caller owns.
				dbconfig = getiDeclDbconfigFormIni(ModuleId,SpaceName.ToUpper(),sbMsg);
				if (dbconfig == null) return null;
				if (dbconfig._DbConnection == null) return null;
				conn = dbconfig._DbConnection;
			}
			return conn;
		}
		/// <summary>
		/// 加密Base64
		/// </summary>
		public static String ToBase64String(String strInput)
		{
			// This is plain Base64 of the default code-page bytes and the inverse of
			// FromBase64String. It is an encoding, so the text can be reversed.
			return System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(strInput));

		}
		/// <summary>
		/// 解密Base64
		/// </summary>
		private static String FromBase64String(String strInput)
		{
			return System.Text.Encoding.Default.GetString(System.Convert.FromBase64String(strInput));

		}
		/// <summary>
		/// Reads the ConnectionString key from section SpaceName of the module's INI file, decodes
		/// it and returns a config with the connection already open. It returns null, with a
		/// message, when the key is empty or missing or when opening fails.
		/// </summary>
		public static iDeclDbconfig getiDeclDbconfigFormIni(String ModuleId,String SpaceName,StringBuilder sbMsg)
		{
			iDeclDbconfig dbconfig = null;
			
			lock(_Lock)
			{
				String sfilename = Path.Combine(GlobalParam.getCurrentDir(),ModuleId);
				sfilename = Path.Combine(sfilename,_Dbconfig);
				
				String strConn = GlobalFunc.getPrivateProfilestring(SpaceName,"ConnectionString",sfilename);
				if (!strConn.Equals(""))
				{
					dbconfig = new iDeclDbconfig();
					// Decoding sits outside the try, so a value that is not valid Base64 raises an
					// exception to the caller instead of returning null.
					strConn = FromBase64String(strConn);
					try
					{
						dbconfig._DbConnection = new OleDbConnection();
						dbconfig._DbConnection.ConnectionString = strConn;
						// The connection is opened when it is loaded, so an entry is created only
						// when the database can be reached.
						dbconfig._DbConnection.Open();
						dbconfig._ModuleId = ModuleId;
						dbconfig._SpaceName = SpaceName;
						dbconfig._ConnectionString = strConn;
					}
					catch(Exception ep)
					{
						setErrorMsg(sbMsg,"getiDeclDbconfigFormIni",ep.Message);
						Console.WriteLine(ep.Message);
						return null;
					}
				}
				else
					setErrorMsg(sbMsg,"getiDeclDbconfigFormIni]","在："+sfilename+" 上未找到表空间["+SpaceName+"]的数据库连接配置。");

			}

			return dbconfig;
		}
		/// <summary>
		/// 得到一个静态连接对象，如果无则创建一个
		/// </summary>
		private static iDeclDbconfig getStaticiDeclDbconfig(String ModuleId,String SpaceName,StringBuilder sbMsg)
		{
			iDeclDbconfig dbconfig = null;

			lock(_Lock)
			{
				// This is a linear search that ignores case on both keys. dbconfig is reset to
				// null on each miss, so after the loop it is non-null only on a match, and it
				// stays null when the list is empty.
				for(int i=0;i<_ConnectionList.Count;i++)
				{
					dbconfig = (iDeclDbconfig)_ConnectionList[i];
					if (dbconfig._ModuleId.ToUpper().Equals(ModuleId.ToUpper()) && dbconfig._SpaceName.ToUpper().Equals(SpaceName.ToUpper()))
					{
						break;
					}
					else
						dbconfig = null;
				}
				
				// A failed load is not cached, so the next call reads the file and tries the
				// database again.
				if (dbconfig == null)
				{
					dbconfig = getiDeclDbconfigFormIni(ModuleId,SpaceName,sbMsg);
					if (dbconfig != null)
						_ConnectionList.Add(dbconfig);
				}
			}

			return dbconfig;
		}
		/// <summary>
		/// 打开连接
		/// </summary>
		private static void Open(OleDbConnection conn,StringBuilder sbMsg)
		{
			try
			{
				// Open and Close act only when the state differs, and they put any exception into
				// sbMsg. Callers detect failure by checking State afterwards.
				if (!conn.State.Equals(ConnectionState.Open))
					conn.Open();
			}
			catch(Exception ep)
			{
				setErrorMsg(sbMsg,"Open",ep.Message);
				Console.WriteLine(ep.Message);
			}
		}
		/// <summary>
		/// 关闭连接
		/// </summary>
		private static void Close(OleDbConnection conn,StringBuilder sbMsg)
		{
			try
			{
				if (!conn.State.Equals(ConnectionState.Closed))
					conn.Close();
			}
			catch(Exception ep)
			{
				setErrorMsg(sbMsg,"Close",ep.Message);
				Console.WriteLine(ep.Message);
			}
		}
		/// <summary>
		/// 创建命令
		/// </summary>
		private static OleDbCommand CreateCommand(String strSql, CommandType commonType,OleDbParameter[] dataParameters,CommandBehavior cb)
		{
			// Builds a text command and adds the parameters in order. No connection is set, so
			// each caller attaches one.
			OleDbCommand dbcomm = new OleDbCommand();
			
			dbcomm.CommandText = strSql;
			dbcomm.CommandType = commonType;
			if (dataParameters != null && dataParameters.Length > 0)
			{
				for(int i=0;i<dataParameters.Length;i++)
					dbcomm.Parameters.Add(dataParameters[i]);
			}
			if (!(cb & CommandBehavior.CloseConnection).Equals(CommandBehavior.CloseConnection))
				cb |= CommandBehavior.CloseConnection;

			return dbcomm;
		}
		/// <summary>
		/// 返回一个DataSet对象（增删改查等使用）
		/// </summary>
		public static DataSet executeFill(OleDbConnection conn, String sql, OleDbParameter[] @params,StringBuilder sbMsg)
		{
			DataSet ds = new DataSet();
			
			lock(_Lock)
			{
				OleDbDataAdapter adpt = new OleDbDataAdapter();

				try
				{
					OleDbCommand dbcomm = CreateCommand(sql,CommandType.Text, @params,CommandBehavior.Default);
					
					dbcomm.Connection = conn;
					adpt.SelectCommand = dbcomm;
					// Fill opens a closed connection itself and closes it again afterwards, so no
					// Open call comes before it. A connection that is already open is left open.
					adpt.Fill(ds);
				}
				catch(Exception ep)
				{
					setErrorMsg(sbMsg,"executeFill",ep.Message);
					ds = null;
					Console.WriteLine(ep.Message);
				}
				finally
				{
					// Only the command is disposed, and the connection stays with its owner, which
					// is either the cache or the caller.
					if (adpt.SelectCommand != null)
						adpt.SelectCommand.Dispose();
					adpt=null;
				}
			}
			
			return ds;
		}
		/// <summary>
		/// 返回一个DataSet对象（增删改查等使用）
		/// </summary>
		public static DataSet executeFill(OleDbConnection conn, String sql,StringBuilder sbMsg)
		{
			return executeFill(conn,sql,null,sbMsg);
		}
		/// <summary>
		/// 返回一个DataSet对象（增删改查等使用）
		/// </summary>
		public static DataSet executeFill(String ModuleId,String SpaceName,String sql, OleDbParameter[] @params,StringBuilder sbMsg)
		{
			OleDbConnection conn = getStaticConnection(ModuleId,SpaceName,sbMsg);
			if (conn != null)
				return executeFill(conn,sql,@params,sbMsg);
			else
				return null;
		}
		/// <summary>
		/// 返回一个DataSet对象（增删改查等使用）
		/// </summary>
		public static DataSet executeFill(String ModuleId,String SpaceName,String sql,StringBuilder sbMsg)
		{
			return executeFill(ModuleId,SpaceName,sql,null,sbMsg);
		}
		/// <summary>
		/// 返回一个OleDbDataReader对象
		/// </summary>
		public static OleDbDataReader executeReader(OleDbConnection conn, String sql, OleDbParameter[] @params,StringBuilder sbMsg)
		{
            OleDbDataReader dbReader = null;
            lock (_Lock)
            {
                try
                {
                    OleDbCommand dbcomm = CreateCommand(sql, CommandType.Text, @params, CommandBehavior.Default);

                    dbcomm.Connection = conn;

                    Open(conn, sbMsg);
                    // If Open failed, the state stays closed and nothing runs, so the result stays
                    // null and the error is already in sbMsg.
                    if (dbcomm.Connection.State.Equals(ConnectionState.Open))
                        dbReader = dbcomm.ExecuteReader();

                }
                catch (Exception ep)
                {
                    setErrorMsg(sbMsg, "executeReader", ep.Message);
                    Console.WriteLine(ep.Message);
                    return null;
                }
            }
            // The reader comes back open on the shared connection, and closing it is left to the
            // caller.
            return dbReader;
		}
		/// <summary>
		/// 返回一个OleDbDataReader对象
		/// </summary>
		public static OleDbDataReader executeReader(OleDbConnection conn, String sql,StringBuilder sbMsg)
		{
			return executeReader(conn,sql,null,sbMsg);
		}
		/// <summary>
		/// 返回一个OleDbDataReader对象
		/// </summary>
		public static OleDbDataReader executeReader(String ModuleId,String SpaceName,String sql, OleDbParameter[] @params,StringBuilder sbMsg)
		{
			OleDbConnection conn = getStaticConnection(ModuleId,SpaceName,sbMsg);
			if (conn != null)
				return executeReader(conn,sql,@params,sbMsg);
			else
				return null;
		}
		/// <summary>
		/// 返回一个OleDbDataReader对象
		/// </summary>
		public static OleDbDataReader executeReader(String ModuleId,String SpaceName,String sql,StringBuilder sbMsg)
		{
			return executeReader(ModuleId,SpaceName,sql,null,sbMsg);
		}
		public static int ExecuteNonQuery(OleDbConnection conn,String sql,OleDbParameter[] @params,StringBuilder sbMsg)
		{
			// A result of -1 means failure or a connection that would not open. ADO.NET also
			// returns -1 for statements that give no row count, such as SELECT.
			int ret = -1;
			lock(_Lock)
			{
				try
				{
					OleDbCommand dbcomm = CreateCommand(sql,CommandType.Text, @params,CommandBehavior.Default);
					dbcomm.Connection = conn;
				
					Open(conn,sbMsg);
					if (dbcomm.Connection.State.Equals(ConnectionState.Open))
						ret = dbcomm.ExecuteNonQuery();
				}
				catch(Exception ep)
				{
					ret = -1;
					setErrorMsg(sbMsg,"ExecuteNonQuery",ep.Message);
					Console.WriteLine(ep.Message);
					return -1;
				}
			}
			return ret;
		}
		public static int ExecuteNonQuery(OleDbConnection conn,String sql,StringBuilder sbMsg)
		{
			return ExecuteNonQuery(conn,sql,null,sbMsg);
		}
		public static int ExecuteNonQuery(String ModuleId,String SpaceName,String sql, OleDbParameter[] @params,StringBuilder sbMsg)
		{
			OleDbConnection conn = getStaticConnection(ModuleId,SpaceName,sbMsg);
			if (conn != null)
				return ExecuteNonQuery(conn,sql,@params,sbMsg);
			else
				return -1;
		}
		public static int ExecuteNonQuery(String ModuleId,String SpaceName,String sql,StringBuilder sbMsg)
		{
			return ExecuteNonQuery(ModuleId,SpaceName,sql,null,sbMsg);
		}
		/// <summary>
		/// Returns the first column of the first row, or null on error or when the connection would
		/// not open. A database NULL comes back as DBNull.
		/// </summary>
		public static Object ExecuteScalar(OleDbConnection conn,String sql,OleDbParameter[] @params,StringBuilder sbMsg)
		{
			Object obj=null;
			lock(_Lock)
			{
				try
				{
					OleDbCommand dbcomm = CreateCommand(sql,CommandType.Text, @params,CommandBehavior.Default);
					dbcomm.Connection = conn;
					Open(conn,sbMsg);
					if (dbcomm.Connection.State.Equals(ConnectionState.Open))
						obj = dbcomm.ExecuteScalar();
				}
				catch(Exception ep)
				{
					obj = null;
					setErrorMsg(sbMsg,"ExecuteScalar",ep.Message);
					Console.WriteLine(ep.Message);
				}
			}
			return obj;
		}
		public static Object ExecuteScalar(OleDbConnection conn,String sql,StringBuilder sbMsg)
		{
			return ExecuteScalar(conn,sql,null,sbMsg);
		}
		public static Object ExecuteScalar(String ModuleId,String SpaceName,String sql, OleDbParameter[] @params,StringBuilder sbMsg)
		{
			OleDbConnection conn = getStaticConnection(ModuleId,SpaceName,sbMsg);
			if (conn != null)
				return ExecuteScalar(conn,sql,@params,sbMsg);
			else
				return null;
		}
		public static Object ExecuteScalar(String ModuleId,String SpaceName,String sql,StringBuilder sbMsg)
		{
			return ExecuteScalar(ModuleId,SpaceName,sql,null,sbMsg);
		}
	}
}

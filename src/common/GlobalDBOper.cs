/*
 * Static OLE DB helper that reads and writes DataTables through one stored connection string, so
 * SetConnectString must run before any query. GetDataTable and UpdataDataTable both derive their
 * select text from the table's name and columns through BuildCmdTextFromTable. The static
 * connection and adapter fields are shared by every call, and the last adapter built is kept in
 * DataAda.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace telberix.common
{
	public class GlobalDBOper
	{

		static string strConnect;
		static OleDbConnection conn;
		static OleDbDataAdapter DataAda;

		// Singleton pattern
		private static  GlobalDBOper _Instance=null;

		private GlobalDBOper()
		{
		}

		public static GlobalDBOper GetInstance()
		{
			if (_Instance==null)
				_Instance=new GlobalDBOper();
			return _Instance;
		}

		/// <summary>
		/// 根据DataTable构造查询命令
		/// </summary>
		public static string BuildCmdTextFromTable(DataTable dt)
		{
			// Columns Id and Name in table Users give "select Id, Name from Users"; a table with
			// no columns yields just "select ".
			string strCmdText="select ";
			for(int i=0; i < dt.Columns.Count; i++)
			{
				string columnName;
				columnName=dt.Columns[i].ColumnName;
				if (i==dt.Columns.Count-1)
				{//最后一列
					strCmdText=strCmdText+columnName+" from "+dt.TableName;
				}
				else
					strCmdText=strCmdText+columnName+", ";
			}//for i
			return strCmdText;
		}

		private static bool CheckConnectString(string strConn)
		{
			try 
			{
				if (conn == null)
				{
					conn = new OleDbConnection();
				}
				// Closing first lets a new connection string be assigned, since an open connection
				// cannot take one.
				if (!(conn.State == ConnectionState.Closed)) 
				{
					conn.Close();
				}
				conn.ConnectionString = strConn;
				conn.Open();
				conn.Close();
			}
			catch (Exception)
			{
				// Any failure to open, such as a bad string or an unreachable source, is reported
				// as false rather than thrown.
				return false;
			}
			return true;
		}

		/// <summary>
		/// 用户可以根据需要自定义连接字符  
		/// </summary>
		public static bool SetConnectString(string strConn)
		{
			// The string is stored before the test, so it is kept even when the check returns
			// false.
			strConnect = strConn;
			return CheckConnectString(strConn);
		}

		/// <summary>
		/// 根据传入的DataTable(设置好TableName、DataColumn,不设置PrimaryKey,以确保数据自动加载)
		/// </summary>
		public static void GetDataTable(DataTable dt)
		{
			// Old rows are removed first so that Fill does not merge them with the newly loaded
			// rows.
			dt.Clear();
			string strCmdText="";
			strCmdText=BuildCmdTextFromTable(dt);

			DataAda = new OleDbDataAdapter(strCmdText,strConnect);
			DataAda.Fill(dt);
		}

		/// <summary>
		/// 根据传入的DataTable进行数据增删改动
		/// </summary>
		public static void UpdataDataTable(DataTable dt)
		{
			if (conn == null)
			{
				conn = new OleDbConnection();
				conn.ConnectionString = strConnect;
			}
			// The shared connection is left open after the update.
			if (conn.State == ConnectionState.Closed)
				conn.Open();

			string strCmdText;
			strCmdText=BuildCmdTextFromTable(dt);

			//构造与数据源进行交互的Insert,Update和Delete命令
			OleDbDataAdapter oleDbDataAdapter1 = DataAda = new OleDbDataAdapter(strCmdText, conn);
			OleDbCommandBuilder oleDbCommandBuilder1 = new OleDbCommandBuilder(oleDbDataAdapter1);

			oleDbDataAdapter1.SelectCommand.CommandText = strCmdText;
			// The builder generates update and delete commands only when the select returns a key
			// or unique column of the source table.
			oleDbCommandBuilder1.RefreshSchema();
			oleDbDataAdapter1.InsertCommand = oleDbCommandBuilder1.GetInsertCommand();
			oleDbDataAdapter1.DeleteCommand = oleDbCommandBuilder1.GetDeleteCommand();
			oleDbDataAdapter1.UpdateCommand = oleDbCommandBuilder1.GetUpdateCommand();
			oleDbDataAdapter1.Update(dt);
		}

		/// <summary>
		/// 根据传入的DataSet进行数据增删改动
		/// </summary>
		public static void UpdataDataSet(DataSet ds)
		{
			//系统设计时，会保证数据覆盖DataSet中的所有Table
			for (int i = 0; i < ds.Tables.Count; i++)
			{
				// Tables are saved one at a time in collection order, each through its own
				// adapter.
				UpdataDataTable(ds.Tables[i]);
			}
		}

		public static DataRow GetDataRowByCode(string strTableName, string strCodeFiledEN, string strCodeValue)
		{
			DataTable dt = new DataTable("temp");

			//构造查询DataTable的Select命令
			string cmdText = "";
			cmdText="select * from "+strTableName;
			cmdText=cmdText+" where "+strCodeFiledEN+" = ?";

			DataAda=new OleDbDataAdapter(cmdText, strConnect);
			// A null code is sent as an empty string, and only the first matching row is returned,
			// or null when none match.
			DataAda.SelectCommand.Parameters.AddWithValue("?", strCodeValue ?? "");
			DataAda.Fill(dt);
			if(dt.Rows.Count>0)
				return dt.Rows[0];
			else
				return null;
		}
	}
}

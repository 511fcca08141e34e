using System;
using System.Data;
using System.IO;
using System.Text;
using telberix;
using telberix.common;
using Xunit;

namespace telberix.Tests
{
	// No test here constructs an OleDb object: Mono does not implement System.Data.OleDb.
	public class DataTests
	{
		[Fact]
		public void ModuleDatabaseWithoutConfigurationGivesNullAndNamesFileAndSpace()
		{
			StringBuilder sb = new StringBuilder("old message");
			// Without the module's databasecfg.ini, the result is null. The message replaces the
			// builder's old text and names that file and the [SPACE] section.
			Assert.Null(iDeclDataBase.getStaticConnection("Module40", "SPACE", sb));
			Assert.Contains(Path.Combine(Path.Combine(GlobalParam.getCurrentDir(), "Module40"), "databasecfg.ini"), sb.ToString());
			Assert.Contains("[SPACE]", sb.ToString());
			Assert.DoesNotContain("old message", sb.ToString());

			sb = new StringBuilder();
			Assert.Null(iDeclDataBase.executeFill("Module40", "SPACE", "select 1", sb));
			Assert.Contains("[SPACE]", sb.ToString());
			Assert.Null(iDeclDataBase.ExecuteScalar("Module40", "SPACE", "select 1", sb));
			// ExecuteNonQuery reports the same failure as -1 instead of null.
			Assert.Equal(-1, iDeclDataBase.ExecuteNonQuery("Module40", "SPACE", "delete from t", sb));
			Assert.Null(iDeclDataBase.executeReader("Module40", "SPACE", "select 1", sb));

			// The result must match Base64 of the Encoding.Default bytes.
			Assert.Equal(Convert.ToBase64String(Encoding.Default.GetBytes("Provider=x;")), iDeclDataBase.ToBase64String("Provider=x;"));
		}

		[Fact]
		public void SelectIsBuiltFromTheTableColumns()
		{
			DataTable table = new DataTable("Item");
			table.Columns.Add("Code");
			table.Columns.Add("Name");
			Assert.Equal("select Code, Name from Item", GlobalDBOper.BuildCmdTextFromTable(table));
		}

		[Fact]
		public void DeclQDVisitorReadsFileTransferXmlFromTheCurrentFolder()
		{
			string cwd = Environment.CurrentDirectory;
			string dir = Path.Combine(Path.GetTempPath(), "telberix-sso");
			Directory.CreateDirectory(dir);
			try
			{
				Environment.CurrentDirectory = dir;
				File.Delete("FileTransfer.xml");
				// Without FileTransfer.xml in the current directory, the constructor throws.
				Assert.ThrowsAny<Exception>(() => new DeclQDVisitor());

				File.WriteAllText("FileTransfer.xml", "<FileTransfer><SSOUrl>http://sso.local/login</SSOUrl><BackUrl>http://back.local</BackUrl><Operator>op7</Operator></FileTransfer>");
				DeclQDVisitor visitor = new DeclQDVisitor();
				Assert.Equal("http://sso.local/login", visitor.GetSSOURL());
				Assert.Equal("op7", visitor.GetOperator());
			}
			finally
			{
				// The current directory is process-wide, so it is restored before the folder is
				// removed.
				Environment.CurrentDirectory = cwd;
				Directory.Delete(dir, true);
			}
		}
	}
}

using System;
using System.IO;
using telberix;
using telberix.common;
using Xunit;

namespace telberix.Tests
{
	/// <summary>
	/// GlobalParam is static, so Dispose resets the licence, module list and platform flag. It also
	/// removes folders created under the current directory.
	/// </summary>
	public class SettingsTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "telberix-settings");
		/// <summary>
		/// The directory is captured once, at construction.
		/// </summary>
		private readonly string current = GlobalParam.getCurrentDir();

		public SettingsTests()
		{
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
			GlobalParam.setIsTelnoto(true);
			// Pointing the edition file into the test folder means the platform stays Telnoto
			// until a test creates edition.ini.
			GlobalParam.strEditionFile = dir + "\\edition.ini";
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
			foreach (string sub in new[] { "telberix", "Module40", "Module10" })
				if (Directory.Exists(Path.Combine(current, sub))) Directory.Delete(Path.Combine(current, sub), true);
			GlobalParam.LicenseInfo = null;
			GlobalParam.ModuleList = null;
			GlobalParam.setIsTelnoto(true);
		}

		// Written with backslashes, as the host program builds its paths.
		private string Ini(string name, string text)
		{
			File.WriteAllText(Path.Combine(dir, name), text);
			return dir + "\\" + name;
		}

		[Fact]
		public void GettersReadTheirIniFiles()
		{
			// Values are trimmed. ENCODETYPE=1 turns the barcode off and IsOpen=1 reads as false;
			// when either key is missing, the getter returns true.
			GlobalParam.strIniFile = Ini("sys.ini", "[barcode]\r\nENCODETYPE = 1 \r\n[Open]\r\nIsOpen=1\r\n");
			GlobalParam.strSysFile = Ini("business.ini", "[Business]\r\nprefix=  P01 \r\n");
			GlobalParam.strIsOpenNewFile = Ini("open.ini", "[Open]\r\nIsOpenNew=0\r\n[Irdex]\r\nContract=C-9\r\nIrdexAccounts=acc1\r\nIrdexKind=0\r\nAccountsUrl=http://a\r\nTradeKindUrl=http://t\r\n");
			GlobalParam.strRegFile = Ini("reg.ini", "[RegInfo]\r\nCorpCode=1100000001\r\n");
			GlobalParam.strSoftLinkFile = Ini("link.ini", "[ServerInfo]\r\nServerHost=http://link\r\nDSEServerAddress=http://dse\r\n");
			GlobalParam.strCertFile = Ini("cert.ini", "[Product]\r\niDeclCustomNo=D77\r\nProductNo=P1\r\n");

			Assert.False(GlobalParam.getBarCode());
			Assert.False(GlobalParam.getIsOpen());
			Assert.Equal("P01", GlobalParam.getPrefix());
			Assert.False(GlobalParam.GetIsOpenNew());
			Assert.Equal("C-9", GlobalParam.GetContract());
			Assert.Equal("acc1", GlobalParam.GetIrdexAccounts());
			Assert.Equal("0", GlobalParam.GetIrdexKind());
			Assert.Equal("http://a", GlobalParam.GetAccountsUrl());
			Assert.Equal("http://t", GlobalParam.getIrdexTradeKindUrl());
			Assert.Equal("1100000001", GlobalParam.GetCorpCode());
			Assert.Equal("http://link", GlobalParam.getLinkName());
			Assert.Equal("http://dse", GlobalParam.getDSEServerAddress());
			Assert.True(GlobalParam.LoadProductExistInfo("P1"));
			Assert.Equal("D77", GlobalParam.GetiDeclCustomNo());
			Assert.False(GlobalParam.LoadProductExistInfo("P2"));
			// Section and key names match regardless of case, and a missing key gives "".
			Assert.Equal("acc1", GlobalFunc.getPrivateProfilestring("IRDEX", "irdexaccounts", GlobalParam.strIsOpenNewFile));
			Assert.Equal("", GlobalFunc.getPrivateProfilestring("Irdex", "Missing", GlobalParam.strIsOpenNewFile));
		}

		[Fact]
		public void MissingKeysAndFilesGiveTheDefaults()
		{
			GlobalParam.strIniFile = Ini("sys.ini", "[Other]\r\nEncodeType=1\r\n");
			GlobalParam.strSysFile = dir + "\\missing.ini";
			GlobalParam.strIsOpenNewFile = dir + "\\missing.ini";
			GlobalParam.strSoftLinkFile = Ini("link.ini", "[ServerInfo]\r\n");
			GlobalParam.strCertFile = dir + "\\missing.ini";

			Assert.True(GlobalParam.getBarCode());
			Assert.True(GlobalParam.getIsOpen());
			Assert.Equal("", GlobalParam.getPrefix());
			Assert.True(GlobalParam.GetIsOpenNew());
			Assert.Equal("", GlobalParam.GetContract());
			// An empty ServerInfo section falls back to the built-in host.
			Assert.Equal("http://www.e-port.com.cn", GlobalParam.getLinkName());
			Assert.False(GlobalParam.LoadProductExistInfo("P1"));
			// Without the DGVERSIONTEST file in the telberix folder, all-declaration mode is off.
			Assert.False(GlobalParam.getIsAllDecl());
		}

		[Fact]
		public void EditionFileSwitchesPlatformAndCorpLink()
		{
			Assert.True(GlobalParam.getIsTelnoto());
			Assert.Equal("http://www.vendor.example", GlobalParam.getLinkCorp());
			// Creating edition.ini alone switches off Telnoto and makes its CorUrl the corporate
			// link.
			Ini("edition.ini", "[Http]\r\nCorUrl=http://corp.example\r\n");
			Assert.False(GlobalParam.getIsTelnoto());
			Assert.Equal("http://corp.example", GlobalParam.getLinkCorp());
		}

		[Fact]
		public void FilesOfTheTelberixFolderOpenAllDeclAndNameTheNewLink()
		{
			// These files are read from a telberix folder under the current directory, not from
			// the configured ini paths.
			Directory.CreateDirectory(Path.Combine(current, "telberix"));
			File.WriteAllText(Path.Combine(current, "telberix", "DGVERSIONTEST.ini"), "[Test]\r\nIsAllDecl=1\r\n");
			File.WriteAllText(Path.Combine(current, "telberix", "PDexConfig.ini"), "[ServerInfo]\r\nServerHost=http://pdex\r\n");
			Assert.True(GlobalParam.getIsAllDecl());
			Assert.Equal("http://pdex", GlobalParam.getNewLinkName());
		}

		private void ModuleFolder(string name)
		{
			string module = Path.Combine(current, name);
			Directory.CreateDirectory(module);
			File.WriteAllText(Path.Combine(module, "MainFrame.ini"), "[ModuleInfo]\r\nModuleName=报关\r\nModuleKind=1\r\n");
			File.WriteAllBytes(Path.Combine(module, "MainFrame.gif"), new byte[] { 71, 73, 70 });
		}

		[Fact]
		public void WithoutALicenceNoModuleIsListedOrRegistered()
		{
			ModuleFolder("Module40");
			ModuleFolder("Module10");
			GlobalParam.EncrySeed = "this-machine";
			GlobalParam.strLicenseFile = dir + "\\license.dat";
			// Even with no licence file, loadLicense leaves a non-null licence object. Module
			// folders on disk are then neither listed nor registered.
			GlobalParam.loadLicense();

			Assert.NotNull(GlobalParam.getLicense());
			Assert.Equal(0, GlobalParam.getModuleList().size());
			Assert.False(GlobalParam.getRegister("Module40"));
			// With no licence entry, getSwitchState returns the default it is given.
			Assert.False(GlobalFunc.getSwitchState("telberix", "IsAllDecl", false));
			Assert.True(GlobalFunc.getSwitchState("telberix", "IsAllDecl", true));
			Assert.Equal("", GlobalFunc.getRestrictionValue("telberix", "AgentNo"));
			Assert.Equal("", GlobalParam.getAgentNo());
			Assert.Equal("", GlobalParam.getDeclRegNo());
			Assert.Equal("", GlobalParam.getDeclRegCNName());
			Assert.Equal("", GlobalParam.getRegion());
			Assert.Equal(0, GlobalParam.GetLimitBillCount());
			Assert.False(GlobalParam.GetLimitRegNo());
			Assert.False(GlobalParam.GetContainerClassified());
			Assert.False(GlobalParam.getbUseNewPlatInfo());
		}

		[Fact]
		public void ALicenceForAnotherSeedLeavesTheLicenceEmpty()
		{
			ModuleFolder("Module40");
			// Licence text has a license section and a 限制 section of module.key=value entries.
			// Decrypting it with a different seed yields no corpCode or restrictions.
			sbyte[] text = com.ms.vjsharp.lang.StringImpl.getBytes("[license]\ncorpCode=1100000001\n[限制]\ntelberix.AgentNo=A01\n");
			new Encryption().RC4(text, text.Length, com.ms.vjsharp.lang.StringImpl.getBytes("another-machine"));
			File.WriteAllBytes(Path.Combine(dir, "license.dat"), (byte[])(Array)text);
			GlobalParam.EncrySeed = "this-machine";
			GlobalParam.strLicenseFile = dir + "\\license.dat";
			GlobalParam.loadLicense();

			Assert.Equal("", GlobalParam.getLicense().strCorpCode);
			Assert.Equal(0, GlobalParam.getModuleList().size());
			Assert.False(GlobalParam.getRegister("Module40"));
			Assert.Equal("", GlobalParam.getAgentNo());
		}

		[Fact]
		public void ModuleRunningStatusIsKeptInTheModuleList()
		{
			GlobalParam.ModuleList = new java.util.Vector();
			ModuleInfoStruct module = new ModuleInfoStruct();
			module.ModuleID = "Module40";
			GlobalParam.ModuleList.addElement(module);

			// Module ids match regardless of case. Ids absent from ModuleList always report not
			// running.
			Assert.False(ModuleHelper.IsModuleRunning("module40"));
			ModuleHelper.setModuleRunningStatus("MODULE40", true);
			Assert.True(ModuleHelper.IsModuleRunning("Module40"));
			Assert.False(ModuleHelper.IsModuleRunning("Module10"));
		}
	}
}

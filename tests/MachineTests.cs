using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using telberix;
using Xunit;

namespace telberix.Tests
{
	/// <summary>
	/// Each test starts from a fresh fixed temp folder. Dispose stops any date server and deletes
	/// the folder, so control and licence files never carry over between tests.
	/// </summary>
	public class MachineTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), "telberix-machine");
		private HttpListener server;

		public MachineTests()
		{
			// A folder left over from an aborted run would keep an old control.dat, and the
			// upgrade counts asserted below would then be wrong.
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			if (server != null) server.Close();
			Directory.Delete(dir, true);
		}

		[Fact]
		public void MachineIdentityIsStableAndBuiltFromTheVolumeSerialAndHardware()
		{
			string serial = GlobalParam.getCHardwareSerialNo();
			// The serial is always fifteen digits and the same on every call.
			Assert.Matches(new Regex("^[0-9]{15}$"), serial);
			Assert.Equal(serial, GlobalParam.getCHardwareSerialNo());
			// The full hardware number is the short serial followed by the disk info XML.
			Assert.Equal(serial + GlobalParam.getReadDiskInfo(), GlobalParam.getHardwareSerialNo());
			Assert.Matches(new Regex("^<HardwareNo>.*</HardwareNo><MacNo>.*</MacNo><CpuNo>.*</CpuNo>$"), GlobalParam.getReadDiskInfo());
			Assert.NotEqual("", GlobalParam.getDriverPhysicalSerialNo());
			Assert.NotEqual("", GlobalParam.getWindowsDir());
		}

		// A local HTTP server answering the licence date, so the code never reaches the fixed ODEX host.
		private void ServeDate(string date)
		{
			// The upper bound of Next is exclusive, so the port falls in 20000 to 39999.
			int port = new Random().Next(20000, 40000);
			server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			// A background thread does not keep the test process alive. Closing the listener makes
			// GetContext throw, which ends the loop.
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext context = server.GetContext();
						// Every request gets the same body, whatever path it asks for.
						byte[] body = System.Text.Encoding.ASCII.GetBytes(date);
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			GlobalParam.strLicenseDateUrl = "http://127.0.0.1:" + port + "/date";
		}

		private string ReadControlFile()
		{
			// The array cast reinterprets the bytes as sbyte. RC4 then decrypts them in place with
			// the seed as key.
			sbyte[] data = (sbyte[])(Array)File.ReadAllBytes(Path.Combine(dir, "control.dat"));
			new Encryption().RC4(data, data.Length, com.ms.vjsharp.lang.StringImpl.getBytes(GlobalParam.EncrySeed));
			return com.ms.vjsharp.lang.StringImpl.createString(data);
		}

		[Fact]
		public void LicenceDateComesFromTheServerAndTheUpgradeCountRises()
		{
			ServeDate("2026-01-01");
			GlobalParam.EncrySeed = "this-machine";
			GlobalParam.strControlFile = dir + "\\control.dat";
			GlobalParam.strLicenseFile = dir + "\\license.dat";
			// The licence date is the server date plus seven days: 2026-01-01 gives 2026-01-08.
			// APLDATE is the server date unchanged.
			Assert.Equal("2026-01-08", GlobalParam.getLicenseDate());
			Assert.Equal("2026-01-01", GlobalParam.getLicenseAPLDATE());

			GlobalParam.setNeedUpgrade(false);
			// control.dat holds the date, a CR and a counter. The first call writes 0, each false
			// call adds one, and true resets it to 0.
			Assert.Equal("2026-01-08\r0", ReadControlFile());
			GlobalParam.setNeedUpgrade(false);
			Assert.Equal("2026-01-08\r1", ReadControlFile());
			GlobalParam.setNeedUpgrade(false);
			Assert.Equal("2026-01-08\r2", ReadControlFile());
			GlobalParam.setNeedUpgrade(true);
			Assert.Equal("2026-01-08\r0", ReadControlFile());
		}

		[Fact]
		public void TheTenthUpgradeDeletesControlAndLicenceFiles()
		{
			ServeDate("2026-01-01");
			GlobalParam.EncrySeed = "this-machine";
			GlobalParam.strControlFile = dir + "\\control.dat";
			GlobalParam.strLicenseFile = dir + "\\license.dat";
			// A counter of 9 makes the next non-upgrade call the tenth.
			sbyte[] data = com.ms.vjsharp.lang.StringImpl.getBytes("2026-01-08\r9");
			new Encryption().RC4(data, data.Length, com.ms.vjsharp.lang.StringImpl.getBytes(GlobalParam.EncrySeed));
			File.WriteAllBytes(Path.Combine(dir, "control.dat"), (byte[])(Array)data);
			File.WriteAllText(Path.Combine(dir, "license.dat"), "x");

			GlobalParam.setNeedUpgrade(false);
			Assert.False(File.Exists(Path.Combine(dir, "control.dat")));
			Assert.False(File.Exists(Path.Combine(dir, "license.dat")));
		}

		[Fact]
		public void DialUpGoesThroughTheNativeDllOnlyOffTheLan()
		{
			// With no net file, opening and closing both return 0 without dialling.
			GlobalParam.strNetFile = dir + "\\missing.ini";
			Assert.Equal(0, GlobalParam.openCommConn());
			Assert.Equal(0, GlobalParam.closeCommConn());

			File.WriteAllText(Path.Combine(dir, "net.ini"), "[NetInfo]\r\nlan=1\r\n");
			GlobalParam.strNetFile = dir + "\\net.ini";
			Assert.Equal(0, GlobalParam.openCommConn());

			// Only lan=0 dials through the native DLL, using the Item, UserName and Password
			// entries.
			File.WriteAllText(Path.Combine(dir, "net.ini"), "[NetInfo]\r\nlan=0\r\nItem=宽带连接\r\nUserName=u1\r\nPassword=p1\r\n");
			Assert.Equal(0, GlobalParam.openCommConn());
			Assert.Equal(0, GlobalParam.closeCommConn());
			// nothing left to hang up
			Assert.NotEqual(0, GlobalParam.closeCommConn());
		}
	}
}

/*
 * Holds the client's process-wide settings and session state as static fields, along with static
 * methods that read or refresh them. Many getters read an INI key through GetPrivateProfileString,
 * or a restriction or switch value through GlobalFunc, on every call, and some also store the
 * result back into a matching static field. loadLicense loads ClsLicense into LicenseInfo, then
 * scans the startup directory for module folders, keeps those the license enables and inserts them
 * into ModuleList in an order taken from ModuleOrder.ini; getRegister depends on LicenseInfo
 * having been loaded. getHardwareSerialNo builds and caches a machine key from the C: volume
 * serial and hardware info. setNeedUpgrade keeps an RC4-encrypted control file that holds a date
 * from getLicenseDate and an update counter. The path fields (strControlFile, strIniFile,
 * strCertFile and the others) must be assigned before any method that reads them is called.
 */
namespace telberix
{
	using System;

	/// <summary>
	/// 用于存储一些系统中固定的参数
	/// </summary>
	/// 

	public class GlobalParam
	{

		/// <summary>
		/// 平台是否为报关2003
		/// </summary>
		public static bool IsTriangleVersion = false;

		//是否为全球通
		private static bool IsTelnoto = true; 

		/// <summary>
		/// 版本目录下的EDITION.DLL
		/// </summary>
		public static string strEditionFile;

		/// <summary>
		/// 当前用户
		/// </summary>
		public static string UserName;

		/// <summary>
		/// 报关行注册代码
		/// </summary>
		public static string AgentNo;

		/// <summary>
		/// 报关单申报注册编号
		/// </summary>
		public static string DeclRegNo;

		/// <summary>
		/// 报关单申报注册编号
		/// </summary>
		public static string DeclRegCNName;

		/// <summary>
		/// Overwritten by getRegion on each call with the "Region" restriction value.
		/// </summary>
		public static string Region;

		public static int iState;

		/// <summary>
		/// All three getEncrySeed variants return this same value. setNeedUpgrade uses its bytes as
		/// the RC4 key, so it must be set before that method runs.
		/// </summary>
		public static string EncrySeed;

		/// <summary>
		/// Null until loadLicense runs; while it is null, getRegister returns false for every
		/// module.
		/// </summary>
		public static ClsLicense LicenseInfo;

		/// <summary>
		/// Rebuilt from empty by each loadLicense call as a Vector of ModuleInfoStruct, ordered by
		/// ModuleOrder.ini or by module number suffix.
		/// </summary>
		public static java.util.Vector ModuleList;

		/// <summary>
		/// 本机是网络单机， 还是联网单机
		/// </summary>
		/// 单机版(0)：除了报关+数据上传功能以外的系统其他功能的操作员不需要登录数据中心系统，包括长城卡功能。

		/// 网络单机版(1)：所有操作员都需要登录数据中心系统（允许老用户认证），包括长城卡功能。
		/// 
		/// 联机版(2)：所有操作员都需要登录数据中心系统，但是不允许老用户认证，所有用户必须为新用户申请产生
		/// 
		public static string strNetFile;

		public static string strTipFile;

		public static string strTipCntFile;

		/// <summary>
		/// INI file whose RegInfo/CorpCode key is read by loadLicense and GetCorpCode.
		/// </summary>
		public static string strRegFile;

		/// <summary>
		/// INI file whose Business/prefix key is read by getPrefix.
		/// </summary>
		public static string strSysFile;

		/// <summary>
		/// INI file read by getBarCode (BarCode section) and getIsOpen (Open section).
		/// </summary>
		public static string strIniFile;

		/// <summary>
		/// Encrypted date-and-counter file kept by setNeedUpgrade.
		/// </summary>
		public static string strControlFile;
		public static string strControlFile2;
		public static string strLicenseFile1;

		/// <summary>
		/// 网站注入安全授权用url
		/// </summary>
		public static string strUrl;

		/// <summary>
		/// Deleted together with strControlFile whenever setNeedUpgrade finds the control file
		/// empty, malformed or at its counter limit.
		/// </summary>
		public static string strLicenseFile;

		/// <summary>
		/// loadLicense also sets "2" when module65 is licensed. When several of these modules are
		/// licensed, the value from the last one scanned wins.
		/// </summary>
		public static string strSoftType; //"0":报检； "1":报关

		/// <summary>
		/// 文曲星交换文件路径(单机、联网使用)
		/// </summary>
		public static string strPDexFile;

		/// <summary>
		/// 文曲星交换文件路径(单机使用)
		/// </summary>
		public static string strPLAFile;
        
		/// <summary>
		/// 文曲星配置文件路径
		/// </summary>
		public static string strPDexINIFile;

		/// <summary>
		/// 文曲星联网地址
		/// </summary>
		public static string strSoftLinkFile;

		/// <summary>
		/// 电子口岸网站url
		/// </summary>
		public static string strLicenseUrl;
		/// <summary>
		/// Stored here for other code; none of the methods below read it.
		/// </summary>
		public static string strNLicenseUrl;

		/// <summary>
		/// 新的认证UUL
		/// </summary>
		public static string strNewLicenseUrl;

		public static string strGetLicenseUrl;

		public static string strLogoutUrl;

		public static string strUprUrl;

		public static string strNewUprUrl;

		public static string strBriefUrl;

		public static string strPublicInfoUrl;

		public static string strViewInfoUrl;

		public static string strRegUrl;

		public static string strCscUrl;

		public static string strToolDir;

		public static string strFeeServiceUrl;

		public static string strMailList;

		/// <summary>
		/// Downloaded by getDateFromServer as the first source for the license date.
		/// </summary>
		public static string strLicenseDateUrl;

		public static int iWebServiceTimeOut;

		/// <summary>
		/// 是否开通索赔(0:未开通, 1:开通)
		/// </summary>
		public static string strIsOpenNewFile;
		/// <summary>
		/// Returned as-is by GetIrdexConnState. Its documented codes run from 0 to 6.
		/// </summary>
		public static int intIrdexConnState;

		/// <summary>
		/// This field and the three after it are returned unchanged by the GetIrdexClient* and
		/// GetIrdexServer* getters.
		/// </summary>
		public static string strIrdexClientNo;
		public static string strIrdexClientPwd;
		public static string strIrdexServerIP;
		public static string strIrdexServerPort;

		public static string AllDeclVersion;

		// CA证书
		private static com.ms.wfc.data.Connection conn;
		private static string strDriver;
		private static string strUserPass;
		private static string strDirName;
		/// <summary>
		/// INI file read for the Product section by LoadProductExistInfo and for the URL section by
		/// the Get*URL getters.
		/// </summary>
		public static string strCertFile;
		public static bool bIsISELogInUser;
		public static bool bIsActivation;
		public static bool bISUAuth;
		public static bool bProductIsExist;
		/// <summary>
		/// Set by loadLicense from a non-blank RegInfo/CorpCode, and by LoadProductExistInfo when
		/// the product number matches.
		/// </summary>
		public static string iDeclCustomNo;
		public static bool bNativeLogIn;
		public static bool bIsCollectionData;
		public static string strServiceID;
		public static string strProductNo;
		public static string strLogPwd;
		/// <summary>
		/// Searched by substring in subScribeSU, so it must be assigned before either overload is
		/// called.
		/// </summary>
		public static string strProductSigns;
		public static bool bolSendAuth;

		/// <summary>
		/// Cache refreshed by each GetCorpCode call.
		/// </summary>
		private static string strCorpCode;
		private static string strCorpPassword;
		/// <summary>
		/// Copied from the license by loadLicense and returned by GetSoftWareNo.
		/// </summary>
		private static string strSoftwareNo;
		private static bool bIsRegsiter;  //是否是注册用户

		private static bool bUseNewPlatInfo;//新增：使用自己的掌上电脑
		private static bool bFeeServiceIsGood;//新增：收费系统是否畅通

		/// <summary>
		/// Cache for getHardwareSerialNo. An empty string means the key has not yet been computed
		/// in this process.
		/// </summary>
		private static string strHardWareInfos = "";//硬盘系列号;登陆码

		/// <summary>
		/// A single shared encoder and decoder instance, so all callers use the same objects.
		/// </summary>
		public static CommBASE64Encoder base64encoder = new CommBASE64Encoder();
		public static CommBASE64Decoder base64decoder = new CommBASE64Decoder();


		private static string strLinkName;
		private static string strLinkCorp;
		private static string CommunicateUser; 


		public static string strAllDeclUser;      //通关单联网查询使用的logId
		public static string strInventedNo;      //报关单联网查询使用的  InventedNo
		public static string strAllDeclOrgMail;   //检验检疫国标用电子邮箱
		public static string strAllDeclType;      //国标or广东地标
		/// <summary>
		/// Refreshed by getTelberixIsAllDecl, which getIsAllDecl calls; getIsAgentAllDecl reads the
		/// stored value without refreshing it.
		/// </summary>
		public static bool IsAllDecl = false;	  //是否开通联网查询
		/// <summary>
		/// Filled by getTelberixAllDeclType from the restAllDeclType restriction, the same key
		/// getAllDeclType reads as a string.
		/// </summary>
		public static int iAllDecl = 0;			 //是否允许上传报关单  （0：允许	1：不允许）
		public static bool DefaultAllDecl = false;  //程序默认配置是否允许上传报关单
		public static bool IsContainerClassified = false;

		public static string stravailable_reg_no;//执行单号满10000后就不能使用共享执行单

		/// <summary>
		/// Cache for getLicenseAPLDATE. Empty means the date has not been fetched yet.
		/// </summary>
		private static string strLicenseAPLDATE = "";

		/// <summary>
		/// 设置当前系统是否为全球通
		/// </summary>
		/// <param name="isTelnoto">true:设置为全球通,false:设置为三角平台</param>
		public static void setIsTelnoto(bool isTelnoto)
		{
			// getIsTelnoto can still override this to false, because it checks the edition file on
			// every call.
			GlobalParam.IsTelnoto = isTelnoto;
		}

		/// <summary>
		/// 判断当前系统是否为全球通
		/// </summary>
		/// <returns>true:全球通,false:三角平台</returns>
		public static bool getIsTelnoto()
		{
			// When the edition file exists the field is set to false and stays false; it is never
			// reset to true here if the file later disappears.
			if (System.IO.File.Exists(GlobalParam.strEditionFile))
			{
				IsTelnoto = false;
			}
			return GlobalParam.IsTelnoto;
		}

		/// <summary>
		/// 返回当前目录
		/// </summary>
		/// <returns>当前目录</returns>
		public static string getCurrentDir()
		{
			return System.Windows.Forms.Application.StartupPath;
		}

		/// <summary>
		/// 返回系统目录
		/// </summary>
		/// <returns>返回系统目录</returns>
		public static string getWindowsDir()
		{
			// The 255-character buffer matches the size passed to GetSystemDirectory, so the
			// result is the system directory path.
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetSystemDirectory(buf, 255);
			return buf.ToString();
		}

		/// <summary>
		/// 获取显示Module List
		/// </summary>
		/// <returns>Module列表</returns>
		public static java.util.Vector getModuleList()
		{
			return ModuleList;
		}

		/// <summary>
		/// 获取当前用户ID
		/// </summary>
		/// <returns>当前用户ID</returns>
		public static string getUserName()
		{
			return UserName;
		}

		/// <summary>
		/// 读取当前硬盘p的顺序列号
		/// 基于硬盘p的顺序列号*
		/// </summary>
		/// <returns>读取当前硬盘p的顺序列号</returns>
		public static string getHardwareSerialNo()
		{
			//改写封包的密钥取值方式
			if (!com.ms.vjsharp.lang.StringImpl.equals(GlobalParam.strHardWareInfos, ""))
			{
				// Returns the cached key, so the volume and hardware are queried at most once per
				// process unless the cache is cleared.
				return strHardWareInfos;
			}

			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			int[] TempDWORD = new int[1];
			int[] TempDWORD2 = new int[1];
			// Queries the C: root. TempDWORD[0] receives the volume serial number; buf serves as
			// both name buffers and TempDWORD2 as both remaining output slots, since only the
			// serial is used.
			com.ms.win32.Kernel32.GetVolumeInformation("c:\\", buf, 255, TempDWORD, TempDWORD2, TempDWORD2, buf, 255);
			// The serial is formatted as a signed decimal int, so high serials come out negative
			// with a leading minus sign.
			String SerialNumber = com.ms.vjsharp.lang.StringImpl.valueOf(TempDWORD[0]);
			int j = com.ms.vjsharp.lang.StringImpl.length(SerialNumber);

			//  此处为了防止出现整数过小的情况,如出现则前面补零
			j = 15 - j;

			// Left-pads to 15 characters. For example, serial 12345678 has 8 characters, so j is 7
			// and the result is "000000012345678"; "-5" becomes "0000000000000-5".
			if (j > 0)
			{
				SerialNumber = new String('0',j) + SerialNumber;
			}
			// An int needs at most 11 characters including its sign, so after padding the string
			// is exactly 15 long and this keeps all of it.
			SerialNumber = SerialNumber.Substring(0, 15);
			// The final key is the 15-character volume part followed by the hardware info string,
			// and it is cached before being returned.
			SerialNumber = SerialNumber + telberix.Security.HardInfos.GetHardInfo();

			// 将密钥取值方式修改为既依赖磁盘号又依赖CPU
			GlobalParam.strHardWareInfos = SerialNumber;
			return SerialNumber;
		}

		/// <summary>
		/// 获取当前的CPU信息和硬盘信息
		/// </summary>
		/// <returns>返回硬盘信息和CPU信息</returns>
		public static String getReadDiskInfo()
		{
			return telberix.Security.HardInfos.GetHardInfo();
		}

		/// <summary>
		/// Same 15-character volume-serial computation as getHardwareSerialNo, but without the
		/// hardware info suffix and without caching, so every call queries the volume again.
		/// </summary>
		public static string getCHardwareSerialNo()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			int[] TempDWORD = new int[1];
			int[] TempDWORD2 = new int[1];
			com.ms.win32.Kernel32.GetVolumeInformation("c:\\", buf, 255, TempDWORD, TempDWORD2, TempDWORD2, buf, 255);
			String SerialNumber = com.ms.vjsharp.lang.StringImpl.valueOf(TempDWORD[0]);
			int j = com.ms.vjsharp.lang.StringImpl.length(SerialNumber);

			//此处为了防止出现整数过小的情况,如出现则前面补零
			j = 15 - j;
			if (j > 0)
			{
				SerialNumber = new String('0',j) + SerialNumber;
			}
			SerialNumber = SerialNumber.Substring(0, 15);
			return SerialNumber;
		}

		/// <summary>
		/// 获取硬盘物理序列号，用于设置数据加密的种子
		/// </summary>
		/// <returns>硬盘物理序列号</returns>
		public static string getDriverPhysicalSerialNo()
		{

			// 硬盘号和单机版登陆口令会因采用虚拟化技术运行软件而发生改变
			String driverSN = iCSP.CommonUtil.HDInfo.getHDInfo();
			// Falls back to the volume-plus-hardware key only when the physical drive query
			// returns an empty string.
			if (driverSN == string.Empty)
			{
				driverSN = getHardwareSerialNo();
			}
			return driverSN;
		}

		/// <summary>
		/// 获取当前最初种子
		/// </summary>
		/// <returns>种子</returns>
		public static string getEncrySeedStart()
		{
			return EncrySeed;
		}

		/// <summary>
		/// 获取当前种子
		/// </summary>
		/// <returns>种子</returns>
		public static string getEncrySeed()
		{
			return EncrySeed;
		}

		/// <summary>
		/// 依赖机器的种子
		/// </summary>
		/// <returns>依赖机器的种子</returns>
		public static string getEncrySeed1()
		{
			return EncrySeed;
		}

		/// <summary>
		/// 判断该模块是否已注册
		/// </summary>
		/// <param name="strModuleID">模块ID</param>
		/// <returns>true:已经注册,false:未注册</returns>
		public static bool getRegister(String strModuleID)
		{
			// getLicense is read on each call, so the result follows whatever loadLicense last
			// stored.
			if (getLicense() == null)
			{
				return false;
			}
			java.util.Vector vectModule = getLicense().vectModule;
			if (vectModule == null)
			{
				return false;
			}
			int iSize = vectModule.size();

			// Returns true on the first entry whose ID matches exactly and whose status is "1".
			// Matching entries with any other status do not stop the search.
			for (int i = 0; i < iSize; i++)
			{
				telberix.ClsModuleStatus moduleStatus=(telberix.ClsModuleStatus)vectModule.elementAt(i);
                if (com.ms.vjsharp.lang.StringImpl.equals(moduleStatus.strModuleID, strModuleID) &&
					com.ms.vjsharp.lang.StringImpl.equals(moduleStatus.strModuleStatus, "1"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 获取随机数
		/// </summary>
		/// <returns>0～6</returns>
		public static int getRandom()
		{
			// A new Random is seeded from the clock on every call, so calls made in quick
			// succession may return the same number.
			System.Random rand = new System.Random();
			return rand.Next(7); 	// [0,7)
		}

		/// <summary>
		/// 取得CSC地址
		/// </summary>
		/// <returns>CSC地址</returns>
		public static string getCscUrl()
		{
			return strCscUrl;
		}

		/// <summary>
		/// 更新时间及安装目录更新标志
		/// </summary>
		/// <param name="bStatus">true/false</param>
		public static void setNeedUpgrade(bool bStatus)
		{
			// A bStatus of true deletes the control file so that the branch below recreates it
			// with a counter of 0. The file always holds RC4(seed, "<date>\r<count>").
			bool bNeedUpgrade = true;
			java.io.File newf = new java.io.File(strControlFile);
			java.io.File oldf = new java.io.File(strLicenseFile);
			
			// 系统日期不可能比网络日期还早		
			// 更新时间也不能比现在的时间要早
			try
			{
				//根据网络时间初始化
				String strPreLicenseTime = getLicenseDate();

				// 置位：		true:不用升级		false:升级
				if (bStatus == bNeedUpgrade)
				{
					newf.delete();
				}

				newf = new java.io.File(strControlFile);
				// First write, or rewrite after deletion: the plain text is the date, a carriage
				// return and "0".
				if (!newf.exists())
				{
					strPreLicenseTime = strPreLicenseTime + "\r" + "0";

					sbyte[] ReSeedData = com.ms.vjsharp.lang.StringImpl.getBytes(getEncrySeed());
					sbyte[] ReStrData = com.ms.vjsharp.lang.StringImpl.getBytes(strPreLicenseTime);
					// RC4 encrypts the bytes in place, keyed by the EncrySeed bytes.
					new Encryption().RC4(ReStrData, ReStrData.Length, ReSeedData);

					java.io.RandomAccessFile randomAccessFile = new java.io.RandomAccessFile(newf, "rw");
					randomAccessFile.write(ReStrData);
					randomAccessFile.close();
					return;
				}

				// A zero-length file counts as corrupt, and both the control file and the license
				// file are deleted.
				int nLength = (int)newf.length();
				if (nLength <= 0)
				{
					// 文件有问题
					newf.delete();
					oldf.delete();
					return;
				}
				sbyte[] ReReadData = new sbyte[nLength];
				{
					java.io.RandomAccessFile randomAccessFile = new java.io.RandomAccessFile(newf, "r");
					randomAccessFile.read(ReReadData, 0, nLength);
					randomAccessFile.close();
				}

				sbyte[] ReEncryData = com.ms.vjsharp.lang.StringImpl.getBytes(GlobalParam.getEncrySeed());
				// RC4 is symmetric, so running it again with the same seed decrypts the bytes read
				// from disk.
				new Encryption().RC4(ReReadData, ReReadData.Length, ReEncryData);
				String sTmp = com.ms.vjsharp.lang.StringImpl.createString(ReReadData);
				int iPos = com.ms.vjsharp.lang.StringImpl.indexOf(sTmp, "\r");
				// A missing separator, or one at position 0 (no date before it), counts as corrupt
				// and both files are deleted.
				if (iPos <= 0)
				{
					newf.delete();
					oldf.delete();
					return;
				}
				//拷大到00000-0开始，第二步，对更新计数增加
				String strTemp = sTmp.Substring(iPos+1);
				if ((strTemp==null) || strTemp.Equals(""))
				{
					newf.delete();
					oldf.delete();
					return;
				}
				// A non-numeric counter makes parseInt throw, which reaches the catch block below
				// and deletes both files.
				int iTemp = java.lang.Integer.parseInt(strTemp);
				iTemp++;
				// Allows nine increments: a stored "9" becomes 10 and both files are deleted
				// instead of being rewritten.
				if (iTemp >= 10)
				{
					// 更新计数太大，之删除时间与更新标志文件
					// 删除时间与更新标志文件
					newf.delete();
					oldf.delete();
					return;
				}
				strTemp = com.ms.vjsharp.lang.StringImpl.valueOf(iTemp);
				// The date read from the file is discarded and replaced by a freshly fetched date;
				// for example "<old date>\r3" is rewritten as "<new date>\r4".
				strPreLicenseTime = strPreLicenseTime + "\r" + strTemp;
				sbyte[] ReNewData = com.ms.vjsharp.lang.StringImpl.getBytes(strPreLicenseTime);
				new Encryption().RC4(ReNewData, ReNewData.Length, ReEncryData);
				java.io.RandomAccessFile raf1 = new java.io.RandomAccessFile(newf, "rw");
				raf1.write(ReNewData);
				raf1.close();
			}
			catch (System.Exception e)
			{
				// Any failure is logged, then both files are deleted, so the next call starts over
				// with a new counter.
				telberix.log.LogHandler.Instance().LogException(e);

				// 确保系统能够正常的运行，仅仅是牺牲一些安全性
				// 删除时间与更新标志文件
				newf.delete();
				oldf.delete();
				return;
			}
		}

		/// <summary>
		/// 获取更新时间  如：2005-01-01
		/// </summary>
		/// <returns>更新时间</returns>
		public static string getLicenseDate()
		{
			// The local clock is the fallback if every source returns an empty string or Parse
			// throws.
			System.DateTime ld = System.DateTime.Now;
			try
			{
				// Tries the sources in order: HTTP date URL, then the port-110 query, then the
				// backup URLs. Each returns "" on failure, which moves on to the next source.
				String licenseDate = getDateFromServer();
				if (!licenseDate.Equals(""))
				{
					ld = System.DateTime.Parse(licenseDate);
				}
				else
				{
					licenseDate = getDateFromoDex();
					if (!licenseDate.Equals(""))
					{
						ld = System.DateTime.Parse(licenseDate);
					}
					else
					{
						licenseDate = getDateFromBackUp();
						if (!licenseDate.Equals(""))
						{
							ld = System.DateTime.Parse(licenseDate);
						}
					}
				}
			}
			catch (System.Exception)
			{
				// do nothing
			}
			// Adds seven days before formatting; for example the 25th of a 31-day month becomes
			// the 1st of the next month.
			System.DateTime tm = ld.AddDays(7);
			return tm.ToString("yyyy-MM-dd");
		}

		/// <summary>
		/// 从电子口岸网站获得时间
		/// </summary>
		/// <returns></returns>
		private static string getDateFromServer()
		{
			String InBuf="" ;
			try
			{
				System.Net.WebClient wc = new System.Net.WebClient();
				// Downloads the entire response body and decodes it with the system default code
				// page. The caller passes the whole text to DateTime.Parse.
				byte[] byts = wc.DownloadData(GlobalParam.strLicenseDateUrl);
				InBuf = System.Text.Encoding.Default.GetString(byts, 0, byts.Length);
			}
			catch (System.Exception)
			{
				// Any network or decoding failure yields "", which getLicenseDate treats as "try
				// the next source".
				InBuf = "";
			}

			return InBuf;
		}

		/// <summary>
		/// 从ODEX中获得时间
		/// </summary>
		/// <returns></returns>
		private static string getDateFromoDex()
		{
			String InBuf="" ;
			try
			{
				String pingUrl = "eb.vendor.example";
				int pingPort = 110;
				Telnoto.Security.SocketHelper socketHelper = new Telnoto.Security.SocketHelper();
				Telnoto.Security.Ssl.SecureSocket sock = socketHelper.Initialize(false);
				System.Net.IPEndPoint ieplocal = null;
				// A literal IP address is used directly; otherwise the host name is resolved and
				// the first resolved address is used.
				if (GlobalFunc.isIPAddress(pingUrl))
				{
					System.Net.IPAddress server = System.Net.IPAddress.Parse(pingUrl);
					ieplocal = new System.Net.IPEndPoint(server, pingPort);
				}
				else
				{
					System.Net.IPAddress server = System.Net.Dns.Resolve(pingUrl).AddressList[0];
					ieplocal = new System.Net.IPEndPoint(server, pingPort);
				}
				sock.Connect(ieplocal);

				int netBufferLength = 1024;
				byte[] byts = new byte[netBufferLength];

				// A single Receive of up to 1024 bytes, so only the first chunk the server sends
				// is examined.
				int nBytes = sock.Receive(byts);
				if (nBytes > 0)
				{
					InBuf += System.Text.Encoding.ASCII.GetString(byts, 0, nBytes);
				}

				//设备日期
				InBuf = InBuf.Substring(com.ms.vjsharp.lang.StringImpl.indexOf(InBuf, ".") + 1, 8);
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
				InBuf = "";
			}
			return InBuf;
		}

		private static string getDateFromBackUp()
		{
			String InBuf="" ;
			// Tries restriction keys restBACKURL0 to restBACKURL19 in order. A missing or empty
			// key ends the search, a failed download moves on to the next key, and the first
			// successful download is returned.
			for (int i = 0; i < 20; i++)
			{
				try
				{
					String strBackURL = GlobalFunc.getRestrictionValue("telberix", "restBACKURL" + (i).ToString());
					if ((strBackURL==null) || strBackURL.Equals(""))
					{
						break;
					}

					System.Net.WebClient wc = new System.Net.WebClient();
					byte[] byts = wc.DownloadData(strBackURL);
					InBuf = System.Text.Encoding.Default.GetString(byts, 0, byts.Length);
				}
				catch (System.Exception e)
				{
					Console.WriteLine(e.ToString());
					InBuf = "";
					continue;
				}
				// Reached only after a successful download, so the first working backup URL wins.
				break;
			}
			return InBuf;
		}

		/// <summary>
		/// 获取文曲星连网连接名称
		/// </summary>
		/// <returns></returns>
		public static String getLinkName()
		{
			String strlinkname = "";
			// The ServerInfo/ServerHost key is read only when the link file exists; when the file
			// is missing or the key is empty, the built-in default host below is returned.
			if (System.IO.File.Exists(strSoftLinkFile))
			{

				java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
				com.ms.win32.Kernel32.GetPrivateProfileString("ServerInfo", "ServerHost", "", buf, 255, strSoftLinkFile);
				strlinkname = buf.ToString();
			}
			if (strlinkname.Equals(""))
			{
				strlinkname = "http://www.e-port.com.cn";
			}
			return strlinkname;
		}

		/// <summary>
		/// 获取新文曲星连网连接名称
		/// 用于指令读取为各模块线上功能服务
		/// </summary>
		/// <returns></returns>
		public static String getNewLinkName()
		{
			String strlinkname = "";
			
				// Reads a fixed file under the startup directory rather than strSoftLinkFile.
				// There is no default, so the result is "" when the key or file is missing.
				String strNewLinkFile = getCurrentDir() + "\\" + "telberix" + "\\PDexConfig.ini";
				java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
				com.ms.win32.Kernel32.GetPrivateProfileString("ServerInfo", "ServerHost", "", buf, 255, strNewLinkFile);
				strlinkname = buf.ToString();
			return strlinkname;
		}

		/// <summary>
		/// 获取文曲星连网连接,文曲星配置文件地址
		/// </summary>
		/// <returns></returns>
		public static String getDSEServerAddress()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			// Unlike getLinkName there is no existence check and no fallback, so a missing file or
			// key yields "".
			com.ms.win32.Kernel32.GetPrivateProfileString("ServerInfo", "DSEServerAddress", "", buf, 255, strSoftLinkFile);
			String strDSEServerAddress = buf.ToString();
			return strDSEServerAddress;
		}

		/// <summary>
		/// 获取登录海关总署网站链接地址，如果全球通平台则直接链接全球通网站
		/// </summary>
		/// <returns></returns>
		public static String getLinkCorp()
		{
			// Reset to the built-in address on every call. It is replaced only on the non-Telnoto
			// path, when the edition file supplies a non-blank Http/CorUrl.
			strLinkCorp = "http://www.vendor.example";
			// 三角平台
			if (!GlobalParam.getIsTelnoto())
			{
				String strURL = GlobalFunc.getPrivateProfilestring("Http", "CorUrl", GlobalParam.strEditionFile);
				if (!(strURL.Trim()).Equals(""))
				{
					strLinkCorp = strURL;
				}
			}
			return strLinkCorp;
		}

		/// <summary>
		/// 第三方网申
		/// </summary>
		/// <param name="ModuleInfo"></param>
		/// <param name="moduledir"></param>
		/// <returns></returns>
		private static ModuleInfoStruct ideclExchange(ModuleInfoStruct ModuleInfo, String moduledir)
		{
			// Only when QSB_Switch is on and the replacement directory has MainFrame.gif does this
			// overwrite name, kind, directory and version from that directory, while ModuleID and
			// ModuleRegister are kept. Otherwise the input is returned unchanged.
			if (GlobalFunc.getSwitchState("telberix", "QSB_Switch", false))
			{
				java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
				String strIniFileName = getCurrentDir() + "\\" + moduledir + "\\" + "MainFrame.ini";
				String strVerFileName = getCurrentDir() + "\\" + moduledir + "\\" + "Version.ini";
				String strMainFrameBmpFileName = getCurrentDir() + "\\" + moduledir + "\\" + "MainFrame.gif";
				if ((new java.io.File(strMainFrameBmpFileName)).exists())
				{
					com.ms.win32.Kernel32.GetPrivateProfileString("ModuleInfo", "ModuleName", "", buf, 255, strIniFileName);
					ModuleInfo.ModuleName = buf.ToString();
					if (ModuleInfo.ModuleName.Equals(""))
					{
						// A missing name or kind returns null, which loadLicense treats as "drop
						// this module".
						return null;
					}

					com.ms.win32.Kernel32.GetPrivateProfileString("ModuleInfo", "ModuleKind", "", buf, 255, strIniFileName);
					ModuleInfo.ModuleKind = buf.ToString();
					if (ModuleInfo.ModuleKind.Equals(""))
					{
						return null;
					}

					ModuleInfo.ModuleDir = moduledir;
					// The version defaults to "001.00.000" when Version.ini lacks the key.
					com.ms.win32.Kernel32.GetPrivateProfileString("ModuleInfo", "ModuleVersion", "001.00.000", buf, 255, strVerFileName);
					ModuleInfo.ModuleVersion = buf.ToString();
					return ModuleInfo;
				}
			}
		  return ModuleInfo;
		}

		/// <summary>
		/// 载入授权文件
		/// </summary>
		public static void loadLicense()
		{
			// Replaces any previously loaded license. ModuleList is also reset below, so repeated
			// calls rebuild the module list from scratch.
			LicenseInfo = new ClsLicense();
			LicenseInfo.load();
			strSoftwareNo = LicenseInfo.strSoftwareNo;
			java.util.Vector vectModule = LicenseInfo.vectModule;

			ModuleList = new java.util.Vector();

			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);

			//根据MODULE文件服誥建MODULE模块列表
			String strCurrentDir = getCurrentDir() + "\\";
			java.io.File fileDir = new java.io.File(strCurrentDir);
			// If the directory cannot be listed, the method returns with ModuleList left empty.
			String[] lsDirs = fileDir.list();
			if (lsDirs == null)
			{
				return;
			}

			// Comma-separated module IDs, limited to 255 characters by the buffer. An empty value
			// splits into a single empty entry, which matches no module ID.
			com.ms.win32.Kernel32.GetPrivateProfileString("OrderInfo", "OrderList", "", buf, 255, getCurrentDir() + "\\" + "telberix" + "\\ModuleOrder.ini");
			String strOrder = buf.ToString();
			String[] strOrders = strOrder.Split(new char[]{','});

			bool bExitFlag = false;
			// Keeps only entries whose name starts with "MODULE" in any case, contains no '.', is
			// longer than 6 characters and is a directory; for example "Module" alone is skipped
			// while "module40" passes.
			for (int i = 0; i < lsDirs.Length; i++)
			{
				String strTemp = com.ms.vjsharp.lang.StringImpl.trim(lsDirs[i]);
				// 如果不是以Module为起始的目录，不处理
				if (!com.ms.vjsharp.lang.StringImpl.startsWith(com.ms.vjsharp.lang.StringImpl.toUpperCase(strTemp), "MODULE"))
				{
					continue;
				}
				// 如果包含“.”，不处理
				if (com.ms.vjsharp.lang.StringImpl.indexOf(strTemp, ".") >= 0)
				{
					continue;
				}

				// 如果是小于等于六位，不处理
				if (com.ms.vjsharp.lang.StringImpl.length(strTemp) <= 6)
				{
					continue;
				}

				// 当前必须为目录
				java.io.File file = new java.io.File(strCurrentDir + strTemp);
				if (!file.isDirectory())
				{
					continue;
				}
				ModuleInfoStruct ModuleInfo = new ModuleInfoStruct();
				ModuleInfo.ModuleDir = strTemp;
				String strIniFileName = strCurrentDir + ModuleInfo.ModuleDir + "\\" + "MainFrame.ini";
				String strVerFileName = strCurrentDir + ModuleInfo.ModuleDir + "\\" + "Version.ini";
				String strMainFrameBmpFile = strCurrentDir + ModuleInfo.ModuleDir + "\\" + "MainFrame.gif";
				// A module also needs MainFrame.gif, plus non-empty ModuleName and ModuleKind
				// values in MainFrame.ini.
				if (!(new java.io.File(strMainFrameBmpFile)).exists())
				{
					continue;
				}

				// The directory name as listed, with its case kept, becomes the ID. The license
				// match below uses case-sensitive Equals, so license IDs must match the folder
				// name's case.
				ModuleInfo.ModuleID = ModuleInfo.ModuleDir;
				com.ms.win32.Kernel32.GetPrivateProfileString("ModuleInfo", "ModuleName", "", buf, 255, strIniFileName);
				ModuleInfo.ModuleName = buf.ToString();
				if (ModuleInfo.ModuleName.Equals(""))
				{
					continue;
				}

				com.ms.win32.Kernel32.GetPrivateProfileString("ModuleInfo", "ModuleKind", "", buf, 255, strIniFileName);
				ModuleInfo.ModuleKind = buf.ToString();
				if (ModuleInfo.ModuleKind.Equals(""))
				{
					continue;
				}

				ModuleInfo.ModuleRight = "";

				com.ms.win32.Kernel32.GetPrivateProfileString("ModuleInfo", "ModuleVersion", "001.00.000", buf, 255, strVerFileName);
				ModuleInfo.ModuleVersion = buf.ToString();
				ModuleInfo.ModuleRegister = getRegister(ModuleInfo.ModuleID);
				ModuleInfo.FrameStartup = false;

				// Re-read for every module that gets this far; a non-blank CorpCode overwrites
				// iDeclCustomNo each time.
				com.ms.win32.Kernel32.GetPrivateProfileString("RegInfo", "CorpCode", "", buf, 255, GlobalParam.strRegFile);
				String iCorpCode = buf.ToString();
				if (com.ms.vjsharp.lang.StringImpl.length(iCorpCode.Trim()) > 0)
				{
					iDeclCustomNo = iCorpCode;
				}

				// With an empty license module list, every module is skipped except one whose ID
				// is exactly "telberix".
				if ((vectModule.size() == 0) && !ModuleInfo.ModuleID.Equals("telberix"))
				{
					continue;
				}

				// 过滤模块
				for (int iLicense = 0; iLicense < vectModule.size(); iLicense++)
				{
					telberix.ClsModuleStatus moduleStatus = (telberix.ClsModuleStatus)vectModule.elementAt(iLicense);
					if (moduleStatus.strModuleID.Equals(ModuleInfo.ModuleID))
					{
						if (moduleStatus.strModuleStatus.Equals("1"))
						{
							// 根据Order文件排序，不需要再此进行排序
							// 已授权
							bExitFlag = false;
							ModuleInfo.ModuleRegister = true;

							// These ID checks are case-insensitive, unlike the license match
							// above.
							if (com.ms.vjsharp.lang.StringImpl.equals(ModuleInfo.ModuleID.ToLower(), "module10"))
							{
								strSoftType = "0"; //报检
							}
							else
							{
								if (com.ms.vjsharp.lang.StringImpl.equals(ModuleInfo.ModuleID.ToLower(), "module40"))
								{
									strSoftType = "1"; //报关
									// For module40 the display data may be taken from module47,
									// and for module41 from module48. A null result drops the
									// module.
									ModuleInfo = ideclExchange(ModuleInfo, "module47");
									if (ModuleInfo == null)
									{
										bExitFlag = true;
										break;
									}
								}
								else
								{
									if (com.ms.vjsharp.lang.StringImpl.equals(ModuleInfo.ModuleID.ToLower(), "module41"))
									{
										ModuleInfo = ideclExchange(ModuleInfo, "module48");
										if (ModuleInfo == null)
										{
											bExitFlag = true;
											break;
										}
									}
									else
									{
										if (com.ms.vjsharp.lang.StringImpl.equals(ModuleInfo.ModuleID.ToLower(), "module65"))
										{
											strSoftType = "2"; //核注核报
										}
									}
								}
							}
							break;
						}
						else
						{
							// 等待授权
							ModuleInfo.ModuleRegister = false;
							bExitFlag = true;
							break;
						}
					}

					// 禁止模块
					bExitFlag = true;
				}

				// 忽律授权文件中的业务模块
				if (bExitFlag == true)
				{
					bExitFlag = false;
				}
				else
				{
					if (GlobalParam.ModuleList.isEmpty())
					{
						GlobalParam.ModuleList.addElement(ModuleInfo);
					}
					else
					{
						//每个模块编号的后缀必须为4位().取出编号后缀,并且如果不足四位则为其后面补0
						String moduleIDEnd = com.ms.vjsharp.lang.StringImpl.substring(ModuleInfo.ModuleID, 6);

						if (com.ms.vjsharp.lang.StringImpl.length(moduleIDEnd) < 4)
						{
							moduleIDEnd = moduleIDEnd + new String('0',4 - com.ms.vjsharp.lang.StringImpl.length(moduleIDEnd));
						}
						int jSize =0;
						// jSize ends at the first listed module whose padded suffix compares
						// greater than the new one, or at the end of the list: the position for a
						// sorted insertion.
						for (; jSize < GlobalParam.ModuleList.size(); jSize++)
						{
							ModuleInfoStruct tmp = (ModuleInfoStruct)GlobalParam.ModuleList.elementAt(jSize);

							//每个模块编号的后缀必须为4位().取出编号后缀,并且如果不足四位则为其后面补0
							String tmpID = com.ms.vjsharp.lang.StringImpl.substring(tmp.ModuleID, 6);

							if (com.ms.vjsharp.lang.StringImpl.length(tmpID) < 4)
							{
								tmpID = tmpID + new String('0',4 - com.ms.vjsharp.lang.StringImpl.length(tmpID));
							}
							if (com.ms.vjsharp.lang.StringImpl.compareTo(tmpID, moduleIDEnd) > 0)
							{
								break;
							}
						}
						bool bFirstOrder = false;
						bool bInsert = false;
						int iOrder = 0;
						int orderSize = 1;
						// Finds the module's exact position in the OrderList entries, if it
						// appears there at all.
						for (int iLoop = 0; iLoop < strOrders.Length; iLoop++)
						{
							if (com.ms.vjsharp.lang.StringImpl.equals((ModuleInfo.ModuleID), strOrders[iLoop]))
							{
								iOrder = iLoop;
								bInsert = true;
								break;
							}
						}

						// Counts the listed modules whose IDs appear earlier in OrderList,
						// starting from 1. For example, with order "module10,module40,module65"
						// and list [module10, module20], inserting module65 counts module10,
						// giving orderSize 2 and an insertion at index 2.
						if (bInsert)
						{
							bFirstOrder = true;
							ModuleInfoStruct curr = null;
							for (int iModuleList = 0; iModuleList < GlobalParam.ModuleList.size(); iModuleList++)
							{
								curr = (ModuleInfoStruct)GlobalParam.ModuleList.elementAt(iModuleList);
								for (int loopInsertPos = 0; loopInsertPos < iOrder; loopInsertPos++)
								{
									if (com.ms.vjsharp.lang.StringImpl.equals(curr.ModuleID, strOrders[loopInsertPos]))
									{
										orderSize++;
										break;
									}
								}
							}
						}

						// A module named in OrderList uses the order-based index; any other module
						// uses the suffix-sorted index jSize.
						if (bFirstOrder)
						{
							GlobalParam.ModuleList.insertElementAt(ModuleInfo, orderSize);
						}
						if (!bFirstOrder)
						{
							GlobalParam.ModuleList.insertElementAt(ModuleInfo, jSize);
						}
					}
				}
			}
		}

		/// <summary>
		/// 获取用户许可证
		/// </summary>
		/// <returns></returns>
		public static ClsLicense getLicense()
		{
			return LicenseInfo;
		}

		/// <summary>
		/// 获取报关行注册代码
		/// </summary>
		/// <returns></returns>
		public static string getAgentNo()
		{
			// Refreshes the field on every call; getIsAgentAllDecl reads the field, so it sees the
			// last value stored here.
			AgentNo = GlobalFunc.getRestrictionValue("telberix", "AgentNo");
			return AgentNo;
		}

		/// <summary>
		/// 拨号连接
		/// </summary>
		/// <returns>0:连接成功, 否则拨号错误代码</returns>
		public static int openCommConn()
		{

			// 如果是局域网连接，直接返回OK
			int nOldLan = com.ms.win32.Kernel32.GetPrivateProfileInt("NetInfo", "lan", 1, GlobalParam.strNetFile);
			// A missing lan key defaults to 1, meaning a LAN connection, so no dial-up is
			// attempted and 0 is returned.
			if (nOldLan == 1)
			{
				return 0;
			}

			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("NetInfo", "Item", "", buf, 255, GlobalParam.strNetFile);
			String item = buf.ToString();
			com.ms.win32.Kernel32.GetPrivateProfileString("NetInfo", "UserName", "", buf, 255, GlobalParam.strNetFile);
			String username = buf.ToString();
			com.ms.win32.Kernel32.GetPrivateProfileString("NetInfo", "Password", "", buf, 255, GlobalParam.strNetFile);
			String password = buf.ToString();
			String temp = "";
			// Builds "item;username;password;" from the NetInfo section and passes its bytes to
			// rasDial, whose result code is returned unchanged.
			temp = temp + item + ";";
			temp = temp + username + ";";
			temp = temp + password + ";";
			sbyte[] bytes = com.ms.vjsharp.lang.StringImpl.getBytes(temp);
			return DllLocal.rasDial(bytes, bytes.Length);
		}

		/// <summary>
		/// 挂机
		/// </summary>
		/// <returns>0:挂机成功, 否则拨号错误代码</returns>
		public static int closeCommConn()
		{
			// 如果是局域网连接，直接返回OK
			int nOldLan = com.ms.win32.Kernel32.GetPrivateProfileInt("NetInfo", "lan", 1, GlobalParam.strNetFile);
			// The same lan check as openCommConn, so hang-up is skipped whenever dialing was.
			if (nOldLan ==1 )
			{
				return 0;
			}
			return DllLocal.rasHangup();
		}

		/// <summary>
		/// 获取单证单证前缀
		/// </summary>
		/// <returns>获取单证单证前缀</returns>
		public static string getPrefix()
		{
			// 一般数字
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			// Limited to 128 characters and trimmed; returns "" when the key is missing.
			com.ms.win32.Kernel32.GetPrivateProfileString("Business", "prefix", "", buf, 128, GlobalParam.strSysFile);
			String prefix = buf.ToString();
			prefix = com.ms.vjsharp.lang.StringImpl.trim(prefix);
			return prefix;
		}

		/// <summary>
		/// 条码标注方式
		/// </summary>
		/// <returns>条码标注方式</returns>
		public static bool getBarCode()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("BarCode", "EncodeType", "", buf, 255, GlobalParam.strIniFile);
			// Only an EncodeType of exactly "1" returns false; any other value, including a
			// missing key, returns true.
			if (buf.ToString().Equals("1"))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// 读取企业在检验检疫国标的商户号
		/// </summary>
		/// <returns></returns>
		public static string getAllDeclUser()
		{
			return GlobalParam.strAllDeclUser;
		}

		public static string getInventedNo()
		{
			return GlobalParam.strInventedNo;
		}

		/// <summary>
		/// 读取检验检疫 国标接收邮箱(用于接收查询结果)
		/// </summary>
		/// <returns></returns>
		public static string getAllDeclOrgMail()
		{
			return GlobalParam.strAllDeclOrgMail;
		}

		/// <summary>
		/// 获取报关单申报注册编号
		/// </summary>
		/// <returns>报关单申报注册编号</returns>
		public static string getDeclRegNo()
		{
			DeclRegNo = GlobalFunc.getRestrictionValue("telberix", "DeclRegNo");
			return DeclRegNo;
		}

		/// <summary>
		/// 获取报关单申报注册编
		/// </summary>
		/// <returns></returns>
		public static string getDeclRegCNName()
		{
			DeclRegCNName = GlobalFunc.getRestrictionValue("telberix", "DeclRegCNName");
			return DeclRegCNName;
		}

		/// <summary>
		/// 获取直属关区
		/// </summary>
		/// <returns></returns>
		public static string getRegion()
		{
			Region = GlobalFunc.getRestrictionValue("telberix", "Region");
			return Region;
		}

		/// <summary>
		/// 获取系统配置URL
		/// 用于数据查询，变更大类，确认，银行账户编辑等功能
		/// </summary>
		/// <returns></returns>
		public static string getIrdexAddUserUrl()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			// Reads the same Irdex/AccountsUrl key as GetAccountsUrl, limited to 128 characters
			// and trimmed.
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "AccountsUrl", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String AccountsUrl = buf.ToString().Trim();
			return AccountsUrl;
		}
		/// <summary>
		/// 获取系统配置URL
		/// 用于数据查询，变更大类，确认，银行账户编辑等功能
		/// </summary>
		/// <returns></returns>
		public static string getIrdexTradeKindUrl()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			// Reads the same Irdex/TradeKindUrl key as GetTradeKindUrl.
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "TradeKindUrl", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String TradeKindUrl = buf.ToString().Trim();
			return TradeKindUrl;
		}

		/// <summary>
		/// 获得系统配置URL
		/// 用于数据查询，变更大类，确认，银行账户编辑等功能
		/// </summary>
		/// <returns></returns>
		public static String GetIrdexAccounts()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "IrdexAccounts", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String strValue = buf.ToString().Trim();
			return strValue;
		}

		/// <summary>
		/// 获得ODEX端口账号
		/// </summary>
		/// <returns></returns>
		public static String GetIrdexClientAccounts()
		{
			return strIrdexClientNo;
		}

		/// <summary>
		/// 获得ODEX端口密码
		/// </summary>
		/// <returns></returns>
		public static String GetIrdexClientPwd()
		{
			return strIrdexClientPwd;
		}

		/// <summary>
		/// 获得ODEX端口IP
		/// </summary>
		/// <returns></returns>
		public static String GetIrdexServerIP()
		{
			return strIrdexServerIP;
		}

		/// <summary>
		/// 获得ODEX端口
		/// </summary>
		/// <returns></returns>
		public static String GetIrdexServerPort()
		{
			return strIrdexServerPort;
		}

		/// <summary>
		/// 获得金卡工程前置机标识(报关:0和报检:1)
		/// </summary>
		/// <returns></returns>
		public static String GetIrdexKind()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "IrdexKind", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String strValue = buf.ToString().Trim();
			return strValue;
		}

		/// <summary>
		/// 获得通关联网类型
		/// 国标"0"还是广东地标"1"
		/// </summary>
		/// <returns></returns>
		public static string getAllDeclType()
		{
			String strtemp = "0";

			//检查注册表是否设置了联网查询开关
			strtemp = GlobalFunc.getRestrictionValue("telberix", "restAllDeclType");
			if (!strtemp.Equals(""))
			{
				strAllDeclType = strtemp;
			}
			return strAllDeclType;


		}

		/// <summary>
		/// 获得允许打印条数
		/// 国标"0"还是广东地标"1"
		/// </summary>
		/// <returns></returns>
		private static int getTelberixAllDeclType()
		{
			String strtemp = "";

			//检查注册表是否设置了联网查询开关
			strtemp = GlobalFunc.getRestrictionValue("telberix", "restAllDeclType");
			if (!strtemp.Equals(""))
			{
				// Convert.ToInt32 throws on a non-numeric restAllDeclType; an empty value leaves
				// iAllDecl at its previous value.
				iAllDecl = System.Convert.ToInt32(strtemp);
			}
			return iAllDecl;


		}

		/// <summary>
		/// 获取该系统是否开通联网查询
		/// true   开通   false  未开通
		/// </summary>
		/// <returns></returns>
		private static bool getTelberixIsAllDecl()
		{
			IsAllDecl = telberix.GlobalFunc.getSwitchState("telberix", "IsAllDecl", false);
			return IsAllDecl;
		}

		/// <summary>
		/// 设置是否打开联网查询开关
		/// </summary>
		/// <param name="defaultAllDecl">true:打开,false:关闭</param>
		public static void setDefaultAllDecl(bool defaultAllDecl)
		{
			GlobalParam.DefaultAllDecl = defaultAllDecl;
		}

		/// <summary>
		/// 获取是否打开联网查询开关
		/// </summary>
		/// <returns>true:打开,false:关闭</returns>
		public static bool getDefaultAllDecl()
		{
			return GlobalParam.DefaultAllDecl;
		}

		/// <summary>
		/// 判断是否打开了联网查询
		/// </summary>
		/// <returns>true:打开,false:未打开</returns>
		public static bool getIsAllDecl()
		{
			// 根据版本标志判断是否打开了联网查询
			String strIniFile = "";
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			// A test INI value of "1" returns true at once, before IsAllDecl is refreshed.
			strIniFile = getCurrentDir() + "\\" + "telberix" + "\\DGVERSIONTEST.ini";
			com.ms.win32.Kernel32.GetPrivateProfileString("Test", "IsAllDecl", "", buf, 255, strIniFile);
			String str = buf.ToString();
			if (str.ToUpper().Equals("1"))
			{
				return true;
			}

			// 模块0开关设置的联网查询
			bool myIsAllDecl = getTelberixIsAllDecl();
			// 全局代理申报设置的联网查询
			bool myDefaultAllDecl = getDefaultAllDecl();
			if (myDefaultAllDecl == true)
			{
				return true;
			}
			return myIsAllDecl;
		}

		/// <summary>
		/// 检查系统登录状态
		/// </summary>
		/// <returns>0:可连接, 1:连接服务器错误, 2:Ready.错误, 3:Send错误, 4:Receive错误, 5:发生异常错误, 6:除1外的错误</returns>
		public static int GetIrdexConnState()
		{
			return intIrdexConnState;
		}

		/// <summary>
		/// 获取Contract部分
		/// </summary>
		/// <returns></returns>
		public static String GetContract()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			// Read from the Irdex section of strIsOpenNewFile, limited to 128 characters and
			// trimmed.
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "Contract", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String ContractValue = buf.ToString().Trim();
			return ContractValue;
		}

		/// <summary>
		/// 获取是否打开了金工程
		/// </summary>
		/// <returns>true:打开,false:未打开</returns>
		public static bool getIsOpen()
		{
			bool bIsOpen = true;
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("Open", "IsOpen", "", buf, 255, GlobalParam.strIniFile);
			String str = buf.ToString().Trim();
			// The mapping is inverted: IsOpen "1" yields false, and anything else, including a
			// missing key, yields true.
			if (str.Equals("1"))
			{
				bIsOpen = false;
			}
			else
			{
				bIsOpen = true;
			}			
			return bIsOpen;
		}

		/// <summary>
		/// 获取bISUAuth
		/// </summary>
		/// <returns></returns>
		public static bool GetISUAuth()
		{
			return GlobalParam.bISUAuth;
		}

		/// <summary>
		/// 获取IsActivation
		/// </summary>
		/// <returns></returns>
		public static bool GetIsActivation()
		{
			return GlobalParam.bIsActivation;
		}

		/// <summary>
		/// 获取是否登录到应用服务器
		/// from 旧通关
		/// </summary>
		/// <returns>true:登录了,false:未登录</returns>
		public static bool GetIsISELogInUser()
		{
			return GlobalParam.bIsISELogInUser;
		}
		/// <summary>
		/// 始终返回true
		/// </summary>
		/// <returns></returns>
		public static bool GetIsUse()
		{
			// Returns true unconditionally; no state is consulted.
			return true;
		}

		/// <summary>
		/// 是否是本地登录用户
		/// from 旧通关
		/// </summary>
		/// <returns>true:是本地登录用户,false:不是本地登录用户</returns>
		public static bool IsValidateNative()
		{
			return GlobalParam.bNativeLogIn;
		}

		/// <summary>
		/// 获取bProductIsExist
		/// from 旧通关
		/// </summary>
		/// <returns>true/false</returns>
		public static bool GetProductExist()
		{
			return GlobalParam.bProductIsExist;
		}

		/// <summary>
		/// 获取是否从电子口岸上传数据
		/// from 旧通关
		/// </summary>
		/// <returns>true:是,false:否</returns>
		public static bool GetIsCollectionData()
		{
			return bIsCollectionData;
		}

		/// <summary>
		/// 读取当前代理企业是否是已授权企业
		/// </summary>
		/// <param name="strCurrProductNo">代理企业编号</param>
		/// <returns>true/false</returns>
		public static bool LoadProductExistInfo(String strCurrProductNo)
		{
			bool ExistFlag = false; //新增：代理企业是否已授权
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("Product", "iDeclCustomNo", "", buf, 255, strCertFile);
			String strDeclCustom = buf.ToString();
			com.ms.win32.Kernel32.GetPrivateProfileString("Product", "ProductNo", "", buf, 255, strCertFile);
			String strProdyctNo = buf.ToString();

			// Both ProductNo and iDeclCustomNo must be non-blank in the Product section; otherwise
			// the result is false.
			if ((com.ms.vjsharp.lang.StringImpl.length(strProdyctNo.Trim()) > 0) && (com.ms.vjsharp.lang.StringImpl.length(strDeclCustom.Trim()) > 0))
			{
				// Exact, case-sensitive match against the caller's product number. Only a match
				// copies the stored custom number into iDeclCustomNo.
				if (strProdyctNo.Equals(strCurrProductNo))
				{
					iDeclCustomNo = strDeclCustom;
					ExistFlag = true; //代理企业数据已存在
				}
				else
				{
					ExistFlag = false; //代理企业数据不存在
				}
			}
			// bProductIsExist is overwritten on every call, including a false result.
			bProductIsExist = ExistFlag;
			return ExistFlag;
		}

		/// <summary>
		/// 获取ProductNo
		/// from 旧通关
		/// </summary>
		/// <returns>ProductNo</returns>
		public static string GetProductNo()
		{
			return GlobalParam.strProductNo;
		}

		/// <summary>
		/// 获取iDeclCustomNo
		/// from 旧通关
		/// </summary>
		/// <returns>iDeclCustomNo</returns>
		public static string GetiDeclCustomNo()
		{
			return GlobalParam.iDeclCustomNo;
		}

		/// <summary>
		/// 获取strServiceID
		/// from 旧通关
		/// </summary>
		/// <returns>strServiceID</returns>
		public static string GetServiceID()
		{
			return GlobalParam.strServiceID;
		}

		/// <summary>
		/// 获取strProductSigns
		/// from 旧通关
		/// </summary>
		/// <returns>strProductSigns</returns>
		public static string GetProductSigns()
		{
			return GlobalParam.strProductSigns;
		}

		/// <summary>
		/// 获取是否发送认证
		/// from 旧通关
		/// </summary>
		/// <returns>true:是, false:否</returns>
		public static bool GetSendAuth()
		{
			return GlobalParam.bolSendAuth;
		}

		/// <summary>
		/// 验证是否已经订阅应用服务
		/// from 旧通关
		/// </summary>
		/// <param name="strProductSign"></param>
		/// <returns>true:订阅了,false:未订阅</returns>
		public static bool subScribeSU(String strProductSign)
		{
			// A substring test, so a sign contained anywhere inside strProductSigns counts as
			// subscribed, and an empty sign is always found.
			int flag = GlobalParam.strProductSigns.IndexOf(strProductSign);
			if (flag >= 0) //已有
			{
				return true;
			}
			else //没有
			{
				return false;
			}
		}

		/// <summary>
		/// 验证是否已经订阅应用服务
		/// from 旧通关
		/// </summary>
		/// <param name="strProductSigns"></param>
		/// <returns></returns>
		public static bool subScribeSU(String[] strProductSigns)
		{
			// Every sign must be present; an empty array returns true.
			for (int i = 0; i < strProductSigns.Length; i++)
			{
				if (!subScribeSU(strProductSigns[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 获取KnowTrade实时通关网址
		/// from 旧通关
		/// </summary>
		/// <returns></returns>
		public static string GetTradeKnowURL()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			// This getter and the three URL getters below read the URL section of strCertFile and
			// return "" when the key is missing.
			com.ms.win32.Kernel32.GetPrivateProfileString("URL", "TradeKnowURL", "", buf, 255, GlobalParam.strCertFile);
			String TradeKnowURL = buf.ToString();
			return TradeKnowURL;
		}

		/// <summary>
		/// from 旧通关
		/// </summary>
		/// <returns></returns>
		public static string GetFooCoolURL()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("URL", "FooCoolURL", "", buf, 255, GlobalParam.strCertFile);
			String FooCoolURL = buf.ToString();
			return FooCoolURL;
		}

		/// <summary>
		/// from 旧通关
		/// </summary>
		/// <returns></returns>
		public static string GetODSMyStudioURL()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("URL", "ODSMyStudioURL", "", buf, 255, GlobalParam.strCertFile);
			String ODSMyStudioURL = buf.ToString();
			return ODSMyStudioURL;
		}

		/// <summary>
		/// 服务网址
		/// from 旧通关
		/// </summary>
		/// <returns></returns>
		public static string GetServiceURL()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("URL", "ServiceURL", "", buf, 255, GlobalParam.strCertFile);
			String ServiceURL = buf.ToString();
			return ServiceURL;
		}

		/// <summary>
		/// from 旧通关
		/// </summary>
		/// <returns>代码</returns>
		public static string GetCorpCode()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(255);
			com.ms.win32.Kernel32.GetPrivateProfileString("RegInfo", "CorpCode", "", buf, 255, strRegFile);
			// Refreshes the cached strCorpCode field on every call.
			strCorpCode = buf.ToString();
			return strCorpCode;
		}

		/// <summary>
		/// 获取软件IC卡卡号
		/// from 旧通关
		/// </summary>
		/// <returns></returns>
		public static string GetSoftWareNo()
		{
			return strSoftwareNo;
		}

		/// <summary>
		/// 获取是否是已注册用户
		/// from 旧通关
		/// </summary>
		/// <returns>true:已注册,false:未注册</returns>
		public static bool GetIsRegsiter()
		{
			return bIsRegsiter;
		}

		/// <summary>
		/// 设置是否已注册
		/// </summary>
		/// <param name="b">true:已注册</param>
		public static void SetIsRegister(bool b)
		{
			bIsRegsiter = b;
		}

		/// <summary>
		/// 获取是否使用箱管理系统
		/// </summary>
		/// <returns>true/false</returns>
		public static bool GetContainerClassified()
		{
			// Refreshes the IsContainerClassified field from the switch, defaulting to false.
			IsContainerClassified = GlobalFunc.getSwitchState("telberix", "IsContainerClassified", false);
			return IsContainerClassified;
		}

		/// <summary>
		/// 用户可录入报关单限制数量
		/// </summary>
		/// <returns></returns>
		public static int GetLimitBillCount()
		{
			int LimitBillCount = 0;
			// Uses the "Telberix" group name. An empty value means 0, and a non-numeric value
			// makes Convert.ToInt32 throw.
			String tempStr = GlobalFunc.getRestrictionValue("Telberix", "restLimitBillCount");
			if (!com.ms.vjsharp.lang.StringImpl.equals(tempStr, ""))
			{
				LimitBillCount = System.Convert.ToInt32(tempStr);
			}
			return LimitBillCount;
		}

		/// <summary>
		/// 判断是否绑定报关行注册编码(执行公司)
		/// </summary>
		/// <returns></returns>
		public static bool GetLimitRegNo()
		{
			bool LimitRegNo = GlobalFunc.getSwitchState("Telberix", "LimitRegNo", false);
			return LimitRegNo;
		}

		public static string get_available_reg_no()
		{
			return stravailable_reg_no;
		}

		/// <summary>
		/// 获取数据采集的Url
		/// </summary>
		/// <returns></returns>
		public static string GetDataCollonUrl()
		{
			String url = "";
			String strFileName;
			// This getter and the two below read telberix\CommUpload.ini under the startup
			// directory with a 1024-character buffer, returning "" when the key is missing.
			strFileName = getCurrentDir()+ "\\" + "telberix" + "\\CommUpload.ini";
			java.lang.StringBuffer buf = new java.lang.StringBuffer(1024);
			com.ms.win32.Kernel32.GetPrivateProfileString("DataCollect", "DataCollectUrl", string.Empty, buf, 1024, strFileName);
			url = buf.ToString();

			return url;
		}

		/// <summary>
		/// 获取多类型数据采集的Url
		/// </summary>
		/// <returns></returns>
		public static string GetMultiCollectUrl()
		{
			String url = "";
			String strFileName;
			strFileName = getCurrentDir()+ "\\" + "telberix" + "\\CommUpload.ini";
			java.lang.StringBuffer buf = new java.lang.StringBuffer(1024);
			com.ms.win32.Kernel32.GetPrivateProfileString("MultiCollect", "MultiCollectUrl", string.Empty, buf, 1024, strFileName);
			url = buf.ToString();

			return url;
		}

		/// <summary>
		/// 获取下载的Url
		/// </summary>
		/// <returns></returns>
		public static string GetDownLoadUrl()
		{
			String url = "";
			String strFileName;
			strFileName = getCurrentDir()+ "\\" + "telberix" + "\\CommUpload.ini";
			java.lang.StringBuffer buf = new java.lang.StringBuffer(1024);
			com.ms.win32.Kernel32.GetPrivateProfileString("Download", "DownloadUrl", string.Empty, buf, 1024, strFileName);
			url = buf.ToString();
            return url;
		}

		/// <summary>
		/// 判断是否是代理报关行
		/// </summary>
		/// <returns>true:是代理报关行,false:不是代理报关行</returns>
		public static bool getIsAgentAllDecl()
		{
			// Uses the stored IsAllDecl and AgentNo fields without refreshing either of them.
			return IsAllDecl && !com.ms.vjsharp.lang.StringImpl.equals(AgentNo, "");
		}

		public static string GetAccountsUrl()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			// Same key as getIrdexAddUserUrl, trimmed the same way.
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "AccountsUrl", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String AccountsUrl = buf.ToString();
			AccountsUrl = com.ms.vjsharp.lang.StringImpl.trim(AccountsUrl);
			return AccountsUrl;
		}
		public static string GetTradeKindUrl()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "TradeKindUrl", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String TradeKindUrl = buf.ToString();
			TradeKindUrl = com.ms.vjsharp.lang.StringImpl.trim(TradeKindUrl);
			return TradeKindUrl;
		}
		/// <summary>
		/// 获得内务检查报关单IC卡帐号的url
		/// </summary>
		/// <returns></returns>
		public static string getOtherUrl()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			// Read from the WebService section of strIsOpenNewFile, limited to 128 characters.
			com.ms.win32.Kernel32.GetPrivateProfileString("WebService", "Url", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String Url = buf.ToString();
			Url = com.ms.vjsharp.lang.StringImpl.trim(Url);
			return Url;
		}

		/// <summary>
		/// 获得内务检查报关单IC卡帐号的webservice服务器名
		/// </summary>
		/// <returns></returns>
		public static string getOtherServerName()
		{
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			com.ms.win32.Kernel32.GetPrivateProfileString("WebService", "strServerName", "", buf, 128, GlobalParam.strIsOpenNewFile);
			String ServerName = buf.ToString();
			ServerName = com.ms.vjsharp.lang.StringImpl.trim(ServerName);
			return ServerName;
		}

		/// <summary>
		/// 版本号 0:为旧版  1:新版
		/// </summary>
		/// <returns></returns>
		public static bool GetIsOpenNew()
		{
			bool bIsOpen = false;
			java.lang.StringBuffer buf = new java.lang.StringBuffer(128);
			com.ms.win32.Kernel32.GetPrivateProfileString("Open", "IsOpenNew", "", buf, 128, strIsOpenNewFile);
			String is_new = buf.ToString().Trim();
			// Only "0" yields false; any other value, including a missing key or an empty string,
			// yields true.
			if (is_new.Equals("0"))
			{
				bIsOpen = false;
			}
			else
			{
				bIsOpen = true;
			}
			return bIsOpen;
		}

		/// <summary>
		/// 获得更新日期
		/// </summary>
		/// <returns></returns>
		public static string getLicenseAPLDATE()
		{
			// Fetched once per process: after the first call the cached date is returned without
			// any network access.
			if ((strLicenseAPLDATE=="") || strLicenseAPLDATE.Equals(""))
			{
				System.DateTime ld = System.DateTime.Now;
				try
				{
					// Same source fallback chain as getLicenseDate, but without adding seven days.
					String licenseDate = getDateFromServer();
					if (!licenseDate.Equals(""))
					{
						ld = System.DateTime.Parse(licenseDate);
					}
					else
					{
						licenseDate = getDateFromoDex();
						if (!licenseDate.Equals(""))
						{
							ld = System.DateTime.Parse(licenseDate);
						}
						else
						{
							licenseDate = getDateFromBackUp();
							if (!licenseDate.Equals(""))
							{
								ld = System.DateTime.Parse(licenseDate);
							}
						}
					}
				}
				catch (System.Exception)
				{
					// do nothing
				}
				// The cache is written even when every source failed, so the local date is kept
				// and not retried later.
				strLicenseAPLDATE = ld.ToString("yyyy-MM-dd");
				return ld.ToString("yyyy-MM-dd");

			}
			else
			{
                return strLicenseAPLDATE;
			}
		}

		public static bool getbUseNewPlatInfo()
		{
			bool bIsNewPlat = false;
			// Reads the UseNewPlatInfo switch on every call, defaulting to false.
			bIsNewPlat = GlobalFunc.getSwitchState("telberix", "UseNewPlatInfo", false);
			return bIsNewPlat;
		}

		public static bool getbFeeServiceIsGood()
		{
			// Starts false and changes only through setbFeeServiceIsGood.
			return bFeeServiceIsGood;
		}


		public static void setbFeeServiceIsGood(bool b)
		{
			bFeeServiceIsGood = b;
		}
	}
}

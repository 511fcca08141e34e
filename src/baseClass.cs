using System;
using System.IO;
using System.Collections;

namespace telberix
{
	/// <summary>
	/// ClsCommIRdex Type
	/// </summary>
	public class ClsCommIRdex
	{
		/// <summary>
		/// 使用代理服务器标志
		/// </summary>
		public   	String strUseProxy;
		/// <summary>
		/// 使用认证标志
		/// </summary>
		public   	String strUseAuth;
		/// <summary>
		/// 交换站服务器地址
		/// </summary>
		public   	String strServerIP;
		/// <summary>
		/// 交换站服务器端口
		/// </summary>
		public   	String strServerPort;
		/// <summary>
		/// 数据发送方标识
		/// </summary>
		public   	String strSendID;
		/// <summary>
		/// 数据发送方密码
		/// </summary>
		public   	String strSendPwd;
		/// <summary>
		/// 数据接收方标识
		/// </summary>
		public   	String strRevID;
		/// <summary>
		/// 代理服务器类型
		/// </summary>
		public   	String strProxyType;
		/// <summary>
		/// 代理服务器地址
		/// </summary>
		public   	String strProxyIP;
		/// <summary>
		/// 代理服务器端口
		/// </summary>
		public   	String strProxyPort;
		/// <summary>
		/// 代理服务器用户名
		/// </summary>
		public   	String strPorxyUsr;
		/// <summary>
		/// 代理服务器用户密码
		/// </summary>
		public   	String strProxyPwd;
		private com.ms.wfc.data.Command		stmt;
		
		private com.ms.wfc.data.Recordset		rtst;
		public ClsCommIRdex()
		{
			strUseProxy = "0";
			strUseAuth = "0";
			strServerIP = "";
			strServerPort = "";
			strSendID = "";
			strSendPwd = "";
			strRevID = "";
			strProxyType = "";
			strProxyIP = "";
			strProxyPort = "";
			strPorxyUsr = "";
			strProxyPwd = "";
			stmt = null;
			rtst = null;
		}
		/// <summary>
		/// Loads both IrdexConfig.xml and IrdexServerConfig.xml. It returns false when either one
		/// will not load, and by then fields from an earlier step may already have changed. A
		/// missing tag leaves its field at the earlier value.
		/// </summary>
		public virtual   	bool loadComm()
		{
			
			String mifAccounts = " receiver_account@placeholder";
			
			System.Xml.XmlDocument mXmlDoc = new System.Xml.XmlDocument();
			mXmlDoc.XmlResolver = null;
			String mXmlDocPath = GlobalParam.getCurrentDir() + "\\IrdexConfig.xml";
			
			String mXmlDocServerPath = GlobalParam.getCurrentDir() + "\\IrdexServerConfig.xml";
			try
			{
				mXmlDoc.Load(mXmlDocPath);
				
				// strRevID comes from GlobalParam.GetIrdexAccounts and not from the XML; the
				// default is used only if loading throws before this line.
				mifAccounts = GlobalParam.GetIrdexAccounts();
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
				Console.Out.WriteLine(e.Message);
				return false;
			}
			
			System.Xml.XmlNodeList mNodeList = null;
			
			System.Xml.XmlDocument mXmlServerDoc = new System.Xml.XmlDocument();
			mXmlServerDoc.XmlResolver = null;
			try
			{
				mXmlServerDoc.Load(mXmlDocServerPath);
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
				Console.Out.WriteLine(e.Message);
				return false;
			}
			
			mNodeList = mXmlServerDoc.GetElementsByTagName("serverName");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String serverName = mHead.InnerText;
				if (serverName == null)
					serverName = "";
				else
					strServerIP = serverName;
			}
			mNodeList = mXmlServerDoc.GetElementsByTagName("serverPort");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String serverPort = mHead.InnerText;
				if (serverPort == null)
					serverPort = "";
				else
					strServerPort = serverPort;
			}
			
			
			mNodeList = mXmlDoc.GetElementsByTagName("userName");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String userName = mHead.InnerText;
				if (userName == null)
					userName = "";
				else
					strSendID = userName;
			}
			mNodeList = mXmlDoc.GetElementsByTagName("password");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String password = mHead.InnerText;
				if (password == null)
					password = "";
				else
					strSendPwd = password;
			}
			// This value is copied here from the loaded accounts even when no tag below exists.
			strRevID = mifAccounts;
			
			mNodeList = mXmlDoc.GetElementsByTagName("isProxy");
			
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String isProxy = mHead.InnerText;
				// Only the exact text "true" turns proxy use on; any other text, including "True",
				// sets "0".
				if (isProxy == null)
					isProxy = "";
				else if (isProxy.Equals("true"))
					strUseProxy = "1";
				else
					strUseProxy = "0";
			}
			mNodeList = mXmlDoc.GetElementsByTagName("UseAuth");
			
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String useAuth = mHead.InnerText;
				if (useAuth == null)
					useAuth = "";
				else
					strUseAuth = useAuth;
			}
			
			
			mNodeList = mXmlDoc.GetElementsByTagName("proxytype");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String proxytype = mHead.InnerText;
				if (proxytype == null)
					proxytype = "";
				else
					strProxyType = proxytype;
			}
			
			
			mNodeList = mXmlDoc.GetElementsByTagName("ProxyHost");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String ProxyHost = mHead.InnerText;
				if (ProxyHost == null)
					ProxyHost = "";
				else
					strProxyIP = ProxyHost;
			}
			mNodeList = mXmlDoc.GetElementsByTagName("ProxyPort");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String proxyPort = mHead.InnerText;
				if (proxyPort == null)
					proxyPort = "";
				else
					strProxyPort = proxyPort;
			}
			mNodeList = mXmlDoc.GetElementsByTagName("ProxyUserName");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String ProxyUserName = mHead.InnerText;
				if (ProxyUserName == null)
					ProxyUserName = "";
				else
					strPorxyUsr = ProxyUserName;
			}
			mNodeList = mXmlDoc.GetElementsByTagName("ProxyPassword");
			if (mNodeList != null && mNodeList.Count > 0)
			{
				System.Xml.XmlElement mHead = (System.Xml.XmlElement)mNodeList[0];
				System.String ProxyPassword = mHead.InnerText;
				if (ProxyPassword == null)
					ProxyPassword = "";
				else
					strProxyPwd = ProxyPassword;
			}
			mXmlDoc = null;
			return true;
		}
	}
	
	/// <summary>
	/// ClsLicense Type
	/// </summary>
	public class ClsLicense
	{
		/// <summary>
		/// 企业编码      参数KEY：corpCode
		/// </summary>
		public   	String strCorpCode;
		/// <summary>
		/// 硬件序列      参数KEY：HardwareSerialNo
		/// </summary>
		public   	String strHardwareSerialNo;
		private       	String strCHardwareSerialNo;
		/// <summary>
		/// 最新时间      参数KEY：latestTime
		/// </summary>
		public   	String strLatestTime;
		/// <summary>
		/// 企业类型      参数KEY：type
		/// </summary>
		public   	String strType;
		/// <summary>
		/// 创建类型      参数KEY：corpType
		/// </summary>
		public   	String strCorpType;
		/// <summary>
		/// 创建类型说明  参数KEY：typeDesc
		/// </summary>
		public   	String strTypeDesc;
		/// <summary>
		/// 状态  参数KEY：state
		/// </summary>
		public   	String strState;
		/// <summary>
		/// 企业名称  参数KEY：corpName
		/// </summary>
		public   	String strCorpName;
		/// <summary>
		/// CPU序列  参数KEY：cpuNo
		/// </summary>
		public   	String strCpuNo;
		/// <summary>
		/// 硬盘序列  参数KEY：hardwareNo
		/// </summary>
		public   	String strHardwareNo;
		/// <summary>
		/// MAC地址   参数KEY：macNo
		/// </summary>
		public   	String strMacNo;
		/// <summary>
		/// 当前补丁   参数KEY：appPtch
		/// </summary>
		public   	String strAppPtch;
		/// <summary>
		/// 服务日期   参数KEY：serviceDate
		/// </summary>
		public   	String strServiceDate;
		/// <summary>
		/// 预警开关   参数KEY：alertSwith
		/// </summary>
		public   	String strAlertSwith;
		/// <summary>
		/// 预警状态   参数KEY：alertState
		/// </summary>
		public   	String strAlertState;
		/// <summary>
		/// 预警说明   参数KEY：alertDesc
		/// </summary>
		public   	String strAlertDesc;
		/// <summary>
		/// 信用额度   参数KEY：credit
		/// </summary>
		public   	String strCredit;
		/// <summary>
		/// 当前余额   参数KEY：balance
		/// </summary>
		public   	String strBalance;
		/// <summary>
		/// 信用期   参数KEY：creditdays
		/// </summary>
		public   	String strCreditdays;
		/// <summary>
		/// 申报模式           Y为不开关检 N为开关检，参数KEY：col1
		/// </summary>
		public   	String strCol1;
		/// <summary>
		/// 企业代码          参数KEY：col2
		/// </summary>
		public   	String strCol2;
		/// <summary>
		/// 企业代码(代申报方) 参数KEY：col3
		/// </summary>
		public   	String strCol3;
		/// <summary>
		/// 商检号   参数KEY：col4
		/// </summary>
		public   	String strCol4;
		/// <summary>
		/// 历史库年  参数KEY：col5
		/// </summary>
		public   	String strCol5;
		/// <summary>
		/// 海关注册号  参数KEY：enterpriseRegisterNo
		/// </summary>
		public   	String strRegNo;
		/// <summary>
		/// 海关备案号  参数KEY：customsFileNo
		/// </summary>
		public   	String strCertNo;
		/// <summary>
		/// 工商注册号  参数KEY：corpRegisterNo
		/// </summary>
		public   	String strCompRegNo;
		/// <summary>
		/// 特色备注  参数KEY：specNote
		/// </summary>
		public   	String strSpecnote;
		/// <summary>
		/// 机构编码  参数KEY：licenceCode
		/// </summary>
		public   	String strLicenceCode;
		/// <summary>
		/// 地址
		/// </summary>
		public   	String strAddr;
		/// <summary>
		/// 软件授权  参数KEY：softwareType
		/// </summary>
		public   	String strSoftwareType;
		/// <summary>
		/// 软件授权「服务器不返回值」
		/// </summary>
		public   	String StrSoftwareTypeDesc;
		/// <summary>
		/// 有效日期  参数KEY：endDate
		/// </summary>
		public   	String strEndDate;
		/// <summary>
		/// 代理商编码  参数KEY：agentNo
		/// </summary>
		public   	String strAgentNo;
		/// <summary>
		/// 报关单位备案号  参数KEY：declareCode
		/// </summary>
		public   	String strDeclRegNo;
		public   	String IsAllDecl;
		public   	String strIsAttestation;
		public   	String strIsCollectionData;
		/// <summary>
		/// 本地产品编号
		/// </summary>
		public   	String strSoftwareNo;
		/// <summary>
		/// 本地用户名
		/// </summary>
		public   	String strOriUserName;
		/// <summary>
		/// 本地密码
		/// </summary>
		public   	String strOriUserPass;
		
		/// <summary>
		/// 授权模块列表Vector[ClsModuleStatus]
		/// </summary>
		public   	java.util.Vector vectModule;
		/// <summary>
		/// 邮箱
		/// </summary>
		public   	String AllowModifyMailInfo;
		public   	String AllowModifyConsignee;
		public   	String AllowModifyConsignor;
		public   	String AllowModifyDeclName;
		
		
		
		/// <summary>
		/// 备案号限制字符串
		/// </summary>
		public   	String strRestrRegNos;
		/// <summary>
		/// 限制发货人的字符串
		/// </summary>
		public   	String strRestrConsignors;
		/// <summary>
		/// 限制收货人的字符串
		/// </summary>
		public   	String strRestrConsignees;
		/// <summary>
		/// 限制境内目的地的字符串
		/// </summary>
		public   	String strRestrDestOrgs;
		/// <summary>
		/// 系统个性化设置字符串
		/// </summary>
		public   	String strComSettings;
		/// <summary>
		/// 权限Hashtable
		/// </summary>
		public   	System.Collections.Hashtable hashSwitch;
		/// <summary>
		/// 限制Hashtable
		/// </summary>
		public   	System.Collections.Hashtable hashRest;
		
		public   	System.Collections.Hashtable Ciphertext;
		/// <summary>
		/// With no strHardwareNo the serial is replaced only when it matches strCHardwareSerialNo.
		/// With one, the disk info is appended only when it starts with the matching HardwareNo tag
		/// followed by MacNo.
		/// </summary>
		private void  setTrueHardWareSerialNo()
		{
			strHardwareSerialNo = GlobalParam.getCHardwareSerialNo();
			// strHardwareNo must not be null here, or Equals throws; the constructor sets it to
			// "".
			if (strHardwareNo.Equals(""))
			{
				if (strHardwareSerialNo.Equals(strCHardwareSerialNo))
				{
					strHardwareSerialNo = GlobalParam.getHardwareSerialNo();
				}
			}
			else
			{
				String strReadDiskInfo = GlobalParam.getReadDiskInfo();
				String strBegin = "<HardwareNo>";
				strBegin = strBegin + strHardwareNo + "</HardwareNo><MacNo>";
				if (strReadDiskInfo.StartsWith(strBegin))
				{
					strHardwareSerialNo = strCHardwareSerialNo + strReadDiskInfo;
				}
			}
		}
		/// <summary>
		/// 载入授权文件 GlobalParam.strLicenseFile：以 GlobalParam.getEncrySeed() 作 RC4 加密的文本，
		/// 首行为 [license]，其后每行 参数KEY=值；[module] 段每行 模块ID=状态；[权限] 与 [限制] 段每行
		/// 模块.KEY=值。文件不存在或不能以本机种子解密时，授权为空。
		/// </summary>
		public void  load()
		{
			String strSeed = GlobalParam.getEncrySeed();
			if (GlobalParam.strLicenseFile == null || strSeed == null || strSeed.Length == 0)
				return;
			java.io.File file = new java.io.File(GlobalParam.strLicenseFile);
			if (!file.exists())
				return;
			int nLength = (int)file.length();
			sbyte[] data = new sbyte[nLength];
			java.io.RandomAccessFile randomAccessFile = new java.io.RandomAccessFile(file, "r");
			randomAccessFile.read(data, 0, nLength);
			randomAccessFile.close();
			new Encryption().RC4(data, nLength, com.ms.vjsharp.lang.StringImpl.getBytes(strSeed));
			String[] lines = com.ms.vjsharp.lang.StringImpl.createString(data).Replace("\r", "").Split('\n');
			if (!lines[0].Trim().Equals("[license]"))
				return;
			Hashtable hashParam = new Hashtable();
			String strSection = "";
			foreach (String strLine in lines)
			{
				String line = strLine.Trim();
				int iPos = line.IndexOf('=');
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					strSection = line.Substring(1, line.Length - 2);
				}
				else if (iPos > 0 && strSection.Equals("license"))
				{
					hashParam[line.Substring(0, iPos)] = line.Substring(iPos + 1);
				}
				else if (iPos > 0 && strSection.Equals("module"))
				{
					ClsModuleStatus moduleStatus = new ClsModuleStatus();
					moduleStatus.strModuleID = line.Substring(0, iPos);
					moduleStatus.strModuleStatus = line.Substring(iPos + 1);
					vectModule.addElement(moduleStatus);
				}
				else if (iPos > 0 && (strSection.Equals("权限") || strSection.Equals("限制")))
				{
					Hashtable hashModules = strSection.Equals("权限") ? hashSwitch : hashRest;
					int iDot = line.IndexOf('.');
					if (iDot <= 0 || iDot > iPos)
						continue;
					String strModule = line.Substring(0, iDot).ToLower();
					if (hashModules[strModule] == null)
						hashModules[strModule] = new Hashtable();
					((Hashtable)hashModules[strModule])[line.Substring(iDot + 1, iPos - iDot - 1)] = line.Substring(iPos + 1);
				}
			}
			strCorpCode = getParam(hashParam, "corpCode", strCorpCode);
			strHardwareSerialNo = getParam(hashParam, "HardwareSerialNo", strHardwareSerialNo);
			strLatestTime = getParam(hashParam, "latestTime", strLatestTime);
			strType = getParam(hashParam, "type", strType);
			strCorpType = getParam(hashParam, "corpType", strCorpType);
			strTypeDesc = getParam(hashParam, "typeDesc", strTypeDesc);
			strState = getParam(hashParam, "state", strState);
			strCorpName = getParam(hashParam, "corpName", strCorpName);
			strCpuNo = getParam(hashParam, "cpuNo", strCpuNo);
			strHardwareNo = getParam(hashParam, "hardwareNo", strHardwareNo);
			strMacNo = getParam(hashParam, "macNo", strMacNo);
			strAppPtch = getParam(hashParam, "appPtch", strAppPtch);
			strServiceDate = getParam(hashParam, "serviceDate", strServiceDate);
			strAlertSwith = getParam(hashParam, "alertSwith", strAlertSwith);
			strAlertState = getParam(hashParam, "alertState", strAlertState);
			strAlertDesc = getParam(hashParam, "alertDesc", strAlertDesc);
			strCredit = getParam(hashParam, "credit", strCredit);
			strBalance = getParam(hashParam, "balance", strBalance);
			strCreditdays = getParam(hashParam, "creditdays", strCreditdays);
			strCol1 = getParam(hashParam, "col1", strCol1);
			strCol2 = getParam(hashParam, "col2", strCol2);
			strCol3 = getParam(hashParam, "col3", strCol3);
			strCol4 = getParam(hashParam, "col4", strCol4);
			strCol5 = getParam(hashParam, "col5", strCol5);
			strRegNo = getParam(hashParam, "enterpriseRegisterNo", strRegNo);
			strCertNo = getParam(hashParam, "customsFileNo", strCertNo);
			strCompRegNo = getParam(hashParam, "corpRegisterNo", strCompRegNo);
			strSpecnote = getParam(hashParam, "specNote", strSpecnote);
			strLicenceCode = getParam(hashParam, "licenceCode", strLicenceCode);
			strSoftwareType = getParam(hashParam, "softwareType", strSoftwareType);
			strEndDate = getParam(hashParam, "endDate", strEndDate);
			strAgentNo = getParam(hashParam, "agentNo", strAgentNo);
			strDeclRegNo = getParam(hashParam, "declareCode", strDeclRegNo);
			// 授权中的磁盘序列号（前 15 位）
			strCHardwareSerialNo = strHardwareSerialNo.Length > 15 ? strHardwareSerialNo.Substring(0, 15) : strHardwareSerialNo;
			setTrueHardWareSerialNo();
		}
		private static String getParam(Hashtable hashParam, String strKey, String strDefault)
		{
			String strValue = (String)hashParam[strKey];
			return strValue == null ? strDefault : strValue;
		}
		public ClsLicense()
		{
			strCorpCode = "";
			strHardwareSerialNo = "";
			strCHardwareSerialNo = "";
			strLatestTime = "";
			strType = "";
			strCorpType = "";
			strTypeDesc = "";
			strState = "";
			strCorpName = "";
			strCpuNo = "";
			strHardwareNo = "";
			strMacNo = "";
			strAppPtch = "";
			strServiceDate = "2000-01-01";
			strAlertSwith = "0";
			strAlertState = "";
			strAlertDesc = "";
			strCredit = "0";
			strBalance = "0";
			strCreditdays = "0";
			strCol1 = "";
			strCol2 = "";
			strCol3 = "";
			strCol4 = "";
			strCol5 = "";
			strRegNo = "";
			strCertNo = "";
			strCompRegNo = "";
			strSpecnote = "";
			strLicenceCode = "";
			strAddr = "";
			strSoftwareType = "";
			StrSoftwareTypeDesc = "";
			strEndDate = "";
			strAgentNo = "";
			strDeclRegNo = "";
			IsAllDecl = "";
			strIsAttestation = "";
			strIsCollectionData = "";
			strSoftwareNo = "";
			strOriUserName = "";
			strOriUserPass = "";
			vectModule = new java.util.Vector();
			AllowModifyMailInfo = "";
			AllowModifyConsignee = "";
			AllowModifyConsignor = "";
			AllowModifyDeclName = "";
			strRestrRegNos = "";
			strRestrConsignors = "";
			strRestrConsignees = "";
			strRestrDestOrgs = "";
			strComSettings = "";
			hashSwitch = new System.Collections.Hashtable();
			hashRest = new System.Collections.Hashtable();
			Ciphertext = new System.Collections.Hashtable();
		}
	}
	
	
	
	/// <summary>
	/// ClsModuleStatus Type
	/// </summary>
	public class ClsModuleStatus
	{
		/// <summary>
		/// 授权模块ID「给定义连接的后台去读」  
		/// </summary>
		public   	String strModuleID;
		/// <summary>
		/// 服务状态ID「暂未使用，暂无明确定义，勿用」
		/// </summary>
		public   	String strModuleStatus;
		/// <summary>
		/// 服务类型ID「暂未使用，暂无明确定义，勿用」 - 未知，勿用
		/// </summary>
		public   	String strServiceType;
		/// <summary>
		/// 备注  暂未明确定义，勿用 - 未知，勿用
		/// </summary>
		public   	String strRemark;
		/// <summary>
		/// 当前模块允许申报的备案的regno  - 未知，勿用
		/// </summary>
		public   	String strPermissiveRegNo;
		/// <summary>
		/// 服务端校验模块功能屏蔽字  - 未知，勿用
		/// </summary>
		public   	String strFunctionMask;
		public ClsModuleStatus()
		{
			strModuleID = "";
			strModuleStatus = "";
			strServiceType = "";
			strRemark = "";
			strPermissiveRegNo = "";
			strFunctionMask = "";
		}
	}
	
	/// <summary>
	/// CommBASE64Decoder Type
	/// </summary>
	public class CommBASE64Decoder
	{
		public virtual sbyte[] decodeBuffer(String str)
		{
			
			if (str == null)
				return null;
			int pad = 0;
			sbyte[] bb = new sbyte[4];
			java.io.ByteArrayOutputStream decodeOut = new java.io.ByteArrayOutputStream();
			int length = str.Length;
			Console.Out.WriteLine(str);
			// The loop decodes only complete 4-character groups; a trailing group of 1 to 3
			// characters ends decoding and its characters are dropped without error.
			for (int i = 0; ; )
			{
				int j;
				for (j = 0; j < 4 && i < length; i++)
				{
					char ch = str[i];
					if (ch >= 'A' && ch <= 'Z')
					{
						bb[j] = (sbyte) (ch - 'A');
					}
					else if (ch >= 'a' && ch <= 'z')
					{
						bb[j] = (sbyte) (26 + ch - 'a');
					}
					else if (ch >= '0' && ch <= '9')
					{
						bb[j] = (sbyte) (52 + ch - '0');
					}
					else if (ch == '=')
					{
						// '=' counts padding but does not fill bb[j]; the slot keeps its value
						// from the previous group. Pad is never reset, so it keeps its count into
						// any later group.
						pad++;
					}
					else if (ch == '+')
					{
						bb[j] = 62;
					}
					else if (ch == '*' || ch == '/')
					{
						// Both '*' and '/' map to value 63, so input using either form decodes the
						// same; the encoder only ever writes '/'.
						bb[j] = 63;
					}
					else
					{
						// Characters outside the alphabet, such as the CR/LF line breaks written
						// by the encoder, are skipped without advancing j, so they never fill a
						// slot.
						continue;
					}
					j++;
				}
				if (j > 0)
				{
					if (j == 4)
					{
						decode(decodeOut, bb, pad);
					}
					else
					{
						break;
					}
				}
				else
				{
					break;
				}
			}
			sbyte[] result = decodeOut.toByteArray();
			decodeOut.close();
			return result;
		}
		private void  decode(java.io.ByteArrayOutputStream output, sbyte[] bb, int mod)
		{
			sbyte ch;
			// Writes 3 - mod bytes: a full group gives 3, one '=' gives 2, two give 1. Each output
			// byte joins the high bits of bb[j] shifted into place with the top bits of the next
			// slot.
			for (int i = 0, j = 1; mod < 3; i++, j++, mod++)
			{
				ch = bb[i];
				ch <<= j * 2;
				// bb holds values 0..63, so the right shift of the next slot never carries a sign
				// bit into the result; only the left shift can overflow sbyte, and the extra high
				// bits are lost when the value is written as a byte.
				ch = (sbyte) (ch | (bb[j] >> (4 - i * 2)));
				output.write(ch);
			}
		}
	}
	
	/// <summary>
	/// CommBASE64Encoder Type
	/// </summary>
	public partial class CommBASE64Encoder
	{
		public virtual String encodeBuffer(sbyte[] barray)
		{
			if (barray == null)
				return null;
			java.lang.StringBuffer strBuf = new java.lang.StringBuffer("");
			// For example 10 bytes give 3 full groups of 3 and left = 1, encoded as one last short
			// group.
			int len = barray.Length / 3;
			int left = barray.Length % 3;
			int i = 0;
			for (; i < len; i++)
			{
				encode64(barray, i * 3, 3, strBuf);
			}
			if (left > 0)
				encode64(barray, i * 3, left, strBuf);
			String resultStr = "";
			String currStr = strBuf.ToString();
			// Output is wrapped into lines of 64 characters joined by CRLF, with no line break
			// after the last line. For example 100 characters become 64, CRLF, then 36.
			while (currStr.Length > 64)
			{
				resultStr = resultStr + currStr.Substring(0, 64) + "\r\n";
				currStr = currStr.Substring(64);
				if (currStr == null)
					currStr = "";
			}
			resultStr = resultStr + currStr;
			return resultStr;
		}
		private void  append64(java.lang.StringBuffer sb, sbyte bb)
		{
			// Any value above 63 becomes '=', so the encoder uses values outside 0..63 to write
			// padding.
			if (bb < 26)
				sb.append((char) (bb + 'A'));
			else if (bb < 52)
				sb.append((char) (bb - 26 + 'a'));
			else if (bb < 62)
				sb.append((char) (bb - 52 + '0'));
			else if (bb == 62)
				sb.append('+');
			else if (bb == 63)
				sb.append('/');
			else
				sb.append('=');
		}
	}
	
	/// <summary>
	/// CommEDIHeader Type
	/// </summary>
	public class CommEDIHeader
	{
		/// <summary>
		/// 报文类型
		/// </summary>
		public   	String X_Subject;
		public   	String X_RecvTime;
		/// <summary>
		/// 收件人
		/// </summary>
		public   	String X_Receiver;
		/// <summary>
		/// 发件人
		/// </summary>
		public   	String X_Sender;
		/// <summary>
		/// 整个数据包的序列码
		/// </summary>
		public   	String X_SNRF;
		/// <summary>
		/// 申报方编码
		/// </summary>
		public   	String X_APRF;
		/// <summary>
		/// 邮件编号
		/// </summary>
		public   	String X_MessageID;
		/// <summary>
		/// 发件人标识
		/// </summary>
		public   	String X_SenderUID;
		/// <summary>
		/// 报文类型
		/// </summary>
		public   	String X_MessageType;
		/// <summary>
		/// 服务器返回触发客户端动作参数，CLIENT_UPGRADE=true; CLIENT_PASSWORD=true; $必须大写 true$
		/// </summary>
		public   	String X_SVRF;
		/// <summary>
		/// 返回数据序列
		/// </summary>
		public   	String X_SNRFR;
		/// <summary>
		/// 备案号
		/// </summary>
		public   	String X_SUBAPRF;
		/// <summary>
		/// ENVELOPE版本号
		/// </summary>
		public   	String X_ENVVER;
		/// <summary>
		/// 报文特征
		/// </summary>
		public   	String X_PlatformTag;
		/// <summary>
		/// 发送数据的校验码
		/// </summary>
		public   	String X_DATA;
		/// <summary>
		/// 平台标识符
		/// </summary>
		public   	String X_Mailer;
		/// <summary>
		/// 报文数量
		/// </summary>
		public   	String X_CERTNO;
		/// <summary>
		/// 申报事业部
		/// </summary>
		public   	String E_PERSON_CODE;
		public CommEDIHeader()
		{
			X_Subject = "";
			X_RecvTime = "";
			X_Receiver = "";
			X_Sender = "";
			X_SNRF = "";
			X_APRF = "";
			X_MessageID = "";
			X_SenderUID = "";
			X_MessageType = "";
			X_SVRF = "";
			X_SNRFR = "";
			X_SUBAPRF = "";
			X_ENVVER = "";
			X_PlatformTag = "";
			X_DATA = "";
			X_Mailer = "";
			X_CERTNO = "";
			E_PERSON_CODE = "";
		}
	}
	
	/// <summary>
	/// CommIrdexCon Type
	/// </summary>
	public partial class CommIrdexCon
	{
		/// <summary>
		/// Lazy singleton with no lock; two threads calling this at the same time the first time
		/// can each build an instance and start their own timer.
		/// </summary>
		public static CommIrdexCon Instance()
		{
			if (mInstance == null)
				mInstance = new CommIrdexCon();
			return mInstance;
		}
		/**
		* 构造函数
		*/
		private CommIrdexCon()
		{
			mIrdexDBFile = GlobalParam.getCurrentDir() + "\\IrdexClient.mdb";
			mIrdexDBString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mIrdexDBFile;
			mIrdexConfig = new ClsCommIRdex();
			mCloseTimer = new System.Timers.Timer();
			mCloseTimer.Elapsed += new System.Timers.ElapsedEventHandler(CloseTimerElapsed);
			ReadAutoCloseConfig();
			// The interval is at least 30 seconds even if the ini file asks for less; an unset
			// value keeps the default of 5 minutes.
			if (mCircleTime <= 30000)
				mCircleTime = 30000;
			// With AutoClose off the timer is created but never started, and
			// StartAutoCloseConnection and StopAutoCloseConnection then do nothing.
			if (mCanAutoClose)
			{
				mCloseTimer.Interval = mCircleTime;
				mCloseTimer.Start();
			}
		}
		
		private static CommIrdexCon mInstance;
		
		private Ninetowns.Irdex.Client.Connection mIrdexConnection;
		
		private Ninetowns.Irdex.Client.Session mIrdexSession;
		
		private Ninetowns.Irdex.Client.MessageSender mMessageSender;
		
		private Ninetowns.Irdex.Client.MessageReceiver mMessageReceiver;
		private System.IO.TextWriter twLog;
		private ClsCommIRdex mIrdexConfig;
		public object mIrdexLockObj = new object();
		private bool mCanAutoClose = true;
		private double mCircleTime = 300000;
		private System.Timers.Timer mCloseTimer = null;
		/**
		*内部调用方法 超时关闭连接
		*@param o emptyp
		*@param e EmptyP
		*/
		private void  CloseTimerElapsed(System.Object o, System.Timers.ElapsedEventArgs e)
		{
			// The timer is stopped while the connection closes under mIrdexLockObj, so a slow
			// close cannot overlap the next tick. The finally block restarts it even when
			// CloseConnection throws. A tick that finds the timer stopped through
			// StopAutoCloseConnection while it waited for the lock neither closes nor restarts.
			bool running = false;
			try
			{
				// Callers that use the connection are expected to hold mIrdexLockObj, so an idle
				// close cannot run while a send or receive is in progress.
				System.Threading.Monitor.Enter(mIrdexLockObj);
				running = mCloseTimer.Enabled;
				mCloseTimer.Stop();
				if (running)
					CloseConnection();
			}
			finally
			{
				if (running)
					mCloseTimer.Start();
				System.Threading.Monitor.Exit(mIrdexLockObj);
			}
		}
		
		/**
		* 从配置文件判断是否自动关闭
		*/
		private void  ReadAutoCloseConfig()
		{
			java.lang.StringBuffer result = new java.lang.StringBuffer(128);
			
			com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "AutoClose", "", result, 128, GlobalParam.strIsOpenNewFile);
			
			String stt = result.ToString().Trim();
			
			// Only the exact value "1", after trimming, turns auto-close on; an empty or missing
			// key turns it off.
			if (!stt.Equals("1"))
			{
				mCanAutoClose = false;
			}
			else
			{
				java.lang.StringBuffer result2 = new java.lang.StringBuffer(128);
				
				com.ms.win32.Kernel32.GetPrivateProfileString("Irdex", "CircleTime", "", result2, 128, GlobalParam.strIsOpenNewFile);
				String strCircleTime = result2.ToString().Trim();
				if (!strCircleTime.Equals(""))
				{
					try
					{
						// A CircleTime that cannot be parsed falls back to 300000 ms; the
						// constructor then raises any value below 30000.
						mCircleTime = System.Convert.ToDouble(strCircleTime);
					}
					catch (System.Exception e)
					{
						mCircleTime = 300000;
					}
				}
			}
		}
		
		public virtual void  StartAutoCloseConnection()
		{
			if (mCanAutoClose)
				mCloseTimer.Start();
		}
		
		public virtual void  StopAutoCloseConnection()
		{
			if (mCanAutoClose)
				mCloseTimer.Stop();
		}
		
		/// <summary>
		/// IrdexStateChanged Type
		/// </summary>
		public sealed class IrdexStateChangedHandler:com.ms.lang.Delegate
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			public override System.Object dynamicInvokeHelper(System.Object[] args)
			{
				System.Object[] invokeArgs = new System.Object[args.Length];
				
				return ((InvokeTarget) __sysDelegate).DynamicInvoke(invokeArgs);
			}
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			internal delegate void  InvokeTarget();
			public IrdexStateChangedHandler(System.Object @object, System.String method):base(@object, method, "()V")
			{
			}
			public void  invoke()
			{
				((InvokeTarget) __sysDelegate).Invoke();
			}
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			public override System.Delegate createDelegateHelper(System.Object @object, System.String method)
			{
				System.Type thisType = GetType().Assembly.GetType("telberix.CommIrdexCon+IrdexStateChangedHandler+InvokeTarget");
				if (method == null)
				{
					throw new java.lang.NullPointerException();
				}
				return System.Delegate.CreateDelegate(thisType, @object, method);
			}
		}
		public virtual Ninetowns.Irdex.Client.Connection GetConnection()
		{
			return mIrdexConnection;
		}
		
		public virtual Ninetowns.Irdex.Client.Session GetSession()
		{
			return mIrdexSession;
		}
		
		public virtual Ninetowns.Irdex.Client.MessageReceiver GetMessageReceiver()
		{
			return mMessageReceiver;
		}
		
		public virtual Ninetowns.Irdex.Client.MessageSender GetMessageSender()
		{
			return mMessageSender;
		}
		
		public virtual ClsCommIRdex GetIrdexConfig()
		{
			return mIrdexConfig;
		}
		public IrdexStateChangedHandler IrdexStateChanged = null;
		private void  OnIrdexStateChanged()
		{
			// The handler is invoked on the calling thread; this may be a timer thread.
			if (this.IrdexStateChanged != null)
				this.IrdexStateChanged.invoke();
		}
		
		public System.String mIrdexDBFile;
		
		public System.String mIrdexDBString;
		
		private System.Data.IDbConnection GetIrdexDBConn()
		{
			// Checks that the file exists so a missing database gives -1 instead of an open error;
			// the connection is returned unopened.
			if (!System.IO.File.Exists(mIrdexDBFile))
				return null;
			System.Data.IDbConnection conn = new System.Data.OleDb.OleDbConnection(mIrdexDBString);
			return conn;
		}
		
		/// <summary>
		/// Returns the number of unsent rows (isSucceed=0), -1 when the database file does not
		/// exist, and -2 when opening or querying fails.
		/// </summary>
		public virtual int GetIrdexSendCount()
		{
			System.Data.IDbConnection conn = GetIrdexDBConn();
			if (conn == null)
				return - 1;
			try
			{
				conn.Open();
				System.Data.IDbCommand myCommand = conn.CreateCommand();
				myCommand.CommandText = "select count(*) from send where isSucceed=0";
				
                return Convert.ToInt32( myCommand.ExecuteScalar());
			}
			catch (System.Exception e)
			{
				return - 2;
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Same return codes as GetIrdexSendCount: -1 for no file, -2 for any database error,
		/// otherwise the row count of recv.
		/// </summary>
		public virtual int GetIrdexReciveCount()
		{
			System.Data.IDbConnection conn = GetIrdexDBConn();
			if (conn == null)
				return - 1;
			try
			{
				conn.Open();
				System.Data.IDbCommand myCommand = conn.CreateCommand();
				myCommand.CommandText = "select count(*) from recv";
				return Convert.ToInt32( myCommand.ExecuteScalar());
			}
			catch (System.Exception e)
			{
				return - 2;
			}
			finally
			{
				conn.Close();
			}
		}
	}
	
	/// <summary>
	/// CommMsgInfo Type
	/// </summary>
	public class CommMsgInfo
	{
		/// <summary>
		/// 服务端队列号
		/// </summary>
		public   	String serviceref;
		/// <summary>
		/// 信息条数
		/// </summary>
		public   	int size;
		public CommMsgInfo()
		{
			serviceref = "";
			size = 0;
		}
	}
}

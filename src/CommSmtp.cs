/*
 * Runs a client-side SMTP exchange over a SecureSocket to deliver one EDI payload. MailSignOn
 * opens and greets the connection, MailSendMsg sends MAIL FROM, RCPT TO and DATA, and MailSignOff
 * sends QUIT and closes the socket, so calls must follow that order. Each command method sends one
 * ASCII line, collects the server reply through readResponse and passes it to HandleMsg, whose
 * result becomes the return value. The socket and the errCode and errDetail fields are shared, and
 * every step overwrites them, so after a failure they describe only the latest step. A return of 0
 * (ConstError.ERROR_SUCCESS) means success.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Telnoto.Security;
using Telnoto.Security.Ssl;
using com.ms.vjsharp.lang;
using telberix;

namespace telberix
{
	public partial class CommSmtp
	{
		/// <summary>
		/// Result of the latest step: a ConstError code, the literal 100 or 101 used for connection
		/// and socket failures, or, in SmtpData, a raw socket error number.
		/// </summary>
		public int errCode;
		/// <summary>
		/// Holds the server reply for the latest command, a fixed message, or ConstError.getDesc of
		/// errCode; getDesc has no text for 100 and 101, so those paths set the message directly.
		/// </summary>
		public String errDetail;

		/// <summary>
		/// Created in MailSignOn and set back to null by SmtpQuit; every command method expects it
		/// to be connected.
		/// </summary>
		private SecureSocket smtpSocket;
		private CommEDIHeader ediHeader;
		private String smtpIp;
		private int smtpPort;
		private String smtpUsername;
		private String smtpPassword;
		/// <summary>
		/// In seconds; MailSignOn multiplies it by 1000 for the socket send and receive timeouts.
		/// </summary>
		private int smtpTimeout;
        /// <summary>
        /// When true, MailSignOn skips reading the client certificate serial number and the signing
        /// check; only the constructor taking keyAuth can set it.
        /// </summary>
        private bool isKeyAuth;
		/// <summary>
		/// Selects EHLO followed by CRAM-MD5 authentication; when false, a plain HELO is sent and
		/// no credentials are used.
		/// </summary>
		private bool bEsmtp;
		/// <summary>
		/// Base64-decoded CRAM-MD5 challenge written by SmtpAuthCRAMMD5 and passed to
		/// smtpAuthCramDigest during MailSignOn.
		/// </summary>
		private String smtpSessonSeed;
        /// <summary>
        /// Filled only during MailSignOn and only when isKeyAuth is false.
        /// </summary>
        public String certificateSerialNumber;

		/// <summary>
		/// Fields are reset to defaults first and then overwritten from the arguments. A port below
		/// 1 falls back to 25 and a timeout below 20 seconds falls back to 40: port 0 gives 25,
		/// timeout 15 gives 40, timeout 30 stays 30. isKeyAuth stays false with this constructor.
		/// </summary>
		public CommSmtp(String theSmtpIp, int theSmtpPort, String theSmtpUsername, String theSmtpPassword, int theSmtpTimeout, bool thebEsmtp, bool thebSSL) : base()
		{
			this.errCode = 0;
			this.errDetail = "";
			this.ediHeader = null;
			this.smtpIp = "";
			this.smtpPort = 25;
			this.smtpUsername = "";
			this.smtpPassword = "";
			this.smtpTimeout = 40;
			this.isKeyAuth = false;
			this.bEsmtp = false;
			this.smtpSessonSeed = "";
            this.certificateSerialNumber = "";

			this.smtpIp = theSmtpIp;
			this.bEsmtp = thebEsmtp;
			this.smtpUsername = theSmtpUsername;
			this.smtpPassword = theSmtpPassword;
			if (theSmtpPort<1)
			  this.smtpPort = 25;
			else
			  this.smtpPort = theSmtpPort;

			if (theSmtpTimeout<20)
			  this.smtpTimeout = 40;
			else
			  this.smtpTimeout = theSmtpTimeout;
			
			this.ediHeader = new CommEDIHeader();
		}

        /// <summary>
        /// Applies the same port and timeout rules as the other constructor. A keyAuth of exactly
        /// "0" sets isKeyAuth to true and any other value sets it to false. keyAuth must not be
        /// null, because Equals is called on it.
        /// </summary>
        public CommSmtp(String theSmtpIp, int theSmtpPort, String theSmtpUsername, String theSmtpPassword, int theSmtpTimeout, bool thebEsmtp, bool thebSSL, String keyAuth)
            : base()
        {
            this.errCode = 0;
            this.errDetail = "";
            this.ediHeader = null;
            this.smtpIp = "";
            this.smtpPort = 25;
            this.smtpUsername = "";
            this.smtpPassword = "";
            this.smtpTimeout = 40;
            this.isKeyAuth = false;
            this.bEsmtp = false;
            this.smtpSessonSeed = "";
            this.certificateSerialNumber = "";

            this.smtpIp = theSmtpIp;
            this.bEsmtp = thebEsmtp;
            if (keyAuth.Equals("0") == true)
               this.isKeyAuth = true;
            else
               this.isKeyAuth = false;
            this.smtpUsername = theSmtpUsername;
            this.smtpPassword = theSmtpPassword;
            if (theSmtpPort < 1)
                this.smtpPort = 25;
            else
                this.smtpPort = theSmtpPort;

            if (theSmtpTimeout < 20)
                this.smtpTimeout = 40;
            else
                this.smtpTimeout = theSmtpTimeout;

            this.ediHeader = new CommEDIHeader();
        }

        /// <summary>
        /// Returns ERROR_SMTP_IPEMPTY before any network work if no host is set. Any failure while
        /// connecting or greeting returns at once with errCode and errDetail set, and MailSendMsg
        /// should not be called after that.
        /// </summary>
        virtual public int MailSignOn()
		{
			String Response = null;
			
			if (this.smtpIp==null || StringImpl.length(this.smtpIp)==0)
			{
				this.errCode = ConstError.ERROR_SMTP_IPEMPTY;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			try
			{
                SocketHelper socketHelper = new SocketHelper();
                this.smtpSocket = socketHelper.Initialize(this.isKeyAuth);

                // The timeouts are in milliseconds, so a smtpTimeout of 40 becomes 40000.
                this.smtpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, this.smtpTimeout * 1000);
                this.smtpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, this.smtpTimeout * 1000);

                // The 1024-byte buffers match the 1024-byte chunks that readResponse reads and
                // SmtpData sends.
                this.smtpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, 1024);
                this.smtpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 1024);

                // The certificate serial number and the TrySign check run only outside
                // key-authentication mode; a SignException thrown here is reported as code 101.
                if (!this.isKeyAuth)
                {
                    this.certificateSerialNumber = socketHelper.GetClientCertificateSerialNumber();

                    CryptographyHelper helper = new CryptographyHelper();
                    helper.TrySign();
                }

                IPEndPoint remoteEP = null;
                // A literal IP address is parsed directly; a host name is resolved, and the first
                // address in its list is used.
                if (GlobalFunc.isIPAddress(this.smtpIp))
                    remoteEP = new IPEndPoint(IPAddress.Parse(this.smtpIp), this.smtpPort);
                else
                    remoteEP = new IPEndPoint(Dns.Resolve(this.smtpIp).AddressList[0], this.smtpPort);
				
                this.smtpSocket.Connect(remoteEP);
				
				// A failed connection is reported with code 100 and a fixed message rather than a
				// ConstError code.
				if (this.smtpSocket.Connected == false)
				{
                    this.errCode = 100;
                    this.errDetail = "连接服务器失败，请检测网络设置信息和Key";
					return this.errCode;
				}
				
				// Reads the server greeting so that it is not mixed into the reply to the first
				// command; the greeting's content is not checked.
				Response = this.readResponse("\r\n");
			}
            catch (SignException ex)
			{
				Console.WriteLine(ex.ToString());
                this.errCode = 101;
                this.errDetail = "连接失败，请检查Key";
				return this.errCode;
			}
			catch (SocketException se)
            {
                Console.WriteLine(se.ToString());
                this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
                this.errDetail = "无法连接到目标主机，请检查本机网络设置";
                return this.errCode;
            }
            catch (SecurityException se)
            {
                Console.WriteLine(se.ToString());
                this.errCode = 100;
                this.errDetail = "安全网络套接字连接失败，请网络检测设置信息和Key";
                return this.errCode;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
			
			// These three steps must run in this order, because SmtpAuthCRAMMD5 stores the
			// challenge in smtpSessonSeed and smtpAuthCramDigest needs that challenge together
			// with the credentials.
			if (this.bEsmtp)
			{
				this.errCode = this.SmtpEhlo(this.smtpIp);
				if (this.errCode != ConstError.ERROR_SUCCESS)
				  return this.errCode;
				
				this.errCode = this.SmtpAuthCRAMMD5();
				if (this.errCode != ConstError.ERROR_SUCCESS)
				  return this.errCode;
				
				this.errCode = this.smtpAuthCramDigest(this.smtpUsername, this.smtpPassword, this.smtpSessonSeed);
				if (this.errCode != ConstError.ERROR_SUCCESS)
				  return this.errCode;
			}
			else
			{
				this.errCode=this.SmtpHelo(this.smtpIp);
				if (this.errCode != ConstError.ERROR_SUCCESS)
				  return this.errCode;
			}
			
			return ConstError.ERROR_SUCCESS;
		}
		
		/// <summary>
		/// Returns whatever SmtpQuit returns; SmtpQuit also closes the socket.
		/// </summary>
		virtual public int MailSignOff()
		{
			int nRes = 0;
			
			nRes = this.SmtpQuit();
			
			return nRes;
		}
		
		/// <summary>
		/// MAIL FROM uses ediHeader.X_Sender, while the X-Sender header below is always the fixed
		/// text EDI. An empty sender or receiver returns the matching empty-address code before any
		/// data is sent.
		/// </summary>
		virtual public int MailSendMsg(CommEDIHeader ediHeader, String strContent)
		{
			this.errCode=this.SmtpMailfrom(ediHeader.X_Sender);
			if (this.errCode != ConstError.ERROR_SUCCESS)
				return this.errCode;
			
			this.errCode=this.SmtpRcptto(ediHeader.X_Receiver);
			if (this.errCode != ConstError.ERROR_SUCCESS)
				return this.errCode;
			
			// 自身邮件头
			String pData;
			// Each header line ends in CRLF, and the lone CRLF at the end separates the headers
			// from the body.
			pData = "";
			pData = pData + "Subject: Telnoto\r\n";
			pData = pData + "X-Receiver: " + ediHeader.X_Receiver + "\r\n";
			pData = pData + "X-Sender: EDI\r\n";
			pData = pData + "X-SNRF: " + ediHeader.X_SNRF+ "\r\n";
			pData = pData + "X-APRF: " + ediHeader.X_APRF + "\r\n";
			pData = pData + "X-SVRF: " + ediHeader.X_SVRF + "\r\n";
			pData = pData + "X-Mailer: " + ediHeader.X_Mailer+ "\r\n";
			pData = pData + "X-SNRFR: " + ediHeader.X_SNRFR+ "\r\n";
			pData = pData + "X-SUBAPRF: " + ediHeader.X_SUBAPRF+ "\r\n";
			pData = pData + "X-MessageID: " + ediHeader.X_MessageID + "\r\n";
			pData = pData + "X-SenderUID: " + ediHeader.X_SenderUID+ "\r\n";
			pData = pData + "X-MessageType: DATA\r\n";
			pData = pData + "X-ENVVER: 1.1\r\n";
            pData = pData + "X-PlatformTag: ITOWN\r\n";
            pData = pData + "E-PERSON-CODE: " + ediHeader.E_PERSON_CODE + "\r\n";
            pData = pData + "X-CERTNO: " + ediHeader.X_CERTNO + "\r\n";
			pData = pData + "MIME-Version: 1.0\r\n";
			pData = pData + "Content-Type: application/octet-stream\r\n";
			pData = pData + "Content-Transfer-Encoding: base64\r\n";
			pData = pData + "\r\n";
			
			String strData="";
			CommBASE64Encoder base64 = new CommBASE64Encoder();
			// Empty content leaves the body empty; otherwise the content's bytes are
			// base64-encoded to match the Content-Transfer-Encoding header.
			if (!StringImpl.equals(strContent,""))
			    strData = base64.encodeBuffer(StringImpl.getBytes(strContent));
			       
			pData = pData + strData;
			
			// CRLF, dot, CRLF marks the end of SMTP data; SmtpData does not add it, so it must
			// already be in the text passed there.
			pData = pData + "\r\n.\r\n";

            this.errCode = this.SmtpData(ediHeader, pData);
			if (this.errCode != ConstError.ERROR_SUCCESS)
				return this.errCode;
			
			return ConstError.ERROR_SUCCESS;
		}
		
		/// <summary>
		/// Sends HELO with the given host. Returns ERROR_SMTP_IPEMPTY for an empty argument, 101 if
		/// a SocketException escapes, ERROR_SMTP_TIMEOUT for any other exception, and otherwise
		/// HandleMsg's code for the reply, with the raw reply kept in errDetail.
		/// </summary>
		virtual public int SmtpHelo(String IpAddress)
		{
			String Response = null;
			if (IpAddress==null || StringImpl.length(IpAddress)==0)
			{
				this.errCode = ConstError.ERROR_SMTP_IPEMPTY;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			try 
			{
			    byte[] data = Encoding.ASCII.GetBytes("HELO " + IpAddress + "\r\n");
			    smtpSocket.Send(data);
			    Response=this.readResponse("\r\n");
			}
			catch(SocketException se)
			{
				Console.WriteLine(se.ToString());
				this.errCode = 101;
				this.errDetail = "安全网络套接字连接失败，请检查网络";
				return this.errCode;
			}
			catch(Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
            
			return this.errCode;
		}
		
		/// <summary>
		/// Follows the same pattern as SmtpHelo but sends EHLO; MailSignOn uses it before CRAM-MD5
		/// authentication.
		/// </summary>
		virtual public int SmtpEhlo(String IpAddress)
		{
			String Response = null;
			if (IpAddress==null || StringImpl.length(IpAddress)==0)
			{
				this.errCode = ConstError.ERROR_SMTP_IPEMPTY;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			try 
			{
                byte[] data = Encoding.ASCII.GetBytes("EHLO " + IpAddress + "\r\n");
                smtpSocket.Send(data);
                Response = this.readResponse("\r\n");
            }
            catch (SocketException se)
            {
                Console.WriteLine(se.ToString());
                this.errCode = 101;
                this.errDetail = "安全网络套接字连接失败，请检查网络";
                return this.errCode;
            }
			catch(Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
			
			return this.errCode;
		}
		
		/// <summary>
		/// Works in two stages. First it sends AUTH CRAM-MD5 and checks the reply with HandleMsg.
		/// Then it base64-decodes the text after the first four characters (the three-digit code
		/// and its space) into smtpSessonSeed. A reply of four characters or fewer, or any decoding
		/// exception, yields ERROR_SMTP_RECVAUTH.
		/// </summary>
		virtual public int SmtpAuthCRAMMD5()
		{
			String Response = null;
			
			try
			{
                Byte[] data = Encoding.ASCII.GetBytes("AUTH CRAM-MD5 \r\n");
                smtpSocket.Send(data);
                Response = this.readResponse("\r\n");
			}
			catch(Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
			
			if (this.errCode != ConstError.ERROR_SUCCESS)
				return this.errCode;
			
			try
			{
				String str_digest = "";
				if (Response!=null && StringImpl.length(Response) > 4)
				{
				    str_digest = StringImpl.substring(Response,4);
					this.smtpSessonSeed = StringImpl.createString(new CommBASE64Decoder().decodeBuffer(str_digest));
				}
				else
				{
					this.errCode = ConstError.ERROR_SMTP_RECVAUTH;
					this.errDetail = ConstError.getDesc(this.errCode);
				}
			}
			catch(SocketException se)
			{
				Console.WriteLine(se.ToString());
				this.errCode = 101;
				this.errDetail = "安全网络套接字数据传输失败，请检查网络";
				return this.errCode;
			}
			catch (Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_RECVAUTH;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			return this.errCode;
		}
		
		/// <summary>
		/// Wraps the address in angle brackets: an X_Sender of abc is sent as MAIL FROM:
		/// &lt;abc&gt;.
		/// </summary>
		virtual public int SmtpMailfrom(String FromAddress)
		{
			String Response = null;
			
			if (FromAddress==null || StringImpl.length(FromAddress)==0)
			{
				this.errCode = ConstError.ERROR_SMTP_SENDEREMPTY;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
				
			try
			{
			    Byte[] data = Encoding.ASCII.GetBytes("MAIL FROM: <" + FromAddress + ">\r\n");
			    smtpSocket.Send(data);
			    
			    Response = this.readResponse("\r\n");
            }
            catch (SocketException se)
            {
                Console.WriteLine(se.ToString());
                this.errCode = 101;
                this.errDetail = "安全网络套接字数据传输失败，请检查网络";
                return this.errCode;
            }
			catch(Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
			
			return this.errCode;
		}
		
		/// <summary>
		/// Follows the same pattern as SmtpMailfrom for RCPT TO; one call adds exactly one
		/// recipient.
		/// </summary>
		virtual public int SmtpRcptto(String ToAddress)
		{
			String Response = null;
			
			if (ToAddress==null || StringImpl.length(ToAddress)==0)
			{
				this.errCode = ConstError.ERROR_SMTP_RECVEREMPTY;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
				
			try
			{
			    Byte[] data = Encoding.ASCII.GetBytes("RCPT TO: <" + ToAddress + ">\r\n");
			    smtpSocket.Send(data);
			    
			    Response = this.readResponse("\r\n");
            }
            catch (SocketException se)
            {
                Console.WriteLine(se.ToString());
                this.errCode = 101;
                this.errDetail = "安全网络套接字数据传输失败，请检查网络";
                return this.errCode;
            }
			catch(Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
			
			return this.errCode;
		}
		
		/// <summary>
		/// Sends DATA and requires the intermediate reply to pass HandleMsg. Then it streams
		/// strData and reads the final reply. strData must already hold the headers, the body and
		/// the terminating dot line.
		/// </summary>
		virtual public int SmtpData(CommEDIHeader ediHeader, String strData)
		{
			String Response = null;
			
			try
			{
                Byte[] data = Encoding.ASCII.GetBytes("DATA\r\n");
                smtpSocket.Send(data);
                
                Response = this.readResponse("\r\n");
            }
			catch(Exception e) 
			{
				Console.WriteLine("data0" + e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode=this.HandleMsg(Response);
			this.errDetail=Response;
			if (this.errCode != ConstError.ERROR_SUCCESS)
				return this.errCode;
				
			try
			{
			    // The text is converted with the system default code page rather than ASCII and
			    // sent in chunks of up to 1024 bytes; 2500 bytes go out as 1024, 1024 and 452.
			    Byte[] byteData = System.Text.Encoding.Default.GetBytes(strData);
			    int bytes = 0;
			    MemoryStream ms = new MemoryStream(byteData, 0, byteData.Length, false);
			    Byte[] ibuffer = new Byte[1024];
			    bytes = ms.Read(ibuffer,0,1024);
			    while (bytes > 0)
			    {
			        smtpSocket.Send(ibuffer, 0, bytes, SocketFlags.None);
			        bytes = ms.Read(ibuffer, 0, 1024);
			    }
			    ms.Close();
			    
			    Response = this.readResponse("\r\n");
            }
            catch (SocketException se)
            {
                // On this path errCode becomes the socket error number from the exception rather
                // than a ConstError code.
                Console.WriteLine("data1" + se.ErrorCode);
                Console.WriteLine(se.StackTrace);
                this.errCode = se.ErrorCode;
                this.errDetail = "安全网络套接字数据传输失败，请检查网络";
                return this.errCode;
            }
			catch(Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
			if (this.errCode != ConstError.ERROR_SUCCESS)
				return this.errCode;

			return ConstError.ERROR_SUCCESS;
		}
		
		/// <summary>
		/// A reply starting with 2, such as 221, closes the socket and returns success. Any other
		/// reply still closes the socket but returns HandleMsg's code. With no open socket, nothing
		/// is sent and HandleMsg receives a null reply.
		/// </summary>
		virtual public int SmtpQuit()
		{
			String Response = null;
			
			try 
			{
				if (this.smtpSocket!=null)
				{
                    Byte[] data = Encoding.ASCII.GetBytes("QUIT\r\n");
                    smtpSocket.Send(data);
                    
                    Response=this.readResponse("\r\n");
					
					if (StringImpl.startsWith(Response,"2"))
					{
						if (this.smtpSocket != null)
						  this.smtpSocket.Close();
						this.smtpSocket = null;
						return ConstError.ERROR_SUCCESS;
					}
					
					this.errCode = this.HandleMsg(Response);
					this.errDetail = Response;
					
					this.smtpSocket.Close();
					this.smtpSocket = null;
					return this.errCode;
				}
			}
            catch (SocketException se)
            {
                Console.WriteLine(se.ToString());
                this.errCode = 101;
                this.errDetail = "安全网络套接字数据传输失败，请检查网络";
                return this.errCode;
            }
			catch(Exception e) 
			{
				Console.WriteLine(e.ToString());
				this.errCode = ConstError.ERROR_SMTP_TIMEOUT;
				this.errDetail = ConstError.getDesc(this.errCode);
				return this.errCode;
			}
			
			this.errCode = this.HandleMsg(Response);
			this.errDetail = Response;
			
			return this.errCode;
		}
        
        /// <summary>
        /// Adds ASCII text from successive Receive calls until the whole collected string ends with
        /// strEndFlag, so a reply split across reads is joined. A zero-byte read before that raises
        /// an exception, which is rethrown to the command method. A SocketException is absorbed
        /// instead: errCode becomes 101 and the partial text is returned.
        /// </summary>
        virtual public String readResponse(String strEndFlag)
        {
            String strResult = "";
			
			Byte[] buffer=new Byte[1024];
			int read = 0;

			try
			{
				while (true)
				{
                    read = smtpSocket.Receive(buffer);
					if (read > 0) 
                        strResult = strResult + Encoding.ASCII.GetString(buffer, 0, read);

					if (strResult.EndsWith(strEndFlag)) break;
					if (read == 0)
					{
						Console.WriteLine(strResult);
						throw new Exception("timeout");
					}
				}
            }
            catch (SocketException se)
            {
                Console.WriteLine(se.ToString());
                this.errCode = 101;
                this.errDetail = "安全网络套接字数据传输失败，请检查网络";
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
			
			return strResult;
		}
		
		/// <summary>
		/// Turns a value from 0 to 15 into one lowercase hexadecimal digit: 3 gives '3' and 11
		/// gives 'b'. Values outside that range are not checked.
		/// </summary>
		public static char inttoox(int n)
		{
			if(n <= 9) return (char) (n + '0');
			else return (char)((n - 10) + 'a');
		}
	}
}

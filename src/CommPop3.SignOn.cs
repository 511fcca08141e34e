namespace telberix
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using Telnoto.Security;

    public partial class CommPop3
    {
        /// <summary>
        /// Connects, signs on with APOP or USER/PASS, then reads the message count (STAT) and the
        /// service refs of the messages (UIDL).
        /// </summary>
        public virtual int MailSignOn()
        {
            string response = null;
            // A null or empty host returns before any socket is created.
            if (this.pop3Ip == null || this.pop3Ip.Length == 0)
            {
                this.errCode = ConstError.ERROR_POP3_IPEMPTY;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            try
            {
                SocketHelper socketHelper = new SocketHelper();
                this.pop3Socket = socketHelper.Initialize(this.isKeyAuth);
                // pop3Timeout is in seconds, and the options take milliseconds, so 20 becomes
                // 20000.
                this.pop3Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, this.pop3Timeout * 1000);
                this.pop3Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, this.pop3Timeout * 1000);
                this.pop3Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, 1024);
                this.pop3Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 1024);
                // Without key auth, the certificate serial is read and a trial signing is made. A
                // SignException from it ends up as code 101 below.
                if (!this.isKeyAuth)
                {
                    this.certificateSerialNumber = socketHelper.GetClientCertificateSerialNumber();
                    new CryptographyHelper().TrySign();
                }
                IPEndPoint remoteEP = null;
                // A dotted IPv4 address is parsed directly. Anything else is resolved by DNS, and
                // the first address is used.
                if (GlobalFunc.isIPAddress(this.pop3Ip))
                {
                    remoteEP = new IPEndPoint(IPAddress.Parse(this.pop3Ip), this.pop3Port);
                }
                else
                {
                    remoteEP = new IPEndPoint(Dns.Resolve(this.pop3Ip).AddressList[0], this.pop3Port);
                }
                this.pop3Socket.Connect(remoteEP);
                if (!this.pop3Socket.Connected)
                {
                    this.errCode = 100;
                    this.errDetail = "连接服务器失败，请检测网络设置信息和Key";
                    return this.errCode;
                }
                // The greeting is kept in response because APOP takes its timestamp from it.
                response = this.readResponse("\r\n");
            }
            catch (SignException exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = 101;
                this.errDetail = "连接失败，请检查Key";
                return this.errCode;
            }
            catch (SocketException exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = "无法连接到目标主机，请检查本机网络设置";
                return this.errCode;
            }
            catch (SecurityException exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = 100;
                this.errDetail = "安全网络套接字连接失败，请网络检测设置信息和Key";
                return this.errCode;
            }
            catch (Exception exception)
            {
                // Any other failure, such as an empty DNS address list, is reported with the
                // timeout code.
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            // errDetail holds the raw server line even when it is +OK.
            this.errCode = this.HandleMsg(response);
            this.errDetail = response;
            if (this.errCode != 0)
            {
                return this.errCode;
            }
            // With APOP the greeting supplies the seed. Otherwise PASS is sent only after USER was
            // accepted.
            this.errCode = this.bApop ? this.Pop3Apop(response) : this.Pop3User(this.pop3Username);
            if (this.errCode == 0 && !this.bApop)
            {
                this.errCode = this.Pop3Pass(this.pop3Password);
            }
            if (this.errCode != 0)
            {
                return this.errCode;
            }
            try
            {
                this.pop3Socket.Send(Encoding.ASCII.GetBytes("STAT\r\n"));
                response = this.readResponse("\r\n");
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            this.errCode = this.HandleMsg(response);
            this.errDetail = response;
            if (this.errCode != 0)
            {
                return this.errCode;
            }
            // "+OK <count> <size>"
            string[] fields = response.Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // A reply with no count field gives 0 messages. A non-numeric count throws out of
            // MailSignOn, since this parse is outside the try.
            this.count = fields.Length > 1 ? int.Parse(fields[1]) : 0;
            // One CommMsgInfo per message, filled in by Pop3Uidl. Its outcome does not change the
            // 0 returned.
            this.msgList = new CommMsgInfo[this.count];
            for (int i = 0; i < this.count; i++)
            {
                this.msgList[i] = new CommMsgInfo();
            }
            this.Pop3Uidl();
            return 0;
        }

        /// <summary>
        /// APOP user md5hex(timestamp + password), the timestamp "&lt;...&gt;" taken from the greeting.
        /// </summary>
        private int Pop3Apop(string greeting)
        {
            // The greeting must contain '<' with a '>' after it. Otherwise nothing is sent and
            // ERROR_POP3_APOP is returned.
            int begin = greeting.IndexOf('<');
            int end = begin < 0 ? -1 : greeting.IndexOf('>', begin);
            if (end < 0)
            {
                this.errCode = ConstError.ERROR_POP3_APOP;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            // The seed keeps its brackets. For example, "+OK ready <12.34@host>" gives
            // "<12.34@host>".
            this.pop3SessonSeed = greeting.Substring(begin, end - begin + 1);
            StringBuilder digest = new StringBuilder();
            try
            {
                foreach (sbyte b in new Encryption().MD5string(this.pop3SessonSeed + this.pop3Password))
                {
                    // MD5string yields signed bytes. Masking after the shift keeps -1 (0xFF) at
                    // nibbles 15 and 15 rather than a negative value.
                    digest.Append(inttoox((b >> 4) & 0x0F));
                    digest.Append(inttoox(b & 0x0F));
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_MD5PASS;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            string response = null;
            try
            {
                this.pop3Socket.Send(Encoding.ASCII.GetBytes("APOP " + this.pop3Username + " " + digest + "\r\n"));
                response = this.readResponse("\r\n");
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            // Any refusal maps to ERROR_POP3_APOP, and the server line stays in errDetail.
            this.errCode = this.HandleMsg(response) == 0 ? 0 : ConstError.ERROR_POP3_APOP;
            this.errDetail = response;
            return this.errCode;
        }

        /// <summary>
        /// Writes the retrieved message's content, the Base64 body after the header block, decoded.
        /// </summary>
        public virtual int CreateNormalFile(string response, string FileName)
        {
            // The body starts after the first blank line. With no blank line, an empty body is
            // decoded.
            int bodyStart = response.IndexOf("\r\n\r\n");
            string body = bodyStart < 0 ? "" : response.Substring(bodyStart + 4);
            // The ".\r\n" that ends the multi-line reply is dropped before decoding.
            if (body.EndsWith(".\r\n"))
            {
                body = body.Substring(0, body.Length - 3);
            }
            try
            {
                sbyte[] content = new CommBASE64Decoder().decodeBuffer(body);
                // The cast reinterprets the sbyte array as bytes; no conversion loop is needed.
                System.IO.File.WriteAllBytes(FileName, (byte[])(Array)content);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_FILECREATE;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            return 0;
        }
    }
}

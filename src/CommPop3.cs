/*
 * Runs the client side of a POP3 mail session over a SecureSocket. Single-line commands (USER,
 * PASS, DELE, QUIT) and multi-line ones (UIDL, TOP, RETR) are sent as ASCII text, each reply is
 * read back through readResponse, and HandleMsg judges the reply by its "+OK" prefix. The public
 * Mail* methods take either a 1-based message number or a unique-id string, check it against count
 * and msgList, and forward it to the matching Pop3* command. Pop3Uidl fills the serviceref of
 * msgList entries so that string lookups can map back to message numbers. TOP replies are unfolded
 * into headers, which HandleTop and HandleTime copy onto a CommEDIHeader; results are reported
 * both as the returned int and through errCode and errDetail.
 */
namespace telberix
{
    using System;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Text;

    public partial class CommPop3
    {
        /// <summary>
        /// Last result code: 0 means success, -1 comes from a reply that does not start with "+OK",
        /// and other values come from ConstError.
        /// </summary>
        public int errCode = 0;
        /// <summary>
        /// Holds either the raw server reply line or the ConstError description of errCode,
        /// depending on which path set it.
        /// </summary>
        public string errDetail = "";
        /// <summary>
        /// Shared connection used by every command; every command except Pop3Quit sends on it
        /// without a null check, so it must hold an open connection before they are called.
        /// Pop3Quit and MailSignOff close it and set it to null.
        /// </summary>
        public Telnoto.Security.Ssl.SecureSocket pop3Socket = null;
        /// <summary>
        /// Message table indexed from 0, where entry i describes POP3 message number i+1; Pop3Uidl
        /// writes each entry's serviceref.
        /// </summary>
        private CommMsgInfo[] msgList = null;
        private string pop3Ip = "";
        /// <summary>
        /// Standard POP3 port, used whenever a constructor receives a port below 1.
        /// </summary>
        private int pop3Port = 110;
        private string pop3Username = "";
        private string pop3Password = "";
        /// <summary>
        /// Defaults to 40, and both constructors replace any value under 20 with 40.
        /// </summary>
        private int pop3Timeout = 40;
        /// <summary>
        /// Number of messages the Mail* and Pop3* methods treat as valid; only numbers 1..count are
        /// accepted, and a count of 0 makes most of them return 0 without contacting the server.
        /// </summary>
        private int count = 0;
        /// <summary>
        /// Set only by the keyAuth constructor, and true exactly when keyAuth is "0".
        /// </summary>
        private bool isKeyAuth = false;
        private bool bApop = false;
        private string pop3SessonSeed = "";
        private string certificateSerialNumber = "";

        /// <summary>
        /// Stores the connection settings without opening a connection. A port below 1 becomes 110
        /// and a timeout below 20 becomes 40, so (0, 15) is stored as (110, 40) while (995, 30) is
        /// kept as given.
        /// </summary>
        public CommPop3(string thePop3Ip, int thePop3Port, string thePop3Username, string thePop3Password, int thePop3Timeout, bool thebApop, bool thebSSL)
        {
            this.pop3Ip = thePop3Ip;
            this.bApop = thebApop;
            this.pop3Username = thePop3Username;
            this.pop3Password = thePop3Password;
            if (thePop3Port < 1)
            {
                this.pop3Port = 110;
            }
            else
            {
                this.pop3Port = thePop3Port;
            }
            if (thePop3Timeout < 20)
            {
                this.pop3Timeout = 40;
            }
            else
            {
                this.pop3Timeout = thePop3Timeout;
            }
        }

        /// <summary>
        /// Applies the same port and timeout clamping as the other constructor and also sets
        /// isKeyAuth. keyAuth must not be null, because Equals is called on it.
        /// </summary>
        public CommPop3(string thePop3Ip, int thePop3Port, string thePop3Username, string thePop3Password, int thePop3Timeout, bool thebApop, bool thebSSL, string keyAuth)
        {
            this.pop3Ip = thePop3Ip;
            this.bApop = thebApop;
            if (keyAuth.Equals("0"))
            {
                this.isKeyAuth = true;
            }
            else
            {
                this.isKeyAuth = false;
            }
            this.pop3Username = thePop3Username;
            this.pop3Password = thePop3Password;
            if (thePop3Port < 1)
            {
                this.pop3Port = 110;
            }
            else
            {
                this.pop3Port = thePop3Port;
            }
            if (thePop3Timeout < 20)
            {
                this.pop3Timeout = 40;
            }
            else
            {
                this.pop3Timeout = thePop3Timeout;
            }
        }

        /// <summary>
        /// Ends the session. Pop3Quit sends QUIT, reads the reply and, when it gets that far,
        /// closes and clears the socket itself, so the close below only runs if Pop3Quit stopped
        /// before clearing it. The QUIT outcome stays in errCode, but this method returns 0 unless
        /// the close here throws.
        /// </summary>
        public virtual int MailSignOff()
        {
            this.errCode = this.Pop3Quit();
            try
            {
                if (this.pop3Socket != null)
                {
                    this.pop3Socket.Close();
                    this.pop3Socket = null;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            return 0;
        }

        /// <summary>
        /// Returns count as currently held, without asking the server.
        /// </summary>
        public virtual int MailStatMsg()
        {
            return this.count;
        }

        public virtual int MailModiPass(string NewPass)
        {
            this.errCode = this.MailModiPass(NewPass);
            return this.errCode;
        }

        /// <summary>
        /// Deletes by unique id. It scans the first count entries for a serviceref equal to MailID,
        /// skipping entries that have none, and sends DELE for position+1, so a match at index 2
        /// deletes message 3. An empty table returns 0 without sending anything, and an id with no
        /// match returns ERROR_POP3_INDEX.
        /// </summary>
        public virtual int MailDeleMsg(string MailID)
        {
            if (this.count <= 0)
            {
                return 0;
            }
            if (this.msgList == null)
            {
                return 0;
            }
            if (this.msgList.Length <= 0)
            {
                return 0;
            }
            int found = -1;
            for (int i = 0; i < this.count; i++)
            {
                if (this.msgList[i].serviceref == null)
                {
                    continue;
                }
                if (this.msgList[i].serviceref.Equals(MailID))
                {
                    found = i;
                    break;
                }
            }
            if (found == -1)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            this.errCode = this.Pop3Dele(found + 1);
            return this.errCode;
        }

        /// <summary>
        /// Deletes by 1-based message number. With count 5, a MailID of 5 is sent as DELE 5, while
        /// 0 or 6 returns ERROR_POP3_INDEX.
        /// </summary>
        public virtual int MailDeleMsg(int MailID)
        {
            if (this.count <= 0)
            {
                return 0;
            }
            if (this.msgList == null || this.msgList.Length <= 0)
            {
                return 0;
            }
            if (MailID > this.count || MailID <= 0)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            this.errCode = this.Pop3Dele(MailID);
            return this.errCode;
        }

        /// <summary>
        /// Fetches headers by unique id using the same position+1 mapping as the string
        /// MailDeleMsg. Each of the first count entries needs a non-null serviceref, since Equals
        /// is called on it directly.
        /// </summary>
        public virtual int MailTopMsg(string MailID, CommEDIHeader ediHeader)
        {
            if (this.count <= 0)
            {
                return 0;
            }
            if (this.msgList == null)
            {
                return 0;
            }
            if (this.msgList.Length <= 0)
            {
                return 0;
            }
            int found = -1;
            for (int i = 0; i < this.count; i++)
            {
                if (this.msgList[i].serviceref.Equals(MailID))
                {
                    found = i;
                    break;
                }
            }
            if (found == -1)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            this.errCode = this.Pop3Top(found + 1, ediHeader);
            return this.errCode;
        }

        /// <summary>
        /// Fetches headers for a 1-based message number after checking it against the range
        /// 1..count.
        /// </summary>
        public virtual int MailTopMsg(int MailID, CommEDIHeader ediHeader)
        {
            if (this.count <= 0)
            {
                return 0;
            }
            if (this.msgList == null || this.msgList.Length <= 0)
            {
                return 0;
            }
            if (MailID > this.count || MailID <= 0)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            this.errCode = this.Pop3Top(MailID, ediHeader);
            return this.errCode;
        }

        /// <summary>
        /// Downloads the message with the given unique id into FileName, mapping the matched
        /// position to message number position+1.
        /// </summary>
        public virtual int MailRecvMsg(string MailID, string FileName)
        {
            if (this.count <= 0)
            {
                return 0;
            }
            if (this.msgList == null)
            {
                return 0;
            }
            if (this.msgList.Length <= 0)
            {
                return 0;
            }
            int found = -1;
            for (int i = 0; i < this.count; i++)
            {
                if (this.msgList[i].serviceref.Equals(MailID))
                {
                    found = i;
                    break;
                }
            }
            if (found == -1)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            this.errCode = this.Pop3Retr(found + 1, FileName);
            return this.errCode;
        }

        /// <summary>
        /// Takes the message number directly and returns the result of Pop3Retr without copying it
        /// into errCode here; Pop3Retr records its own errCode on the paths that reach the server.
        /// </summary>
        public virtual int MailRecvMsg(int MailID, string FileName)
        {
            if (this.count <= 0)
            {
                return 0;
            }
            if (this.msgList == null || this.msgList.Length <= 0)
            {
                return 0;
            }
            if (MailID > this.count || MailID <= 0)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            return this.Pop3Retr(MailID, FileName);
        }

        /// <summary>
        /// Returns the shared array itself, so any changes the caller makes to its entries are seen
        /// by later lookups.
        /// </summary>
        public virtual CommMsgInfo[] MailListMsg()
        {
            return this.msgList;
        }

        /// <summary>
        /// Sends USER and reads one CRLF-ended line. A null or empty name fails before any I/O;
        /// otherwise errDetail keeps the server's reply line whether or not it starts with +OK.
        /// </summary>
        public virtual int Pop3User(string username)
        {
            string response = null;
            if (username == null || username.Length == 0)
            {
                this.errCode = ConstError.ERROR_POP3_USEREMPTY;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            try
            {
                byte[] buffer = Encoding.ASCII.GetBytes("USER " + username + "\r\n");
                this.pop3Socket.Send(buffer);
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
            return this.errCode;
        }

        /// <summary>
        /// Sends PASS with the password as plain ASCII text, using the same single-line pattern as
        /// Pop3User. In POP3, a PASS is accepted only right after a successful USER.
        /// </summary>
        public virtual int Pop3Pass(string password)
        {
            string response = null;
            if (password == null || password.Length == 0)
            {
                this.errCode = ConstError.ERROR_POP3_PASSEMPTY;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            try
            {
                byte[] buffer = Encoding.ASCII.GetBytes("PASS " + password + "\r\n");
                this.pop3Socket.Send(buffer);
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
            return this.errCode;
        }

        /// <summary>
        /// Requests the unique-id list and copies each id into msgList; when count is 0, no command
        /// is sent.
        /// </summary>
        public virtual int Pop3Uidl()
        {
            if (this.count == 0)
            {
                return 0;
            }
            string response = null;
            try
            {
                byte[] buffer = Encoding.ASCII.GetBytes("UIDL\r\n");
                this.pop3Socket.Send(buffer);
                response = this.readResponse("\r\n.\r\n");
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            string statusLine = "";
            // A reply that starts with CRLF gives lineEnd 0 and leaves statusLine empty, which
            // HandleMsg treats as a failure.
            int lineEnd = response.IndexOf("\r\n");
            if (lineEnd > 0)
            {
                statusLine = response.Substring(0, lineEnd);
            }
            int result = this.HandleMsg(statusLine);
            // A failed status is recorded in errCode and errDetail, but parsing still continues
            // and the method returns 0.
            if (result != 0)
            {
                this.errCode = result;
                this.errDetail = statusLine;
            }
            // Splitting on both CR and LF with empty entries removed puts the status line at index
            // 0, followed by one entry per listed message.
            string[] lines = response.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 2)
            {
                return 0;
            }
            int lineIndex = 1;
            string line = lines[lineIndex];
            int msgIndex = 0;
            // Each listing line has the form "<number> <id>", and its second field becomes the
            // serviceref of msgList[msgIndex]. Lines are taken in order, so "1 abc" followed by "2
            // def" fills entries 0 and 1. msgIndex advances even for a line with fewer than two
            // fields, and the loop ends at ".", at the end of the lines, or once count entries are
            // filled.
            while (line != null && !line.Equals("."))
            {
                string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length >= 2)
                {
                    if (msgIndex >= this.count)
                    {
                        break;
                    }
                    this.msgList[msgIndex].serviceref = fields[1];
                }
                lineIndex++;
                line = lineIndex < lines.Length ? lines[lineIndex] : null;
                msgIndex++;
            }
            return 0;
        }

        /// <summary>
        /// Marks the given 1-based message for deletion; any index outside 1..count is rejected
        /// before anything is sent.
        /// </summary>
        public virtual int Pop3Dele(int index)
        {
            string response = null;
            if (index < 1)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            if (index > this.count)
            {
                this.errCode = ConstError.ERROR_POP3_INDEX;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            try
            {
                byte[] buffer = Encoding.ASCII.GetBytes("DELE " + index + "\r\n");
                this.pop3Socket.Send(buffer);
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
            return this.errCode;
        }

        /// <summary>
        /// Sends "TOP n 0", which asks for the headers of message n with zero body lines, and reads
        /// until the CRLF.CRLF terminator. The index is not range-checked here; the MailTopMsg
        /// overloads do that.
        /// </summary>
        public virtual int Pop3Top(int index, CommEDIHeader ediHeader)
        {
            if (this.count == 0)
            {
                return 0;
            }
            string response = null;
            try
            {
                byte[] buffer = Encoding.ASCII.GetBytes("TOP " + index + " 0" + "\r\n");
                this.pop3Socket.Send(buffer);
                response = this.readResponse("\r\n.\r\n");
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            string statusLine = "";
            int lineEnd = response.IndexOf("\r\n");
            if (lineEnd > 0)
            {
                statusLine = response.Substring(0, lineEnd);
            }
            this.errCode = this.HandleMsg(statusLine);
            if (this.errCode != 0)
            {
                this.errDetail = statusLine;
                return this.errCode;
            }
            string header = "";
            string[] lines = response.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // A line starting with a space or a TAB continues the previous header and is appended
            // to it; any other line first hands the header collected so far to HandleTop and then
            // starts a new one. With "Subject: a" followed by " b", HandleTop receives "Subject: a b".
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                // An empty line is turned into a single space so that the one-character Substring
                // below has a character to read.
                if (line == null || line.Length == 0)
                {
                    line = " ";
                }
                if (line.Substring(0, 1).Equals(" ") || line.Substring(0, 1).Equals("\t"))
                {
                    header = header + line;
                }
                else
                {
                    // The first call receives the empty initial header, which HandleTop ignores
                    // because it splits into no words.
                    this.HandleTop(header, ediHeader);
                    header = line;
                }
            }
            // The whole raw reply, including the status line and terminator, is kept on the header
            // object.
            ediHeader.X_DATA = response;
            return 0;
        }

        /// <summary>
        /// Sends RETR and reads the full multi-line reply. On a +OK status, the reply text (status
        /// line included) goes to CreateNormalFile along with FileName, and that call's result
        /// becomes errCode.
        /// </summary>
        public virtual int Pop3Retr(int index, string FileName)
        {
            if (this.count == 0)
            {
                return 0;
            }
            string response = null;
            try
            {
                byte[] buffer = Encoding.ASCII.GetBytes("RETR " + index + "\r\n");
                this.pop3Socket.Send(buffer);
                response = this.readResponse("\r\n.\r\n");
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                this.errCode = ConstError.ERROR_POP3_TIMEOUT;
                this.errDetail = ConstError.getDesc(this.errCode);
                return this.errCode;
            }
            string statusLine = "";
            int lineEnd = response.IndexOf("\r\n");
            if (lineEnd > 0)
            {
                statusLine = response.Substring(0, lineEnd);
            }
            this.errCode = this.HandleMsg(statusLine);
            if (this.errCode != 0)
            {
                this.errDetail = statusLine;
                return this.errCode;
            }
            this.errCode = this.CreateNormalFile(response, FileName);
            return this.errCode;
        }

        /// <summary>
        /// Sends QUIT and closes the socket after reading the reply. When the socket is already
        /// null, nothing is sent and response stays null; HandleMsg then returns -1, so errCode
        /// becomes -1 and errDetail becomes null.
        /// </summary>
        public virtual int Pop3Quit()
        {
            string response = null;
            try
            {
                byte[] buffer = Encoding.ASCII.GetBytes("QUIT\r\n");
                if (this.pop3Socket != null)
                {
                    this.pop3Socket.Send(buffer);
                    response = this.readResponse("\r\n");
                    this.pop3Socket.Close();
                    this.pop3Socket = null;
                }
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
            return this.errCode;
        }

        /// <summary>
        /// Success test for any reply: its first three characters, upper-cased, must equal "+OK".
        /// "+ok ready" gives 0, while "-ERR bad", null, or a string shorter than three characters
        /// gives -1.
        /// </summary>
        public virtual int HandleMsg(string response)
        {
            if (response == null)
            {
                return -1;
            }
            if (response.Length < 3)
            {
                return -1;
            }
            string status = response.Substring(0, 3);
            status = status.ToUpper();
            if (status.Equals("+OK"))
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Splits one unfolded header line into a name and a value and stores the recognised fields
        /// on ediHeader. The name is the first space-separated word, upper-cased with its colon
        /// kept, and the value is the rest of the line, trimmed. "Subject: hello world" sets
        /// X_Subject to "hello world", but "Subject:hello" yields the name "SUBJECT:HELLO", which
        /// matches nothing and is dropped.
        /// </summary>
        public virtual void HandleTop(string head, CommEDIHeader ediHeader)
        {
            string name = "";
            string value = "";
            string[] words = head.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                name = words[0];
            }
            if (name == null)
            {
                return;
            }
            if (name.Length == 0)
            {
                return;
            }
            name = name.ToUpper();
            int nameLength = name.Length;
            int headLength = head.Length;
            // Cutting at the word's length relies on the line starting with the name itself, which
            // is the case for headers assembled by Pop3Top because they begin with a non-space
            // character.
            value = head.Substring(nameLength, headLength - nameLength);
            if (value == null)
            {
                value = "";
            }
            value = value.Trim();
            // The delivery time in a Received header comes after its last ";", so the header goes
            // to HandleTime instead of being stored as text. When there are several Received
            // headers, each call overwrites X_RecvTime and the last one parsed wins.
            if (name.Equals("RECEIVED:"))
            {
                this.HandleTime(value, ediHeader);
            }
            else if (name.Equals("SUBJECT:"))
            {
                ediHeader.X_Subject = value;
            }
            else if (name.Equals("X-RECEIVER:"))
            {
                ediHeader.X_Receiver = value;
            }
            else if (name.Equals("X-SENDER:"))
            {
                ediHeader.X_Sender = value;
            }
            else if (name.Equals("X-SNRF:"))
            {
                ediHeader.X_SNRF = value;
            }
            else if (name.Equals("X-APRF:"))
            {
                ediHeader.X_APRF = value;
            }
            else if (name.Equals("X-SVRF:"))
            {
                ediHeader.X_SVRF = value;
            }
            else if (name.Equals("X-SUBAPRF:"))
            {
                ediHeader.X_SUBAPRF = value;
            }
            else if (name.Equals("X-SNRFR:"))
            {
                ediHeader.X_SNRFR = value;
            }
            else if (name.Equals("X-MESSAGEID:"))
            {
                ediHeader.X_MessageID = value;
            }
            else if (name.Equals("X-SENDERUID:"))
            {
                ediHeader.X_SenderUID = value;
            }
            else if (name.Equals("X-MESSAGETYPE:"))
            {
                ediHeader.X_MessageType = value;
            }
            else if (name.Equals("X-ENVVER:"))
            {
                ediHeader.X_ENVVER = value;
            }
            else if (name.Equals("X-PLATFORMTAG:"))
            {
                ediHeader.X_PlatformTag = value;
            }
        }

        /// <summary>
        /// Converts the date of a Received header into the form "yyyy/MM/dd HH:mm:ss". Only the
        /// text after the last ";" is used, and missing or malformed parts fall back to zeros; for
        /// example, a year that is not four characters long becomes "0000".
        /// </summary>
        public virtual void HandleTime(string TimeConent, CommEDIHeader ediHeader)
        {
            string datePart = "";
            string[] parts = TimeConent.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // datePart is overwritten on every pass, so the last ";" segment wins.
            foreach (string part in parts)
            {
                if (part != null)
                {
                    datePart = part.Trim();
                }
            }
            string year = null;
            string month = null;
            string day = null;
            string time = null;
            // A leading weekday ("Mon, 14 Dec 2026 ...") is skipped before the day.
            int comma = datePart.IndexOf(',');
            if (comma > 0 && Char.IsLetter(datePart, 0))
            {
                datePart = datePart.Substring(comma + 1);
            }
            // Trace: "...; Tue, 5 Mar yyyy hh:mm:ss +zone" leaves " 5 Mar yyyy hh:mm:ss +zone"
            // once the weekday is cut, giving the fields "5", "Mar", "yyyy" and "hh:mm:ss". The
            // day is padded to "05", the month maps to "03", and the result is "yyyy/03/05
            // hh:mm:ss"; the zone field is ignored.
            string[] fields = datePart.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length > 0)
            {
                day = fields[0];
            }
            if (day == null)
            {
                day = "00";
            }
            // A three-character day keeps only its last two characters.
            if (day.Length == 3)
            {
                day = day.Substring(1);
            }
            if (day.Length == 1)
            {
                day = "0" + day;
            }
            if (fields.Length > 1)
            {
                month = fields[1];
            }
            // A month that is not exactly three letters becomes "00"; only known names are mapped
            // below, and an unknown three-letter name stays as it is.
            if (month == null || month.Length != 3)
            {
                month = "00";
            }
            if (fields.Length > 2)
            {
                year = fields[2];
            }
            if (year == null || year.Length != 4)
            {
                year = "0000";
            }
            if (fields.Length > 3)
            {
                time = fields[3];
            }
            // The time must be exactly eight characters, as in hh:mm:ss; any other length becomes
            // "00:00:00".
            if (time == null || time.Length != 8)
            {
                time = "00:00:00";
            }
            // Upper-casing lets "mar", "Mar" and "MAR" all map to the same number.
            month = month.ToUpper();
            if (month.Equals("JAN"))
            {
                month = "01";
            }
            else if (month.Equals("FEB"))
            {
                month = "02";
            }
            else if (month.Equals("MAR"))
            {
                month = "03";
            }
            else if (month.Equals("APR"))
            {
                month = "04";
            }
            else if (month.Equals("MAY"))
            {
                month = "05";
            }
            else if (month.Equals("JUN"))
            {
                month = "06";
            }
            else if (month.Equals("JUL"))
            {
                month = "07";
            }
            else if (month.Equals("AUG"))
            {
                month = "08";
            }
            else if (month.Equals("SEP"))
            {
                month = "09";
            }
            else if (month.Equals("OCT"))
            {
                month = "10";
            }
            else if (month.Equals("NOV"))
            {
                month = "11";
            }
            else if (month.Equals("DEC"))
            {
                month = "12";
            }
            ediHeader.X_RecvTime = year + "/" + month + "/" + day + " " + time;
        }

        /// <summary>
        /// Maps a value from 0 to 15 to one lower-case hexadecimal digit: 9 gives '9' and 11 gives
        /// 'b'.
        /// </summary>
        public static char inttoox(int n)
        {
            if (n <= 9)
            {
                return (char)(n + '0');
            }
            return (char)((n - 10) + 'a');
        }

        /// <summary>
        /// Reads from the socket in 1024-byte chunks until the accumulated text ends with
        /// strEndFlag. Single-line replies pass "\r\n" and multi-line replies (UIDL, TOP, RETR)
        /// pass "\r\n.\r\n", so a multi-line reply whose last chunk ends early keeps the loop
        /// reading. A receive of 0 bytes before the flag is seen throws, and the exception is
        /// rethrown to the caller, which maps it to ConstError.ERROR_POP3_TIMEOUT.
        /// </summary>
        public virtual string readResponse(string strEndFlag)
        {
            string response = "";
            byte[] buffer = new byte[1024];
            try
            {
                for (;;)
                {
                    int received = this.pop3Socket.Receive(buffer);
                    if (received > 0)
                    {
                        response += Encoding.Default.GetString(buffer, 0, received);
                    }
                    // The end check runs on all the text gathered so far, so a terminator split
                    // across two chunks is still detected.
                    if (response.EndsWith(strEndFlag))
                    {
                        break;
                    }
                    // A zero-byte read means no more data arrived; if the flag has not been seen
                    // by then, this is raised as an error instead of looping forever.
                    if (received == 0)
                    {
                        throw new Exception("timeout");
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.ToString());
                // Rethrowing with a bare throw keeps the original stack trace for the caller's
                // catch block.
                throw;
            }
            return response;
        }
    }
}

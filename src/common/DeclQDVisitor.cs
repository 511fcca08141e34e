/*
 * Reads a sign-on address, a return address and an operator code from an XML settings file, then
 * opens a sign-on request built from them. The constructor must succeed before VisitDeclQD is
 * called; VisitDeclQD adds the user's name and password as query parameters.
 */
using System;

using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using com.ms.vjsharp.lang;

namespace telberix.common
{
    public class DeclQDVisitor
    {
        private static string FILE_NAME = "FileTransfer.xml";   //系统参数配置文件

        /// <summary>
        /// 数据服务平台登陆服务URL
        /// </summary>
        private string ssoUrl;
        /// <summary>
        /// 数据服务平台申报企单返回地址
        /// </summary>
        private string backUrl;
        /// <summary>
        /// 登陆数据服平台所需的操作员代码
        /// </summary>
        private string @operator;

        /// <summary>
        /// The file name is relative, so the file is looked up from the current working directory.
        /// The root element must contain SSOUrl, BackUrl and Operator, because a missing one makes
        /// the indexer return null and reading InnerText then throws.
        /// </summary>
        public DeclQDVisitor()
        {
            this.ssoUrl = null;
            this.backUrl = null;
            this.@operator = null;

            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(FILE_NAME);  //加载参数文件

            XmlNode xNode = xDoc.DocumentElement;   //读取根节点

            XmlElement xElement = xNode["SSOUrl"];
            this.ssoUrl = xElement.InnerText != null ? xElement.InnerText : "";
            xElement = xNode["BackUrl"];
            this.backUrl = xElement.InnerText != null ? xElement.InnerText : "";
            xElement = xNode["Operator"];
            this.@operator = xElement.InnerText != null ? xElement.InnerText : "";
        }

        /// <summary>
        /// 连接服务平台申请报检平台的URL以及信息
        /// </summary>
        public virtual void VisitDeclQD(string userName, string password)
        {
            string strURL = ssoUrl;
            strURL = strURL + String.Format("?operator={0}", this.@operator);
            // Only the login name and password are URL-encoded; the operator and backUrl are
            // inserted as they are. For example, operator A and user x y give
            // ?operator=A&userInfo.loginName=x+y.
            strURL = strURL + String.Format("&userInfo.loginName={0}", java.net.URLEncoder.encode(userName));
            strURL = strURL + String.Format("&userInfo.password={0}", java.net.URLEncoder.encode(password));
            strURL = strURL + String.Format("&backURL={0}", backUrl);

            // Process.Start hands the URL string to the shell, which opens it with the system's
            // default handler.
            System.Diagnostics.Process.Start(strURL);
        }
        public virtual string GetSSOURL() { return ssoUrl; }
        public virtual string GetOperator() { return @operator; }
    }
}

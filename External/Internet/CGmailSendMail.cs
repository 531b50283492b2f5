/*
 * Sends mail through an SMTP server over SSL, using an account, server and port read once from the
 * "Gmail" settings section when the object is constructed. The shorter SendEmail overloads fill in
 * the configured account as sender, recipient or both, and all of them end in the nine-argument
 * version. That version returns an empty string on success and the exception message on failure.
 */
using System;
using System.Net.Mail;
using External.LocalMachine;
using System.Net;


namespace External.Internet
{
    public class CGmailSendMail
    {
        private string sEmailUserName;
        private string sEmailPass;
        private string sEmailSmtpClient;
        private int iEmailPort;

        public CGmailSendMail()
        {
            sEmailUserName = CDefine.XmlSettings.GetValByNode("Gmail", "UserName");
            sEmailPass = CDefine.XmlSettings.GetValByNode("Gmail", "Pass");
            sEmailSmtpClient = CDefine.XmlSettings.GetValByNode("Gmail", "SmtpClient");
            // int.Parse throws if the Port setting is missing or not numeric, so construction
            // fails before any mail can be sent.
            iEmailPort = int.Parse(CDefine.XmlSettings.GetValByNode("Gmail", "Port"));
        }

        public string SendEmail(string subject, string body, bool bIsBodyHtml)
        {
            // The message is sent from the configured account to that same account.
            return SendEmail(sEmailUserName, sEmailUserName, subject, body, bIsBodyHtml);
        }

        public string SendEmail(string to, string subject, string body , bool bIsBodyHtml)
        {
            return SendEmail(sEmailUserName, to, subject, body, bIsBodyHtml);
        }

        public string SendEmail(string from, string to, string subject, string body , bool bIsBodyHtml)
        {
            return SendEmail(from, to, subject, body,
            sEmailUserName, sEmailPass, sEmailSmtpClient, iEmailPort, bIsBodyHtml);
        }


        /// <summary>
        /// These parameters shadow the fields of the same names, so only the values passed in are
        /// used here.
        /// </summary>
        public string SendEmail(string from, string to, string subject, string body, 
            string sEmailUserName, string sEmailPass, string sEmailSmtpClient, int iEmailPort , bool bIsBodyHtml)
        {
            try
            {
                MailMessage M = new MailMessage(from, to, subject, body);
                M.IsBodyHtml = bIsBodyHtml;
                NetworkCredential SMTPUserInfo = new NetworkCredential(sEmailUserName, sEmailPass);

                SmtpClient Client = new SmtpClient(sEmailSmtpClient, iEmailPort);
                Client.EnableSsl = true;
                Client.UseDefaultCredentials = false;
                Client.Credentials = SMTPUserInfo;
                Client.Send(M);
                // Callers must treat an empty string as success and any other text as an error.
                return string.Empty;
            }
            catch (Exception exc)
            {
                CExtraData.LogExceptionWriter(exc);
                return exc.Message;
            }
        }
    }
}

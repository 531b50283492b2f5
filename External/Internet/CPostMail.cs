/*
 * Sends mail indirectly by posting form fields to a page found through
 * CWebPage.GetUtilePage("SendMail"), using CExtraHTTP. Every overload fills in defaults and ends
 * in SendMailToPage. Its result is the page's response text, or an empty string if the post
 * failed.
 */
using System;
using External.LocalMachine;

namespace  External.Internet
{
    public class CPostMail
    {
        
        public static string SendMail(string mail_subject, string mail_msg)
        {
            // The literal "Email_Developer" is passed as both the sender and the receiver value.
            return SendMail("Email_Developer","Email_Developer", mail_subject, mail_msg);
        }

        public static string SendMail(string mail_reciver, string mail_subject , string mail_msg)
        {
            return SendMail("Email_Developer", mail_reciver, mail_subject, mail_msg);
        }

        public static string SendMail(string mail_sender, string mail_reciver, string mail_subject , string mail_msg)
        {
            string sPageToSend = CWebPage.GetUtilePage("SendMail");
            return SendMailToPage(sPageToSend, mail_sender, mail_reciver, mail_subject, mail_msg);
        }


        public static string SendMailToPage(string sPage , string mail_sender, string mail_reciver, string mail_subject , string mail_msg)
        {
            CExtraHTTP http = new CExtraHTTP(sPage);
            http.AddVar("mail_sender", mail_sender);
            http.AddVar("mail_reciver", mail_reciver);
            http.AddVar("mail_subject", mail_subject);
            // Every '.' in the body is sent as '~'; for example, "v1.2 done." becomes "v1~2
            // done~". No field is URL-encoded before posting.
            http.AddVar("mail_msg", mail_msg.Replace('.','~'));
            return http.start_post();
        }
    }
}

/*
 * Posts a card payment request built from an STranzilaData record to a page address taken from the
 * "Internet" settings, and maps the page's three-character reply to an integer code. Name and
 * contact fields pass through the local HttpUtility.UrlEncode before CExtraHTTP joins all fields
 * as name=value pairs. SendIt_OLD builds a similar body by hand, posts it as ASCII to a fixed
 * HTTPS address, and reports only whether the send itself threw.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using External.LocalMachine;

namespace External.Internet
{
    /// <summary>
    /// Every field is a string and is posted as text, so formatting the amounts and dates is left
    /// to whoever fills in the struct.
    /// </summary>
    public struct STranzilaData
    {

        public string sSupplier;
        public string sFirstName;
        public string sLastName;
        public string sCardNumber;
        public string sMonth;
        public string sYear;
        public string sSum;
        public string _DiscountPercentage;
        public string _DiscountName;
        public string __ID;
        public string __phone1;
        public string __phone2;
        public string __address;
        public string __email;
        
    }


    public class CTranzila
    {
        /// <summary>
        /// Returns 0 when the reply is "000", the numeric value of any other three-digit reply, and
        /// -1 for every other outcome.
        /// </summary>
        public static int SendIt(STranzilaData tranzilaData)
        {
            int nTranzilaError = -1;
            try
            {
                // The page address is read from CDefine.XmlEnglishSettings, cast to CXML, rather
                // than from CDefine.XmlSettings.
                CExtraHTTP http = new CExtraHTTP(((CXML)(CDefine.XmlEnglishSettings)).GetValByNode("Internet", "Tranzila"));
                                                                                                                  
                http.AddVar("supplier",tranzilaData.sSupplier);
                http.AddVar("expyear",tranzilaData.sYear);
                http.AddVar("expmonth",tranzilaData.sMonth);
                http.AddVar("sum",tranzilaData.sSum);
                http.AddVar("ccno",tranzilaData.sCardNumber);
                // Names and contact fields are encoded because they can hold spaces or symbols.
                // Supplier, expiry, sum, card number and discount values are appended exactly as
                // given.
                http.AddVar("first_name",HttpUtility.UrlEncode(tranzilaData.sFirstName));
                http.AddVar("last_name",HttpUtility.UrlEncode(tranzilaData.sLastName));

                http.AddVar("ID", HttpUtility.UrlEncode(tranzilaData.__ID));
                http.AddVar("phone1", HttpUtility.UrlEncode(tranzilaData.__phone1));
                http.AddVar("phone2", HttpUtility.UrlEncode(tranzilaData.__phone2));
                http.AddVar("address", HttpUtility.UrlEncode(tranzilaData.__address));
                http.AddVar("email", HttpUtility.UrlEncode(tranzilaData.__email));

                http.AddVar("DiscountName", tranzilaData._DiscountName);
                http.AddVar("DiscountPercentage", tranzilaData._DiscountPercentage);
                // "products" and "AppType" both carry the enum name of CDefine.e_AppType.
                http.AddVar("products", CDefine.e_AppType.ToString());
                http.AddVar("AppType", CDefine.e_AppType.ToString());
                http.AddVar("Method", "Application");

                // start_post returns an empty string on any failure, and the length check below
                // turns that into "-1".
                string sTranzilaError = http.start_post();

                // Example: "" or "1234" becomes "-1" and parses to -1, while "036" passes this
                // check and parses to 36.
                if (sTranzilaError.Length != 3) { sTranzilaError = "-1"; }
                // "000" is checked before parsing so that success returns 0 directly.
                if (sTranzilaError.Equals("000")) { return 0;}

                // A three-character reply that is not numeric, such as "abc", makes int.Parse
                // throw. The catch then leaves nTranzilaError at its initial -1.
                nTranzilaError = int.Parse(sTranzilaError);
            }
            catch (Exception exc)
            {
                CExtraData.LogExceptionWriter(exc, false);
            }
            return nTranzilaError;
        }

        /// <summary>
        /// Returns 0 once the request body has been written and -1 if any step throws. The reply is
        /// never read, so 0 says nothing about the outcome of the charge.
        /// </summary>
        public static int SendIt_OLD(STranzilaData tranzilaData)
        {
            try
            {
                string Buffer;

                Buffer = "supplier=" + tranzilaData.sSupplier;
                Buffer = Buffer + "&ccno=" + tranzilaData.sCardNumber;
                // This body uses the expiry field names ccexpy and ccexpm, while SendIt uses
                // expyear and expmonth.
                Buffer = Buffer + "&ccexpy=" + tranzilaData.sYear;
                Buffer = Buffer + "&ccexpm=" + tranzilaData.sMonth;
                Buffer = Buffer + "&sum=" + tranzilaData.sSum;
                Buffer = Buffer + "&first_name=" + HttpUtility.UrlEncode(tranzilaData.sFirstName);
                Buffer = Buffer + "&last_name=" + HttpUtility.UrlEncode(tranzilaData.sLastName);

                byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(Buffer);
                string sByteArray = byteArray.ToString();
                HttpWebRequest objWebRequestPost = (HttpWebRequest)WebRequest.Create("https://secure5.tranzila.com/cgibin/tranzila31.cgi");
                objWebRequestPost.Method = "POST";
                objWebRequestPost.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must equal the encoded byte count, which it does here because it
                // is taken from the byte array itself.
                objWebRequestPost.ContentLength = byteArray.Length;

                Stream objRequestStream = objWebRequestPost.GetRequestStream();
                objRequestStream.Write(byteArray, 0, byteArray.Length);
                objRequestStream.Close();
            }
            catch (Exception exc)
            {
                return -1;
            }

            return 0;
        }

    }

    /// <summary>
    /// Provides a minimal form-encoder used by both send methods in this file.
    /// </summary>
    internal class HttpUtility
    {
        /// <summary>
        /// Example: "Ann Lee&amp;Co" becomes "Ann+Lee%26Co".
        /// </summary>
        internal static string UrlEncode(string p)
        {
            if (string.IsNullOrEmpty(p))
            {
                // Null and empty strings are returned as they are, so a null field is handed on
                // unchanged to AddVar.
                return p;
            }

            StringBuilder sb = new StringBuilder(p.Length);
            foreach (char c in p)
            {
                // Characters at or above 128 are kept raw, so the byte encoding applied later
                // decides how they are sent. In SendIt that is windows-1255, applied in
                // start_post.
                if (c >= 128 || char.IsLetterOrDigit(c) || c == '-' || c == '_' || c == '.' || c == '~')
                {
                    sb.Append(c);
                }
                else if (c == ' ')
                {
                    sb.Append('+');
                }
                else
                {
                    // Any other character below 128 becomes '%' plus two uppercase hex digits; for
                    // example, '@' becomes "%40", and every such code fits in two digits.
                    sb.Append('%').Append(((int)c).ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}

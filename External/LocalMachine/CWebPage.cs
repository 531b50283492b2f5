/*
 * Builds web addresses from the Internet section of EnglishSettings.xml.
 */
namespace External.LocalMachine
{
    using System;

    public abstract class CWebPage
    {
        private static string GetUriValByNode(string sSite, string sUri)
        {
            // Concatenates the MasterUri under Internet and sSite with the value found under
            // Internet, sSite, Uri and sUri, adding no separator; MasterUri "base/" and Uri "page"
            // give "base/page".
            string sMasterUri = CDefine.XmlEnglishSettings.GetValByNode(CDefine.XmlEnglishSettings.xmlDoc.DocumentElement, "Internet", sSite, "MasterUri");
            string sPage = CDefine.XmlEnglishSettings.GetValByNode(CDefine.XmlEnglishSettings.xmlDoc.DocumentElement, "Internet", sSite, "Uri", sUri);
            return (sMasterUri + sPage);
        }

        public static string GetUtilePage(string sUri)
        {
            return GetUriValByNode("Utile", sUri);
        }

        public static string GetWebPage()
        {
            return CDefine.XmlEnglishSettings.GetValByNode("Internet", "EnglishWeb");
        }

        public static string GetWebPage(string sUri)
        {
            return GetUriValByNode("Web", sUri);
        }
    }
}

/*
 * Builds web addresses from the Internet section of EnglishSettings.xml.
 */
namespace External.LocalMachine
{
    using System;

    public abstract class CWebPage
    {
        private static string GetUriValByNode(string p_1, string p_2)
        {
            // Concatenates the MasterUri under Internet and p_1 with the value found under
            // Internet, p_1, Uri and p_2, adding no separator; MasterUri "base/" and Uri "page"
            // give "base/page".
            string valByNode = CDefine.XmlEnglishSettings.GetValByNode(CDefine.XmlEnglishSettings.xmlDoc.DocumentElement, "Internet", p_1, "MasterUri");
            string str2 = CDefine.XmlEnglishSettings.GetValByNode(CDefine.XmlEnglishSettings.xmlDoc.DocumentElement, "Internet", p_1, "Uri", p_2);
            return (valByNode + str2);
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

/*
 * Builds an SMS2U XML request: the constructor writes USERNAME and PASSWORD under the root,
 * optional calls add sender, message and a USE_PERSONAL flag, and AddReciver fills a MOBILE_LIST
 * element held apart from the document. BuildListForSend attaches that list and a UNICODE element
 * last and returns the document's markup. Elements appear under the root in call order, so sender,
 * message and flag calls must come before BuildListForSend.
 */
using System.Xml;

namespace External.Utile
{
    class CXMLSendSMS
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        /// <summary>
        /// CData, XmlAttr and nodeElem are scratch fields reassigned by every method; only doc,
        /// rootElem and numlistElem carry state between calls.
        /// </summary>
        System.Xml.XmlCDataSection CData;
        System.Xml.XmlAttribute XmlAttr;
        System.Xml.XmlElement rootElem;
        System.Xml.XmlElement nodeElem;
        System.Xml.XmlElement numlistElem;

        public CXMLSendSMS(string sUser, string sPass)
        {
            rootElem = doc.CreateElement("SMS2U");
            doc.AppendChild(rootElem);

            nodeElem = doc.CreateElement("USERNAME");
            nodeElem.InnerText = sUser;
            rootElem.AppendChild(nodeElem);
            
            nodeElem = doc.CreateElement("PASSWORD");
            nodeElem.InnerText = sPass;
            rootElem.AppendChild(nodeElem);
            
            numlistElem = doc.CreateElement("MOBILE_LIST");
        }

        public void SetSenderNumber(string sSenderPrefix, string sSenderSuffix)
        {
            nodeElem = doc.CreateElement("SENDER_PREFIX");
            nodeElem.InnerText = sSenderPrefix;
            rootElem.AppendChild(nodeElem);

            nodeElem = doc.CreateElement("SENDER_SUFFIX");
            rootElem.AppendChild(nodeElem);

            // The suffix and the message go into CDATA sections, so their characters are written
            // without escaping.
            CData = doc.CreateCDataSection(sSenderSuffix);
            nodeElem.AppendChild(CData);
        }

        public void SetGeneralSMS(string sMSG, string sLanguage)
        {
            nodeElem = doc.CreateElement("MSGLNG");
            nodeElem.InnerText = sLanguage;
            rootElem.AppendChild(nodeElem);

            nodeElem = doc.CreateElement("MSG");
            rootElem.AppendChild(nodeElem);

            CData = doc.CreateCDataSection(sMSG);
            nodeElem.AppendChild(CData);
        }

        public void AddReciver(string sMobileNumber, string sMobileMSG)
        {
            nodeElem = doc.CreateElement("MOBILE_NUMBER");
            XmlAttr = doc.CreateAttribute("PerSMSPrefix");
            XmlAttr.Value = sMobileMSG;
            nodeElem.Attributes.Append(XmlAttr);
            nodeElem.InnerText = sMobileNumber;
            numlistElem.AppendChild(nodeElem);
        }

        public void AddReciver(string sMobileNumber)
        {
            nodeElem = doc.CreateElement("MOBILE_NUMBER");
            XmlAttr = doc.CreateAttribute("PerSMSPrefix");
            // Without a personal text the PerSMSPrefix attribute is still written, with an empty
            // value.
            XmlAttr.Value = "";
            nodeElem.Attributes.Append(XmlAttr);
            nodeElem.InnerText = sMobileNumber;
            numlistElem.AppendChild(nodeElem);
        }

        public void NoPerSMSPrefix()
        {
            nodeElem = doc.CreateElement("USE_PERSONAL");
            nodeElem.InnerXml = "False";
            rootElem.AppendChild(nodeElem);
        }

        public string BuildListForSend()
        {
            rootElem.AppendChild(numlistElem);

            nodeElem = doc.CreateElement("UNICODE");
            nodeElem.InnerXml = "False";
            rootElem.AppendChild(nodeElem);

            // With no receivers the literal string "NULL" is returned instead of markup; calling
            // this method again adds another UNICODE element.
            if (doc.GetElementsByTagName("MOBILE_NUMBER").Count == 0)
                return "NULL";
            else
                return doc.InnerXml;
        }
    }
}

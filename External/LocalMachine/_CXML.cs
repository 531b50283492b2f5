/*
 * Concrete CXML that either loads a named file or builds an empty document with an XML declaration
 * and a given root element, and exposes the document through a property.
 */
using System.Xml;
// ReSharper disable once CheckNamespace
namespace External.LocalMachine
{
        public class _CXML :CXML
    {
        #region Constructor

        public _CXML(string sFileName) : base(sFileName)
        {
            LoadByFile(sFileName);
        }

        /// <summary>
        /// The new document has no file path, so Save() logs and returns false until Save(string)
        /// is given a path. A null or empty encoding falls back to windows-1255.
        /// </summary>
        public _CXML(string sRootName, string sEncoding)
        {
            // ReSharper disable once ConvertIfStatementToNullCoalescingAssignment
            if (sEncoding == null || sEncoding.Equals(string.Empty))
            {
                sEncoding = "windows-1255";
            }

            var xmldecl = xmlDoc.CreateXmlDeclaration("1.0", sEncoding, null);
            XmlElement root = xmlDoc.CreateElement(sRootName);
            xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
            xmlDoc.AppendChild(root);
        }
        #endregion
        #region public Getters
        public XmlDocument XmlDoc
        {
            get { return xmlDoc; }
        }

        #endregion

    }
}

/*
 * Loads one XML document from disk into an XmlDocument, lets callers read and set element text
 * through chains of child names, and writes it back only when its markup has changed. Text is read
 * with the windows-1255 code page. Content that starts with '-' goes through Trans on load, and
 * such a file is written back through Trans. Files whose names appear in a fixed list are kept in
 * a static cache shared by every instance, so a later load of the same name skips the disk and
 * Save refreshes the cached text. Load first, because every path-less lookup starts at xmlDoc's
 * root element.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using External.Passwords;
using External.Utile;

namespace External.LocalMachine
{
    public abstract class CXML
    {

        #region public Fields
        /// <summary>
        /// The document that every overload without a node or document argument reads and changes,
        /// and the one Save writes.
        /// </summary>
        public XmlDocument xmlDoc = new XmlDocument();
        #endregion
        #region protected Fields

        /// <summary>
        /// Markup captured right after a disk load; Save writes only when xmlDoc.InnerXml differs
        /// from it.
        /// </summary>
        protected string sOldInnerXml = string.Empty;
        #endregion
        #region private Fields

        private string sFilePath                                          = string.Empty;
        /// <summary>
        /// Set when the loaded text began with '-'; Save then writes Trans.Translate output through
        /// CExtraData.WriteFile instead of calling xmlDoc.Save.
        /// </summary>
        public  bool   bEncoded                                           = false;
        /// <summary>
        /// Comma-separated bare file names whose text goes into the shared cache on first load;
        /// names are compared without their directory.
        /// </summary>
        private string sHashFiles = "EnglishSettings.xml,XMLLang.xml,Settings.xml,XMLLessons.xml,LessonControls.xml,XMLTip.xml";
        #endregion
        #region private Static

        /// <summary>
        /// Static, so it is shared by all instances for the life of the process. The key is the
        /// bare file name, so files with the same name in different folders share one entry. The
        /// value is the decoded XML text.
        /// </summary>
        private static Hashtable hashTable = new Hashtable();

        #endregion
        #region Constructor

        public CXML()
        {
        }

        /// <summary>
        /// Loads at once through LoadByFile; if the file is found in none of the searched places,
        /// xmlDoc stays empty.
        /// </summary>
        public CXML(string sFileName) : this()
        {
            LoadByFile(sFileName);
        }
        #endregion

        #region public Functions

        #region XmlFile

        #region Load
        public void LoadByPath(string sFilePath)
        {
            LoadByPath(sFilePath, xmlDoc);
        }

        /// <summary>
        /// The path is stored before the existence check, so a missing file still leaves a target
        /// for a later Save to create.
        /// </summary>
        public void LoadByPath(string sFilePath, XmlDocument doc) {
            this.sFilePath = sFilePath;

            if (!File.Exists(sFilePath)) return;

            FileInfo fileInfo = new FileInfo(sFilePath);
            // On a cache hit the disk is not read, and bEncoded and sOldInnerXml keep whatever
            // values they already had.
            if (hashTable.ContainsKey(fileInfo.Name)) doc.LoadXml(hashTable[fileInfo.Name] as string);
            else
            {
                string sXmlText = File.ReadAllText(sFilePath, Encoding.GetEncoding("windows-1255"));
                // The length check keeps an empty file away from the '-' test; that empty text
                // still reaches LoadXml, which throws XmlException.
                if (sXmlText.Length > 0 && sXmlText[0].Equals('-'))
                {
                    sXmlText = Trans.ReTranslate(sXmlText);
                    bEncoded = true;
                }
                doc.LoadXml(sXmlText);
                sOldInnerXml = doc.InnerXml;
                // The cache holds the text after ReTranslate, so a cache hit never needs to decode
                // again. Add cannot meet a duplicate key here, because this branch runs only when
                // the key is absent.
                if (CStringHelper.IsContain(sHashFiles.Split(','), fileInfo.Name))
                {
                    hashTable.Add(fileInfo.Name, sXmlText);
                }

            }
        }

        /// <summary>
        /// Tries three places in order and loads the first file that exists: the name as given,
        /// then the XMLS folder under CDefine.sDataPath, then CDefine.sPath_XMLs with the name
        /// appended directly, so that path must already end in a separator. For example,
        /// "Settings.xml" missing from the working folder is loaded from
        /// sDataPath\XMLS\Settings.xml. If none exist, nothing is loaded and the stored path is
        /// unchanged.
        /// </summary>
        public void LoadByFile(string sFileName) 
        {
            if (File.Exists(sFileName)) {
                LoadByPath(sFileName);
            }
            else if (File.Exists( CDefine.sDataPath + @"\XMLS\" + sFileName ))
            {
                LoadByPath(CDefine.sDataPath + @"\XMLS\" + sFileName);
            }
            else if (File.Exists(CDefine.sPath_XMLs + sFileName))
            {
                LoadByPath(CDefine.sPath_XMLs + sFileName);
            }
        }

        #endregion
        #region Save
        /// <summary>
        /// Returns false and logs when no path was ever set, and returns false without writing when
        /// the markup is unchanged. Otherwise it updates an existing cache entry so later loads see
        /// the new text, then writes. For an encoded file it returns WriteFile's result; for a
        /// plain file xmlDoc.Save throws on failure rather than returning false.
        /// </summary>
        public bool Save()
        {
            if (sFilePath.Equals(string.Empty))
            {
                CExtraData.LogExceptionWriter("Error : Saving xml file :");
                return false;
            }
            if(!xmlDoc.InnerXml.Equals(sOldInnerXml))
            {
                    var fileInfo = new FileInfo(sFilePath);
                    // Only names already in the cache are updated, so a file outside sHashFiles
                    // never enters the cache through Save.
                    if (hashTable.ContainsKey(fileInfo.Name)) hashTable[fileInfo.Name] = xmlDoc.InnerXml;
                if (bEncoded) return CExtraData.WriteFile(sFilePath, Trans.Translate(xmlDoc.InnerXml),false);

                xmlDoc.Save(sFilePath);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the stored path for good, so every later Save() also writes to this new
        /// location.
        /// </summary>
        public bool Save(string sFilePath)
        {
            this.sFilePath = sFilePath;
            return Save();
        }
        #endregion

        #region GetVal

        #region xmlDoc (Path)
        #region 4
        /// <summary>
        /// Follows only the first child named sName1, then continues three levels down. A later
        /// sibling with the same name is never searched, and a matching element with no children
        /// ends the walk with an empty string. Example: in
        /// &lt;Root&gt;&lt;A&gt;&lt;B&gt;&lt;C&gt;&lt;D&gt;x&lt;/D&gt;&lt;/C&gt;&lt;/B&gt;&lt;/A&gt;&lt;/Root&gt;,
        /// the call ("A","B","C","D") returns "x".
        /// </summary>
        public string GetValByNode(XmlNode node, string sName1, string sName2, string sName3, string sName4)
        {
            foreach (XmlNode eNode in node)
            {
                if (eNode.Name.Equals(sName1))
                {
                    if (eNode.FirstChild == null)
                    {
                        return string.Empty;
                    }
                    return GetValByNode(eNode, sName2, sName3, sName4);
                }
            }
            return string.Empty;

        }

        public string GetValByNode(string sName1, string sName2, string sName3, string sName4)
        {
            return GetValByNode(xmlDoc.DocumentElement, sName1, sName2, sName3, sName4);
        }
        #endregion
        #region 3
        public string GetValByNode(string sName1, string sName2, string sName3)
        {
            return GetValByNode(xmlDoc.DocumentElement, sName1, sName2, sName3);
        }

        #endregion
        #region 2
        /// <summary>
        /// The only lookup that logs anything: it logs when there is no root element, or when no
        /// child of the root is named sNode1. A missing sNode2 returns an empty string without
        /// logging.
        /// </summary>
        public string GetValByNode(string sNode1, string sNode2)
        {
            if (xmlDoc.DocumentElement == null)
            {
                CExtraData.LogExceptionWriter("GetValByNode Err in CXML - Error 82533 : " + sNode1 + "-" + sNode2);
                return string.Empty;
            }
            foreach (XmlNode nodes in xmlDoc.DocumentElement)
            {
                if (nodes.Name.Equals(sNode1))
                {
                    return GetValByNode(nodes, sNode2);
                }
            }
            CExtraData.LogExceptionWriter("cant find : " + sNode1+" , "+sNode2);
            return string.Empty;
        }
        #endregion
        #region 1
        public string GetValByNode(string name)
        {
            return GetValByNode(xmlDoc.DocumentElement, name);
        }
        #endregion

        #endregion
        #region XmlNode
        #region 3
        /// <summary>
        /// Unlike the other overloads, this one tries every child named sName1 in turn and returns
        /// the result from the first one that holds an sName2 child.
        /// </summary>
        public string GetValByNode(XmlNode node, string sName1, string sName2, string sName3)
        {
            foreach (XmlNode eNode in node)
            {
                if (eNode.Name.Equals(sName1))
                {
                    foreach (XmlNode fNode in eNode)
                    {
                        if (fNode.Name.Equals(sName2))
                        {
                            return GetValByNode(fNode, sName3);
                        }
                    }
                }
            }
            return string.Empty;
        }
        #endregion
        #region 2
        public string GetValByNode(XmlNode node, string sName1, string sName2)
        {
            foreach (XmlNode eNode in node)
            {
                if (eNode.Name.Equals(sName1))
                {
                    return GetValByNode(eNode, sName2);
                }
            }
            return string.Empty;
        }
        #endregion
        #region 1
        /// <summary>
        /// Returns the Value of the matching element's first child, which is the text for a text
        /// node. If that first child is an element, Value is null, so &lt;A&gt;&lt;B/&gt;&lt;/A&gt;
        /// searched for "A" returns null rather than an empty string.
        /// </summary>
        public string GetValByNode(XmlNode node, string name)
        {
            foreach (XmlNode eNode in node)
            {
                if (eNode.Name.Equals(name))
                {
                    if (eNode.FirstChild == null)
                    {
                        return string.Empty;
                    }
                    return eNode.FirstChild.Value;
                }
            }
            return string.Empty;
        }
        #endregion
        #endregion

        #endregion

        #region SetVal
        public void ChangedNodeById(string sTagName, string name)
        {
            ChangedNodeById(xmlDoc.DocumentElement, sTagName, name);
        }

        public void ChangedNodeById(string sTagName1, string sTagName2, string name)
        {
            ChangedNodeById(sTagName1, sTagName2, name, false);
        }

        /// <summary>
        /// If the root has no child named sTagName1, nothing is changed and nothing is added.
        /// </summary>
        public void ChangedNodeById(string sTagName1, string sTagName2, string name, bool bCreatNewNode)
        {
            foreach (XmlNode eNode in xmlDoc.DocumentElement)
            {
                if (eNode.Name.Equals(sTagName1))
                {
                    ChangedNodeById(eNode, sTagName2, name, bCreatNewNode);
                    return;
                }
            }
        }

        public void ChangedNodeById(XmlNode node, string sTagName, string name)
        {
            ChangedNodeById(node, sTagName, name, false);
        }

        public void ChangedNodeById(string sTagName, string name, bool bCreatNewNode)
        {
            ChangedNodeById(xmlDoc.DocumentElement, sTagName, name, bCreatNewNode);
        }

        public void ChangedNodeById(XmlNode node, string sTagName, string name, bool bCreatNewNode)
        {
            foreach (XmlNode eNode in node)
            {
                if (eNode.Name.Equals(sTagName))
                {
                    // An element with no children gets its text through InnerText. Otherwise only
                    // the first child's text is replaced, and any later children stay as they are.
                    if (eNode.FirstChild == null)
                    {
                        eNode.InnerText = name;
                        return;
                    }
                    eNode.FirstChild.InnerText = name;
                    return;
                }
            }
            // When no child matches, the new element is appended as markup and the whole
            // InnerXml is parsed again. The value is escaped, so '<' or '&' stay text; the tag
            // must be a valid XML name, or the parse throws.
            node.InnerXml += "<" + sTagName + ">" + System.Security.SecurityElement.Escape(name) + "</" + sTagName + ">";
        }
        #endregion
        #endregion
        #endregion
    }
}

/*
 * Checks the _CXML settings-file wrapper, the CDefine paths and settings, the CExtraData file and
 * log writers, and CPass registration. Every test builds on Setup.Init, which installs the
 * settings templates once per run. CDefine holds static state (bShowErr, e_AppType and the log
 * file), so tests that change it put it back in finally blocks or right after use. Program.cs
 * turns off parallel collections, so these changes never overlap.
 */
using System;
using System.IO;
using System.Windows.Forms;
using External.LocalMachine;
using External.Passwords;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// This runs before every test: it resets bShowErr each time, but the template files are
        /// copied only on the first call.
        /// </summary>
        public SettingsTests() { Setup.Init(); }

        private static string WriteXml(string sName, string sText)
        {
            // Each call gets a new temporary folder, so tests never read each other's files even
            // when the file names match.
            string sPath = Path.Combine(Setup.TempDir(), sName);
            File.WriteAllText(sPath, sText);
            return sPath;
        }

        [Fact]
        public void Xml_ReadsThroughChainsOfNodeNames()
        {
            var xml = new _CXML(WriteXml("a.xml", "<R><A><B>b</B><C><D>d</D></C></A><E>e</E><F><G><H><I>i</I></H></G></F></R>"));
            Assert.Equal("e", xml.GetValByNode("E"));
            Assert.Equal("b", xml.GetValByNode("A", "B"));
            Assert.Equal("d", xml.GetValByNode("A", "C", "D"));
            Assert.Equal("i", xml.GetValByNode("F", "G", "H", "I"));
            // A missing node at any level of the chain gives an empty string rather than null or
            // an exception.
            Assert.Equal(string.Empty, xml.GetValByNode("A", "X"));
            Assert.Equal(string.Empty, xml.GetValByNode("X", "B"));
        }

        [Fact]
        public void Xml_LoadsByFileName_FromTheXmlsAndLessonsFolders()
        {
            // A bare file name is looked up in the XML folders of the current application type,
            // which here is UnKnown.
            Assert.Equal("Keys", new _CXML("key.xml").XmlDoc.DocumentElement.Name);
            Directory.CreateDirectory(Setup.Base("UnKnown/XML"));
            File.WriteAllText(Setup.Base("UnKnown/XML/lesson.xml"), "<Lesson><Word>cat</Word></Lesson>");
            Assert.Equal("cat", new _CXML("lesson.xml").GetValByNode("Word"));
            // A file that is found nowhere still gives a document, but one with no root element.
            Assert.Null(new _CXML("missing.xml").XmlDoc.DocumentElement);
        }

        [Fact]
        public void Xml_ChangesOrAddsNodes_AndSavesOnlyWhatChanged()
        {
            string sPath = WriteXml("c.xml", "<R><A><B>b</B></A></R>");
            var xml = new _CXML(sPath);
            // Save reports false when nothing has changed since loading.
            Assert.False(xml.Save());
            // Changing a node that does not exist, without the add flag, does nothing, so the next
            // Save still has nothing to write.
            xml.ChangedNodeById("Q", "X", "none");
            Assert.False(xml.Save());
            xml.ChangedNodeById("A", "B", "new");
            // The trailing true adds the missing child under A instead of ignoring it.
            xml.ChangedNodeById("A", "Z", "added", true);
            // The reload below must give back '&' and '<' unchanged, so Save escapes them.
            xml.ChangedNodeById("A", "Y", "R&D <1>", true);
            Assert.True(xml.Save());
            var again = new _CXML(sPath);
            Assert.Equal("new", again.GetValByNode("A", "B"));
            Assert.Equal("added", again.GetValByNode("A", "Z"));
            Assert.Equal("R&D <1>", again.GetValByNode("A", "Y"));

            var empty = new _CXML("Root", null);
            // A document built from a root name carries a windows-1255 declaration and an empty
            // root.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"windows-1255\"?><Root />", empty.XmlDoc.InnerXml);
            empty.ChangedNodeById("Word", "dog", true);
            // Without a file behind it, Save() has no target and returns false; Save(path) below
            // writes the file.
            Assert.False(empty.Save());
            string sNew = Path.Combine(Setup.TempDir(), "new.xml");
            Assert.True(empty.Save(sNew));
            Assert.Equal("dog", new _CXML(sNew).GetValByNode("Word"));
        }

        [Fact]
        public void Xml_TransEncodedFile_IsReadAndSavedBackEncoded()
        {
            string sPath = WriteXml("t.xml", Trans.Translate("<R><A>a</A></R>"));
            var xml = new _CXML(sPath);
            // A file in the Trans form is detected on load and decoded before parsing.
            Assert.True(xml.bEncoded);
            Assert.Equal("a", xml.GetValByNode("A"));
            xml.ChangedNodeById("A", "b");
            Assert.True(xml.Save());
            string sText = File.ReadAllText(sPath);
            // Each encoded character starts with "-", so a saved file that starts with "-" shows
            // it was written back encoded.
            Assert.StartsWith("-", sText);
            Assert.Equal("<R><A>b</A></R>", Trans.ReTranslate(sText));
        }

        [Fact]
        public void Xml_ListedFiles_AreSharedThroughTheCache()
        {
            string sPath = WriteXml("XMLTip.xml", "<R><A>first</A></R>");
            var xml = new _CXML(sPath);
            File.WriteAllText(sPath, "<R><A>disk</A></R>");
            // The document is still "first" after the disk changed, so this file name is served
            // from a cache and not reread.
            Assert.Equal("first", new _CXML(sPath).GetValByNode("A"));
            xml.ChangedNodeById("A", "saved");
            xml.Save();
            // A different folder with the same file name still returns the saved value, so the
            // cache key is the file name, not the full path.
            Assert.Equal("saved", new _CXML(WriteXml("XMLTip.xml", "<R><A>other</A></R>")).GetValByNode("A"));
        }

        [Fact]
        public void Define_BuildsPathsAndReadsTheThreeSettingsFiles()
        {
            Assert.Equal(Application.StartupPath, CDefine.StartupPath);
            Assert.Equal(Path.Combine(Application.StartupPath, "GlobalData"), CDefine.sDataPath);
            // The level and lesson numbers go into a backslash path under the UnKnown folder,
            // whatever the platform separator is.
            Assert.Equal(Path.Combine(Application.StartupPath, @"UnKnown\Level2\Lesson5"), CDefine.GetPath("2", "5"));
            CDefine.e_AppType = eAppType.Learn;
            // The XML folder follows e_AppType and ends with a backslash.
            Assert.Equal(Path.Combine(Application.StartupPath, "Learn") + @"\XML\", CDefine.sPath_XMLs);
            Assert.EndsWith(Path.Combine("English", "Learn"), CDefine.CommonApplicationData_App);
            // The type goes back to UnKnown because the settings reads below and the other tests
            // use the UnKnown paths.
            CDefine.e_AppType = eAppType.UnKnown;
            Assert.Equal("http://127.0.0.1:8765/", CDefine.XmlEnglishSettings.GetValByNode("Internet", "EnglishWeb"));
            Assert.Equal("he", CDefine.XmlUserSettings.GetValByNode("UserSettings", "Lang"));
            Assert.Equal("english", CDefine.XmlSettings.GetValByNode("Ftp", "ftpUserID"));
            Assert.False(CDefine.SendErr);
        }

        [Fact]
        public void Data_WritesAppendsAndReadsFiles()
        {
            string sPath = Path.Combine(Setup.TempDir(), "d.txt");
            // A missing file is read as an empty string rather than an error.
            Assert.Equal(string.Empty, CExtraData.ReadFile(sPath));
            Assert.True(CExtraData.WriteFile(sPath, "שלום "));
            Assert.True(CExtraData.WriteFile(sPath, "world", true));
            // Appending keeps the first text and writes the Hebrew characters back unchanged.
            Assert.Equal("שלום world", CExtraData.ReadFile(sPath));
            Assert.True(CExtraData.WriteFile(sPath, "new"));
            Assert.Equal("new", CExtraData.ReadFile(sPath));
            // The path runs through a file, so its folder cannot be created and WriteFile returns
            // false.
            Assert.False(CExtraData.WriteFile(Path.Combine(sPath, "no", "x.txt"), "x"));
            string sLog = Path.Combine(CDefine.CommonApplicationData, "Log.txt");
            // The append makes sure Log.txt exists before it is moved aside.
            File.AppendAllText(sLog, "");
            File.Move(sLog, sLog + ".keep");
            // A folder named Log.txt makes the error logging fail too; WriteFile must still return
            // false rather than throw.
            Directory.CreateDirectory(sLog);
            try { Assert.False(CExtraData.WriteFile(Path.Combine(sPath, "no", "x.txt"), "x")); }
            finally { Directory.Delete(sLog); File.Move(sLog + ".keep", sLog); }
        }

        [Fact]
        public void Data_LogAppendsADatedEntry_AndOpensErrMsgOnlyWhenBothFlagsAreOn()
        {
            string sLog = Path.Combine(CDefine.CommonApplicationData, "Log.txt");
            string sMark = Guid.NewGuid().ToString();
            // With bShowErr off, no window opens even when the second argument asks for one.
            Assert.Empty(Setup.Answer(DialogResult.OK, () => CExtraData.LogExceptionWriter(sMark + "1", true)));
            CDefine.bShowErr = true;
            try
            {
                Assert.Empty(Setup.Answer(DialogResult.OK, () => CExtraData.LogExceptionWriter(sMark + "2", false)));
                // Only with bShowErr on and the default argument does exactly one window open, and
                // it shows the message.
                var lsSeen = Setup.Answer(DialogResult.OK, () => CExtraData.LogExceptionWriter(sMark + "3"));
                Assert.Contains(sMark + "3", Assert.Single(lsSeen));
            }
            finally { CDefine.bShowErr = false; }
            string sText = File.ReadAllText(sLog);
            // This checks that the entry carries today's date in the first eight characters of the
            // current culture's format.
            Assert.Contains(DateTime.Now.ToString().Substring(0, 8), sText);
            // The three entries must appear in the order of the calls, so each one is appended.
            Assert.True(sText.IndexOf(sMark + "1") < sText.IndexOf(sMark + "2") && sText.IndexOf(sMark + "2") < sText.IndexOf(sMark + "3"));
        }

        [Fact]
        public void Pass_RecordsTheComputer_AndUnRegisters()
        {
            // Clearing the stored computer name makes the constructor record the current machine
            // name.
            CDefine.XmlSettings.ChangedNodeById("Registration", "ComputerName", "");
            var pass = new CPass();
            var disk = new System.Xml.XmlDocument();
            // The file is read from disk, so the assertion shows that CPass saved the name, not
            // just changed it in memory.
            disk.Load(Path.Combine(CDefine.CommonApplicationData_App, "Settings.xml"));
            Assert.Equal(Environment.MachineName, disk.SelectSingleNode("//ComputerName").InnerText);
            Assert.False(pass.IsRegistered());
            pass.UnRegister();
            disk.Load(Path.Combine(CDefine.CommonApplicationData_App, "Settings.xml"));
            Assert.Equal("false", disk.SelectSingleNode("//registered").InnerText);
            // UnRegister writes both registered=false and the NoComputer marker to the file.
            Assert.Equal("NoComputer", disk.SelectSingleNode("//ComputerName").InnerText);
            Assert.False(pass.IsRegistered());
        }

        [Fact]
        public void Pass_RefusesWrongKeys()
        {
            var pass = new CPass();
            // A group with a letter and a three-character group are both refused before any key
            // check.
            Assert.False(pass.IsPassValid("12a4", "1234", "1234"));
            Assert.False(pass.IsPassValid("123", "1234", "1234"));
            Assert.False(pass.IsPassValid("1234", "1234", "0000"));
            Assert.False(pass.CheckKey("1234", "1234", "1234", "12a4", "0000", "0000"));
            Assert.False(pass.CheckKey("1234", "1234", "1234", "0000", "0000", "0000"));
            Assert.False(pass.IsMatchApp("1234"));
            Assert.False(pass.IsMatchApp("9234"));
        }
    }
}

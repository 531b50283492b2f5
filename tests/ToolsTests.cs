/*
 * Covers the UI and system helpers: table building and printing, zip packing and unpacking,
 * starting, finding and killing processes, duplicate detection, and the help, message and tooltip
 * forms. Modal windows that a call opens are closed by Setup.Answer, whose captured texts the
 * tests then check. The process tests rely on /bin/sh, /bin/sleep, chmod and mono, so they run on
 * a Unix system with Mono.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using External;
using External.LocalMachine;
using External.Utile;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
    public class ToolsTests
    {
        public ToolsTests() { Setup.Init(); }

        /// <summary>
        /// Stores the words in the base fields and overrides the two Hebrew-derived properties to
        /// return those fields, so the table below gets fixed values for every column.
        /// </summary>
        private class CTestWord : CWord
        {
            public CTestWord(string sEng, string sHeb) { this.sEng = sEng; this.sHeb = sHeb; sEngInHeb = "קט"; sPartOfSpeechHeb = "שם עצם"; }
            public override string EngInHeb { get { return sEngInHeb; } set { sEngInHeb = value; } }
            public override string PartOfSpeechHeb { get { return sPartOfSpeechHeb; } set { sPartOfSpeechHeb = value; } }
        }

        private static T Find<T>(Control parent, string sName) where T : Control
        {
            // The search covers nested controls, and Single throws if the name is missing or
            // appears twice.
            return (T)parent.Controls.Find(sName, true).Single();
        }

        [Fact]
        public void HtmlTable_KeepsRowsWithTheFirstAsHeader_AndGivesThemBackInEachForm()
        {
            var table = new CExtraHtmlTable();
            table.AddRow("Word", "Key");
            table.AddRow("cat", "first key");
            // The first row added becomes the th header row, and every later row becomes td cells.
            Assert.Equal("<table border=\"1\" align=\"center\"><tr><th nowrap><p align=\"center\">Word</th><th nowrap><p align=\"center\">Key</th></tr>"
                + "<tr><td nowrap><p align=\"center\">cat</td><td nowrap><p align=\"center\">first key</td></tr></table>", table.GetHtmlTable());
            // Each row, header included, becomes an element named by its second cell with the
            // first cell as text. Spaces turn into underscores, so "first key" becomes first_key.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"windows-1255\"?><Keys><Key>Word</Key><first_key>cat</first_key></Keys>", table.GetXmlTable());
            Assert.Equal("Key :\tWord" + Environment.NewLine + "first_key :\tcat" + Environment.NewLine, table.GetTextTable());
            // The value is found by the row's first cell and the header's column name; an unknown
            // row or column gives "".
            Assert.Equal("first key", table.GetVal("cat", "Key"));
            Assert.Equal("", table.GetVal("dog", "Key"));
            Assert.Equal("", table.GetVal("cat", "None"));

            var listView = new ListView();
            listView.Columns.Add("Eng");
            listView.Columns.Add("Heb");
            listView.Items.Add(new ListViewItem(new[] { "dog", "כלב" }));
            Assert.Equal("<table border=\"1\" align=\"center\"><tr><th nowrap><p align=\"center\">Eng</th><th nowrap><p align=\"center\">Heb</th></tr>"
                + "<tr><td nowrap><p align=\"center\">dog</td><td nowrap><p align=\"center\">כלב</td></tr></table>", CExtraHtmlTable.GetTable(listView));
            string sWords = CExtraHtmlTable.GetTable(new ArrayList { new CTestWord("cat", "חתול") });
            // A list of words gets its own header row, whose cells are padded with two spaces on
            // each side.
            Assert.Contains("<th nowrap><p align=\"center\">  אנגלית  </th>", sWords);
            // Each word fills four cells in order: the two stored words, then the two overridden
            // properties.
            Assert.Contains("<td nowrap><p align=\"center\">cat</td><td nowrap><p align=\"center\">חתול</td><td nowrap><p align=\"center\">קט</td><td nowrap><p align=\"center\">שם עצם</td>", sWords);
        }

        [Fact]
        public void HtmlTable_Print_WritesPrintFileAndShowsPrinting()
        {
            var table = new CExtraHtmlTable();
            table.AddRow("מילה", "Key");
            // PrintTable opens exactly one modal window, which shows "Printing..." and is answered
            // with OK.
            var lsSeen = Setup.Answer(DialogResult.OK, table.PrintTable);
            Assert.Contains("Printing...", Assert.Single(lsSeen));
            // The print file holds exactly the HTML table and is written as UTF-16.
            Assert.Equal(table.GetHtmlTable(), File.ReadAllText(Setup.Base("GlobalData/Files/PrintFile.html"), Encoding.Unicode));
        }

        /// <summary>
        /// Runs once without a password and once with one; packing and unpacking must give the same
        /// files either way.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("secret")]
        public void Zip_PacksAFolderUnderItsOwnName_AndUnpacksIt(string sPassword)
        {
            string sRoot = Setup.TempDir();
            string sLesson = Path.Combine(sRoot, "Lesson");
            Directory.CreateDirectory(Path.Combine(sLesson, "Sub"));
            File.WriteAllText(Path.Combine(sLesson, "a.txt"), "a");
            File.WriteAllText(Path.Combine(sLesson, "Sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(sLesson, "desktop.ini"), "ini");
            Zip.ZipFiles(sLesson, "lesson.zip", sPassword);
            File.WriteAllText(Path.Combine(sLesson, "a.txt"), "a");
            // The second pack runs while lesson.zip already sits inside the folder. The entry list
            // below shows that archive is neither packed into itself nor added to.
            Zip.ZipFiles(sLesson, "lesson.zip", sPassword);
            string sZip = Path.Combine(sLesson, "lesson.zip");
            // Entry names carry the folder's own name as prefix. The ordinal sort puts
            // "Lesson/Sub" before "Lesson/a" because 'S' (83) comes before 'a' (97).
            using (var zip = new ZipFile(sZip))
                Assert.Equal(new[] { "Lesson/Sub/b.txt", "Lesson/a.txt", "Lesson/desktop.ini" }, zip.Cast<ZipEntry>().Select(e => e.Name.Replace('\\', '/')).OrderBy(n => n, StringComparer.Ordinal));
            string sOut = Path.Combine(sRoot, "out");
            // The final true deletes the archive after extracting it, while the false in the next
            // test keeps it.
            Zip.UnZipFiles(sZip, sOut, sPassword, true);
            Assert.False(File.Exists(sZip));
            Assert.Equal("a", File.ReadAllText(Path.Combine(sOut, "Lesson", "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(sOut, "Lesson", "Sub", "b.txt")));
            // desktop.ini is packed, as the list above shows, but it is not extracted.
            Assert.False(File.Exists(Path.Combine(sOut, "Lesson", "desktop.ini")));
        }

        [Fact]
        public void Zip_SkipsAnEntryThatWouldLandOutsideTheOutputFolder()
        {
            string sRoot = Setup.TempDir();
            string sZip = Path.Combine(sRoot, "evil.zip");
            using (var zip = new ZipOutputStream(File.Create(sZip)))
            {
                foreach (string sName in new[] { "../evil.txt", "good.txt" })
                {
                    zip.PutNextEntry(new ZipEntry(sName));
                    // Each entry holds the single byte 65, the letter 'A'.
                    zip.Write(new byte[] { 65 }, 0, 1);
                }
            }
            Zip.UnZipFiles(sZip, Path.Combine(sRoot, "out"), null, false);
            Assert.True(File.Exists(Path.Combine(sRoot, "out", "good.txt")));
            // The "../" entry would land in sRoot, next to the output folder; it must not appear
            // there, while the good entry is still extracted.
            Assert.False(File.Exists(Path.Combine(sRoot, "evil.txt")));
            Assert.True(File.Exists(sZip));
        }

        [Fact]
        public void Computer_RunsFindsAndKillsProcesses()
        {
            string sDir = Setup.TempDir();
            string sScript = Path.Combine(sDir, "run.sh");
            File.WriteAllText(sScript, "#!/bin/sh\ntouch " + Path.Combine(sDir, "ran") + "\n");
            Process.Start("chmod", "+x " + sScript).WaitForExit();
            CComputer.RunExe(sScript);
            // RunExe is treated as returning before the script finishes, so the test polls for the
            // marker file for up to 50 × 100 ms.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(sDir, "ran")); i++) Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(sDir, "ran")));

            // A random name makes sure FindAndKillProcess can match only the copy started here.
            string sName = "kx" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Starting sleep from a copy under that name gives the process that name.
            File.Copy("/bin/sleep", Path.Combine(sDir, sName));
            Process.Start("chmod", "+x " + Path.Combine(sDir, sName)).WaitForExit();
            var sleeper = Process.Start(Path.Combine(sDir, sName), "60");
            Assert.True(CComputer.FindAndKillProcess(sName));
            Assert.True(sleeper.WaitForExit(5000));
            // Once the copy has exited, nothing matches and the call returns false.
            Assert.False(CComputer.FindAndKillProcess(sName));

            Assert.Equal("hello\n", CCommandLine.RunCommand("echo", "hello"));
            // With false, the call returns "" without reading the output. The child writes 200000
            // bytes, more than a pipe buffer usually holds, and only then creates its marker, so
            // the marker shows the child was not left blocked.
            Assert.Equal(string.Empty, CCommandLine.RunCommand("sh", "-c \"head -c 200000 /dev/zero; touch " + Path.Combine(sDir, "done") + "\"", false));
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(sDir, "done")); i++) Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(sDir, "done")));
            // A program that does not exist gives "" and opens exactly one error window, which
            // carries that error text.
            Assert.Contains("ERROR  674557", Assert.Single(Setup.Answer(DialogResult.OK, () => Assert.Equal(string.Empty, CCommandLine.RunCommand(Path.Combine(sDir, "none"), "")))));
        }

        [Fact]
        public void Computer_SeesADuplicate_AndCancelDuplicateAsksWithTheAppIdText()
        {
            Assert.False(CComputer.AmIDuplicate());
            // With no second copy running, CancelDuplicate opens no window and returns false.
            Assert.False(CComputer.CancelDuplicate());
            // Redirected standard input keeps this second mono process waiting, so it stays alive
            // until the finally block kills it.
            var other = Process.Start(new ProcessStartInfo("mono", "/usr/lib/mono/4.5/csharp.exe") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                // The pause gives the new process time to appear in the process list.
                Thread.Sleep(500);
                Assert.True(CComputer.AmIDuplicate());
                bool bCancel = false;
                // Answering Cancel makes CancelDuplicate return true, and the single window shows
                // the fixed Hebrew text.
                var lsSeen = Setup.Answer(DialogResult.Cancel, () => bCancel = CComputer.CancelDuplicate());
                Assert.True(bCancel);
                Assert.Contains("התוכנה כבר פועלת.", Assert.Single(lsSeen));
                Setup.Answer(DialogResult.OK, () => bCancel = CComputer.CancelDuplicate());
                Assert.False(bCancel);
            }
            finally { other.Kill(); }
        }

        [Fact]
        public void HelpText_ShowsRtfTextRtfFileAndHtmlFile_WithItsTitle()
        {
            string sRtf = @"{\rtf1\ansi Hello help\par}";
            string sFile = Path.Combine(Setup.TempDir(), "help.rtf");
            File.WriteAllText(sFile, sRtf);
            // Both RTF modes must show the same text: one takes the RTF itself, the other a file
            // holding it.
            foreach (var type in new[] { Form_HelpText.eTextType.RtfText, Form_HelpText.eTextType.RtfFileName })
            {
                using (var form = new Form_HelpText(type == Form_HelpText.eTextType.RtfText ? sRtf : sFile, "Title", type, FormWindowState.Normal))
                {
                    form.Show();
                    Assert.Equal("Hello help", Find<RichTextBox>(form, "richTextBox_msg").Text.Trim());
                    Assert.Equal("Title", Find<Label>(form, "label_msg").Text);
                    // In the RTF modes the browser stays hidden, and in HTML mode the rich text
                    // box is hidden instead.
                    Assert.False(Find<WebBrowser>(form, "webBrowser1").Visible);
                    Assert.NotNull(form.Icon);
                }
            }
            string sHtml = Path.Combine(Setup.TempDir(), "help.html");
            File.WriteAllText(sHtml, "<html><body>Hello</body></html>");
            using (var form = new Form_HelpText(sHtml, null, Form_HelpText.eTextType.HtmlFileName, FormWindowState.Maximized))
            {
                form.Show();
                Assert.False(Find<RichTextBox>(form, "richTextBox_msg").Visible);
                // A null title leaves the label empty.
                Assert.Equal(string.Empty, Find<Label>(form, "label_msg").Text);
            }
            // The form is never shown for a missing file. The label still holds its own control
            // name and the box is not read-only, so both stay as the form created them.
            using (var form = new Form_HelpText(sFile + ".missing", "Title", Form_HelpText.eTextType.RtfFileName, FormWindowState.Normal))
            {
                Assert.Equal("label_msg", Find<Label>(form, "label_msg").Text);
                Assert.False(Find<RichTextBox>(form, "richTextBox_msg").ReadOnly);
            }
        }

        [Fact]
        public void MsgBox_ReturnsWhatWasPressed()
        {
            DialogResult result = DialogResult.None;
            var lsSeen = Setup.Answer(DialogResult.OK, () => result = Form_MsgBox.ShowOk("text", "caption"));
            Assert.Equal(DialogResult.OK, result);
            // Setup.Answer joins the form title and its controls' texts with "|", so the caption
            // comes first, then the message and then the button text.
            Assert.Equal("caption|text|||אישור|", Assert.Single(lsSeen));
            Setup.Answer(DialogResult.No, () => result = Form_MsgBox.ShowYesNo("q", "c"));
            Assert.Equal(DialogResult.No, result);
            Setup.Answer(DialogResult.Yes, () => result = Form_MsgBox.ShowYesNo("q", "c"));
            Assert.Equal(DialogResult.Yes, result);
        }

        [Fact]
        public void ToolTip_DrawsItsTipOnAControl()
        {
            using (var form = new Form())
            {
                var button = new Button { Text = "b" };
                form.Controls.Add(button);
                form.Show();
                var tip = new CExtraToolTip();
                Size drawn = Size.Empty;
                // The Draw handler records the size of the drawn tip, and the polling loop below
                // pumps messages for up to three seconds until that happens.
                tip.toolTip.Draw += (s, e) => drawn = e.Bounds.Size;
                tip.toolTip.SetToolTip(button, "שלום עולם");
                tip.toolTip.Show("שלום עולם", button);
                for (int i = 0; i < 30 && drawn == Size.Empty; i++) { Application.DoEvents(); Thread.Sleep(100); }
                // The tip's bounds must equal the measured size of its text in Tahoma 14.
                using (var font = new Font("Tahoma", 14))
                    Assert.Equal(TextRenderer.MeasureText("שלום עולם", font), drawn);
            }
        }
    }
}

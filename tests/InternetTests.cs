using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using External.Internet;
using External.LocalMachine;
using Xunit;

namespace Tests
{
    // Starts the servers that the settings point at: the web stand-in (and one whose Tranzila approves),
    // the SMTP stand-in and Debian's pyftpdlib, all on 127.0.0.1.
    public class Servers : IDisposable
    {
        public readonly string sWebDir = Setup.TempDir(), sApproveDir = Setup.TempDir(), sMailDir = Setup.TempDir(), sFtpDir = Setup.TempDir();
        private readonly Process[] servers;

        public Servers()
        {
            Setup.Init();
            Directory.CreateDirectory(Path.Combine(sFtpDir, "WinManager"));
            string sStubs = Setup.Base("stubs");
            servers = new[]
            {
                Start(Path.Combine(sStubs, "web.py") + " 8765 " + sWebDir, 8765),
                Start("-c \"import sys; sys.path.insert(0, '" + sStubs + "'); import web; web.TRANZILA_ANSWER = '000'; sys.argv = ['', '8766', '" + sApproveDir + "']; web.main()\"", 8766),
                Start(Path.Combine(sStubs, "smtp.py") + " 2525 " + sMailDir + " english@localhost english", 2525),
                Start("-m pyftpdlib -i 127.0.0.1 -p 2121 -u english -P english -w -d " + sFtpDir, 2121),
            };
        }

        private static Process Start(string sArgs, int iPort)
        {
            var process = Process.Start(new ProcessStartInfo("/usr/bin/python3", sArgs) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            var sbOutput = new System.Text.StringBuilder();
            process.OutputDataReceived += (s, e) => sbOutput.AppendLine(e.Data);
            process.ErrorDataReceived += (s, e) => sbOutput.AppendLine(e.Data);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", iPort)) return process; }
                catch (SocketException) { Thread.Sleep(200); }
            }
            throw new Exception("no server on port " + iPort + ": " + sbOutput);
        }

        public void Dispose()
        {
            foreach (var server in servers) server.Kill();
        }
    }

    public class InternetTests : IClassFixture<Servers>
    {
        private readonly Servers servers;

        public InternetTests(Servers servers) { this.servers = servers; Setup.Init(); }

        private string Requests()
        {
            return File.ReadAllText(Path.Combine(servers.sWebDir, "requests.log"));
        }

        [Fact]
        public void Http_PostsInWindows1255_AndGets()
        {
            var http = new CExtraHTTP("http://127.0.0.1:8765/page");
            http.AddVar("a", "1");
            http.AddVar("b", "שלום");
            http.AddVarTop("top", "0");
            Assert.Equal("top=0&a=1&b=שלום", http.sVars);
            Assert.Equal("POST /page top=0&a=1&b=שלום", http.start_post());
            Assert.Contains("POST /page top=0&a=1&b=שלום\n", Requests());
            Assert.Equal("GET /page?x=1 ", new CExtraHTTP("http://127.0.0.1:8765/page?").start_get("http://127.0.0.1:8765/page?", "x=1"));
            Assert.Equal(string.Empty, new CExtraHTTP("http://127.0.0.1:1/none").start_post());
        }

        [Fact]
        public void Internat_ReadsItsPagesThroughCWebPage()
        {
            IPAddress.Parse(CExtraInternat.GetLocalIp());
            Assert.Equal("127.0.0.1", CExtraInternat.GetRemoteIp());
            Assert.True(Math.Abs((DateTime.Parse(CExtraInternat.GetInternetTime()) - DateTime.Now).TotalMinutes) < 1);
            Assert.Equal("GET /x?q=1 ", CExtraInternat.GetWebReq("http://127.0.0.1:8765/x", "q=1"));
            Assert.Equal("GET /x ", CExtraInternat.GetWebReq("http://127.0.0.1:8765/x"));
            Assert.Equal(string.Empty, CExtraInternat.GetWebReq("http://127.0.0.1:1/x"));
            Assert.False(CExtraInternat.CheckConnection(false));

            string sLog = Path.Combine(CDefine.CommonApplicationData, "Log.txt");
            int iBefore = File.ReadAllText(sLog).Length;
            CExtraInternat.OpenUrl("http://127.0.0.1:8765/open");
            Func<bool> logged = () => { string sText = File.ReadAllText(sLog); return sText.Length > iBefore && sText.Substring(iBefore).Contains("Win32Exception"); };
            for (int i = 0; i < 50 && !logged(); i++) Thread.Sleep(100);
            Assert.True(logged());
        }

        [Fact]
        public void PostMail_SendsThroughTheSendMailPage()
        {
            Assert.Equal("<html><body>-true-</body></html>", CPostMail.SendMail("subject 1", "msg. one"));
            Assert.True(External.Utile.CStringHelper.BoolParseHtml(CPostMail.SendMail("to@x", "subject 2", "msg two")));
            CPostMail.SendMail("from@x", "to@x", "נושא", "שלום.");
            Assert.Equal(new[] { "Email_Developer|Email_Developer|subject 1|msg~ one", "Email_Developer|to@x|subject 2|msg two", "from@x|to@x|נושא|שלום~" },
                File.ReadAllLines(Path.Combine(servers.sWebDir, "mails.log")));
        }

        [Fact]
        public void Tranzila_SendsTheFields_AndGivesBackTheAnswerCode()
        {
            var data = new STranzilaData { sSupplier = "sup", sFirstName = "Dan Cohen", sCardNumber = "4111111111111111", sMonth = "12", sYear = "30", sSum = "100", __email = "d@x" };
            Assert.Equal(4, CTranzila.SendIt(data));
            Assert.Contains("POST /Tranzila supplier=sup&expyear=30&expmonth=12&sum=100&ccno=4111111111111111&first_name=Dan+Cohen&last_name=&ID=&phone1=&phone2=&address=&email=d%40x&DiscountName=&DiscountPercentage=&products=UnKnown&AppType=UnKnown&Method=Application", Requests());
            CDefine.XmlEnglishSettings.ChangedNodeById("Internet", "Tranzila", "http://127.0.0.1:8766/Tranzila");
            try { Assert.Equal(0, CTranzila.SendIt(data)); }
            finally { CDefine.XmlEnglishSettings.ChangedNodeById("Internet", "Tranzila", "http://127.0.0.1:8765/Tranzila"); }
        }

        [Fact]
        public void Gmail_SendsThroughTheSmtpServerWithTheLoginFromSettings()
        {
            var mail = new CGmailSendMail();
            Assert.Equal(string.Empty, mail.SendEmail("s1", "b1", false));
            Assert.Equal(string.Empty, mail.SendEmail("to@localhost", "s2", "b2", false));
            Assert.Equal(string.Empty, mail.SendEmail("from@localhost", "to@localhost", "s3", "<b>b3</b>", true));
            Assert.Equal(string.Empty, mail.SendEmail("from@localhost", "to@localhost", "s4", "b4", "english@localhost", "english", "localhost", 2525, false));
            var mails = Directory.GetFiles(servers.sMailDir, "mail-*.eml").OrderBy(f => f).Select(File.ReadAllText).ToArray();
            Assert.Equal(4, mails.Length);
            Assert.StartsWith("From: english@localhost\nTo: english@localhost\n", mails[0]);
            Assert.Contains("Subject: s1", mails[0]);
            Assert.StartsWith("From: english@localhost\nTo: to@localhost\n", mails[1]);
            Assert.Contains("text/html", mails[2]);
            Assert.StartsWith("From: from@localhost\nTo: to@localhost\n", mails[3]);

            string sError = mail.SendEmail("from@localhost", "to@localhost", "s5", "b5", "english@localhost", "wrong", "localhost", 2525, false);
            Assert.NotEqual(string.Empty, sError);
            Assert.Contains(sError, File.ReadAllText(Path.Combine(CDefine.CommonApplicationData, "Log.txt")));
            Assert.Equal(4, Directory.GetFiles(servers.sMailDir, "mail-*.eml").Length);
        }

        [Fact]
        public void Ftp_UploadsListsDownloadsMakesDirsAndDeletes()
        {
            CComputer.bHookMode = true;
            string sFile = Path.Combine(Setup.TempDir(), "lesson.txt");
            File.WriteAllText(sFile, "lesson");
            var ftp = new CExtraFtp();
            ftp.UploadFile(sFile);
            ftp.MakeDir("Up");
            ftp.UploadFile(sFile, "Up");
            ftp.UploadFile(sFile, "Up/renamed.txt", 0);
            Assert.Equal("lesson", File.ReadAllText(Path.Combine(servers.sFtpDir, "WinManager", "lesson.txt")));
            Assert.Equal(new[] { "lesson.txt", "renamed.txt" }, ftp.GetFileList("Up").Select(Path.GetFileName).OrderBy(n => n));
            string sDest = Path.Combine(Setup.TempDir(), "down.txt");
            Assert.Equal("ok", CExtraFtp.DownloadFile("ftp://english:english@127.0.0.1:2121/Up/renamed.txt", sDest));
            Assert.Equal("lesson", File.ReadAllText(sDest));
            Assert.NotEqual("ok", CExtraFtp.DownloadFile("ftp://english:english@127.0.0.1:2121/Up/none.txt", sDest));
            ftp.DeleteFTP("Up/lesson.txt");
            Assert.Equal(new[] { "renamed.txt" }, ftp.GetFileList("Up").Select(Path.GetFileName));
            ftp.DeleteFTP("Up/renamed.txt");
            Assert.Empty(ftp.GetFileList("Up"));
            Assert.Null(ftp.GetFileList("NoSuchFolder"));
        }
    }
}

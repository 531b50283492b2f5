using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using External;
using External.LocalMachine;
using Xunit;

namespace Tests
{
    // Sound, resolution and capture through the stand-ins in stubs/ (the X screen is 800x600).
    public class DeviceTests
    {
        [DllImport("user32.dll")]
        private static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE1 devMode);

        private readonly string sSoundLog = Path.Combine(Setup.TempDir(), "WinMM.log");

        public DeviceTests()
        {
            Setup.Init();
            Environment.SetEnvironmentVariable("WINMM_LOG", sSoundLog);
        }

        private static void SetUser(string sName, string sValue)
        {
            CDefine.XmlUserSettings.ChangedNodeById("UserSettings", sName, sValue);
        }

        private static Size Mode()
        {
            var dm = new DEVMODE1();
            EnumDisplaySettings(null, -1, ref dm);
            return new Size(dm.dmPelsWidth, dm.dmPelsHeight);
        }

        private string[] Played()
        {
            return File.Exists(sSoundLog) ? File.ReadAllLines(sSoundLog) : new string[0];
        }

        [Fact]
        public void Sound_TakesItsSettings_AndPlaysByTheRules()
        {
            string sSilence = CDefine.sDataPath + @"\Sounds\silence.wav";
            SetUser("SpeechVolume", "Low");
            SetUser("SpeechPeech", "Fast");
            SetUser("Tone", "Man");
            SetUser("Music", "Off");
            CExtraSound.IsFirstTime = true;
            new CExtraSound();
            foreach (var pair in new[] { "SpeechVolume:VeryHigh", "SpeechPeech:Medium", "Tone:Women", "Music:On" })
                SetUser(pair.Split(':')[0], pair.Split(':')[1]);
            Assert.Equal(25, CExtraSound.iVolume);
            Assert.Equal(1, CExtraSound.iRate);
            Assert.Equal(eTone.Man, CExtraSound.tone);
            Assert.False(CExtraSound.Music);
            Assert.True(CExtraSound.Vol);
            Assert.Equal(16, CExtraSound.pVolT.Width);

            CDefine.XmlEnglishSettings.ChangedNodeById("Sounds", "OnUserSuccess", "silence.wav", true);
            CExtraSound.PlaySound("OnUserSuccess");
            CExtraSound.PlaySound("OnUserMistake");
            Assert.Equal(new[] { "131073 " + sSilence }, Played());
            CExtraSound.Music = true;
            CExtraSound.PlaySound("OnUserSuccess");
            Assert.Equal(2, Played().Length);
            CExtraSound.Vol = false;
            CExtraSound.PlaySound("OnUserMistake");
            CExtraSound.Vol = true;
            Assert.Equal(2, Played().Length);
            CExtraSound.PlaySound("NoSuchSound");
            XmlNode sounds = CDefine.XmlEnglishSettings.xmlDoc.DocumentElement["Sounds"];
            sounds.AppendChild(sounds.OwnerDocument.CreateElement("Nested")).AppendChild(sounds.OwnerDocument.CreateElement("File"));
            CExtraSound.PlaySound("Nested");
            Assert.Equal(2, Played().Length);
            Assert.Contains("cant find Sound: NoSuchSound", File.ReadAllText(Path.Combine(CDefine.CommonApplicationData, "Log.txt")));

            CExtraSound.PlayFile("a.wav");
            CExtraSound.PlayFile("b.wav", WSounds.SND_FILENAME);
            WSounds.StopPlay();
            Assert.Equal(new[] { "131073 a.wav", "131072 b.wav", "64 (null)" }, Played().Skip(2));
        }

        [Fact]
        public void ChangeRes_AsksSwitchesAndSwitchesBack()
        {
            var changeRes = new CExtraChangeRes();
            Assert.Equal(new Size(800, 600), Mode());
            var lsSeen = Setup.Answer(DialogResult.No, () => Assert.True(changeRes.CancelRes()));
            Assert.Equal(2, lsSeen.Count);
            Assert.Contains("לא ניתן להפעיל את הלומדה ללא שינוי רזולציה", lsSeen[1]);
            Assert.Equal(new Size(800, 600), Mode());
            Assert.False(CDefine.bGoodResolution);

            Setup.Answer(DialogResult.Yes, () => Assert.False(changeRes.CancelRes()));
            Assert.Equal(new Size(1024, 768), Mode());
            changeRes.ChangeRes();
            Assert.Equal(new Size(800, 600), Mode());

            SetUser("ChengeRes", "ChangeAlwayes");
            try { Assert.Empty(Setup.Answer(DialogResult.No, () => Assert.False(changeRes.CancelRes()))); }
            finally { SetUser("ChengeRes", "AskMe"); }
            Assert.Equal(new Size(1024, 768), Mode());
            changeRes.ChangeRes();
            Assert.Equal(new Size(800, 600), Mode());
        }

        [Fact]
        public void DeskTopCapture_ShowsWhatIsOnTheScreen()
        {
            using (var form = new Form { BackColor = Color.FromArgb(255, 0, 0), StartPosition = FormStartPosition.Manual, Location = new Point(100, 100), Size = new Size(200, 150), TopMost = true })
            {
                form.Show();
                for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(100); }
                Point center = form.PointToScreen(new Point(form.ClientSize.Width / 2, form.ClientSize.Height / 2));
                using (Bitmap bitmap = CDeskTopCapture.Capture())
                {
                    Assert.Equal(Screen.PrimaryScreen.Bounds.Size, bitmap.Size);
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bitmap.GetPixel(center.X, center.Y).ToArgb());
                    string sPng = Path.Combine(Setup.TempDir(), "capture.png");
                    bitmap.Save(sPng, System.Drawing.Imaging.ImageFormat.Png);
                    using (var saved = new Bitmap(sPng)) Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), saved.GetPixel(center.X, center.Y).ToArgb());
                }
            }
        }
    }
}

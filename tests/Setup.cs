using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using External.LocalMachine;

namespace Tests
{
    // Puts the settings templates where CDefine reads them, keeps Form_ErrMsg closed unless a test opens it,
    // and answers the modal windows that a job opens.
    static class Setup
    {
        private static bool bDone;

        public static string Base(string sRelative)
        {
            return Path.Combine(Application.StartupPath, sRelative);
        }

        public static void Init()
        {
            CDefine.bShowErr = false;
            if (bDone) return;
            bDone = true;
            Directory.CreateDirectory(CDefine.CommonApplicationData_App);
            File.Copy(Base("Settings/UserSettings.xml"), Path.Combine(CDefine.CommonApplicationData, "UserSettings.xml"), true);
            File.Copy(Base("Settings/Settings.xml"), Path.Combine(CDefine.CommonApplicationData_App, "Settings.xml"), true);
        }

        /// <summary>
        /// Runs the action and closes every modal window that it opens with the given result; gives back
        /// the texts of those windows (title and controls).
        /// </summary>
        public static List<string> Answer(DialogResult result, Action action)
        {
            var lsSeen = new List<string>();
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    lsSeen.Add(Texts(form));
                    Button button = Buttons(form).FirstOrDefault(b => b.DialogResult == result);
                    if (button != null) button.PerformClick();
                    else form.DialogResult = result;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return lsSeen;
        }

        private static IEnumerable<Button> Buttons(Control control)
        {
            return control.Controls.OfType<Button>().Concat(control.Controls.Cast<Control>().SelectMany(Buttons));
        }

        private static string Texts(Control control)
        {
            // Mono's MessageBox draws its text itself and keeps it in msgbox_text.
            var msgbox_text = control.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (msgbox_text != null) return control.Text + "|" + msgbox_text.GetValue(control);
            return control.Text + "|" + string.Join("|", control.Controls.Cast<Control>().Select(Texts));
        }

        public static string TempDir()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "ext" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            return sDir;
        }
    }
}

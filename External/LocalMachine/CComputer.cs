/*
 * Process and Windows helpers: starting a program, killing a process by name prefix, detecting
 * another running copy of the same executable, and printing a page through a hidden WebBrowser.
 * CancelDuplicate combines duplicate detection with an OK/Cancel prompt, whose text comes from a
 * per-language file chosen by the user's settings. The User_32 class declares display-settings
 * functions from user32.dll along with their flag and result constants.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using External.Utile;
using System.IO;
using System.Drawing.Imaging;
using System.Management;

namespace External.LocalMachine
{
    internal class User_32
    {
        public const int ENUM_CURRENT_SETTINGS = -1;
        public const int CDS_UPDATEREGISTRY = 1;
        public const int CDS_TEST = 2;
        public const int DISP_CHANGE_SUCCESSFUL = 0;
        public const int DISP_CHANGE_RESTART = 1;
        public const int DISP_CHANGE_FAILED = -1;
        [DllImport("user32.dll")]
        public static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE1 devMode);
        [DllImport("user32.dll")]
        public static extern int ChangeDisplaySettings(ref DEVMODE1 devMode, int flags);

    }
    #region CComputer
    public class CComputer
    {
        public static bool bHookMode = false;

        #region public Static Functions
        public static void RunExe(string FileName)
        {
            Process pro = new Process();

            pro.StartInfo.FileName = FileName;
            pro.Start();
        }

        #region Process
        /// <summary>
        /// Matches by name prefix, so "app" also matches "application". Only the first match in
        /// enumeration order is killed; the method returns true after that one kill.
        /// </summary>
        public static bool FindAndKillProcess(string name)
        {

            foreach (Process p in Process.GetProcesses())
            {
                if (p.ProcessName.StartsWith(name))
                {
                    p.Kill();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Treats any other process that runs the same executable file path as a duplicate. Reading
        /// another process's MainModule can throw, for example when access is denied, and such
        /// processes are skipped.
        /// </summary>
        public static bool AmIDuplicate()
        {
            Process[] ps = Process.GetProcesses();
            Process current = Process.GetCurrentProcess();
            foreach (Process p in ps)
            {
                if (!(p.Id.Equals(current.Id)))
                {
                    try
                    {
                        if (current.MainModule.FileName.Equals(p.MainModule.FileName))
                        {
                            return true;
                        }
                    }catch(Exception)
                    {
                    }

                }
            }
            return false;
        }
        #endregion
        
        #endregion
        #region Print
        // Print the Document
        public static void PrintMyPage(string fileName)
        {
            Form_MsgBox.ShowOk("Printing..." + Environment.NewLine + "Please wait..");
            CComputer cp = new CComputer();
            cp.PrintPage( fileName);
        }
        #region not public 

        /// <summary>
        /// Navigation runs asynchronously, so printing happens later, in the DocumentCompleted
        /// handler raised through the calling thread's message loop, and this method returns before
        /// anything is printed.
        /// </summary>
        private void PrintPage(string fileName)
        {
            WebBrowser wb = new WebBrowser();
            wb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(PrintDocument);
            wb.Url = new Uri(fileName);
        }

        private void PrintDocument(object sender,
            WebBrowserDocumentCompletedEventArgs e)
        {
            ((WebBrowser)sender).Print();
            ((WebBrowser)sender).Dispose();
        }


    #endregion

        /// <summary>
        /// Returns true only when another copy is running and the user presses Cancel. The prompt
        /// text is read from Files\AppID-&lt;Lang&gt;.txt under the data path; for example, Lang
        /// "en" gives AppID-en.txt. If that file is missing, ReadFile returns an empty string and
        /// the box is shown with no text.
        /// </summary>
        public static bool CancelDuplicate()
        {
            if (AmIDuplicate())
            {
                string sLang = CDefine.XmlUserSettings.GetValByNode("UserSettings", "Lang");
                var sFilePath = Path.Combine(CDefine.sDataPath, @"Files\AppID-" + sLang + ".txt");
                var sText = CExtraData.ReadFile(sFilePath);
                System.Windows.Forms.DialogResult result = MessageBox.Show(
                    sText, "Runing",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);

                if (result.Equals(DialogResult.Cancel))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
    #endregion
}

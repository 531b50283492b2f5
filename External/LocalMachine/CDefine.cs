/*
 * Holds the program's shared static settings. Every data path comes from StartupPath, and the
 * lesson paths also come from e_AppType, so changing either one moves them all. The three XML
 * settings objects load on first access and stay cached for the life of the process. SendErr
 * likewise reads the user setting once and keeps it.
 */
namespace External.LocalMachine
{
    using External.Utile;
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public enum eAppType { UnKnown, Learn, Trivia, Riddle }
    public enum eSendErr { On, Off }

    public static class CDefine
    {
        public static bool bGoodResolution = false;
        private static eAppType _AppType = eAppType.UnKnown;
        public static bool bShowErr = true;
        private static bool? bSendErr = null;
        public static bool bTrailVersion = false;
        private static _CXML xmlEnglishSettings;
        private static _CXML xmlSettings;
        private static _CXML xmlUserSettings;

        public static string GetCpuId()
        {
            string str = string.Empty;
            // Joins the CPU id from WMI_Processor_Information with the processor count and the
            // lengths of the machine name, user name, OS version string and runtime version,
            // separated by colons; id X on a 4-processor machine named PC1 starts "X:4:3:".
            str = str + WMI_Processor_Information.GetCpuId();
            return (((str + ":" + Environment.ProcessorCount) + ":" + Environment.MachineName.Length) + ":" + Environment.UserName.Length + ":" + Environment.OSVersion.ToString().Length + ":" + Environment.Version.ToString().Length);
        }

        public static string GetPath(string sLevel, string sLesson)
        {
            // With the default app type, levels "2" and "5" give
            // StartupPath\UnKnown\Level2\Lesson5.
            return Path.Combine(StartupPath, e_AppType.ToString() + @"\Level" + sLevel + @"\Lesson" + sLesson);
        }

        public static eAppType e_AppType
        {
            get
            {
                return _AppType;
            }
            set
            {
                _AppType = value;
            }
        }

        public static string CommonApplicationData
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "English");
            }
        }

        public static string CommonApplicationData_App
        {
            get
            {
                return Path.Combine(CommonApplicationData, e_AppType.ToString());
            }
        }

        public static string LessonsStartUpPath
        {
            get
            {
                return Path.Combine(StartupPath, e_AppType.ToString());
            }
        }

        public static bool SendErr
        {
            get
            {
                // Parsed only once; Enum.Parse throws if the stored text is not an eSendErr member
                // name, and any member other than On and Off counts as true.
                if (bSendErr.HasValue.Equals(false))
                {
                    string sSendErr = XmlUserSettings.GetValByNode("UserSettings", "SendAutoErrors");
                    switch ((eSendErr) Enum.Parse(typeof(eSendErr), sSendErr))
                    {
                        case eSendErr.On:
                            bSendErr = true;
                            break;

                        case eSendErr.Off:
                            bSendErr = false;
                            break;

                        default:
                            bSendErr = true;
                            break;
                    }
                }
                return bSendErr.Value;
            }
            set
            {
                // Overrides the cached value for this run only, without writing UserSettings.xml.
                bSendErr = value;
            }
        }

        public static string sDataPath
        {
            get
            {
                return Path.Combine(StartupPath, "GlobalData");
            }
        }

        public static string sPath_BackGrounds
        {
            get
            {
                // These folder paths end in a backslash so callers can append file names directly;
                // sPath_XMLSs sits under GlobalData, while sPath_XMLs sits under the app-type
                // folder.
                return (sDataPath + @"\Pictures\BackGrounds\");
            }
        }

        public static string sPath_Pictures
        {
            get
            {
                return (sDataPath + @"\Pictures\");
            }
        }

        public static string sPath_PicturesPng
        {
            get
            {
                return (sDataPath + @"\Pictures\png\");
            }
        }

        public static string sPath_Tips
        {
            get
            {
                return (sDataPath + @"\Pictures\Tip\");
            }
        }

        public static string sPath_XMLSs
        {
            get
            {
                return (sDataPath + @"\XMLS\");
            }
        }

        public static string sPath_XMLs
        {
            get
            {
                return (LessonsStartUpPath + @"\XML\");
            }
        }

        public static string StartupPath
        {
            get
            {
                // Contains is case-sensitive; a startup path containing Develop sends every
                // derived path to a fixed data folder.
                if (Application.StartupPath.Contains("Develop"))
                {
                    return @"T:\EnglishData";
                }
                return Application.StartupPath;
            }
        }

        public static _CXML XmlEnglishSettings
        {
            get
            {
                if (xmlEnglishSettings == null)
                {
                    xmlEnglishSettings = new _CXML("EnglishSettings.xml");
                }
                return xmlEnglishSettings;
            }
        }

        public static _CXML XmlSettings
        {
            get
            {
                if (xmlSettings == null)
                {
                    // The path is resolved on first access through CommonApplicationData_App, so
                    // e_AppType must be set before then; later changes do not reload it.
                    xmlSettings = new _CXML(Path.Combine(CommonApplicationData_App, "Settings.xml"));
                }
                return xmlSettings;
            }
        }

        public static _CXML XmlUserSettings
        {
            get
            {
                if (xmlUserSettings == null)
                {
                    // User settings sit one level higher and are shared by every app type.
                    xmlUserSettings = new _CXML(Path.Combine(CommonApplicationData, "UserSettings.xml"));
                }
                return xmlUserSettings;
            }
        }
    }
}

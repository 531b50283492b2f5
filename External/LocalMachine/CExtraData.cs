/*
 * Reads and writes whole text files, by default in the system's default encoding, and appends
 * timestamped error entries to Log.txt in the common application data folder. Write failures are
 * caught and logged, and the write method then returns false. Whether an error dialog appears
 * depends on both the global CDefine.bShowErr flag and the caller's flag.
 */
using System;
using System.IO;
using System.Text;

namespace External.LocalMachine
{
    public class CExtraData
    {
        #region public Functions
        public static string ReadFile(string sFileName)
        {

            // A missing file gives an empty string rather than an exception.
            if (!File.Exists(sFileName)) return string.Empty;
            using (var fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read))
            using (var sr = new StreamReader(fs, Encoding.Default))
            {
                return sr.ReadToEnd();
            }
        }

        public static bool WriteFile(string sFileName, string sText)
        {
            return WriteFile(sFileName, sText, false);
        }


        public static bool WriteFile(string FileName, string Text, bool bAppend)
        {
            return WriteFile(FileName,Text,bAppend,Encoding.Default);
        }

        public static bool WriteFile(string FileName, string Text, bool bAppend, Encoding encod)
        {
            try
            {
                // Appending is done by reading the whole existing file and then rewriting
                // everything with FileMode.Create, so each append costs a full read and a full
                // write.
                if (bAppend && File.Exists(FileName))
                {
                    Text = ReadFile(FileName) + Text;
                }
                // ReSharper disable once UseObjectOrCollectionInitializer
                using (var fs = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite))
                using (var sw = new StreamWriter(fs, encod))
                {
                    sw.Write(Text);
                }
            }
            catch (Exception e)
            {

                LogExceptionWriter(e);
                return false;
            }
            return true;
        }

        public static bool LogExceptionWriter(Exception ex)
        {
            return LogExceptionWriter(ex.ToString());
        }

        public static void LogExceptionWriter(Exception e, bool bShowErr)
        {
            LogExceptionWriter(e.ToString(), bShowErr);
 
        }
    
        /// <summary>
        /// Uses the global CDefine.bShowErr as the caller's flag, so the dialog shows whenever that
        /// setting is on.
        /// </summary>
        public static bool LogExceptionWriter(string sLog)
        {
            return LogExceptionWriter(sLog,CDefine.bShowErr);
        }

        /// <summary>
        /// Each entry is a separator line, the local time, a shorter separator and the message. The
        /// result is always true, whether or not the write succeeded. A dialog appears only when
        /// both the global flag and the argument are true.
        /// </summary>
        public static bool LogExceptionWriter(string sLog,bool bShowErr)
        {
            var pathFileName = Path.Combine(CDefine.CommonApplicationData, "Log.txt");
            string sText = "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++";
            sText += Environment.NewLine;
            sText += DateTime.Now;
            sText += Environment.NewLine;
            sText += "- - - - - - - - - - - - - - - - - -";
            sText += Environment.NewLine;
            sText += sLog + Environment.NewLine;
            // Appended directly, not through WriteFile: a log that cannot be written would
            // otherwise be logged again through WriteFile, without end.
            try { File.AppendAllText(pathFileName, sText, Encoding.Default); }
            catch (Exception) { }
            if (CDefine.bShowErr && bShowErr)
            {
                var window = new Form_ErrMsg(sText);
                window.ShowDialog();
            }
            return true;
        }

        #endregion
    }
}

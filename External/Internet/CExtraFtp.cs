using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Collections.Generic;
using External.LocalMachine;
using System.Text;

namespace External.Internet
{
	public class CExtraFtp
	{


        /// <summary>
        /// Uploads into the folder named by the ftpWinManagerServerFolder setting, keeping the
        /// local file name as the remote name.
        /// </summary>
        public void UploadFile(string filename)
        {
            
            this.UploadFile(filename, CDefine.XmlSettings.GetValByNode("Ftp", "ftpWinManagerServerFolder"));
        }



        /// <summary>
		///  Uploads any file format onto the FTP. With the extension also.
		///  Especially Useful for: .gif, .jpg, .htm,.html.asp , media files..(any file)
         ///      File download. ASCII/Binary Both
		/// </summary>
        /// <param name="fileSourcePath">Source Path on your System</param>
        /// <param name="folderDest">Folder name and File name on the FTP</param>

        public void UploadFile(string fileSourcePath , string folderDest)
        {
            // FileInfo supplies both the byte count for ContentLength and the bare Name used for
            // the remote file. Its Length is read before the try, so a missing local file throws
            // to the caller instead of reaching the message box.
            FileInfo ObjFile = new FileInfo(fileSourcePath);

            string sURI = "ftp://" + CDefine.XmlSettings.GetValByNode("Ftp", "ftpServerIP") + "/" + folderDest +
                "/" + ObjFile.Name;

            FtpWebRequest ObjFTP = (FtpWebRequest)FtpWebRequest.Create(new System.Uri(sURI));

            ObjFTP.Credentials = new NetworkCredential(CDefine.XmlSettings.GetValByNode("Ftp", "ftpUserID"),
                CDefine.XmlSettings.GetValByNode("Ftp", "ftpPassword"));
            
            // With KeepAlive off, the control connection is closed after this one request instead
            // of being kept for reuse.
            ObjFTP.KeepAlive = false;

            ObjFTP.Method = WebRequestMethods.Ftp.UploadFile; // "STOR"

            // Binary mode sends the bytes unchanged, which is what lets any file type be uploaded.
            ObjFTP.UseBinary = true;

            ObjFTP.ContentLength = ObjFile.Length;

            
            
            // The file is copied in 2048-byte chunks. For example, a 5000-byte file is sent as
            // 2048, 2048 and 904 bytes, and then Read returns 0 and the loop ends.
            int buffLength = 2048;

            byte[] buff = new byte[buffLength];

            int contentLen;

            FileStream objFilestream = ObjFile.OpenRead();
            try
            {
                // Opening the request stream is where connection and login failures surface, so
                // they land in the catch below.
                Stream stRemote = ObjFTP.GetRequestStream();

                contentLen = objFilestream.Read(buff, 0, buffLength);

                while (contentLen != 0)
                {
                    stRemote.Write(buff, 0, contentLen);

                    contentLen = objFilestream.Read(buff, 0, buffLength);
                }

                // Closing the request stream ends the data transfer, so it must come after the
                // last chunk is written.
                stRemote.Close();

                objFilestream.Close();
            }
            catch (Exception ex)
            {
                // In hook mode no dialog is shown, and the error is dropped silently.
                if (!CComputer.bHookMode)
                {
                    MessageBox.Show(ex.Message, "Upload Error");
                }
            }
        }


        /// <summary>
        /// Unlike the two-argument overload, fileDestPath is the full remote path including the
        /// file name, so the remote name can differ from the local one. The local file is used only
        /// for its length and contents.
        /// </summary>
        public void UploadFile(string fileSourcePath, string fileDestPath , int zero)
        {
            FileInfo ObjFile = new FileInfo(fileSourcePath);

            string sURI = "ftp://" + CDefine.XmlSettings.GetValByNode("Ftp", "ftpServerIP") + "/" + fileDestPath;
            
            FtpWebRequest ObjFTP = (FtpWebRequest)FtpWebRequest.Create(new System.Uri(sURI));

            ObjFTP.Credentials = new NetworkCredential(CDefine.XmlSettings.GetValByNode("Ftp", "ftpUserID"),
                CDefine.XmlSettings.GetValByNode("Ftp", "ftpPassword"));
            
            ObjFTP.KeepAlive = false;

            ObjFTP.Method = WebRequestMethods.Ftp.UploadFile; // "STOR"

            ObjFTP.UseBinary = true;

            ObjFTP.ContentLength = ObjFile.Length;

            int buffLength = 2048;

            byte[] buff = new byte[buffLength];

            int contentLen;

            // The local stream is opened before the try, so an unreadable source file throws to
            // the caller.
            FileStream objFilestream = ObjFile.OpenRead();
            try
            {
                Stream stRemote = ObjFTP.GetRequestStream();

                contentLen = objFilestream.Read(buff, 0, buffLength);

                while (contentLen != 0)
                {
                    stRemote.Write(buff, 0, contentLen);

                    contentLen = objFilestream.Read(buff, 0, buffLength);
                }

                stRemote.Close();

                objFilestream.Close();
            }
            catch (Exception ex)
            {
                if (!CComputer.bHookMode)
                {
                    MessageBox.Show(ex.Message, "Upload Error");
                }
            }
        }
      

        /// <summary>
        /// Download File from FTP to File System
        /// </summary>
        /// <param name="Source">FTP Source File + folder</param>
        /// <param name="Dest">File System Dest Path and destination file name</param>
        /// <returns></returns>


        public static string DownloadFile(string Source, string Dest)
        {
            // Source must be a complete URI, because no server address or credentials from the
            // settings are added here. Unlike the other methods, this one is static and never
            // shows a dialog.
            try
            {
                System.Net.WebClient Client = new System.Net.WebClient();

                Client.DownloadFile(Source, Dest);
               
            }
            catch (Exception ex)
            {
                // The full exception text, not just the message, is what the caller receives.
                return ex.ToString();
            }

            // Callers detect success by comparing the result to the literal "ok".
            return "ok";

        }
        /// <summary>
        /// Makes a Dir at the FTP server
        /// </summary>
        /// <param name="dirName">New dir name Only</param>
        public void MakeDir(string dirName)
        {
            try
            {
                FtpWebRequest reqFTP;

                    reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + CDefine.XmlSettings.GetValByNode("Ftp", "ftpServerIP") + "/" + dirName));
                reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;

                    reqFTP.UseBinary = true;

                    reqFTP.Credentials = new NetworkCredential(CDefine.XmlSettings.GetValByNode("Ftp", "ftpUserID"), CDefine.XmlSettings.GetValByNode("Ftp", "ftpPassword"));

                // GetResponse is what actually sends the make-directory command, and an FTP error
                // reply is raised here as an exception.
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

                using (Stream ftpStream = response.GetResponseStream())
                {
                    ftpStream.Close();
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                if (!CComputer.bHookMode)
                {
                    MessageBox.Show(ex.Message);
                }
                
            }
        }

        #region Delete File

        /// <summary>
        /// Deleting File on the FTP
        /// </summary>
        /// <param name="fileName">RemoteFilePath + filename of the file on the FTP which u want to Delete</param>
        
        public void DeleteFTP(string fileName) // input parameter is File name with complete path
        {
            try    
            {

                // fileName must carry its full path below the server root, for example
                // "docs/a.gif".
                string sURL = "ftp://" + CDefine.XmlSettings.GetValByNode("Ftp", "ftpServerIP") + "/" + fileName;


                FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(new Uri(sURL));
                ftp.Credentials = new NetworkCredential(CDefine.XmlSettings.GetValByNode("Ftp", "ftpUserID"),
                    CDefine.XmlSettings.GetValByNode("Ftp", "ftpPassword"));
                ftp.KeepAlive = false;
                ftp.Method = WebRequestMethods.Ftp.DeleteFile;

                string result = string.Empty;

                // The delete command is sent when the response is requested, and a refusal from
                // the server becomes an exception that reaches the catch below.
                FtpWebResponse response = (FtpWebResponse)ftp.GetResponse();

                using (Stream datastream = response.GetResponseStream())
                using (StreamReader sr = new StreamReader(datastream))
                {
                    result = sr.ReadToEnd();
                }
                response.Close();

            }
            catch (Exception ex)
            {
                if (!CComputer.bHookMode)
                {
                    MessageBox.Show(ex.Message, "FTP 2.0 Delete");
                }
            }

                              
        }




        #endregion
        #region "[ByLoc] get files list from FTP  "
        /// <summary>
        /// ByLoc 
        /// </summary>
        /// <param name="folder">folder from clicf:Win_manager</param>
        /// <returns></returns>
        public string[] GetFileList(string folder)
        {
            // Names are gathered into one newline-separated string and then split, which is how
            // the method tells an empty listing apart from a non-empty one.
            StringBuilder result = new StringBuilder();
            try
            {
                FtpWebRequest reqFTP;
                // The trailing slash makes the URI name the folder itself, so the server lists its
                // contents.
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + CDefine.XmlSettings.GetValByNode("Ftp", "ftpServerIP") + "/" + folder +"/"));
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(CDefine.XmlSettings.GetValByNode("Ftp", "ftpUserID"),
                    CDefine.XmlSettings.GetValByNode("Ftp", "ftpPassword"));
                // ListDirectory asks for bare names only, one per line, with no sizes or dates.
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                WebResponse response = reqFTP.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());

                string line = reader.ReadLine();
                while (line != null)
                {
                        result.Append(line);
                        result.Append("\n");
                    line = reader.ReadLine();
                    
                }
                // Example: the lines "a.gif" and "b.jpg" build "a.gif\nb.jpg\n". Dropping the last
                // '\n' lets Split return exactly two entries, with no trailing empty string.
                if (result.Length > 0) result.Remove(result.ToString().LastIndexOf('\n'), 1); //remove the last line break
                reader.Close();
                response.Close();

                // An empty folder returns a zero-length array, not null, so callers can tell it
                // apart from a failure.
                if (result.Length == 0) return new string[0]; //an empty folder
                return result.ToString().Split('\n');

            }
            catch (Exception ex)
            {
                if (!CComputer.bHookMode)
                {
                    MessageBox.Show(ex.Message);
                }
                // Null signals that the listing failed, as opposed to the empty array returned for
                // an empty folder.
                return null;
            }
        }

        #endregion

    }
}

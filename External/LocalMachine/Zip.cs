/*
 * Packs a folder tree into one archive written inside that same folder, and extracts an archive
 * into an output folder, with an optional password. Entry names are the file paths with everything
 * up to and including the parent folder removed, so the archive keeps the folder's own name as its
 * top level. Extraction skips directory entries, entries whose names contain ".ini", and entries
 * that would resolve outside the output folder.
 */
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace External.LocalMachine
{
    #region Zip
    public static class Zip
    {
        #region Zip
        /// <summary>
        /// זיפ קובץ
        /// </summary>
        /// <param name="inputFolderPath">Folder</param>
        /// <param name="outputPathAndFile">New File</param>
        public static void ZipFiles(string inputFolderPath, string outputPathAndFile, string password)
        {
            // The file list is built before the archive file is created, and an archive of the
            // same name left by an earlier run is taken out of it, so the archive never lists
            // itself, even though it is written inside the folder.
            var names = GenerateFileList(inputFolderPath); //generate file list
            names.Remove(Path.Combine(inputFolderPath, outputPathAndFile));
            // For example, with "C:\Data\Lesson" the parent "C:\Data" has 7 characters; the added
            // 1 makes 8, so "C:\Data\Lesson\a.txt" becomes the entry "Lesson\a.txt".
            int trimLength = Directory.GetParent(inputFolderPath).ToString().Length;
            trimLength++; //remove '\'
            string outPath = inputFolderPath + "\\" + outputPathAndFile;

            //create FileStream for create zip file
            ZipOutputStream zipStream =
                new ZipOutputStream(File.Create(outPath));

            if (password != null && password != string.Empty)
                zipStream.Password = password;

            // Level 9 is the strongest compression SharpZipLib offers.
            zipStream.SetLevel(9);
            foreach (string fil in names) // create zip stream from a file
            {
                ZipEntry ZipEntry = new ZipEntry(fil.Remove(0, trimLength));
                zipStream.PutNextEntry(ZipEntry);

                // Entries for empty folders end in '/'; they are added with no data, which keeps
                // the folder in the archive.
                if (!fil.EndsWith("/"))
                // if a file ends with '/' it's a directory //folders shouldnt be entered!!
                {
                    var fileStreamIn = File.OpenRead(fil);
                    // Each file is read into one buffer the size of the whole file, so memory use
                    // grows with the largest file.
                    var buffer = new byte[fileStreamIn.Length];
                    fileStreamIn.Read(buffer, 0, buffer.Length);
                    fileStreamIn.Close();
                    zipStream.Write(buffer, 0, buffer.Length);  //archived into zips
                }
            }
            zipStream.Finish();
            zipStream.Close();
        }
        /// <summary>
        /// כל הקבצים שנמצאים בקובץ הנוכחי
        /// </summary>
        /// <param name="Dir"></param>
        /// <returns></returns>
        static ArrayList GenerateFileList(string Dir)
        {
            ArrayList fils = new ArrayList();
            bool Empty = true;
            foreach (string file in Directory.GetFiles(Dir)) // add the files in the directory
            {
                fils.Add(file);
                Empty = false;
            }

            if (Empty)
            {
                if (Directory.GetDirectories(Dir).Length == 0)
                // if directory is completely empty, add it
                {
                    fils.Add(Dir + "/");
                }
            }

            foreach (string dirs in Directory.GetDirectories(Dir))
            // recursive
            {
                foreach (object obj in GenerateFileList(dirs))
                {
                    fils.Add(obj);
                }
            }
            return fils; // return file list
        }

        #endregion

        #region UnZip
        public static void UnZipFiles(string zipPathAndFile, string outputFolder, string password,
            bool deleteZipFile)
        {
            // GetNextEntry moves the stream to each entry in turn; Read then returns that entry's
            // bytes until it returns 0 at the entry's end.
            ZipInputStream s = new ZipInputStream(File.OpenRead(zipPathAndFile));
            if (password != null && password != string.Empty) s.Password = password;
            ZipEntry theEntry;
            string sFileName = string.Empty;
            while ((theEntry = s.GetNextEntry()) != null)
            {

                string directoryName = outputFolder;
                sFileName = Path.GetFileName(theEntry.Name);
                //create directory
                if (directoryName != "")
                {
                    Directory.CreateDirectory(directoryName);
                }

                // Entries that are only directories have an empty file name and are skipped;
                // folders are created instead from each file's path.
                if (sFileName != string.Empty)
                {
                    if (theEntry.Name.IndexOf(".ini") < 0)
                    {

                        string fullPath = directoryName + "\\" + theEntry.Name;
                        // Removes a space that directly follows a backslash, for example "out\
                        // a.txt" becomes "out\a.txt".
                        fullPath = fullPath.Replace("\\ ", "\\");
                        // Entries whose resolved path falls outside the output folder are skipped
                        // without writing anything.
                        if (!IsInsideFolder(directoryName, fullPath)) continue;
                        string fullDirPath = Path.GetDirectoryName(fullPath);
                        if (!Directory.Exists(fullDirPath)) Directory.CreateDirectory(fullDirPath);
                        FileStream stream = File.Create(fullPath);
                        int size = 2048;
                        var data = new byte[2048];

                        #region while

                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                stream.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        #endregion

                        stream.Close();
                    }
                }
            }
            s.Close();
            // The archive is deleted only after its stream has been closed.
            if (deleteZipFile) File.Delete(zipPathAndFile);
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // The trailing separator makes sure a sibling folder whose name only begins with the
            // same text, such as "out2" beside "out", does not count as inside. The check ignores
            // case, as Windows paths do.
            string basePath = Path.GetFullPath(folder + "\\");
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
    #endregion
}

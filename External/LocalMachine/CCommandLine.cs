/*
 * Runs an external program with no window and returns what it wrote to standard output; by default
 * it waits for the program to finish.
 */
namespace External.LocalMachine
{
    using External.Utile;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class CCommandLine
    {
        public static string RunCommand(string command, string Arguments)
        {
            return RunCommand(command, Arguments, true);
        }

        public static string RunCommand(string command, string Arguments, bool bWaitForExit)
        {
            string sOutput = string.Empty;
            try
            {
                Process process = new Process
                {
                    StartInfo = {
                        CreateNoWindow = true,
                        FileName = command,
                        Arguments = Arguments,
                        RedirectStandardOutput = true,
                        UseShellExecute = false
                    }
                };
                process.Start();
                if (!bWaitForExit)
                {
                    // Without waiting, the empty string comes back at once; the redirected output
                    // is still read, and dropped, so a child that fills the pipe is not blocked.
                    process.BeginOutputReadLine();
                    return sOutput;
                }
                // Output is read to the end before WaitForExit, so a child that fills the pipe
                // cannot leave both processes blocked.
                sOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            catch (Exception)
            {
                // Any failure, such as a program that cannot be started, shows a fixed message and
                // returns whatever was read so far, normally the empty string.
                MessageBox.Show(" ERROR  674557 !");
            }
            return sOutput;
        }
    }
}

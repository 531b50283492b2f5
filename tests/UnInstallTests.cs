/*
 * Tests that UnInstall.exe, run under mono from a folder three levels below a temporary course
 * folder, deletes that course folder only when the user confirms. The test copies the executable
 * and its libraries into that folder and starts it. It then drives the program's windows through
 * xdotool: Click polls window titles through Tool and clicks the first exact match. The Yes or No
 * answer decides which windows come next and whether the course folder must still exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    public class UnInstallTests
    {
        // Runs UnInstall.exe as a user does, from <tmp>/Course/a/b/c, and answers its windows with xdotool.
        private static string Tool(string sArgs)
        {
            // Output is read to the end before WaitForExit, so each call returns only after
            // xdotool finishes; Trim drops the trailing newline so ids and titles compare exactly.
            var p = Process.Start(new ProcessStartInfo("xdotool", sArgs) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string sOut = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return sOut.Trim();
        }

        private static void Click(string sWindowName)
        {
            string sId = string.Empty;
            // Polls up to 100 times at 200 ms (about 20 seconds), since the window may not exist
            // yet; each pass asks for the title of every listed window.
            for (int i = 0; i < 100 && sId == string.Empty; i++)
            {
                Thread.Sleep(200);
                sId = Tool("search --name .").Split('\n').FirstOrDefault(w => w != string.Empty && Tool("getwindowname " + w) == sWindowName) ?? string.Empty;
            }
            // Fails when no window with that exact title appeared in time.
            Assert.NotEqual(string.Empty, sId);
            Tool("mousemove --window " + sId + " 5 5 click 1");
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Uninstall_DeletesTheTreeThreeFoldersUp_OnlyWhenConfirmed(bool bConfirm)
        {
            // The Guid suffix gives each theory case its own folder.
            string sCourse = Path.Combine(Path.GetTempPath(), "Course" + Guid.NewGuid().ToString("N"));
            string sExeDir = Path.Combine(sCourse, "a", "b", "c");
            Directory.CreateDirectory(sExeDir);
            foreach (string sFile in new[] { "UnInstall.exe", "System.Resources.Extensions.dll", "System.Memory.dll", "System.Buffers.dll", "System.Runtime.CompilerServices.Unsafe.dll", "System.Numerics.Vectors.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sFile), Path.Combine(sExeDir, sFile));
            File.WriteAllText(Path.Combine(sCourse, "lesson.txt"), "x");
            var app = Process.Start(new ProcessStartInfo("mono", Path.Combine(sExeDir, "UnInstall.exe")) { UseShellExecute = false });
            try
            {
                Click("הסר התקנה");
                Click(bConfirm ? "Yes" : "No");
                if (bConfirm)
                    Click("OK");
                else
                {
                    Click("יציאה");
                    Assert.True(app.WaitForExit(20000));
                }
                // Confirming must remove the course folder three levels above the executable,
                // lesson.txt included; refusing must leave both.
                Assert.Equal(!bConfirm, Directory.Exists(sCourse));
                Assert.Equal(!bConfirm, File.Exists(Path.Combine(sCourse, "lesson.txt")));
            }
            finally
            {
                // Runs even when an assertion fails, so no process or folder outlives the test.
                if (!app.HasExited) app.Kill();
                if (Directory.Exists(sCourse)) Directory.Delete(sCourse, true);
            }
        }
    }
}

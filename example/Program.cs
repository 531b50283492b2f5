using System;
using System.IO;
using System.Windows.Forms;
using External;

namespace Example
{
    static class Program
    {
        // Opens the help window on the RTF file named on the command line, titled with its name.
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new Form_HelpText(args[0], Path.GetFileNameWithoutExtension(args[0]), Form_HelpText.eTextType.RtfFileName, FormWindowState.Normal));
        }
    }
}

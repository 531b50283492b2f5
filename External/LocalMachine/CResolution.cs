/*
 * Switches the primary display to a given width and height through User_32: reads the current
 * mode, sets the new size in it, tests the mode with CDS_TEST and applies it with
 * CDS_UPDATEREGISTRY. DEVMODE1 is the Win32 DEVMODE structure that those calls fill and read.
 */
using System.Runtime.InteropServices;

namespace External.LocalMachine
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DEVMODE1
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        public short dmSize;
        public short dmDriverExtra;
        public int dmFields;
        public short dmOrientation;
        public short dmPaperSize;
        public short dmPaperLength;
        public short dmPaperWidth;
        public short dmScale;
        public short dmCopies;
        public short dmDefaultSource;
        public short dmPrintQuality;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmLogPixels;
        public short dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }

    public class CResolution
    {
        public CResolution(int iWidth, int iHeight)
        {
            DEVMODE1 dm = new DEVMODE1();
            dm.dmDeviceName = new string(new char[32]);
            dm.dmFormName = new string(new char[32]);
            dm.dmSize = (short)Marshal.SizeOf(dm);

            if (User_32.EnumDisplaySettings(null, User_32.ENUM_CURRENT_SETTINGS, ref dm) != 0)
            {
                dm.dmPelsWidth = iWidth;
                dm.dmPelsHeight = iHeight;
                // The mode is applied only when the test says the display can take it.
                if (User_32.ChangeDisplaySettings(ref dm, User_32.CDS_TEST) != User_32.DISP_CHANGE_FAILED)
                {
                    User_32.ChangeDisplaySettings(ref dm, User_32.CDS_UPDATEREGISTRY);
                }
            }
        }
    }
}

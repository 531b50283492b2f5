/*
 * Wraps the winmm PlaySound call: Play passes a file name with caller-chosen flags, and StopPlay
 * passes a null name with SND_PURGE.
 */
using System.Runtime.InteropServices;

namespace External
{
    public class WSounds
    {
        [DllImport("WinMM.dll")]
        public static extern bool PlaySound(string fname, int Mod, int flag);

        public static int 
        SND_ASYNC = 0x0001,
        SND_FILENAME = 0X00020000,
        SND_PURGE = 0x0040;

        public static void Play(string fname, int SoundFlags)
        {
            PlaySound(fname, 0, SoundFlags);
        }

        public static void StopPlay() 
        {
            PlaySound(null, 0, SND_PURGE);
        }
    }
}

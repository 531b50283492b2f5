/*
 * Each getter reads one node under "UserSettings" in the user settings XML and converts it with
 * Enum.Parse, which is case-sensitive here and accepts a member name or a number, so "2" gives
 * eTone.Man. A null value or an unknown name throws, and nothing in these methods catches it, so
 * callers such as CExtraSound's constructor receive the exception.
 */
using System;
using External.LocalMachine;

namespace External
{
    public delegate void UserSelect_TxtToSpeech(string sTxt);

    public enum eSpeechVol { VeryHigh, High, Medium, Low, VeryLow }
    public enum eSpeechPeech { VeryFast, Fast, Medium, Slow, VerySlow }
    public enum eVol { On, Off }
    public enum eMusic { On, Off }
    public enum eTone { Man = 2, Women = 1 }

    public class CSounsSettings
    {
        public static eSpeechVol GetSpeechVol()
        {
            string sVol = CDefine.XmlUserSettings.GetValByNode("UserSettings", "SpeechVolume");
            return (eSpeechVol)Enum.Parse(typeof(eSpeechVol), sVol);
        }

        public static eSpeechPeech GetSpeechPeech()
        {
            string sPeech = CDefine.XmlUserSettings.GetValByNode("UserSettings", "SpeechPeech");
            return (eSpeechPeech)Enum.Parse(typeof(eSpeechPeech), sPeech);
        }

        public static eVol GetVolState()
        {
            string sVol = CDefine.XmlUserSettings.GetValByNode("UserSettings", "Volume");
            return (eVol)Enum.Parse(typeof(eVol), sVol);

        }

        public static eTone GetTone()
        {
            string sTone = CDefine.XmlUserSettings.GetValByNode("UserSettings", "Tone");
            return (eTone)Enum.Parse(typeof(eTone), sTone);

        }

        public static eMusic GetMusicState()
        {
            string sMusic = CDefine.XmlUserSettings.GetValByNode("UserSettings", "Music");
            return (eMusic)Enum.Parse(typeof(eMusic), sMusic);

        }
    }
}

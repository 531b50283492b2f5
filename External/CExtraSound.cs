/*
 * Gates and plays the program's sound effects using process-wide static state. The first
 * instance's constructor reads the user settings through CSounsSettings into the music and volume
 * switches, a speech volume of 0 to 100, a speech rate of -2 to 2, and the tone; later instances
 * change nothing. PlaySound stops when volume is off, or when music is off and the name is not a
 * forced one. Otherwise it resolves the name to a file under the Sounds folder and passes an
 * existing file to WSounds for asynchronous playback.
 */
using System;
using Microsoft.Win32;
using System.Media;
using System.IO;
using System.Drawing;
using System.Collections.Specialized;
using External.LocalMachine;

namespace External
{
    public class CExtraSound
    {
        /******paramters*************/
        public static Bitmap pVolT = new Bitmap(CDefine.sPath_PicturesPng + "volT.png");
        /// <summary>
        /// Both bitmaps load during static initialization, so a missing image file makes the Bitmap
        /// constructor throw and leaves the whole class unusable.
        /// </summary>
        public static Bitmap pVolF = new Bitmap(CDefine.sPath_PicturesPng + "volF.png");
        private static bool bVol = true;
        /// <summary>
        /// This stays false until the constructor reads settings, so before any instance exists
        /// only forced sounds get past PlaySound.
        /// </summary>
        private static bool bMusic = false;
        public static int iRate = 0;
        public static int iVolume = 100;
        public static bool IsFirstTime = true;
        //content only force sounds
        private static StringCollection scForcePlaySound = new StringCollection();
        public static eTone tone = eTone.Women;
        /*****methods***********/
        public CExtraSound()
        {
            // This static guard means settings are read once per process, and later edits to the
            // settings file are not picked up by new instances.
            if (IsFirstTime)
            {
                //add force sounds
                scForcePlaySound.Add("Form_SelectApp_Load");
                scForcePlaySound.Add("OnUserMistake");
                //match music var
                switch (CSounsSettings.GetMusicState())
                {
                    case eMusic.On:
                        bMusic = true;
                        break;
                    case eMusic.Off:
                        bMusic = false;
                        break;
                    default:
                        bMusic = true;
                        break;
                }
                //match int var
                switch (CSounsSettings.GetSpeechVol().ToString())
                {
                    // The enum is matched by name, so a numeric setting such as "7" parses without
                    // error to an undefined value named "7", falls to default and gives full
                    // volume.
                    case "VeryHigh":
                        iVolume = 100;
                        break;
                    case "High":
                        iVolume = 75;
                        break;
                    case "Medium":
                        iVolume = 50;
                        break;
                    case "Low":
                        iVolume = 25;
                        break;
                    case "VeryLow":
                        iVolume = 0;
                        break;
                    default:
                        iVolume = 100;
                        break;
                }
                switch (CSounsSettings.GetSpeechPeech().ToString())
                {
                    case "VeryFast":
                        iRate = 2;
                        break;
                    case "Fast":
                        iRate = 1;
                        break;
                    case "Medium":
                        iRate = 0;
                        break;
                    case "Slow":
                        iRate = -1;
                        break;
                    case "VerySlow":
                        iRate = -2;
                        break;
                    default:
                        iRate = 0;
                        break;
                }
                //match var Vol
                switch (CSounsSettings.GetVolState().ToString())
                {
                    case "On":
                        bVol = true;
                        break;
                    case "Off":
                        bVol = false;
                        break;
                    default:
                        bVol = true;
                        break;
                }
                // There is no default branch, so an undefined numeric tone keeps the current
                // value, which is Women unless set earlier.
                switch (CSounsSettings.GetTone().ToString())
                {
                    case "Man":
                        tone = eTone.Man;
                        break;
                    case "Women":
                        tone = eTone.Women;
                        break;
                }
                //now is no first time
                IsFirstTime = false;
            }

        }

        /// <summary>
        /// Each gate returns silently, so callers cannot tell whether anything played; forced names
        /// skip only the music check, not the volume check.
        /// </summary>
        public static void PlaySound(string sSoundName)
        {
            //first of all, check that we have vol  
            if (!bVol)
                return;
            //second, check for Music ( play it only in music mode or if sound is force )
            if (!bMusic && !scForcePlaySound.Contains(sSoundName))
                return;
            //now we understand we need to play this sound, but first we need to get the sound path of this sound
            string sPath;
            sPath = GetSoundFullName(sSoundName);
            // 3th, check that we have path from XML
            if (sPath == null || sPath.Equals(string.Empty))
                return;
            //4,  check that we have this sound file
            if (!File.Exists(sPath))
            {
                return;
            }
            else
                //5, play it
                PlayFile(sPath);
        }

        public static string GetSoundFullName(string sSoundName)
        {
            // The node holds a name relative to the Sounds folder, so "click.wav" becomes
            // sDataPath + "\Sounds\click.wav". A miss is logged and the null or empty value is
            // returned as it is, which PlaySound treats as nothing to play.
            string sPath = CDefine.XmlEnglishSettings.GetValByNode("Sounds", sSoundName);
            if (sPath == null || sPath.Equals(String.Empty))
            {
                CExtraData.LogExceptionWriter("cant find Sound: " + sSoundName, false);
            }
            else
            {
                sPath = CDefine.sDataPath + @"\Sounds\" + sPath;
            }
            return sPath;


        }

        public static void PlayFile(string sFilePath)
        {
            // SND_FILENAME marks the string as a file path, and SND_ASYNC makes the call return at
            // once instead of waiting for the sound to end.
            WSounds.Play(sFilePath, WSounds.SND_FILENAME | WSounds.SND_ASYNC);
        }
        public static void PlayFile(string sFilePath, int iFlags)
        {
            WSounds.Play(sFilePath, iFlags);
        }
        public static bool Vol
        {
            // The setters change only the in-memory flag; nothing here saves it, but the next
            // PlaySound call obeys it.
            set
            {
                bVol = value;
            }
            get
            {
                return bVol;
            }
        }
        public static bool Music
        {
            set
            {
                bMusic = value;
            }
            get
            {
                return bMusic;
            }
        }

    }
}

/*
 * Static helpers for repeated substring search, string repetition, two-sided padding, copying
 * between string arrays and StringCollection, and turning RTF into plain text; they share no
 * state.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace External.Utile
{
    public static class CExtraString
    {
        public static int IndexOf(int iNumOfIndex, string sValue, string sText)
        {
            // Every requested index costs two more searches, and each hit skips 11 characters (the
            // length of "highlightX "); with iNumOfIndex 1 the result is 11 past the start of the
            // third match.
            iNumOfIndex = iNumOfIndex * 2;
            int iIndex = sText.IndexOf(sValue) + "highlightX ".Length;
            while (iNumOfIndex > 0)
            {
                iIndex = sText.IndexOf(sValue, iIndex) + "highlightX ".Length;
                iNumOfIndex--;
            }
            return iIndex;
        }

        public static string GetNumOfValue(string sValue, int iNum) 
        {
            string sReturn = String.Empty;
            for (int i = 0; i < iNum; i++)
            {
                sReturn += sValue;
            }
            return sReturn;
        }

        public static string Append(string sValue, string sFill, int iLength)
        {
            string sReturn = sValue;
            // Fill goes on the left, then on the right if still short: "ab" with "*" and length 5
            // gives "**ab*"; a value already that long is returned unchanged.
            while(sReturn.Length < iLength)
            {
                sReturn = sFill + sReturn;
                if (sReturn.Length < iLength)
                {
                    sReturn += sFill;
                }
            }
            return sReturn;
        }

        public static void Copy(string[] source, StringCollection dest, bool clear)
        {
            // A null source returns before any clearing, so dest keeps its items.
            if (source == null) return;
            if (clear) dest.Clear();
            foreach (string s in source)
            {
                dest.Add(s);
            }            
        }

        public static void Copy(StringCollection source, out string[] dest)
        {
            dest = new string[source.Count];
            for (int i = 0; i < source.Count; i++)
            {
                dest[i] = source[i];
            }
        }

        public static string Rtf2Txt(string sRtf)
        {
            using (RichTextBox rtb = new RichTextBox())
            {
                rtb.Rtf = sRtf;
                return rtb.Text;
            }
        }
    }
}

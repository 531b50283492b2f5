/*
 * Static tests of a string against list box items or a string array, plus a three-way reading of a
 * flag embedded in HTML text. Items are compared through ToString, and each test stops at the
 * first match.
 */
using System;
using System.Windows.Forms;

namespace External.Utile
{
    public class CStringHelper
    {
        public static bool IsEndWith(string sFile, CheckedListBox.ObjectCollection objectCollection)
        {
            foreach (object o in objectCollection)
            {
                // EndsWith with a string argument compares with the current culture, while the
                // IsContain overloads use exact ordinal Equals.
                if (sFile.EndsWith(o.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsContain(string str, CheckedListBox.ObjectCollection objectCollection)
        {
            foreach (object o in objectCollection)
            {
                if (str.Equals(o.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsEndWith(string sFile, ListBox.ObjectCollection objectCollection)
        {
            foreach (object o in objectCollection)
            {
                if (sFile.EndsWith(o.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsContain(string[] sNames, string p)
        {
            foreach (string s in sNames)
            {
                if (s.Equals(p))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool? BoolParseHtml(string sHtml)
        {
            // "-true-" is checked first, so text holding both markers gives true; text with
            // neither gives null.
            if (sHtml.Contains("-true-"))
            {
                return true;
            }
            else if (sHtml.Contains("-false-"))
            {
                return false;
            }
            return null;
        }
    }
}

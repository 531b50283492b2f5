/*
 * Reading-direction and language enums plus a plain settings holder for a message box; fields
 * default to empty text and caption, an OK button, right-to-left and Hebrew.
 */
using System;
using System.Windows.Forms;

namespace External.Utile
{
    public enum eReadDirection { RTL, CENTER, LTR };
    public enum eLanguage { UnKnown, Hebrew, English };

    public class CMsgBox
    {
        public string text = String.Empty;
        public string caption = String.Empty;
        public MessageBoxButtons buttons = MessageBoxButtons.OK;
        public eReadDirection direction = eReadDirection.RTL;
        public eLanguage eLang = eLanguage.Hebrew;

        public CMsgBox()
        {  }

        /// <summary>
        /// Each constructor overwrites only the fields it takes; none sets direction, which stays
        /// RTL unless assigned afterwards.
        /// </summary>
        public CMsgBox(string text, eLanguage eLang)
        {
            this.text = text;
            this.eLang = eLang;
        }

        public CMsgBox(string caption, string text, eLanguage eLang)
        {
            this.caption = caption;
            this.text = text;
            this.eLang = eLang;
        }

        public CMsgBox(string caption, string text, MessageBoxButtons buttons, eLanguage eLang)
        {
            this.caption = caption;
            this.text = text;
            this.buttons = buttons;
            this.eLang = eLang;
        }
    }
}

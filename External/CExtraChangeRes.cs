/*
 * Records the primary screen size at construction, then decides at startup whether to switch the
 * resolution, using the user's "ChengeRes" setting and, for AskMe, a yes/no prompt.
 */
namespace External
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using External.LocalMachine;
    using External.Utile;

    public class CExtraChangeRes
    {
        private Screen FirstScreen;
        private int OldHeight;
        private int OldWidth;

        public CExtraChangeRes()
        {
            this.FirstScreen = Screen.PrimaryScreen;
            this.OldHeight = this.FirstScreen.Bounds.Height;
            this.OldWidth = this.FirstScreen.Bounds.Width;
        }

        public void ChangeRes()
        {
            // Builds a CResolution from the width and height captured in the constructor.
            new CResolution(this.OldWidth, this.OldHeight);
        }

        /// <summary>
        /// Returns true only when the user declines the prompt and the screen is smaller than 1024
        /// by 768; every other path returns false.
        /// </summary>
        public bool CancelRes()
        {
            // Sets bGoodResolution for a screen of at least 1024 by 768; nothing here resets it to
            // false.
            if ((this.OldHeight >= 768) && (this.OldWidth >= 1024))
            {
                CDefine.bGoodResolution = true;
            }
            // A screen of exactly 1024 by 768 returns here without reading the setting.
            if ((this.OldHeight == 768) && (this.OldWidth == 1024))
            {
                return false;
            }
            string sChangeRes = CDefine.XmlUserSettings.GetValByNode("UserSettings", "ChengeRes");
            // A value that matches neither case falls through to return false.
            switch (sChangeRes)
            {
                case "AskMe":
                    string sMessage = "רזולוצית המסך המומלצת הינה 1024*768" + Environment.NewLine + "להפעלת רזולוציה מומלצת לחץ : אישור";
                    if (Form_MsgBox.ShowYesNo(sMessage, "שינוי רזולוצית מסך").Equals(DialogResult.Yes))
                    {
                        new CResolution(1024, 768);
                        return false;
                    }
                    if ((this.OldHeight < 768) || (this.OldWidth < 1024))
                    {
                        Form_MsgBox.ShowOk("לא ניתן להפעיל את הלומדה ללא שינוי רזולציה", "שינוי רזולוצית מסך");
                        return true;
                    }
                    break;

                case "ChangeAlwayes":
                    new CResolution(1024, 768);
                    break;
            }
            return false;
        }
    }
}

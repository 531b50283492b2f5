/*
 * Shows a help page in one of two viewers that cover almost the same area: a read-only rich text
 * box holding RTF text or an RTF file's contents, or a web browser navigated to an HTML file.
 * Construction runs the designer setup first and then Init, which sets the window state, fills the
 * chosen viewer and sets the heading. A left click in the rich text box passes the caret position
 * to TranslateTry, which can pick out the clicked word and raise a static event whose subscribers
 * are shared by every instance of the form.
 */
using System;
using System.Windows.Forms;
using External.LocalMachine;
using System.IO;

namespace External
{
    public partial class Form_HelpText : Form
    {
        /// <summary>
        /// Add and remove are synchronized, so two callers subscribing at the same time cannot drop
        /// each other's handler from the shared static delegate.
        /// </summary>
        public static event UserSelect_TxtToSpeech evUserSelect_TxtToSpeech
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { _evUserSelect_TxtToSpeech += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { _evUserSelect_TxtToSpeech -= value; }
        }
        private static UserSelect_TxtToSpeech _evUserSelect_TxtToSpeech;

        /// <summary>
        /// Removes every subscriber at once. Because the field is static, handlers otherwise stay
        /// attached after any single form closes.
        /// </summary>
        public static void Clear_TxtToSpeech_Events()
        { _evUserSelect_TxtToSpeech = null; }
        
        public enum eTextType
        {
            RtfText,
            RtfFileName,
            HtmlFileName
        }

        public Form_HelpText(string sText, string sTitle,eTextType TextType, System.Windows.Forms.FormWindowState state)
        {
            this.InitializeComponent();
            this.Init(sText, sTitle, TextType, state);
        }



        private void Init(string sText, string sTitle, eTextType TextType, System.Windows.Forms.FormWindowState state)
        {
            this.WindowState = state;
            // RtfText skips the file check. The two file types continue only when the path exists;
            // otherwise the method changes nothing, and both viewers and the heading keep their
            // designer settings.
            if (TextType == eTextType.RtfText || File.Exists(sText))
            {
                this.richTextBox_msg.ReadOnly = true;
                // Each branch hides the viewer it does not use, so the other one shows in the
                // overlapping area.
                if (TextType == eTextType.RtfFileName)
                {
                    this.richTextBox_msg.Rtf = CExtraData.ReadFile(sText);
                    this.webBrowser1.Visible = false;
                }
                else if (TextType == eTextType.RtfText)
                {
                    this.richTextBox_msg.Rtf = sText;
                    this.webBrowser1.Visible = false;
                }
                else if (TextType == eTextType.HtmlFileName)
                {
                    this.richTextBox_msg.Visible = false;
                    this.webBrowser1.Navigate(sText);
                }
                if (sTitle == null)
                    this.label_msg.Text = string.Empty;
                else
                    this.label_msg.Text = sTitle;
            }
        }


        private void button_close_Click(object sender, EventArgs e)
        { this.Close(); }

        private void richTextBox_msg_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button is handled, and SelectionStart is read at the moment of mouse
            // down.
            if (e.Button.Equals(MouseButtons.Left))
                this.TranslateTry(this.richTextBox_msg.SelectionStart, false);
        }

        private void TranslateTry(int iSelectionStart, bool bSpeek)
        {
            if (!bSpeek)
                return;
            int iStartWord = iSelectionStart;
            int iEndWord = iSelectionStart;
            try
            {
                // Each loop scans outward from the clicked letter until it reaches a non-letter,
                // leaving both indices one step outside the word. For example, with "ab cd e"
                // clicked at index 3, the start stops at 2 and the end at 5, so Substring(3, 2)
                // gives "cd".
                if (char.IsLetter(this.richTextBox_msg.Text[iSelectionStart].ToString(), 0))
                {
                    while (char.IsLetter(this.richTextBox_msg.Text[iStartWord -= 1].ToString(), 0))
                        ;
                    while (char.IsLetter(this.richTextBox_msg.Text[iEndWord += 1].ToString(), 0))
                        ;

                    string sUserSelection = this.richTextBox_msg.Text.Substring(iStartWord + 1, iEndWord - iStartWord - 1);
                    for (int i = 0; i < 2; ++i)
                    {
                        if (this.richTextBox_msg.Text[iStartWord].Equals(' '))
                            while (char.IsLetter(this.richTextBox_msg.Text[iStartWord -= 1].ToString(), 0))
                                ;

                        if (this.richTextBox_msg.Text[iEndWord].Equals(' '))
                            while (char.IsLetter(this.richTextBox_msg.Text[iEndWord += 1].ToString(), 0))
                                ;
                    }
                    // The event is raised only when at least one handler is subscribed. The call
                    // runs inside the try, so an exception thrown by a handler is logged by the
                    // catch below.
                    if (_evUserSelect_TxtToSpeech!=null)
                        _evUserSelect_TxtToSpeech(sUserSelection);
                }
            }
            catch (Exception ex)
            { CExtraData.LogExceptionWriter(ex,false);}
        }
    }
}

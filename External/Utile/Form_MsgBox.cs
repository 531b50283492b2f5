/*
 * A modal message window that shows a CMsgBox: its caption, its text in its reading direction and
 * its buttons (OK, or Yes and No) labelled in its language. The Show methods return the
 * DialogResult of the button that was pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace External.Utile
{
    public class Form_MsgBox : Form
    {
        private Label label_msg;
        private FlowLayoutPanel panel_buttons;

        private Form_MsgBox(CMsgBox msgBox)
        {
            this.InitializeComponent();
            this.Text = msgBox.caption;
            this.label_msg.Text = msgBox.text;
            switch (msgBox.direction)
            {
                case eReadDirection.RTL:
                    this.RightToLeft = RightToLeft.Yes;
                    this.label_msg.TextAlign = ContentAlignment.MiddleRight;
                    break;
                case eReadDirection.CENTER:
                    this.label_msg.TextAlign = ContentAlignment.MiddleCenter;
                    break;
                case eReadDirection.LTR:
                    this.label_msg.TextAlign = ContentAlignment.MiddleLeft;
                    break;
            }
            bool bHebrew = msgBox.eLang.Equals(eLanguage.Hebrew);
            if (msgBox.buttons.Equals(MessageBoxButtons.YesNo))
            {
                this.AddButton(bHebrew ? "כן" : "Yes", DialogResult.Yes);
                this.AddButton(bHebrew ? "לא" : "No", DialogResult.No);
            }
            else
            {
                this.AddButton(bHebrew ? "אישור" : "OK", DialogResult.OK);
            }
        }

        #region public Static Functions
        public static DialogResult ShowOk(string text)
        {
            return ShowOk(text, string.Empty);
        }

        public static DialogResult ShowOk(string text, string caption)
        {
            return Show(new CMsgBox(caption, text, MessageBoxButtons.OK, eLanguage.Hebrew));
        }

        public static DialogResult ShowYesNo(string text, string caption)
        {
            return Show(new CMsgBox(caption, text, MessageBoxButtons.YesNo, eLanguage.Hebrew));
        }
        #endregion

        #region not public
        private static DialogResult Show(CMsgBox msgBox)
        {
            using (Form_MsgBox form = new Form_MsgBox(msgBox))
            {
                return form.ShowDialog();
            }
        }

        private void AddButton(string sText, DialogResult result)
        {
            Button button = new Button();
            button.Text = sText;
            button.Name = "button_" + result;
            button.DialogResult = result;
            button.Size = new Size(100, 35);
            this.panel_buttons.Controls.Add(button);
            if (this.AcceptButton == null)
            {
                this.AcceptButton = button;
            }
        }

        private void InitializeComponent()
        {
            this.label_msg = new Label();
            this.panel_buttons = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // label_msg
            // 
            this.label_msg.Dock = DockStyle.Fill;
            this.label_msg.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.label_msg.Name = "label_msg";
            // 
            // panel_buttons
            // 
            this.panel_buttons.Dock = DockStyle.Bottom;
            this.panel_buttons.Height = 45;
            this.panel_buttons.Name = "panel_buttons";
            // 
            // Form_MsgBox
            // 
            this.BackColor = Color.Cornsilk;
            this.ClientSize = new Size(420, 180);
            this.Controls.Add(this.label_msg);
            this.Controls.Add(this.panel_buttons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_MsgBox";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion
    }
}

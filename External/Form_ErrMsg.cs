/*
 * The modal window that CExtraData.LogExceptionWriter opens with the text of the log entry. It
 * shows the text read-only and closes with its button.
 */
using System;
using System.Windows.Forms;

namespace External
{
    public class Form_ErrMsg : Form
    {
        private TextBox textBox_msg;
        private Button button_close;

        public Form_ErrMsg(string sText)
        {
            this.InitializeComponent();
            this.textBox_msg.Text = sText;
        }

        private void InitializeComponent()
        {
            this.textBox_msg = new TextBox();
            this.button_close = new Button();
            this.SuspendLayout();
            // 
            // textBox_msg
            // 
            this.textBox_msg.Dock = DockStyle.Fill;
            this.textBox_msg.Multiline = true;
            this.textBox_msg.ReadOnly = true;
            this.textBox_msg.ScrollBars = ScrollBars.Vertical;
            this.textBox_msg.Name = "textBox_msg";
            // 
            // button_close
            // 
            this.button_close.Dock = DockStyle.Bottom;
            this.button_close.Height = 35;
            this.button_close.Name = "button_close";
            this.button_close.Text = "סגור";
            this.button_close.DialogResult = DialogResult.OK;
            this.button_close.Click += new EventHandler(this.button_close_Click);
            // 
            // Form_ErrMsg
            // 
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.textBox_msg);
            this.Controls.Add(this.button_close);
            this.AcceptButton = this.button_close;
            this.Name = "Form_ErrMsg";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "שגיאה";
            this.ResumeLayout(false);
        }

        private void button_close_Click(object sender, EventArgs e)
        { this.Close(); }
    }
}

namespace External
{
    partial class Form_HelpText
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_HelpText));
            this.richTextBox_msg = new System.Windows.Forms.RichTextBox();
            this.button_close = new System.Windows.Forms.Button();
            this.label_msg = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // richTextBox_msg
            // 
            this.richTextBox_msg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_msg.Location = new System.Drawing.Point(13, 80);
            this.richTextBox_msg.Name = "richTextBox_msg";
            this.richTextBox_msg.Size = new System.Drawing.Size(828, 273);
            this.richTextBox_msg.TabIndex = 0;
            this.richTextBox_msg.Text = "";
            this.richTextBox_msg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBox_msg_MouseDown);
            // 
            // button_close
            // 
            this.button_close.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_close.BackColor = System.Drawing.Color.LightSteelBlue;
            this.button_close.Font = new System.Drawing.Font("David Transparent", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.button_close.Location = new System.Drawing.Point(13, 359);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(828, 35);
            this.button_close.TabIndex = 1;
            this.button_close.Text = "סגור";
            this.button_close.UseVisualStyleBackColor = false;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // label_msg
            // 
            this.label_msg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_msg.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label_msg.Location = new System.Drawing.Point(13, 13);
            this.label_msg.Name = "label_msg";
            this.label_msg.Size = new System.Drawing.Size(828, 64);
            this.label_msg.TabIndex = 2;
            this.label_msg.Text = "label_msg";
            this.label_msg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(13, 81);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(828, 272);
            this.webBrowser1.TabIndex = 3;
            // 
            // Form_HelpText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cornsilk;
            this.ClientSize = new System.Drawing.Size(853, 406);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.label_msg);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.richTextBox_msg);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_HelpText";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "עזרה";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.RichTextBox richTextBox_msg;
        private System.Windows.Forms.Button button_close;
        private System.Windows.Forms.Label label_msg;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}

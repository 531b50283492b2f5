/*
 * Removes an installed course. A Yes/No confirmation that defaults to No starts a worker thread.
 * The worker disables both buttons, shows the progress image and deletes everything under the
 * folder three levels above the startup folder. It then hides the image and re-enables only the
 * exit button. The worker changes the controls through setBtn and DlgMsg, which re-run themselves
 * on the UI thread via Invoke. tUnInstall is shared with Kill, which aborts a running worker when
 * the form exits or is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace UnInstall
{
    public class Form1_UnInstall : Form
    {
        /// <summary>
        /// Signatures that match DlgMsg and setBtn, used to marshal those calls to the UI thread.
        /// </summary>
        public delegate void DelegateMsg(PictureBox item, bool val);
        public delegate void setButton(Button btn, bool val);
        private Thread tUnInstall;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button button_unInstall;
        private System.Windows.Forms.Button button_EXIT;
        private System.Windows.Forms.PictureBox pictureBox_progress;

        protected override void Dispose(bool disposing)
        {
            Kill();
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1_UnInstall));
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.button_unInstall = new System.Windows.Forms.Button();
            this.button_EXIT = new System.Windows.Forms.Button();
            this.pictureBox_progress = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_progress)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(12, 13);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.richTextBox1.Size = new System.Drawing.Size(539, 210);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // button_unInstall
            // 
            this.button_unInstall.Font = new System.Drawing.Font("David Transparent", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.button_unInstall.Location = new System.Drawing.Point(12, 229);
            this.button_unInstall.Name = "button_unInstall";
            this.button_unInstall.Size = new System.Drawing.Size(154, 46);
            this.button_unInstall.TabIndex = 1;
            this.button_unInstall.Text = "הסר התקנה";
            this.button_unInstall.UseVisualStyleBackColor = true;
            this.button_unInstall.Click += new System.EventHandler(this.button_unInstall_Click);
            // 
            // button_EXIT
            // 
            this.button_EXIT.Font = new System.Drawing.Font("David Transparent", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.button_EXIT.Location = new System.Drawing.Point(395, 229);
            this.button_EXIT.Name = "button_EXIT";
            this.button_EXIT.Size = new System.Drawing.Size(156, 46);
            this.button_EXIT.TabIndex = 1;
            this.button_EXIT.Text = "יציאה";
            this.button_EXIT.UseVisualStyleBackColor = true;
            this.button_EXIT.Click += new System.EventHandler(this.button_EXIT_Click);
            // 
            // pictureBox_progress
            // 
            this.pictureBox_progress.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_progress.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_progress.Image")));
            this.pictureBox_progress.Location = new System.Drawing.Point(13, 281);
            this.pictureBox_progress.Name = "pictureBox_progress";
            this.pictureBox_progress.Size = new System.Drawing.Size(539, 14);
            this.pictureBox_progress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_progress.TabIndex = 93;
            this.pictureBox_progress.TabStop = false;
            this.pictureBox_progress.Visible = false;
            // 
            // Form1_UnInstall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MediumTurquoise;
            this.ClientSize = new System.Drawing.Size(564, 307);
            this.Controls.Add(this.pictureBox_progress);
            this.Controls.Add(this.button_EXIT);
            this.Controls.Add(this.button_unInstall);
            this.Controls.Add(this.richTextBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1_UnInstall";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "הסרת התקנה";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_progress)).EndInit();
            this.ResumeLayout(false);
        }
            
        /// <summary>
        /// The worker sets this to the startup folder before deletion begins, and DeleteDir
        /// compares paths against it.
        /// </summary>
        private string sUnInstallPath = "";

        public Form1_UnInstall()
        {
            InitializeComponent();
        }

        #region << Button Event >>

        private void button_unInstall_Click(object sender, EventArgs e)
        {
            DialogResult ret = MessageBox.Show("? האם אתה בטוח כי ברצונך להסיר את הלומדה", "הסרת לומדה לאנגלית", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign);
            if (ret.Equals(DialogResult.Yes))
            {
                tUnInstall = new Thread(UnInstallThread);
                tUnInstall.Start();
            }
        }

        private void button_EXIT_Click(object sender, EventArgs e)
        {
            Kill();
            this.Close();
        }
        #endregion

        #region << Thread >>
        /// <summary>
        /// Abort raises ThreadAbortException in the worker, which can stop a deletion partway
        /// through.
        /// </summary>
        private void Kill()
        {
            if (tUnInstall != null && tUnInstall.IsAlive)
            {
                tUnInstall.Abort();
            }
        }
        private void UnInstallThread()
        {
            // Disabled all buttons
            setBtn(button_EXIT, false);
            setBtn(button_unInstall, false);

            DlgMsg(pictureBox_progress, true);
            string sPath = Application.StartupPath;
            sUnInstallPath = sPath;
            // Climbs three parents, so a startup folder C:\A\B\C\D becomes C:\A. GetParent returns
            // null at a drive root, so a shallower path fails here.
            sPath = Directory.GetParent(sPath).FullName;
            sPath = Directory.GetParent(sPath).FullName;
            sPath = Directory.GetParent(sPath).FullName;
            // The climbed path always differs from the startup folder, so the top folder is also
            // attempted.
            DeleteDir(sPath, false);
            DlgMsg(pictureBox_progress, false);

            // Enabled EXIT button
            setBtn(button_EXIT, true);
            MessageBox.Show("ההסרה הסתימה בהצלחה");
        }
        #endregion

        private void DeleteDir(string sPath, bool bDeleteRoot)
        {
            // Files go first so each folder is empty before its own Directory.Delete. A failure on
            // one file is caught and the loop goes on.
            string[] files = Directory.GetFiles(sPath);
            foreach (string s in files)
            {
                try
                {
                    // Clears read-only and other attributes, since File.Delete refuses read-only
                    // files.
                    File.SetAttributes(s, FileAttributes.Normal);
                    File.Delete(s);
                    richTextBox1.Invoke((MethodInvoker)delegate { richTextBox1.Text += "* Delete file : " + s + Environment.NewLine; });
                }
                catch (Exception e)
                {
                }
            }

            string[] dirs = Directory.GetDirectories(sPath);
            foreach (string s in dirs)
            {
                DeleteDir(s, true);
            }
            // The root is kept only when the call passes false on the path held in sUnInstallPath.
            // Recursive calls always pass true.
            if (!((bDeleteRoot == false) && sPath.Equals(sUnInstallPath)))
            {
                try
                {
                    // Non-recursive delete, so a folder still holding an undeleted file throws and
                    // stays in place.
                    Directory.Delete(sPath);
                    richTextBox1.Invoke((MethodInvoker)delegate { richTextBox1.Text += "*** Delete Dir : " + sPath + Environment.NewLine; });
                }
                catch (Exception e)
                {
                }
            }
        }

        public void setBtn(Button btn, bool val)
        {
            // Called from the worker, so it re-invokes itself on the thread that owns the button
            // and applies the value there.
            if (btn.InvokeRequired)
            {
                btn.Invoke(new setButton(setBtn), new object[] { btn, val });
            }
            else
            {
                if (val)
                {
                    btn.Enabled = true;
                }
                else
                {
                    btn.Enabled = false;
                }
            }
        }

        public void DlgMsg(System.Windows.Forms.PictureBox item, bool val)
        {
            if (item.InvokeRequired)
            {
                item.Invoke(new DelegateMsg(DlgMsg), item, val);
            }
            else
            {
                if (val)
                {
                    item.Visible = true;
                }
                else
                {
                    item.Visible = false;
                }
            }
        }
        
    }
}

namespace ScreenGrabber
{
    partial class settings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.showAtStartupBox = new System.Windows.Forms.CheckBox();
            this.enableSoundBox = new System.Windows.Forms.CheckBox();
            this.copyToClipboardBox = new System.Windows.Forms.CheckBox();
            this.editScreenshotBox = new System.Windows.Forms.CheckBox();
            this.enableUploadingBox = new System.Windows.Forms.CheckBox();
            this.openBrowserBox = new System.Windows.Forms.CheckBox();
            this.linksToClipboardBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.uploadTypeBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.hostText = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.userText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.passwordText = new System.Windows.Forms.TextBox();
            this.selectiveBox = new System.Windows.Forms.CheckBox();
            this.selectiveText = new System.Windows.Forms.TextBox();
            this.fullBox = new System.Windows.Forms.CheckBox();
            this.fullText = new System.Windows.Forms.TextBox();
            this.windowBox = new System.Windows.Forms.CheckBox();
            this.windowText = new System.Windows.Forms.TextBox();
            this.videoBox = new System.Windows.Forms.CheckBox();
            this.videoText = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.editScreenshotBox);
            this.groupBox1.Controls.Add(this.copyToClipboardBox);
            this.groupBox1.Controls.Add(this.enableSoundBox);
            this.groupBox1.Controls.Add(this.showAtStartupBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(376, 68);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "General";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.passwordText);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.userText);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.hostText);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.uploadTypeBox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.linksToClipboardBox);
            this.groupBox2.Controls.Add(this.openBrowserBox);
            this.groupBox2.Controls.Add(this.enableUploadingBox);
            this.groupBox2.Location = new System.Drawing.Point(12, 86);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(376, 150);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Uploading";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.videoText);
            this.groupBox3.Controls.Add(this.videoBox);
            this.groupBox3.Controls.Add(this.windowText);
            this.groupBox3.Controls.Add(this.windowBox);
            this.groupBox3.Controls.Add(this.fullText);
            this.groupBox3.Controls.Add(this.fullBox);
            this.groupBox3.Controls.Add(this.selectiveText);
            this.groupBox3.Controls.Add(this.selectiveBox);
            this.groupBox3.Location = new System.Drawing.Point(12, 242);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(376, 124);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Hotkeys";
            // 
            // showAtStartupBox
            // 
            this.showAtStartupBox.AutoSize = true;
            this.showAtStartupBox.Location = new System.Drawing.Point(10, 19);
            this.showAtStartupBox.Name = "showAtStartupBox";
            this.showAtStartupBox.TabIndex = 0;
            this.showAtStartupBox.Text = "Show window at startup";
            // 
            // enableSoundBox
            // 
            this.enableSoundBox.AutoSize = true;
            this.enableSoundBox.Location = new System.Drawing.Point(200, 19);
            this.enableSoundBox.Name = "enableSoundBox";
            this.enableSoundBox.TabIndex = 1;
            this.enableSoundBox.Text = "Play capture sound";
            // 
            // copyToClipboardBox
            // 
            this.copyToClipboardBox.AutoSize = true;
            this.copyToClipboardBox.Location = new System.Drawing.Point(10, 42);
            this.copyToClipboardBox.Name = "copyToClipboardBox";
            this.copyToClipboardBox.TabIndex = 2;
            this.copyToClipboardBox.Text = "Copy screenshot to clipboard";
            // 
            // editScreenshotBox
            // 
            this.editScreenshotBox.AutoSize = true;
            this.editScreenshotBox.Location = new System.Drawing.Point(200, 42);
            this.editScreenshotBox.Name = "editScreenshotBox";
            this.editScreenshotBox.TabIndex = 3;
            this.editScreenshotBox.Text = "Open screenshot in editor";
            // 
            // enableUploadingBox
            // 
            this.enableUploadingBox.AutoSize = true;
            this.enableUploadingBox.Location = new System.Drawing.Point(10, 19);
            this.enableUploadingBox.Name = "enableUploadingBox";
            this.enableUploadingBox.TabIndex = 0;
            this.enableUploadingBox.Text = "Upload screenshots";
            // 
            // openBrowserBox
            // 
            this.openBrowserBox.AutoSize = true;
            this.openBrowserBox.Location = new System.Drawing.Point(200, 19);
            this.openBrowserBox.Name = "openBrowserBox";
            this.openBrowserBox.TabIndex = 1;
            this.openBrowserBox.Text = "Open link in browser";
            // 
            // linksToClipboardBox
            // 
            this.linksToClipboardBox.AutoSize = true;
            this.linksToClipboardBox.Location = new System.Drawing.Point(10, 42);
            this.linksToClipboardBox.Name = "linksToClipboardBox";
            this.linksToClipboardBox.TabIndex = 2;
            this.linksToClipboardBox.Text = "Copy link to clipboard";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 72);
            this.label1.Name = "label1";
            this.label1.TabIndex = 3;
            this.label1.Text = "Upload to:";
            // 
            // uploadTypeBox
            // 
            this.uploadTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uploadTypeBox.Items.AddRange(new object[] {
            "Imgur",
            "FTP"});
            this.uploadTypeBox.Location = new System.Drawing.Point(80, 69);
            this.uploadTypeBox.Name = "uploadTypeBox";
            this.uploadTypeBox.Size = new System.Drawing.Size(120, 21);
            this.uploadTypeBox.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 99);
            this.label2.Name = "label2";
            this.label2.TabIndex = 5;
            this.label2.Text = "Host:";
            // 
            // hostText
            // 
            this.hostText.Location = new System.Drawing.Point(80, 96);
            this.hostText.Name = "hostText";
            this.hostText.Size = new System.Drawing.Size(286, 20);
            this.hostText.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 125);
            this.label3.Name = "label3";
            this.label3.TabIndex = 7;
            this.label3.Text = "User:";
            // 
            // userText
            // 
            this.userText.Location = new System.Drawing.Point(80, 122);
            this.userText.Name = "userText";
            this.userText.Size = new System.Drawing.Size(110, 20);
            this.userText.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(196, 125);
            this.label4.Name = "label4";
            this.label4.TabIndex = 9;
            this.label4.Text = "Password:";
            // 
            // passwordText
            // 
            this.passwordText.Location = new System.Drawing.Point(256, 122);
            this.passwordText.Name = "passwordText";
            this.passwordText.PasswordChar = '*';
            this.passwordText.Size = new System.Drawing.Size(110, 20);
            this.passwordText.TabIndex = 10;
            // 
            // selectiveBox
            // 
            this.selectiveBox.AutoSize = true;
            this.selectiveBox.Location = new System.Drawing.Point(10, 19);
            this.selectiveBox.Name = "selectiveBox";
            this.selectiveBox.TabIndex = 0;
            this.selectiveBox.Text = "Selective Screenshot";
            // 
            // selectiveText
            // 
            this.selectiveText.Location = new System.Drawing.Point(170, 17);
            this.selectiveText.Name = "selectiveText";
            this.selectiveText.ReadOnly = true;
            this.selectiveText.Size = new System.Drawing.Size(196, 20);
            this.selectiveText.TabIndex = 1;
            this.selectiveText.Enter += new System.EventHandler(this.hotkeyText_Enter);
            this.selectiveText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyDown);
            this.selectiveText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyUp);
            this.selectiveText.Leave += new System.EventHandler(this.hotkeyText_Leave);
            // 
            // fullBox
            // 
            this.fullBox.AutoSize = true;
            this.fullBox.Location = new System.Drawing.Point(10, 45);
            this.fullBox.Name = "fullBox";
            this.fullBox.TabIndex = 2;
            this.fullBox.Text = "Full Screenshot";
            // 
            // fullText
            // 
            this.fullText.Location = new System.Drawing.Point(170, 43);
            this.fullText.Name = "fullText";
            this.fullText.ReadOnly = true;
            this.fullText.Size = new System.Drawing.Size(196, 20);
            this.fullText.TabIndex = 3;
            this.fullText.Enter += new System.EventHandler(this.hotkeyText_Enter);
            this.fullText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyDown);
            this.fullText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyUp);
            this.fullText.Leave += new System.EventHandler(this.hotkeyText_Leave);
            // 
            // windowBox
            // 
            this.windowBox.AutoSize = true;
            this.windowBox.Location = new System.Drawing.Point(10, 71);
            this.windowBox.Name = "windowBox";
            this.windowBox.TabIndex = 4;
            this.windowBox.Text = "Active Window";
            // 
            // windowText
            // 
            this.windowText.Location = new System.Drawing.Point(170, 69);
            this.windowText.Name = "windowText";
            this.windowText.ReadOnly = true;
            this.windowText.Size = new System.Drawing.Size(196, 20);
            this.windowText.TabIndex = 5;
            this.windowText.Enter += new System.EventHandler(this.hotkeyText_Enter);
            this.windowText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyDown);
            this.windowText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyUp);
            this.windowText.Leave += new System.EventHandler(this.hotkeyText_Leave);
            // 
            // videoBox
            // 
            this.videoBox.AutoSize = true;
            this.videoBox.Location = new System.Drawing.Point(10, 97);
            this.videoBox.Name = "videoBox";
            this.videoBox.TabIndex = 6;
            this.videoBox.Text = "Record GIF";
            // 
            // videoText
            // 
            this.videoText.Location = new System.Drawing.Point(170, 95);
            this.videoText.Name = "videoText";
            this.videoText.ReadOnly = true;
            this.videoText.Size = new System.Drawing.Size(196, 20);
            this.videoText.TabIndex = 7;
            this.videoText.Enter += new System.EventHandler(this.hotkeyText_Enter);
            this.videoText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyDown);
            this.videoText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hotkeyText_KeyUp);
            this.videoText.Leave += new System.EventHandler(this.hotkeyText_Leave);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(232, 376);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(313, 376);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 411);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "settings";
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.settings_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox showAtStartupBox;
        private System.Windows.Forms.CheckBox enableSoundBox;
        private System.Windows.Forms.CheckBox copyToClipboardBox;
        private System.Windows.Forms.CheckBox editScreenshotBox;
        private System.Windows.Forms.CheckBox enableUploadingBox;
        private System.Windows.Forms.CheckBox openBrowserBox;
        private System.Windows.Forms.CheckBox linksToClipboardBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox uploadTypeBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox hostText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox userText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.CheckBox selectiveBox;
        private System.Windows.Forms.TextBox selectiveText;
        private System.Windows.Forms.CheckBox fullBox;
        private System.Windows.Forms.TextBox fullText;
        private System.Windows.Forms.CheckBox windowBox;
        private System.Windows.Forms.TextBox windowText;
        private System.Windows.Forms.CheckBox videoBox;
        private System.Windows.Forms.TextBox videoText;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}

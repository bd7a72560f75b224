namespace ScreenGrabber
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.imgurLinks = new System.Windows.Forms.ListBox();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuDivider1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelShot = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuRecordGIf = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuDivider2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuDivider3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStripFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripHideWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripDivider1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripUploadLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripDivider2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.noFocusButton1 = new ScreenGrabber.NoFocusButton();
            this.button2 = new ScreenGrabber.NoFocusButton();
            this.button1 = new ScreenGrabber.NoFocusButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Location = new System.Drawing.Point(12, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(220, 57);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Screen Grab";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.imgurLinks);
            this.groupBox2.Location = new System.Drawing.Point(12, 165);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(220, 228);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Recently Uploaded Images";
            // 
            // imgurLinks
            // 
            this.imgurLinks.FormattingEnabled = true;
            this.imgurLinks.Location = new System.Drawing.Point(9, 19);
            this.imgurLinks.Name = "imgurLinks";
            this.imgurLinks.Size = new System.Drawing.Size(201, 199);
            this.imgurLinks.TabIndex = 0;
            this.imgurLinks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.imgurLinks_MouseDoubleClick);
            this.imgurLinks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imgurLinks_MouseDown);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenu;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Screen Grabber";
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuOpen,
            this.contextMenuDivider1,
            this.contextMenuSelShot,
            this.contextMenuRecordGIf,
            this.contextMenuDivider2,
            this.contextMenuOptions,
            this.contextMenuDivider3,
            this.contextMenuExit});
            this.contextMenu.Name = "contextMenuStrip1";
            this.contextMenu.Size = new System.Drawing.Size(148, 132);
            // 
            // contextMenuOpen
            // 
            this.contextMenuOpen.Name = "contextMenuOpen";
            this.contextMenuOpen.Size = new System.Drawing.Size(147, 22);
            this.contextMenuOpen.Text = "Open";
            this.contextMenuOpen.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // contextMenuDivider1
            // 
            this.contextMenuDivider1.Name = "contextMenuDivider1";
            this.contextMenuDivider1.Size = new System.Drawing.Size(144, 6);
            // 
            // contextMenuSelShot
            // 
            this.contextMenuSelShot.Name = "contextMenuSelShot";
            this.contextMenuSelShot.Size = new System.Drawing.Size(147, 22);
            this.contextMenuSelShot.Text = "Selective Shot";
            this.contextMenuSelShot.Click += new System.EventHandler(this.selectiveShotToolStripMenuItem_Click);
            // 
            // contextMenuRecordGIf
            // 
            this.contextMenuRecordGIf.Name = "contextMenuRecordGIf";
            this.contextMenuRecordGIf.Size = new System.Drawing.Size(147, 22);
            this.contextMenuRecordGIf.Text = "Record GIF";
            this.contextMenuRecordGIf.Click += new System.EventHandler(this.recordGifToolStripMenuItem_Click);
            // 
            // contextMenuDivider2
            // 
            this.contextMenuDivider2.Name = "contextMenuDivider2";
            this.contextMenuDivider2.Size = new System.Drawing.Size(144, 6);
            // 
            // contextMenuOptions
            // 
            this.contextMenuOptions.Name = "contextMenuOptions";
            this.contextMenuOptions.Size = new System.Drawing.Size(147, 22);
            this.contextMenuOptions.Text = "Options";
            this.contextMenuOptions.Click += new System.EventHandler(this.optionsToolStripMenuItem1_Click);
            // 
            // contextMenuDivider3
            // 
            this.contextMenuDivider3.Name = "contextMenuDivider3";
            this.contextMenuDivider3.Size = new System.Drawing.Size(144, 6);
            // 
            // contextMenuExit
            // 
            this.contextMenuExit.Name = "contextMenuExit";
            this.contextMenuExit.Size = new System.Drawing.Size(147, 22);
            this.contextMenuExit.Text = "Exit";
            this.contextMenuExit.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.noFocusButton1);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(12, 90);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(220, 69);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Drag and Drop";
            this.groupBox3.DragDrop += new System.Windows.Forms.DragEventHandler(this.groupBox3_DragDrop);
            this.groupBox3.DragEnter += new System.Windows.Forms.DragEventHandler(this.groupBox3_DragEnter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Drag and drop image here\r\nor browse to find an image\r\n";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // menuStripFile
            // 
            this.menuStripFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripHideWindow,
            this.menuStripDivider1,
            this.menuStripExit});
            this.menuStripFile.Name = "menuStripFile";
            this.menuStripFile.Size = new System.Drawing.Size(37, 20);
            this.menuStripFile.Text = "File";
            // 
            // menuStripHideWindow
            // 
            this.menuStripHideWindow.Name = "menuStripHideWindow";
            this.menuStripHideWindow.Size = new System.Drawing.Size(152, 22);
            this.menuStripHideWindow.Text = "Hide Window";
            this.menuStripHideWindow.Click += new System.EventHandler(this.hideWindowToolStripMenuItem_Click);
            // 
            // menuStripDivider1
            // 
            this.menuStripDivider1.Name = "menuStripDivider1";
            this.menuStripDivider1.Size = new System.Drawing.Size(149, 6);
            // 
            // menuStripExit
            // 
            this.menuStripExit.Name = "menuStripExit";
            this.menuStripExit.Size = new System.Drawing.Size(152, 22);
            this.menuStripExit.Text = "Exit";
            this.menuStripExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // menuStripTools
            // 
            this.menuStripTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripUploadLog,
            this.menuStripDivider2,
            this.menuStripOptions});
            this.menuStripTools.Name = "menuStripTools";
            this.menuStripTools.Size = new System.Drawing.Size(48, 20);
            this.menuStripTools.Text = "Tools";
            // 
            // menuStripUploadLog
            // 
            this.menuStripUploadLog.Name = "menuStripUploadLog";
            this.menuStripUploadLog.Size = new System.Drawing.Size(152, 22);
            this.menuStripUploadLog.Text = "Upload Log";
            this.menuStripUploadLog.Click += new System.EventHandler(this.uploadHistoryToolStripMenuItem_Click);
            // 
            // menuStripDivider2
            // 
            this.menuStripDivider2.Name = "menuStripDivider2";
            this.menuStripDivider2.Size = new System.Drawing.Size(149, 6);
            // 
            // menuStripOptions
            // 
            this.menuStripOptions.Name = "menuStripOptions";
            this.menuStripOptions.Size = new System.Drawing.Size(152, 22);
            this.menuStripOptions.Text = "Options";
            this.menuStripOptions.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // menuStripHelp
            // 
            this.menuStripHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripAbout});
            this.menuStripHelp.Name = "menuStripHelp";
            this.menuStripHelp.Size = new System.Drawing.Size(44, 20);
            this.menuStripHelp.Text = "Help";
            // 
            // menuStripAbout
            // 
            this.menuStripAbout.Name = "menuStripAbout";
            this.menuStripAbout.Size = new System.Drawing.Size(152, 22);
            this.menuStripAbout.Text = "About...";
            this.menuStripAbout.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStripFile,
            this.menuStripTools,
            this.menuStripHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(244, 24);
            this.menuStrip.TabIndex = 5;
            this.menuStrip.Text = "menuStrip1";
            // 
            // noFocusButton1
            // 
            this.noFocusButton1.AutoSize = true;
            this.noFocusButton1.Location = new System.Drawing.Point(153, 25);
            this.noFocusButton1.Name = "noFocusButton1";
            this.noFocusButton1.Size = new System.Drawing.Size(57, 23);
            this.noFocusButton1.TabIndex = 1;
            this.noFocusButton1.Text = "Browse";
            this.noFocusButton1.UseVisualStyleBackColor = true;
            this.noFocusButton1.Click += new System.EventHandler(this.noFocusButton1_Click);
            // 
            // button2
            // 
            this.button2.AutoSize = true;
            this.button2.Location = new System.Drawing.Point(119, 19);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(91, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Record GIF";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.Location = new System.Drawing.Point(9, 19);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(91, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Selective Shot";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(244, 399);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Screen Grabber";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox imgurLinks;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem contextMenuOpen;
        private System.Windows.Forms.ToolStripSeparator contextMenuDivider1;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelShot;
        private System.Windows.Forms.ToolStripMenuItem contextMenuRecordGIf;
        private System.Windows.Forms.ToolStripSeparator contextMenuDivider3;
        private System.Windows.Forms.ToolStripMenuItem contextMenuExit;
        private ScreenGrabber.NoFocusButton button1;
        private ScreenGrabber.NoFocusButton button2;
        private System.Windows.Forms.ToolStripSeparator contextMenuDivider2;
        private System.Windows.Forms.ToolStripMenuItem contextMenuOptions;
        private System.Windows.Forms.GroupBox groupBox3;
        private ScreenGrabber.NoFocusButton noFocusButton1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem menuStripFile;
        private System.Windows.Forms.ToolStripMenuItem menuStripHideWindow;
        private System.Windows.Forms.ToolStripSeparator menuStripDivider1;
        private System.Windows.Forms.ToolStripMenuItem menuStripExit;
        private System.Windows.Forms.ToolStripMenuItem menuStripTools;
        private System.Windows.Forms.ToolStripMenuItem menuStripUploadLog;
        private System.Windows.Forms.ToolStripSeparator menuStripDivider2;
        private System.Windows.Forms.ToolStripMenuItem menuStripOptions;
        private System.Windows.Forms.ToolStripMenuItem menuStripHelp;
        private System.Windows.Forms.ToolStripMenuItem menuStripAbout;
        private System.Windows.Forms.MenuStrip menuStrip;
    }
}

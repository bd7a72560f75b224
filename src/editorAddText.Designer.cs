namespace ScreenGrabber
{
    partial class editorAddText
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.labelFont = new System.Windows.Forms.Label();
            this.comboFont = new System.Windows.Forms.ComboBox();
            this.labelSize = new System.Windows.Forms.Label();
            this.fontSize = new System.Windows.Forms.NumericUpDown();
            this.checkBold = new System.Windows.Forms.CheckBox();
            this.checkItalic = new System.Windows.Forms.CheckBox();
            this.checkUnderline = new System.Windows.Forms.CheckBox();
            this.btnColor = new ScreenGrabber.NoFocusButton();
            this.btnOK = new ScreenGrabber.NoFocusButton();
            this.btnCancel = new ScreenGrabber.NoFocusButton();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.fontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(5, 5);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(222, 76);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // labelFont
            // 
            this.labelFont.AutoSize = true;
            this.labelFont.Location = new System.Drawing.Point(4, 92);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(28, 13);
            this.labelFont.TabIndex = 1;
            this.labelFont.Text = "Font";
            this.labelFont.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            this.labelFont.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.labelFont.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
            // 
            // comboFont
            // 
            this.comboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFont.Location = new System.Drawing.Point(44, 88);
            this.comboFont.Name = "comboFont";
            this.comboFont.Size = new System.Drawing.Size(183, 21);
            this.comboFont.Sorted = true;
            this.comboFont.TabIndex = 2;
            this.comboFont.SelectedIndexChanged += new System.EventHandler(this.comboFont_SelectedIndexChanged);
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new System.Drawing.Point(4, 122);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(27, 13);
            this.labelSize.TabIndex = 3;
            this.labelSize.Text = "Size";
            this.labelSize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            this.labelSize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.labelSize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
            // 
            // fontSize
            // 
            this.fontSize.Location = new System.Drawing.Point(44, 119);
            this.fontSize.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.fontSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.fontSize.Name = "fontSize";
            this.fontSize.Size = new System.Drawing.Size(50, 20);
            this.fontSize.TabIndex = 4;
            this.fontSize.Value = new decimal(new int[] { 14, 0, 0, 0 });
            this.fontSize.ValueChanged += new System.EventHandler(this.fontSize_ValueChanged);
            // 
            // checkBold
            // 
            this.checkBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBold.Location = new System.Drawing.Point(100, 117);
            this.checkBold.Name = "checkBold";
            this.checkBold.Size = new System.Drawing.Size(26, 24);
            this.checkBold.TabIndex = 5;
            this.checkBold.Text = "B";
            this.checkBold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBold.CheckedChanged += new System.EventHandler(this.checkStyle_CheckedChanged);
            // 
            // checkItalic
            // 
            this.checkItalic.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkItalic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkItalic.Location = new System.Drawing.Point(128, 117);
            this.checkItalic.Name = "checkItalic";
            this.checkItalic.Size = new System.Drawing.Size(26, 24);
            this.checkItalic.TabIndex = 6;
            this.checkItalic.Text = "I";
            this.checkItalic.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkItalic.CheckedChanged += new System.EventHandler(this.checkStyle_CheckedChanged);
            // 
            // checkUnderline
            // 
            this.checkUnderline.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkUnderline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkUnderline.Location = new System.Drawing.Point(156, 117);
            this.checkUnderline.Name = "checkUnderline";
            this.checkUnderline.Size = new System.Drawing.Size(26, 24);
            this.checkUnderline.TabIndex = 7;
            this.checkUnderline.Text = "U";
            this.checkUnderline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkUnderline.CheckedChanged += new System.EventHandler(this.checkStyle_CheckedChanged);
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.Black;
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor.Location = new System.Drawing.Point(187, 117);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(40, 24);
            this.btnColor.TabIndex = 8;
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(71, 184);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(152, 184);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // editorAddText
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.labelFont);
            this.Controls.Add(this.comboFont);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.fontSize);
            this.Controls.Add(this.checkBold);
            this.Controls.Add(this.checkItalic);
            this.Controls.Add(this.checkUnderline);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "editorAddText";
            this.Size = new System.Drawing.Size(234, 218);
            ((System.ComponentModel.ISupportInitialize)(this.fontSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label labelFont;
        private System.Windows.Forms.ComboBox comboFont;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.NumericUpDown fontSize;
        private System.Windows.Forms.CheckBox checkBold;
        private System.Windows.Forms.CheckBox checkItalic;
        private System.Windows.Forms.CheckBox checkUnderline;
        private ScreenGrabber.NoFocusButton btnColor;
        private ScreenGrabber.NoFocusButton btnOK;
        private ScreenGrabber.NoFocusButton btnCancel;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}

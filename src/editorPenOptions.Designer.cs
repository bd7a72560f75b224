namespace ScreenGrabber
{
    partial class editorPenOptions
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
            this.btnColor = new ScreenGrabber.NoFocusButton();
            this.radioPen = new ScreenGrabber.NoFocusRadioBox();
            this.radioHighlight = new ScreenGrabber.NoFocusRadioBox();
            this.labelSize = new System.Windows.Forms.Label();
            this.penSize = new System.Windows.Forms.NumericUpDown();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.penSize)).BeginInit();
            this.SuspendLayout();
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.Black;
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor.Location = new System.Drawing.Point(5, 5);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(40, 40);
            this.btnColor.TabIndex = 0;
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // radioPen
            // 
            this.radioPen.AutoSize = true;
            this.radioPen.Checked = true;
            this.radioPen.Location = new System.Drawing.Point(54, 4);
            this.radioPen.Name = "radioPen";
            this.radioPen.Size = new System.Drawing.Size(44, 17);
            this.radioPen.TabIndex = 1;
            this.radioPen.TabStop = true;
            this.radioPen.Text = "Pen";
            this.radioPen.CheckedChanged += new System.EventHandler(this.radioMode_CheckedChanged);
            // 
            // radioHighlight
            // 
            this.radioHighlight.AutoSize = true;
            this.radioHighlight.Location = new System.Drawing.Point(54, 27);
            this.radioHighlight.Name = "radioHighlight";
            this.radioHighlight.Size = new System.Drawing.Size(78, 17);
            this.radioHighlight.TabIndex = 2;
            this.radioHighlight.Text = "Highlighter";
            this.radioHighlight.CheckedChanged += new System.EventHandler(this.radioMode_CheckedChanged);
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new System.Drawing.Point(144, 18);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(27, 13);
            this.labelSize.TabIndex = 3;
            this.labelSize.Text = "Size";
            this.labelSize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            this.labelSize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.labelSize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
            // 
            // penSize
            // 
            this.penSize.Location = new System.Drawing.Point(176, 15);
            this.penSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.penSize.Name = "penSize";
            this.penSize.Size = new System.Drawing.Size(48, 20);
            this.penSize.TabIndex = 4;
            this.penSize.Value = new decimal(new int[] { 16, 0, 0, 0 });
            this.penSize.ValueChanged += new System.EventHandler(this.penSize_ValueChanged);
            // 
            // editorPenOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.radioPen);
            this.Controls.Add(this.radioHighlight);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.penSize);
            this.Name = "editorPenOptions";
            this.Size = new System.Drawing.Size(234, 53);
            ((System.ComponentModel.ISupportInitialize)(this.penSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ScreenGrabber.NoFocusButton btnColor;
        private ScreenGrabber.NoFocusRadioBox radioPen;
        private ScreenGrabber.NoFocusRadioBox radioHighlight;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.NumericUpDown penSize;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}

namespace ScreenGrabber
{
    partial class editorAddShape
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
            this.listShapes = new System.Windows.Forms.ListBox();
            this.radioSolid = new ScreenGrabber.NoFocusRadioBox();
            this.radioNoFill = new ScreenGrabber.NoFocusRadioBox();
            this.labelColor1 = new System.Windows.Forms.Label();
            this.btnColor1 = new ScreenGrabber.NoFocusButton();
            this.labelColor2 = new System.Windows.Forms.Label();
            this.btnColor2 = new ScreenGrabber.NoFocusButton();
            this.labelWidth = new System.Windows.Forms.Label();
            this.outlineWidth = new System.Windows.Forms.NumericUpDown();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.outlineWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // listShapes
            // 
            this.listShapes.ColumnWidth = 95;
            this.listShapes.Items.AddRange(new object[] {
            "Rectangle",
            "Rounded rect",
            "Rect bubble",
            "Circle",
            "Circle bubble",
            "Think bubble",
            "Heart",
            "Triangle",
            "Right triangle",
            "Line",
            "Diamond",
            "4-point star",
            "Pentagon",
            "5-point star",
            "Hexagon",
            "6-point star",
            "Arrow right",
            "Arrow left",
            "Arrow up",
            "Arrow down"});
            this.listShapes.Location = new System.Drawing.Point(5, 5);
            this.listShapes.MultiColumn = true;
            this.listShapes.Name = "listShapes";
            this.listShapes.Size = new System.Drawing.Size(194, 134);
            this.listShapes.TabIndex = 0;
            // 
            // radioSolid
            // 
            this.radioSolid.AutoSize = true;
            this.radioSolid.Checked = true;
            this.radioSolid.Location = new System.Drawing.Point(5, 146);
            this.radioSolid.Name = "radioSolid";
            this.radioSolid.Size = new System.Drawing.Size(76, 17);
            this.radioSolid.TabIndex = 1;
            this.radioSolid.TabStop = true;
            this.radioSolid.Text = "Solid Color";
            // 
            // radioNoFill
            // 
            this.radioNoFill.AutoSize = true;
            this.radioNoFill.Location = new System.Drawing.Point(105, 146);
            this.radioNoFill.Name = "radioNoFill";
            this.radioNoFill.Size = new System.Drawing.Size(57, 17);
            this.radioNoFill.TabIndex = 2;
            this.radioNoFill.Text = "No Fill";
            // 
            // labelColor1
            // 
            this.labelColor1.AutoSize = true;
            this.labelColor1.Location = new System.Drawing.Point(4, 177);
            this.labelColor1.Name = "labelColor1";
            this.labelColor1.Size = new System.Drawing.Size(40, 13);
            this.labelColor1.TabIndex = 3;
            this.labelColor1.Text = "Outline";
            this.labelColor1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            this.labelColor1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.labelColor1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
            // 
            // btnColor1
            // 
            this.btnColor1.BackColor = System.Drawing.Color.Black;
            this.btnColor1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor1.Location = new System.Drawing.Point(50, 172);
            this.btnColor1.Name = "btnColor1";
            this.btnColor1.Size = new System.Drawing.Size(40, 24);
            this.btnColor1.TabIndex = 4;
            this.btnColor1.UseVisualStyleBackColor = false;
            this.btnColor1.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // labelColor2
            // 
            this.labelColor2.AutoSize = true;
            this.labelColor2.Location = new System.Drawing.Point(104, 177);
            this.labelColor2.Name = "labelColor2";
            this.labelColor2.Size = new System.Drawing.Size(19, 13);
            this.labelColor2.TabIndex = 5;
            this.labelColor2.Text = "Fill";
            this.labelColor2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            this.labelColor2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.labelColor2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
            // 
            // btnColor2
            // 
            this.btnColor2.BackColor = System.Drawing.Color.White;
            this.btnColor2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnColor2.Location = new System.Drawing.Point(130, 172);
            this.btnColor2.Name = "btnColor2";
            this.btnColor2.Size = new System.Drawing.Size(40, 24);
            this.btnColor2.TabIndex = 6;
            this.btnColor2.UseVisualStyleBackColor = false;
            this.btnColor2.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(4, 209);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(35, 13);
            this.labelWidth.TabIndex = 7;
            this.labelWidth.Text = "Width";
            this.labelWidth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            this.labelWidth.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.labelWidth.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label_MouseUp);
            // 
            // outlineWidth
            // 
            this.outlineWidth.Location = new System.Drawing.Point(50, 206);
            this.outlineWidth.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.outlineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.outlineWidth.Name = "outlineWidth";
            this.outlineWidth.Size = new System.Drawing.Size(50, 20);
            this.outlineWidth.TabIndex = 8;
            this.outlineWidth.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // editorAddShape
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.listShapes);
            this.Controls.Add(this.radioSolid);
            this.Controls.Add(this.radioNoFill);
            this.Controls.Add(this.labelColor1);
            this.Controls.Add(this.btnColor1);
            this.Controls.Add(this.labelColor2);
            this.Controls.Add(this.btnColor2);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.outlineWidth);
            this.Name = "editorAddShape";
            this.Size = new System.Drawing.Size(206, 258);
            ((System.ComponentModel.ISupportInitialize)(this.outlineWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ListBox listShapes;
        private ScreenGrabber.NoFocusRadioBox radioSolid;
        private ScreenGrabber.NoFocusRadioBox radioNoFill;
        private System.Windows.Forms.Label labelColor1;
        private ScreenGrabber.NoFocusButton btnColor1;
        private System.Windows.Forms.Label labelColor2;
        private ScreenGrabber.NoFocusButton btnColor2;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.NumericUpDown outlineWidth;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}

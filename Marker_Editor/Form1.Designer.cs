namespace Marker_Editor {
    partial class Form1 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.g_Controls = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.b_Save = new System.Windows.Forms.Button();
            this.b_Open = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.l_curMarker = new System.Windows.Forms.Label();
            this.l_markers = new System.Windows.Forms.ListBox();
            this.p_XY = new System.Windows.Forms.Panel();
            this.l_Coord = new System.Windows.Forms.Label();
            this.imgMap = new System.Windows.Forms.PictureBox();
            this.g_Controls.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgMap)).BeginInit();
            this.SuspendLayout();
            // 
            // g_Controls
            // 
            this.g_Controls.Controls.Add(this.button3);
            this.g_Controls.Controls.Add(this.button2);
            this.g_Controls.Controls.Add(this.button1);
            this.g_Controls.Controls.Add(this.b_Save);
            this.g_Controls.Controls.Add(this.b_Open);
            this.g_Controls.Location = new System.Drawing.Point(530, 12);
            this.g_Controls.Name = "g_Controls";
            this.g_Controls.Size = new System.Drawing.Size(242, 97);
            this.g_Controls.TabIndex = 1;
            this.g_Controls.TabStop = false;
            this.g_Controls.Text = "Controls";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(168, 19);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(68, 23);
            this.button3.TabIndex = 7;
            this.button3.Text = "Update";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.UpdateClick);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(87, 48);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "E&xit";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 48);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "About";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // b_Save
            // 
            this.b_Save.Location = new System.Drawing.Point(87, 19);
            this.b_Save.Name = "b_Save";
            this.b_Save.Size = new System.Drawing.Size(75, 23);
            this.b_Save.TabIndex = 2;
            this.b_Save.Text = "Save";
            this.b_Save.UseVisualStyleBackColor = true;
            this.b_Save.Click += new System.EventHandler(this.b_Save_Click);
            // 
            // b_Open
            // 
            this.b_Open.Location = new System.Drawing.Point(6, 19);
            this.b_Open.Name = "b_Open";
            this.b_Open.Size = new System.Drawing.Size(75, 23);
            this.b_Open.TabIndex = 2;
            this.b_Open.Text = "Load";
            this.b_Open.UseVisualStyleBackColor = true;
            this.b_Open.Click += new System.EventHandler(this.b_Open_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.l_curMarker);
            this.groupBox1.Controls.Add(this.l_markers);
            this.groupBox1.Location = new System.Drawing.Point(530, 115);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(242, 437);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Markers";
            // 
            // l_curMarker
            // 
            this.l_curMarker.AutoSize = true;
            this.l_curMarker.Location = new System.Drawing.Point(15, 412);
            this.l_curMarker.Name = "l_curMarker";
            this.l_curMarker.Size = new System.Drawing.Size(30, 13);
            this.l_curMarker.TabIndex = 1;
            this.l_curMarker.Text = "X: Y:";
            // 
            // l_markers
            // 
            this.l_markers.FormattingEnabled = true;
            this.l_markers.Location = new System.Drawing.Point(6, 19);
            this.l_markers.Name = "l_markers";
            this.l_markers.Size = new System.Drawing.Size(230, 381);
            this.l_markers.TabIndex = 0;
            this.l_markers.SelectedIndexChanged += new System.EventHandler(this.ChangeIndex);
            // 
            // p_XY
            // 
            this.p_XY.BackColor = System.Drawing.Color.Red;
            this.p_XY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_XY.Location = new System.Drawing.Point(435, 2);
            this.p_XY.Name = "p_XY";
            this.p_XY.Size = new System.Drawing.Size(6, 6);
            this.p_XY.TabIndex = 3;
            // 
            // l_Coord
            // 
            this.l_Coord.AutoSize = true;
            this.l_Coord.Location = new System.Drawing.Point(12, 527);
            this.l_Coord.Name = "l_Coord";
            this.l_Coord.Size = new System.Drawing.Size(48, 13);
            this.l_Coord.TabIndex = 4;
            this.l_Coord.Text = "X: 0 Y: 0";
            // 
            // imgMap
            // 
            this.imgMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgMap.Location = new System.Drawing.Point(12, 12);
            this.imgMap.Name = "imgMap";
            this.imgMap.Size = new System.Drawing.Size(512, 512);
            this.imgMap.TabIndex = 0;
            this.imgMap.TabStop = false;
            this.imgMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMove);
            this.imgMap.Click += new System.EventHandler(this.imgMap_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 564);
            this.Controls.Add(this.l_Coord);
            this.Controls.Add(this.p_XY);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.g_Controls);
            this.Controls.Add(this.imgMap);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Form1";
            this.Text = "Marker Editor 2.0";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.g_Controls.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgMap)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox g_Controls;
        private System.Windows.Forms.Button b_Save;
        private System.Windows.Forms.Button b_Open;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox l_markers;
        private System.Windows.Forms.Label l_curMarker;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Panel p_XY;
        private System.Windows.Forms.Label l_Coord;
        private System.Windows.Forms.PictureBox imgMap;
    }
}

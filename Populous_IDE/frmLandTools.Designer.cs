namespace Populous_IDE
{
    partial class frmLandTools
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
            this.r_Normal = new System.Windows.Forms.RadioButton();
            this.r_Smooth = new System.Windows.Forms.RadioButton();
            this.r_Drag = new System.Windows.Forms.RadioButton();
            this.r_Hill = new System.Windows.Forms.RadioButton();
            this.r_Island = new System.Windows.Forms.RadioButton();
            this.g_HillOptions = new System.Windows.Forms.GroupBox();
            this.l_HSIZE = new System.Windows.Forms.Label();
            this.txtHillSize = new System.Windows.Forms.ComboBox();
            this.g_IslandOptions = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtIslandBumps = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtIslandSize = new System.Windows.Forms.ComboBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.g_HillOptions.SuspendLayout();
            this.g_IslandOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // r_Normal
            // 
            this.r_Normal.AutoSize = true;
            this.r_Normal.Checked = true;
            this.r_Normal.Location = new System.Drawing.Point(12, 12);
            this.r_Normal.Name = "r_Normal";
            this.r_Normal.Size = new System.Drawing.Size(58, 17);
            this.r_Normal.TabIndex = 0;
            this.r_Normal.TabStop = true;
            this.r_Normal.Text = "Normal";
            this.r_Normal.UseVisualStyleBackColor = true;
            this.r_Normal.Click += new System.EventHandler(this.r_Normal_Click);
            this.r_Normal.CheckedChanged += new System.EventHandler(this.r_Normal_CheckedChanged);
            // 
            // r_Smooth
            // 
            this.r_Smooth.AutoSize = true;
            this.r_Smooth.Location = new System.Drawing.Point(76, 12);
            this.r_Smooth.Name = "r_Smooth";
            this.r_Smooth.Size = new System.Drawing.Size(61, 17);
            this.r_Smooth.TabIndex = 1;
            this.r_Smooth.Text = "Smooth";
            this.r_Smooth.UseVisualStyleBackColor = true;
            this.r_Smooth.Click += new System.EventHandler(this.r_Normal_Click);
            this.r_Smooth.CheckedChanged += new System.EventHandler(this.r_Smooth_CheckedChanged);
            // 
            // r_Drag
            // 
            this.r_Drag.AutoSize = true;
            this.r_Drag.Location = new System.Drawing.Point(143, 12);
            this.r_Drag.Name = "r_Drag";
            this.r_Drag.Size = new System.Drawing.Size(48, 17);
            this.r_Drag.TabIndex = 2;
            this.r_Drag.Text = "Drag";
            this.r_Drag.UseVisualStyleBackColor = true;
            this.r_Drag.Click += new System.EventHandler(this.r_Normal_Click);
            this.r_Drag.CheckedChanged += new System.EventHandler(this.r_Drag_CheckedChanged);
            // 
            // r_Hill
            // 
            this.r_Hill.AutoSize = true;
            this.r_Hill.Location = new System.Drawing.Point(12, 35);
            this.r_Hill.Name = "r_Hill";
            this.r_Hill.Size = new System.Drawing.Size(39, 17);
            this.r_Hill.TabIndex = 3;
            this.r_Hill.Text = "Hill";
            this.r_Hill.UseVisualStyleBackColor = true;
            this.r_Hill.Click += new System.EventHandler(this.r_Hill_Click);
            this.r_Hill.CheckedChanged += new System.EventHandler(this.r_Hill_CheckedChanged);
            // 
            // r_Island
            // 
            this.r_Island.AutoSize = true;
            this.r_Island.Location = new System.Drawing.Point(76, 35);
            this.r_Island.Name = "r_Island";
            this.r_Island.Size = new System.Drawing.Size(53, 17);
            this.r_Island.TabIndex = 4;
            this.r_Island.TabStop = true;
            this.r_Island.Text = "Island";
            this.r_Island.UseVisualStyleBackColor = true;
            this.r_Island.Click += new System.EventHandler(this.r_Island_Click);
            this.r_Island.CheckedChanged += new System.EventHandler(this.r_Island_CheckedChanged);
            // 
            // g_HillOptions
            // 
            this.g_HillOptions.Controls.Add(this.l_HSIZE);
            this.g_HillOptions.Controls.Add(this.txtHillSize);
            this.g_HillOptions.Location = new System.Drawing.Point(12, 58);
            this.g_HillOptions.Name = "g_HillOptions";
            this.g_HillOptions.Size = new System.Drawing.Size(179, 79);
            this.g_HillOptions.TabIndex = 5;
            this.g_HillOptions.TabStop = false;
            this.g_HillOptions.Text = "Hill";
            // 
            // l_HSIZE
            // 
            this.l_HSIZE.AutoSize = true;
            this.l_HSIZE.Location = new System.Drawing.Point(4, 19);
            this.l_HSIZE.Name = "l_HSIZE";
            this.l_HSIZE.Size = new System.Drawing.Size(27, 13);
            this.l_HSIZE.TabIndex = 1;
            this.l_HSIZE.Text = "Size";
            // 
            // txtHillSize
            // 
            this.txtHillSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.txtHillSize.Items.AddRange(new object[] {
            "3",
            "4",
            "5",
            "6"});
            this.txtHillSize.Location = new System.Drawing.Point(37, 19);
            this.txtHillSize.Name = "txtHillSize";
            this.txtHillSize.Size = new System.Drawing.Size(100, 21);
            this.txtHillSize.TabIndex = 0;
            this.txtHillSize.SelectedIndexChanged += new System.EventHandler(this.txtHillSize_SelectedIndexChanged);
            this.txtHillSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHillKeyPress);
            this.txtHillSize.TextChanged += new System.EventHandler(this.txtHillSize_TextChanged);
            // 
            // g_IslandOptions
            // 
            this.g_IslandOptions.Controls.Add(this.label2);
            this.g_IslandOptions.Controls.Add(this.txtIslandBumps);
            this.g_IslandOptions.Controls.Add(this.label1);
            this.g_IslandOptions.Controls.Add(this.txtIslandSize);
            this.g_IslandOptions.Location = new System.Drawing.Point(12, 58);
            this.g_IslandOptions.Name = "g_IslandOptions";
            this.g_IslandOptions.Size = new System.Drawing.Size(179, 79);
            this.g_IslandOptions.TabIndex = 0;
            this.g_IslandOptions.TabStop = false;
            this.g_IslandOptions.Text = "Island";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Bump";
            // 
            // txtIslandBumps
            // 
            this.txtIslandBumps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.txtIslandBumps.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.txtIslandBumps.Location = new System.Drawing.Point(37, 45);
            this.txtIslandBumps.Name = "txtIslandBumps";
            this.txtIslandBumps.Size = new System.Drawing.Size(100, 21);
            this.txtIslandBumps.TabIndex = 7;
            this.txtIslandBumps.SelectedIndexChanged += new System.EventHandler(this.txtIslandBumps_SelectedIndexChanged);
            this.txtIslandBumps.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHillKeyPress);
            this.txtIslandBumps.TextChanged += new System.EventHandler(this.txtIslandBumps_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Size";
            // 
            // txtIslandSize
            // 
            this.txtIslandSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.txtIslandSize.Items.AddRange(new object[] {
            "3",
            "4",
            "5",
            "6",
            "7"});
            this.txtIslandSize.Location = new System.Drawing.Point(37, 19);
            this.txtIslandSize.Name = "txtIslandSize";
            this.txtIslandSize.Size = new System.Drawing.Size(100, 21);
            this.txtIslandSize.TabIndex = 2;
            this.txtIslandSize.SelectedIndexChanged += new System.EventHandler(this.txtIslandSize_SelectedIndexChanged);
            this.txtIslandSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHillKeyPress);
            this.txtIslandSize.TextChanged += new System.EventHandler(this.txtIslandSize_TextChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(116, 143);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 6;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Visible = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // frmLandTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(198, 179);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.r_Island);
            this.Controls.Add(this.r_Hill);
            this.Controls.Add(this.r_Drag);
            this.Controls.Add(this.r_Smooth);
            this.Controls.Add(this.r_Normal);
            this.Controls.Add(this.g_HillOptions);
            this.Controls.Add(this.g_IslandOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLandTools";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmTools";
            this.Load += new System.EventHandler(this.LoadToolForm);
            this.g_HillOptions.ResumeLayout(false);
            this.g_HillOptions.PerformLayout();
            this.g_IslandOptions.ResumeLayout(false);
            this.g_IslandOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        #endregion
        private System.Windows.Forms.RadioButton r_Normal;
        private System.Windows.Forms.RadioButton r_Smooth;
        private System.Windows.Forms.RadioButton r_Drag;
        private System.Windows.Forms.RadioButton r_Hill;
        private System.Windows.Forms.RadioButton r_Island;
        private System.Windows.Forms.GroupBox g_HillOptions;
        private System.Windows.Forms.GroupBox g_IslandOptions;
        private System.Windows.Forms.ComboBox txtHillSize;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label l_HSIZE;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox txtIslandSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox txtIslandBumps;
    }
}

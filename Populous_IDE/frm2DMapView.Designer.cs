namespace Populous_IDE
{
    partial class frm2DMapView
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
            this.imgMap = new System.Windows.Forms.PictureBox();
            this.taskBar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.imgMap)).BeginInit();
            this.taskBar.SuspendLayout();
            this.SuspendLayout();
            this.imgMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgMap.Location = new System.Drawing.Point(0, 0);
            this.imgMap.Name = "imgMap";
            this.imgMap.Size = new System.Drawing.Size(512, 512);
            this.imgMap.TabIndex = 0;
            this.imgMap.TabStop = false;
            this.imgMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.iMouseMoveEvent);
            this.imgMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.iMouseDownEvent);
            this.imgMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.iMouseUpEvent);

            this.taskBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideToolStripMenuItem});
            this.taskBar.Name = "taskBar";
            this.taskBar.Size = new System.Drawing.Size(100, 26);

            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
            this.hideToolStripMenuItem.Text = "Hide";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(512, 512);
            this.Controls.Add(this.imgMap);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm2DMapView";
            this.Text = "frm2DMapView";
            this.Load += new System.EventHandler(this.Map2dViewLoad);
			this.DockChanged += new System.EventHandler(this.ChangeDockStyleEvent);

            ((System.ComponentModel.ISupportInitialize)(this.imgMap)).EndInit();
            this.taskBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox imgMap;
        private System.Windows.Forms.ContextMenuStrip taskBar;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
    }
}

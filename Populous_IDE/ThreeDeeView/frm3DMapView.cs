/*
 * Shows a fixed-size tool window with a 600 by 600 DirectX view and two buttons, and lets the user
 * turn a 3D map camera left or right. The constructor hands the view control and the map manager
 * to one renderer instance. Each turn request, from a key or a button, goes through that renderer.
 */
using System;
using System.Windows.Forms;

namespace Populous_IDE.ThreeDeeView
{
    public class frm3DMapView : System.Windows.Forms.Form
    {
        

        private System.ComponentModel.IContainer components;
        private ctlDXView PopView;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Set once in the constructor and used by all three input handlers.
        /// </summary>
        private cPopulous3DRenderer Renderer;

        public frm3DMapView(cMapManager Manager)
        {            
            InitializeComponent();
            // Created after InitializeComponent because the renderer needs the PopView control to
            // exist.
            Renderer = new cPopulous3DRenderer(PopView, Manager);
        }

        /// <summary>
        /// KeyPreview is on, so the form sees key presses before the focused DirectX view does.
        /// Only left and right turn the camera. Arrow keys raise KeyDown, not KeyPress.
        /// </summary>
        private void PressKeys(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Left: { Renderer.RotateCameraLeft();break; }
                case Keys.Right: { Renderer.RotateCameraRight(); break; }
                // Up and down are listed but do nothing.
                case Keys.Up:
                case Keys.Down:
                default: break;
            }
        }

        /// <summary>
        /// Does the same as the left key, for users who turn the camera with the mouse.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Renderer.RotateCameraLeft();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Matches the Right key in PressKeys, as button1_Click matches the Left key.
            Renderer.RotateCameraRight();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds a component that needs disposing;
            // child controls such as PopView are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PopView = new Populous_IDE.ctlDXView();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // PopView
            // 
            this.PopView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PopView.Location = new System.Drawing.Point(12, 12);
            this.PopView.Name = "PopView";
            this.PopView.Size = new System.Drawing.Size(600, 600);
            this.PopView.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(664, 29);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "RotateLeft";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(745, 29);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "RotateRight";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // frm3DMapView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(894, 626);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.PopView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm3DMapView";
            this.Text = "frm3DMapView";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PressKeys);
            this.ResumeLayout(false);

        }
    }
}

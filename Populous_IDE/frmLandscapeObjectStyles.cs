/*
 * Modal picker for a landscape style and an object style, with a preview image for each. The
 * caller passes the current values to the constructor, shows the form, and reads the public land
 * and tree fields after OK. On load, both combo boxes are filled and the current values are
 * selected. That selection fires the SelectedIndexChanged handlers, which set the preview images
 * and write the fields back.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using Microsoft.Win32;

namespace Populous_IDE
{
    public class frmLandscapeObjectStyles : System.Windows.Forms.Form
    {

        public byte land;
        /// <summary>
        /// Holds an entry of cHeaderData.H_ObjectStyles_Models_Values, not a combo position.
        /// </summary>
        public byte tree;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ComboBox c_Treestyle;

        private System.Windows.Forms.ComboBox c_LandStyle;
        private System.Windows.Forms.PictureBox imgTree;
        private System.Windows.Forms.PictureBox imgLand;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ImageList imageListLands;
        private System.Windows.Forms.ImageList imageListObjects;

        public frmLandscapeObjectStyles(byte _land, byte _tree)
        {
            InitializeComponent();
            // Fields are set after InitializeComponent but before Load, so LoadForm sees the
            // caller's values.
            land = _land;
            tree = _tree;
        }

        private void c_LandStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            imgLand.Image = imageListLands.Images[c_LandStyle.SelectedIndex];
            land = (byte)c_LandStyle.SelectedIndex;
        }

        private void c_Treestyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The value is mapped through H_ObjectStyles_Models_Values by the same index as the
            // model name and the image.
            imgTree.Image = imageListObjects.Images[c_Treestyle.SelectedIndex];
            tree = cHeaderData.H_ObjectStyles_Models_Values[c_Treestyle.SelectedIndex];
        }

        private void LoadForm(object sender, System.EventArgs e)
        {
            c_LandStyle.Items.Clear();
            for (int i = 0; i < 36; ++i)
            {
                // Labels are two-digit uppercase hex, so 10 becomes "0A" and 35 becomes "23".
                c_LandStyle.Items.Add((i < 16 ? "0" + i.ToString("X") : i.ToString("X")));
            }

            // land must be below 36 here, or SelectedIndex rejects it.
            c_LandStyle.SelectedIndex = land;


            c_Treestyle.Items.Clear();

            for (int i = 0; i < cHeaderData.H_ObjectStyles_Models.Length; ++i)
            {
                c_Treestyle.Items.Add(cHeaderData.H_ObjectStyles_Models[i]);
            }

            // The loop does not break, so with duplicate values the last match is selected. If
            // nothing matches, the selection and tree stay unchanged.
            for (int i = 0; i < cHeaderData.H_ObjectStyles_Models_Values.Length; ++i)
            {
                if (tree == cHeaderData.H_ObjectStyles_Models_Values[i])
                {
                    c_Treestyle.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Both arguments are evaluated before the call, unlike the ?: operator.
        /// </summary>
        private object IIF(bool expression, object ifTrue, object ifFalse)
        {
            if (expression)
                return ifTrue;

            return ifFalse;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLandscapeObjectStyles));
            this.c_Treestyle = new System.Windows.Forms.ComboBox();
            this.c_LandStyle = new System.Windows.Forms.ComboBox();
            this.imgTree = new System.Windows.Forms.PictureBox();
            this.imgLand = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.imageListLands = new System.Windows.Forms.ImageList(this.components);
            this.imageListObjects = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.imgTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLand)).BeginInit();
            this.SuspendLayout();
            // 
            // c_Treestyle
            // 
            this.c_Treestyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_Treestyle.FormattingEnabled = true;
            this.c_Treestyle.Location = new System.Drawing.Point(138, 138);
            this.c_Treestyle.Name = "c_Treestyle";
            this.c_Treestyle.Size = new System.Drawing.Size(115, 21);
            this.c_Treestyle.TabIndex = 0;
            this.c_Treestyle.SelectedIndexChanged += new System.EventHandler(this.c_Treestyle_SelectedIndexChanged);
            // 
            // c_LandStyle
            // 
            this.c_LandStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_LandStyle.FormattingEnabled = true;
            this.c_LandStyle.Location = new System.Drawing.Point(12, 138);
            this.c_LandStyle.Name = "c_LandStyle";
            this.c_LandStyle.Size = new System.Drawing.Size(120, 21);
            this.c_LandStyle.TabIndex = 1;
            this.c_LandStyle.SelectedIndexChanged += new System.EventHandler(this.c_LandStyle_SelectedIndexChanged);
            // 
            // imgTree
            // 
            this.imgTree.Location = new System.Drawing.Point(138, 62);
            this.imgTree.Name = "imgTree";
            this.imgTree.Size = new System.Drawing.Size(115, 70);
            this.imgTree.TabIndex = 2;
            this.imgTree.TabStop = false;
            // 
            // imgLand
            // 
            this.imgLand.Location = new System.Drawing.Point(12, 12);
            this.imgLand.Name = "imgLand";
            this.imgLand.Size = new System.Drawing.Size(120, 120);
            this.imgLand.TabIndex = 3;
            this.imgLand.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(97, 165);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(178, 165);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // imageListLands
            // 
            this.imageListLands.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLands.ImageStream")));
            this.imageListLands.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLands.Images.SetKeyName(0, "l0.bmp");
            this.imageListLands.Images.SetKeyName(1, "l1.bmp");
            this.imageListLands.Images.SetKeyName(2, "l2.bmp");
            this.imageListLands.Images.SetKeyName(3, "l3.bmp");
            this.imageListLands.Images.SetKeyName(4, "l4.bmp");
            this.imageListLands.Images.SetKeyName(5, "l5.bmp");
            this.imageListLands.Images.SetKeyName(6, "l6.bmp");
            this.imageListLands.Images.SetKeyName(7, "l7.bmp");
            this.imageListLands.Images.SetKeyName(8, "l8.bmp");
            this.imageListLands.Images.SetKeyName(9, "l9.bmp");
            this.imageListLands.Images.SetKeyName(10, "la.bmp");
            this.imageListLands.Images.SetKeyName(11, "lb.bmp");
            this.imageListLands.Images.SetKeyName(12, "lc.bmp");
            this.imageListLands.Images.SetKeyName(13, "ld.bmp");
            this.imageListLands.Images.SetKeyName(14, "le.bmp");
            this.imageListLands.Images.SetKeyName(15, "lf.bmp");
            this.imageListLands.Images.SetKeyName(16, "lg.bmp");
            this.imageListLands.Images.SetKeyName(17, "lh.bmp");
            this.imageListLands.Images.SetKeyName(18, "li.bmp");
            this.imageListLands.Images.SetKeyName(19, "lj.bmp");
            this.imageListLands.Images.SetKeyName(20, "lk.bmp");
            this.imageListLands.Images.SetKeyName(21, "ll.bmp");
            this.imageListLands.Images.SetKeyName(22, "lm.bmp");
            this.imageListLands.Images.SetKeyName(23, "ln.bmp");
            this.imageListLands.Images.SetKeyName(24, "lo.bmp");
            this.imageListLands.Images.SetKeyName(25, "lp.bmp");
            this.imageListLands.Images.SetKeyName(26, "lq.bmp");
            this.imageListLands.Images.SetKeyName(27, "lr.bmp");
            this.imageListLands.Images.SetKeyName(28, "ls.bmp");
            this.imageListLands.Images.SetKeyName(29, "lt.bmp");
            this.imageListLands.Images.SetKeyName(30, "lu.bmp");
            this.imageListLands.Images.SetKeyName(31, "lv.bmp");
            this.imageListLands.Images.SetKeyName(32, "lw.bmp");
            this.imageListLands.Images.SetKeyName(33, "lx.bmp");
            this.imageListLands.Images.SetKeyName(34, "ly.bmp");
            this.imageListLands.Images.SetKeyName(35, "lz.bmp");
            // 
            // imageListObjects
            // 
            this.imageListObjects.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListObjects.ImageStream")));
            this.imageListObjects.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListObjects.Images.SetKeyName(0, "o00.bmp");
            this.imageListObjects.Images.SetKeyName(1, "o02.bmp");
            this.imageListObjects.Images.SetKeyName(2, "o03.bmp");
            this.imageListObjects.Images.SetKeyName(3, "o04.bmp");
            this.imageListObjects.Images.SetKeyName(4, "o05.bmp");
            this.imageListObjects.Images.SetKeyName(5, "o06.bmp");
            this.imageListObjects.Images.SetKeyName(6, "o07.bmp");
            // 
            // frmLandscapeObjectStyles
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 202);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.imgLand);
            this.Controls.Add(this.imgTree);
            this.Controls.Add(this.c_LandStyle);
            this.Controls.Add(this.c_Treestyle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmLandscapeObjectStyles";
            this.Text = "frmLandscapeObjectStyles";
            this.Load += new System.EventHandler(this.LoadForm);
            ((System.ComponentModel.ISupportInitialize)(this.imgTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLand)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

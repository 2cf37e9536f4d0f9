/*
 * Lets the user choose how a map image is exported and writes it to a file. One cImageInfo
 * instance holds the choices; the radio, checkbox and combo handlers update it as controls change,
 * and the constructor's loaders seed its pixel depth and size through the combo events. On Save,
 * exportBMP renders the map in an off-screen 2D view using those choices and converts it to a
 * Bitmap. It then asks for a file through SDLG and saves in the format paired with the chosen
 * filter. Errors go to a message box rather than to the caller.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using QuaraNix;
using System.Drawing;

namespace Populous_IDE
{
    /// <summary>
    /// drawingMode has no initialiser, so it holds the enum's zero value until a mode radio is
    /// clicked, even though rLand starts checked.
    /// </summary>
    public class cImageInfo
    {
        public TwoDeeDrawMode drawingMode;
        public bool renderObjects = true;
        public PixelFormat bits = PixelFormat.Format24bppRgb;
        public TwoDeeMapDisplaySize drawingSize = TwoDeeMapDisplaySize.Populous;
        /// <summary>
        /// exportBMP overwrites this with the chosen filter's format before every save, so the Bmp
        /// default is never used for writing.
        /// </summary>
        public ImageFormat format = ImageFormat.Bmp;    
    }

    public class frmIMG : System.Windows.Forms.Form
    {
        /// <summary>
        /// Order must match Formats below, because the chosen filter's position picks the
        /// ImageFormat to save with.
        /// </summary>
        private string[] Filters = { "Bitmap File (*.bmp)|*.bmp",
                                     "GIF File (*.gif)|*.gif",
                                     "JPG (*.jpg)|*.jpg",
                                     "PNG (*.png)|*.png",
                                     "TIFF (*.tiff)|*.tiff"
                                   };

        /// <summary>
        /// Indexed by the save dialog's FilterIndex minus one, so entry N pairs with Filters entry
        /// N.
        /// </summary>
        private ImageFormat[] Formats = { ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Tiff };

        /// <summary>
        /// Holds the export choices; the option handlers below update it as the user changes
        /// controls.
        /// </summary>
        private cImageInfo ImageInfo;

        private const PixelFormat Format1 = PixelFormat.Format24bppRgb;
        private const PixelFormat Format2 = PixelFormat.Format32bppRgb;

        /// <summary>
        /// Passed by ref to SetLandData on each export, so that call can reassign this field.
        /// </summary>
        private cMapManager Manager;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton rLand;
        private System.Windows.Forms.RadioButton rObj;
        private System.Windows.Forms.RadioButton rMark;
        private System.Windows.Forms.CheckBox cShowObjs;
        private System.Windows.Forms.GroupBox g_Mode;
        private System.Windows.Forms.GroupBox g_OtherOptions;
        private System.Windows.Forms.GroupBox g_QualOptions;
        private System.Windows.Forms.ComboBox comboPixelformat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboRenderSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gSave;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Read-only; exportBMP writes the chosen path here after the dialog closes.
        /// </summary>
        private System.Windows.Forms.TextBox txtFilename;

        public frmIMG(cMapManager MapManager)
        {
            InitializeComponent();
            Text = "Populous IDE Map Image Exporter";
            
            // Must exist before the loaders run, because their index changes write into it through
            // the handlers.
            ImageInfo = new cImageInfo();
            Manager = MapManager;

            // Both loaders set SelectedIndex, which raises the wired IndexChanged handlers and so
            // seeds ImageInfo with the listed defaults.
            LoadPIXELFormats();
            LoadRenderSizes();
        }

        /// <summary>
        /// Item order must match the cases in BitsMode_IndexChanged: 0 is 24 bits, 1 is 32 bits.
        /// </summary>
        private void LoadPIXELFormats()
        {
            // Clearing first lets the method run again without duplicating items.
            comboPixelformat.Items.Clear();
            comboPixelformat.Items.Add("24 bits");
            comboPixelformat.Items.Add("32 bits");
            // Selecting index 1 makes 32 bits the export depth, and the combo is disabled in the
            // designer, so the user cannot change it here.
            comboPixelformat.SelectedIndex = 1;
        }

        /// <summary>
        /// Item order must match the cases in comboRenderSize_SelectedIndexChanged, from Populous
        /// at 0 to Factor8 at 5.
        /// </summary>
        private void LoadRenderSizes()
        {
            comboRenderSize.Items.Clear();
            comboRenderSize.Items.Add("128 x 128");
            comboRenderSize.Items.Add("512 x 512");
            comboRenderSize.Items.Add("640 x 640");
            comboRenderSize.Items.Add("768 x 768");
            comboRenderSize.Items.Add("896 x 896");
            comboRenderSize.Items.Add("1024 x 1024");
            // Index 0 is the Populous size, which is also cImageInfo's default, so the raised
            // event keeps the handler and the combo in step.
            comboRenderSize.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds a new dialog each call, so the dialog does not keep a folder or file name between
        /// exports.
        /// </summary>
        private SaveFileDialog SDLG()
        {
            SaveFileDialog SFD = new SaveFileDialog();
            SFD.Title = "Save image";
            SFD.DefaultExt = "png";

            string Filter = string.Empty;

            Int32 c;
            // Joins the entries with "|" but adds none after the last, since a trailing separator
            // would leave an unpaired filter.
            for (c = 0; c < Filters.Length; c++)
            {
                // Each entry already holds its own description and pattern separated by "|", so
                // the joined string alternates descriptions and patterns.
                Filter += Filters[c];
                if (c < Filters.Length - 1)
                {
                    Filter += "|";
                }
            }

            SFD.Filter = Filter;
            // FilterIndex counts from 1, so 3 preselects the third entry.
            SFD.FilterIndex = 3;

            return SFD;
        }

        /// <summary>
        /// Renders the map off screen with the current options, then asks where to save. Returns
        /// false only when an exception was reported.
        /// </summary>
        private bool exportBMP()
        {
            try
            {
                // The view is created only to render and is disposed when the export ends; it is
                // not shown here.
                using (frm2DMapView MapView = new frm2DMapView())
                {
                    MapView.SetLandData(ref Manager);
                    MapView.Display = ImageInfo.drawingSize;
                    MapView.EditingMode = ImageInfo.drawingMode;
                    MapView.Show_Objects = ImageInfo.renderObjects;
                    // The picture is taken from this view, so its options are set before the objects
                    // are drawn into it.
                    cByteArrayPicture Image = MapView.Bitmap;

                    // Objects are drawn only in the object mode with Show objects ticked. Other modes
                    // ignore the checkbox here.
                    if (ImageInfo.drawingMode == TwoDeeDrawMode.LandAndObjects && ImageInfo.renderObjects)
                    {
                        MapView.DrawAllObjects(1.0, 1.0);
                    }
                    // The bitmap is built before the dialog opens, so a cancelled dialog still pays
                    // for the render.
                    using (Bitmap Picture = Image.ExportBitmap(ImageInfo.bits))
                    using (SaveFileDialog SFD = SDLG())
                    {
                        DialogResult Result = SFD.ShowDialog();

                        // A cancelled dialog writes nothing and still returns true.
                        if (Result != DialogResult.Cancel && SFD.FilterIndex >= 0)
                        {
                            // Converts the 1-based FilterIndex to the 0-based Formats index, e.g. PNG at 4
                            // becomes 3.
                            int FilterID = SFD.FilterIndex -1;

                            string FileName = SFD.FileName;
                            txtFilename.Text = FileName;
                            // The format comes from the chosen filter, not from the extension typed in the
                            // file name.
                            ImageInfo.format = Formats[FilterID];
                            // Save throws when the file cannot be written; the catch below reports
                            // this and the method returns false.
                            Picture.Save(FileName, ImageInfo.format);                
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Only the exception's message is shown.
                MBox.ErrorBox(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// All three radios share this handler. Whichever one is checked decides the mode.
        /// </summary>
        private void ChangeModeRadios_Click(object sender, EventArgs e)
        {
            // If no radio is checked, the else branch still selects the markers mode.
            if (rLand.Checked) { ImageInfo.drawingMode = TwoDeeDrawMode.LandOnly; return; }
            else if (rObj.Checked) { ImageInfo.drawingMode = TwoDeeDrawMode.LandAndObjects; return; }
            else { ImageInfo.drawingMode = TwoDeeDrawMode.LandAndMarkers; return; }
        }

        private void ShowObjectsCheck_Click(object sender, EventArgs e)
        {
            // Click is raised after the checkbox toggles, so Checked already holds the new state.
            ImageInfo.renderObjects = cShowObjs.Checked;
        }

        private void BitsMode_IndexChanged(object sender, EventArgs e)
        {
            // An index of -1, meaning no selection, reaches the default branch. Setting
            // SelectedIndex to 0 there raises this handler again, which runs case 0, and then the
            // outer call stores 24 bits as well.
            switch (comboPixelformat.SelectedIndex)
            {
                case 0: { ImageInfo.bits = PixelFormat.Format24bppRgb; break; }
                case 1: { ImageInfo.bits = PixelFormat.Format32bppRgb; break; }
                // An unlisted index falls back to entry 0 and 24 bits.
                default:
                    { comboPixelformat.SelectedIndex = 0; ImageInfo.bits = PixelFormat.Format24bppRgb; break; }
            }
        }

        private void comboRenderSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same fallback as BitsMode_IndexChanged, but stores the size before
            // SelectedIndex is reset.
            switch (comboRenderSize.SelectedIndex)
            {
                case 0: { ImageInfo.drawingSize = TwoDeeMapDisplaySize.Populous; break; }
                // Labels and enum names differ: entry 1, "512 x 512", maps to Factor4, and each
                // following entry steps one factor up.
                case 1: { ImageInfo.drawingSize = TwoDeeMapDisplaySize.Factor4; break; }
                case 2: { ImageInfo.drawingSize = TwoDeeMapDisplaySize.Factor5; break; }
                case 3: { ImageInfo.drawingSize = TwoDeeMapDisplaySize.Factor6; break; }
                case 4: { ImageInfo.drawingSize = TwoDeeMapDisplaySize.Factor7; break; }
                case 5: { ImageInfo.drawingSize = TwoDeeMapDisplaySize.Factor8; break; }
                // An unlisted index falls back to entry 0, the Populous size.
                default: { ImageInfo.drawingSize = TwoDeeMapDisplaySize.Populous; comboRenderSize.SelectedIndex = 0;  break; }
            }
        }

        private void SaveExport_Click(object sender, EventArgs e)
        {
            // The success flag is discarded because exportBMP has already shown any failure.
            exportBMP();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child controls are disposed by base.Dispose; components only holds non-control
            // components.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: the radios, checkbox, combos and Save button are wired here to the
        /// handlers above, the pixel combo starts disabled and the file name box is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.rLand = new System.Windows.Forms.RadioButton();
            this.rObj = new System.Windows.Forms.RadioButton();
            this.rMark = new System.Windows.Forms.RadioButton();
            this.cShowObjs = new System.Windows.Forms.CheckBox();
            this.g_Mode = new System.Windows.Forms.GroupBox();
            this.g_OtherOptions = new System.Windows.Forms.GroupBox();
            this.g_QualOptions = new System.Windows.Forms.GroupBox();
            this.comboRenderSize = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboPixelformat = new System.Windows.Forms.ComboBox();
            this.gSave = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.g_Mode.SuspendLayout();
            this.g_OtherOptions.SuspendLayout();
            this.g_QualOptions.SuspendLayout();
            this.gSave.SuspendLayout();
            this.SuspendLayout();
            // 
            // rLand
            // 
            this.rLand.AutoSize = true;
            this.rLand.Checked = true;
            this.rLand.Location = new System.Drawing.Point(9, 19);
            this.rLand.Name = "rLand";
            this.rLand.Size = new System.Drawing.Size(84, 17);
            this.rLand.TabIndex = 0;
            this.rLand.TabStop = true;
            this.rLand.Text = "Land Editing";
            this.rLand.UseVisualStyleBackColor = true;
            this.rLand.Click += new System.EventHandler(this.ChangeModeRadios_Click);
            // 
            // rObj
            // 
            this.rObj.AutoSize = true;
            this.rObj.Location = new System.Drawing.Point(9, 42);
            this.rObj.Name = "rObj";
            this.rObj.Size = new System.Drawing.Size(91, 17);
            this.rObj.TabIndex = 1;
            this.rObj.TabStop = true;
            this.rObj.Text = "Object Editing";
            this.rObj.UseVisualStyleBackColor = true;
            this.rObj.Click += new System.EventHandler(this.ChangeModeRadios_Click);
            // 
            // rMark
            // 
            this.rMark.AutoSize = true;
            this.rMark.Location = new System.Drawing.Point(9, 65);
            this.rMark.Name = "rMark";
            this.rMark.Size = new System.Drawing.Size(93, 17);
            this.rMark.TabIndex = 2;
            this.rMark.TabStop = true;
            this.rMark.Text = "Marker Editing";
            this.rMark.UseVisualStyleBackColor = true;
            this.rMark.Click += new System.EventHandler(this.ChangeModeRadios_Click);
            // 
            // cShowObjs
            // 
            this.cShowObjs.AutoSize = true;
            this.cShowObjs.Checked = true;
            this.cShowObjs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cShowObjs.Location = new System.Drawing.Point(13, 19);
            this.cShowObjs.Name = "cShowObjs";
            this.cShowObjs.Size = new System.Drawing.Size(90, 17);
            this.cShowObjs.TabIndex = 3;
            this.cShowObjs.Text = "Show objects";
            this.cShowObjs.UseVisualStyleBackColor = true;
            this.cShowObjs.Click += new System.EventHandler(this.ShowObjectsCheck_Click);
            // 
            // g_Mode
            // 
            this.g_Mode.Controls.Add(this.rLand);
            this.g_Mode.Controls.Add(this.rObj);
            this.g_Mode.Controls.Add(this.rMark);
            this.g_Mode.Location = new System.Drawing.Point(12, 12);
            this.g_Mode.Name = "g_Mode";
            this.g_Mode.Size = new System.Drawing.Size(270, 105);
            this.g_Mode.TabIndex = 4;
            this.g_Mode.TabStop = false;
            this.g_Mode.Text = "Map Mode";
            // 
            // g_OtherOptions
            // 
            this.g_OtherOptions.Controls.Add(this.cShowObjs);
            this.g_OtherOptions.Location = new System.Drawing.Point(12, 123);
            this.g_OtherOptions.Name = "g_OtherOptions";
            this.g_OtherOptions.Size = new System.Drawing.Size(270, 57);
            this.g_OtherOptions.TabIndex = 5;
            this.g_OtherOptions.TabStop = false;
            this.g_OtherOptions.Text = "Other Options";
            // 
            // g_QualOptions
            // 
            this.g_QualOptions.Controls.Add(this.comboRenderSize);
            this.g_QualOptions.Controls.Add(this.label2);
            this.g_QualOptions.Controls.Add(this.label1);
            this.g_QualOptions.Controls.Add(this.comboPixelformat);
            this.g_QualOptions.Location = new System.Drawing.Point(12, 186);
            this.g_QualOptions.Name = "g_QualOptions";
            this.g_QualOptions.Size = new System.Drawing.Size(270, 78);
            this.g_QualOptions.TabIndex = 6;
            this.g_QualOptions.TabStop = false;
            this.g_QualOptions.Text = "Quality";
            // 
            // comboRenderSize
            // 
            this.comboRenderSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRenderSize.FormattingEnabled = true;
            this.comboRenderSize.Location = new System.Drawing.Point(78, 46);
            this.comboRenderSize.Name = "comboRenderSize";
            this.comboRenderSize.Size = new System.Drawing.Size(121, 21);
            this.comboRenderSize.TabIndex = 3;
            this.comboRenderSize.SelectedIndexChanged += new System.EventHandler(this.comboRenderSize_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Render Size";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Bits per pixel";
            // 
            // comboPixelformat
            // 
            this.comboPixelformat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPixelformat.Enabled = false;
            this.comboPixelformat.FormattingEnabled = true;
            this.comboPixelformat.Location = new System.Drawing.Point(78, 19);
            this.comboPixelformat.Name = "comboPixelformat";
            this.comboPixelformat.Size = new System.Drawing.Size(121, 21);
            this.comboPixelformat.TabIndex = 0;
            this.comboPixelformat.SelectedIndexChanged += new System.EventHandler(this.BitsMode_IndexChanged);
            // 
            // gSave
            // 
            this.gSave.Controls.Add(this.btnSave);
            this.gSave.Controls.Add(this.label3);
            this.gSave.Controls.Add(this.txtFilename);
            this.gSave.Location = new System.Drawing.Point(12, 270);
            this.gSave.Name = "gSave";
            this.gSave.Size = new System.Drawing.Size(270, 94);
            this.gSave.TabIndex = 7;
            this.gSave.TabStop = false;
            this.gSave.Text = "Save";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(189, 65);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.SaveExport_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "File Name";
            // 
            // txtFilename
            // 
            this.txtFilename.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFilename.Location = new System.Drawing.Point(78, 19);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.ReadOnly = true;
            this.txtFilename.Size = new System.Drawing.Size(186, 20);
            this.txtFilename.TabIndex = 0;
            this.txtFilename.Text = "filename";
            // 
            // frmIMG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 376);
            this.Controls.Add(this.gSave);
            this.Controls.Add(this.g_QualOptions);
            this.Controls.Add(this.g_OtherOptions);
            this.Controls.Add(this.g_Mode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmIMG";
            this.Text = "frmIMG";
            this.g_Mode.ResumeLayout(false);
            this.g_Mode.PerformLayout();
            this.g_OtherOptions.ResumeLayout(false);
            this.g_OtherOptions.PerformLayout();
            this.g_QualOptions.ResumeLayout(false);
            this.g_QualOptions.PerformLayout();
            this.gSave.ResumeLayout(false);
            this.gSave.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

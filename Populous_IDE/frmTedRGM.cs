/*
 * A form built on the 2D map view that generates a random map from a chosen .rms script and
 * previews it. The Generate button picks a seed, either random or typed by the user. Generate then
 * asks for a script, loads it, and runs rmg.RandomMap, which writes progress into the stats box
 * and the progress bar. The level and header bytes go to temporary files next to the executable,
 * and the level file is loaded back into ManTemp and redrawn. ManTemp is handed to the base view
 * in the constructor, which is how DrawAll reaches the new map.
 */
namespace Populous_IDE
{
    #region Usings

    // Windows Stuff
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    #region Class frmTedRGM
    
    /// <summary>
    ///   Random Map Generator dialog for populous The Beginning
    /// </summary>
    public class frmTedRGM : Populous_IDE.frm2DMapView
    {
        /// <summary>
        /// This holds the last script path chosen in the dialog, even when that script then fails
        /// to load.
        /// </summary>
        public string fileOpened;
        /// <summary>
        /// This becomes true only after both temporary files are written. Nothing in this form sets
        /// it back to false, so it stays true after any earlier successful run.
        /// </summary>
        public bool generatedSuccessfully;
        public cMapManager ManTemp = new cMapManager();
        #region Designer Code

        #region Variables

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblStats;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.TextBox txtSeed;
        private System.Windows.Forms.ProgressBar progressbar;
        private System.Windows.Forms.CheckBox c_Seed;
        private System.Windows.Forms.TextBox txtStats;
        private System.Windows.Forms.GroupBox groupBox1;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        ///   Constructor...
        /// </summary>
        public frmTedRGM()
        {
            InitializeComponent();
            // ManTemp is passed by ref to the base view, and this must happen before any map is
            // loaded into it for drawing.
            SetLandData(ref ManTemp);
            ManTemp.OnLoadComplete+=new cMapManager.LoadCompleteEvent(ManTemp_OnLoadComplete);
            // The three mouse handlers subscribed here, and ManTemp's load-complete handler, have
            // empty bodies.
            base.OnImgMouseDown +=new ImgBoxMouseDown(frmTedRGM_OnImgMouseDown);
            base.OnImgMouseUp+=new ImgBoxMouseUp(frmTedRGM_OnImgMouseUp);
            base.OnImgMouseMove+=new ImgBoxMouseMove(frmTedRGM_OnImgMouseMove);
        }

        private void frmTedRGM_OnImgMouseMove(cDmkpPoint Windows_point, TwoDeeMapDisplaySize FactorNumber)
        {
        }

        private void frmTedRGM_OnImgMouseUp(System.Windows.Forms.MouseButtons button, cDmkpPoint Windows_point)
        {
        }

        private void frmTedRGM_OnImgMouseDown(System.Windows.Forms.MouseButtons button, cDmkpPoint Windows_point)
        {
        }

        private void ManTemp_OnLoadComplete()
        {
        }

        /// <summary>
        /// Generates the mission
        /// </summary>
        /// <param name="seed">Seed</param>
        public void Generate(int seed)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            dialog.Filter = "Populous RMS Scripts (*.rms)|*.rms";
            dialog.DefaultExt = "rms";

            // If the user cancels the dialog, nothing is generated and the previous preview is
            // left as it was.
            if (dialog.ShowDialog() != DialogResult.Cancel)
            {
                fileOpened = dialog.FileName;

                // The script is built with a null argument and only filled by LoadRMS; a false
                // result means script.Errors holds the reasons, and nothing is generated or written.
                rmg.RMS.RandomMapScript script = new rmg.RMS.RandomMapScript((string)null);
                if (script.LoadRMS(fileOpened) == false)
                {
                    QuaraNix.MBox.ErrorBox(script.Errors);
                    return;
                }

                rmg.RandomMap Map = new rmg.RandomMap();
                Map.ProcessText = this.txtStats;
                Map.ProgressBar = this.progressbar;
                Map.Progress = true;
                // The statistics are read only after GenerateMap returns, so the label shows the
                // results of this run.
                Map.GenerateMap(script, 4, seed, true);
                lblStats.Text = Map.Statistics;

                #region SAVE THE FRECKING MAP! >:-(

               System.IO.FileStream data = null, head = null;
                try
                {
                    // FileMode.Create overwrites the temporary files from the previous run on
                    // every generation.
                    data = new System.IO.FileStream(Application.StartupPath + "\\rndmaptemp.dat", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    head = new System.IO.FileStream(Application.StartupPath + "\\rndmaptemp.hdr", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    System.IO.BinaryWriter levelwriter = new System.IO.BinaryWriter(data);
                    System.IO.BinaryWriter headerwriter = new System.IO.BinaryWriter(head);

                    levelwriter.Write(Map.GetLevelFile());
                    headerwriter.Write(Map.GetHeaderFile());
                    generatedSuccessfully = true;
                }
                catch (System.Exception ex)
                {
                    // Nothing older is loaded in place of the map that could not be written
                    QuaraNix.MBox.ErrorBox(ex.Message);
                    // Returning from the catch block still runs finally, which closes whichever
                    // streams were opened.
                    return;
                }
                finally
                {
                    if (data != null)
                        data.Close();
                    if (head != null)
                        head.Close();
                }
                #endregion
                #region Load it
                 // The map is reloaded from the temp file just written.
                 ManTemp.LoadMap(Application.StartupPath+"\\rndmaptemp.dat");
                // The preview is redrawn only after ManTemp has reloaded the file, so it shows the
                // newly generated map.
                this.DrawAll();
                #endregion
            }
        }
        #endregion

        #region Events


        private void SeedBoxKeyDown(object sender, KeyEventArgs e)
        {
            // The key code is treated as a character. Keys.D5 has the value 53, which is '5', so
            // it passes. Backspace has the value 8, which is not a digit, so it is marked handled.
            if (char.IsNumber((char)e.KeyCode) == false)
                e.Handled = true;
        }

        private void btnGenerate_Click(object sender, System.EventArgs e)
        {
            System.Random rand = new Random();

            // The upper bound of Next is exclusive, so the seed falls between 0 and int.MaxValue −
            // 1.
            int seed = rand.Next(0, int.MaxValue);
            int customSeed;
            // A typed seed is used only when the checkbox is ticked and the text parses as an int.
            // Otherwise the random seed is kept.
            if (this.c_Seed.Checked==true && int.TryParse(txtSeed.Text, out customSeed))
                seed = customSeed;

            // Writing the seed back into the box shows which seed produced the map, so the same
            // map can be made again.
            txtSeed.Text = seed.ToString();

            Generate(seed); // and generate
        }

        #endregion

        #region Stupid Designer Junk

        /// <summary>
        /// Because this override does not call base.OnFormClosing, the FormClosing event is not
        /// raised for this form.
        /// </summary>
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        /// <summary>
        ///   Clean up any resources being used.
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
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblStats = new System.Windows.Forms.Label();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.txtSeed = new System.Windows.Forms.TextBox();
            this.progressbar = new System.Windows.Forms.ProgressBar();
            this.c_Seed = new System.Windows.Forms.CheckBox();
            this.txtStats = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(931, 735);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Reject";
            this.btnCancel.UseVisualStyleBackColor = true;
           
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(850, 735);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Accept";
            this.btnOK.UseVisualStyleBackColor = true;
          
            // 
            // lblStats
            // 
            this.lblStats.AutoSize = true;
            this.lblStats.Location = new System.Drawing.Point(0, 18);
            this.lblStats.Name = "lblStats";
            this.lblStats.Size = new System.Drawing.Size(49, 13);
            this.lblStats.TabIndex = 3;
            this.lblStats.Text = "Statistics";
            // 
            // btnGenerate
            // 
            this.btnGenerate.Location = new System.Drawing.Point(127, 269);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(100, 23);
            this.btnGenerate.TabIndex = 4;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click +=new EventHandler(btnGenerate_Click);
            // 
            // txtSeed
            // 
            this.txtSeed.Location = new System.Drawing.Point(30, 214);
            this.txtSeed.Name = "txtSeed";
            this.txtSeed.Size = new System.Drawing.Size(197, 20);
            this.txtSeed.TabIndex = 5;
            this.txtSeed.KeyDown +=new KeyEventHandler(SeedBoxKeyDown);
            // 
            // progressbar
            // 
            this.progressbar.Location = new System.Drawing.Point(3, 240);
            this.progressbar.Name = "progressbar";
            this.progressbar.Size = new System.Drawing.Size(224, 23);
            this.progressbar.TabIndex = 6;
            // 
            // c_Seed
            // 
            this.c_Seed.AutoSize = true;
            this.c_Seed.Location = new System.Drawing.Point(9, 214);
            this.c_Seed.Name = "c_Seed";
            this.c_Seed.Size = new System.Drawing.Size(15, 14);
            this.c_Seed.TabIndex = 8;
            this.c_Seed.UseVisualStyleBackColor = true;
            // 
            // txtStats
            // 
            this.txtStats.Location = new System.Drawing.Point(3, 34);
            this.txtStats.Multiline = true;
            this.txtStats.Name = "txtStats";
            this.txtStats.ReadOnly = true;
            this.txtStats.Size = new System.Drawing.Size(224, 177);
            this.txtStats.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnGenerate);
            this.groupBox1.Controls.Add(this.txtStats);
            this.groupBox1.Controls.Add(this.lblStats);
            this.groupBox1.Controls.Add(this.c_Seed);
            this.groupBox1.Controls.Add(this.txtSeed);
            this.groupBox1.Controls.Add(this.progressbar);
            this.groupBox1.Location = new System.Drawing.Point(776, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(233, 298);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Controls";
            // 
            // frmTedRGM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1021, 770);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Display = Populous_IDE.TwoDeeMapDisplaySize.Factor6;
            this.Name = "frmTedRGM";
            this.Text = "frmTedRGM";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

        #endregion

    }
    #endregion
}

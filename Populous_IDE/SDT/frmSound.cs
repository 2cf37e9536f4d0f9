/*
 * A Windows Forms editor for a Bullfrog .sdt sound archive. Loading a file builds a
 * cPopSoundManager, and updateList turns each of its samples into a list row whose position equals
 * the sample's slot number. A right-click on a selected row stores that row in curItem and opens
 * the context menu. The menu handlers then use curItem.Index, or each selected row's Index, to
 * export samples as WAV, replace a sample from an imported WAV, rename it or play it. Save writes
 * the manager back over the file it was loaded from. findPop separately finds and keeps the
 * install folder that holds the archive, using a settings file.
 */
namespace Populous_IDE.SDT
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Media;
    using System.Windows.Forms;
    using QuaraNix;
    
    #endregion

    /// <summary>
    /// Holds at most one loaded archive at a time. Every menu handler except load and About
    /// dereferences soundManager, so they rely on a load having succeeded first.
    /// </summary>
    public class frmSound : Form
    {
        #region Private constants

        /// <summary>
        /// The filter has a single entry, so a chosen FilterIndex of 1 always means the WAV entry.
        /// The export and import handlers test for that index.
        /// </summary>
        private const string Filter = "Wave Files(*.wav)|*.WAV";

        /// <summary>
        /// Used only for the export dialog; the import dialog sets its own title.
        /// </summary>
        private const string Title = "Export WAV file...";

        #endregion

        #region Private fields

        private IContainer components;
        private MenuStrip menStrip;
        private ContextMenuStrip sampleMenu;
        private OpenFileDialog OpenDlg;
        private SaveFileDialog SaveDlg;
        private SaveFileDialog WaveDlg;
        private ToolStripMenuItem toolStripMenuItem1;
        private ListView lstSounds;
        private ToolStripMenuItem loadSoundd2sdtToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem exportAS;
        private ToolStripMenuItem exportALL;
        private FolderBrowserDialog folderBrowse;
        private ToolStripMenuItem saveAmbientSoundFileToolStripMenuItem;
        private ToolStripMenuItem replaceSoundToolStripMenuItem;
        private OpenFileDialog importWAV;
        /// <summary>
        /// Stays null until a load succeeds, and is replaced on each later load.
        /// </summary>
        private cPopSoundManager soundManager;
        /// <summary>
        /// Set only in lstSounds_MouseUp. Replace, play, rename and single export read its Index as
        /// the sample slot in the manager.
        /// </summary>
        private ListViewItem curItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem musicChangerToolStripMenuItem;
        private ToolStripMenuItem playSoundToolStripMenuItem;
        private ToolStripMenuItem exportAllAsPopSoundToolStripMenuItem;
        private ToolStripMenuItem updaterToolStripMenuItem;
        private ToolStripMenuItem editNameToolStripMenuItem;

        #endregion

        #region Private fields

        /// <summary>
        /// The starting folder for findPop's dialogs. findPop and exportALL_Click both overwrite
        /// it, so it holds whichever folder was chosen last.
        /// </summary>
        string popPath = "C:/";
        /// <summary>
        /// Appended directly to a folder path, which is why it starts with a slash; "C:/Pop"
        /// becomes "C:/Pop/sound/soundd2.sdt".
        /// </summary>
        string popExt = "/sound/soundd2.sdt";

        #endregion

        #region Cleanup

        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, which was created with it as its container, so
            // disposing it also disposes the menu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region GUI code

        /// <summary>
        /// Builds and wires the controls. Save starts disabled, and Tools, Updater and Export all
        /// as PopSound are hidden. sampleMenu is never assigned to the list's ContextMenuStrip, so
        /// it appears only when lstSounds_MouseUp shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSound));
            this.menStrip = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.loadSoundd2sdtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAmbientSoundFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.musicChangerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sampleMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportAS = new System.Windows.Forms.ToolStripMenuItem();
            this.exportALL = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceSoundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playSoundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportAllAsPopSoundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenDlg = new System.Windows.Forms.OpenFileDialog();
            this.SaveDlg = new System.Windows.Forms.SaveFileDialog();
            this.WaveDlg = new System.Windows.Forms.SaveFileDialog();
            this.lstSounds = new System.Windows.Forms.ListView();
            this.folderBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.importWAV = new System.Windows.Forms.OpenFileDialog();
            this.editNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menStrip.SuspendLayout();
            this.sampleMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menStrip
            // 
            this.menStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolsToolStripMenuItem,
            this.toolStripMenuItem2});
            this.menStrip.Location = new System.Drawing.Point(0, 0);
            this.menStrip.Name = "menStrip";
            this.menStrip.Size = new System.Drawing.Size(675, 24);
            this.menStrip.TabIndex = 0;
            this.menStrip.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadSoundd2sdtToolStripMenuItem,
            this.saveAmbientSoundFileToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(37, 20);
            this.toolStripMenuItem1.Text = "&File";
            // 
            // loadSoundd2sdtToolStripMenuItem
            // 
            this.loadSoundd2sdtToolStripMenuItem.Name = "loadSoundd2sdtToolStripMenuItem";
            this.loadSoundd2sdtToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.loadSoundd2sdtToolStripMenuItem.Text = "Load Ambient Sound File";
            this.loadSoundd2sdtToolStripMenuItem.Click += new System.EventHandler(this.loadSoundd2sdtToolStripMenuItem_Click);
            // 
            // saveAmbientSoundFileToolStripMenuItem
            // 
            this.saveAmbientSoundFileToolStripMenuItem.Enabled = false;
            this.saveAmbientSoundFileToolStripMenuItem.Name = "saveAmbientSoundFileToolStripMenuItem";
            this.saveAmbientSoundFileToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.saveAmbientSoundFileToolStripMenuItem.Text = "Save Ambient Sound File";
            this.saveAmbientSoundFileToolStripMenuItem.Click += new System.EventHandler(this.saveAmbientSoundFileToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.musicChangerToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.toolsToolStripMenuItem.Visible = false;
            // 
            // musicChangerToolStripMenuItem
            // 
            this.musicChangerToolStripMenuItem.Enabled = false;
            this.musicChangerToolStripMenuItem.Name = "musicChangerToolStripMenuItem";
            this.musicChangerToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.musicChangerToolStripMenuItem.Text = "Music Changer";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.updaterToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(47, 20);
            this.toolStripMenuItem2.Text = "Misc.";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // updaterToolStripMenuItem
            // 
            this.updaterToolStripMenuItem.Name = "updaterToolStripMenuItem";
            this.updaterToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.updaterToolStripMenuItem.Text = "Updater";
            this.updaterToolStripMenuItem.Visible = false;
            // 
            // sampleMenu
            // 
            this.sampleMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportAS,
            this.exportALL,
            this.replaceSoundToolStripMenuItem,
            this.playSoundToolStripMenuItem,
            this.exportAllAsPopSoundToolStripMenuItem,
            this.editNameToolStripMenuItem});
            this.sampleMenu.Name = "contextMenuStrip1";
            this.sampleMenu.Size = new System.Drawing.Size(195, 158);
            this.sampleMenu.Text = "Options";
            this.sampleMenu.Opening += new System.ComponentModel.CancelEventHandler(this.sampleMenu_Opening);
            // 
            // exportAS
            // 
            this.exportAS.Name = "exportAS";
            this.exportAS.Size = new System.Drawing.Size(194, 22);
            this.exportAS.Text = "Export selected as...";
            this.exportAS.Click += new System.EventHandler(this.exportAS_Click);
            // 
            // exportALL
            // 
            this.exportALL.Name = "exportALL";
            this.exportALL.Size = new System.Drawing.Size(194, 22);
            this.exportALL.Text = "Export all as WAV";
            this.exportALL.Click += new System.EventHandler(this.exportALL_Click);
            // 
            // replaceSoundToolStripMenuItem
            // 
            this.replaceSoundToolStripMenuItem.Name = "replaceSoundToolStripMenuItem";
            this.replaceSoundToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.replaceSoundToolStripMenuItem.Text = "Replace Sound";
            this.replaceSoundToolStripMenuItem.Click += new System.EventHandler(this.replaceSoundToolStripMenuItem_Click);
            // 
            // playSoundToolStripMenuItem
            // 
            this.playSoundToolStripMenuItem.Name = "playSoundToolStripMenuItem";
            this.playSoundToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.playSoundToolStripMenuItem.Text = "Play Sound";
            this.playSoundToolStripMenuItem.Click += new System.EventHandler(this.playSoundToolStripMenuItem_Click);
            // 
            // exportAllAsPopSoundToolStripMenuItem
            // 
            this.exportAllAsPopSoundToolStripMenuItem.Name = "exportAllAsPopSoundToolStripMenuItem";
            this.exportAllAsPopSoundToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.exportAllAsPopSoundToolStripMenuItem.Text = "Export all as PopSound";
            this.exportAllAsPopSoundToolStripMenuItem.Visible = false;
            this.exportAllAsPopSoundToolStripMenuItem.Click += new System.EventHandler(this.exportAllAsPopSoundToolStripMenuItem_Click);
            // 
            // OpenDlg
            // 
            this.OpenDlg.FileName = "openFileDialog1";
            // 
            // lstSounds
            // 
            this.lstSounds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstSounds.FullRowSelect = true;
            this.lstSounds.GridLines = true;
            this.lstSounds.HideSelection = false;
            this.lstSounds.Location = new System.Drawing.Point(12, 40);
            this.lstSounds.Name = "lstSounds";
            this.lstSounds.Size = new System.Drawing.Size(651, 487);
            this.lstSounds.TabIndex = 3;
            this.lstSounds.UseCompatibleStateImageBehavior = false;
            this.lstSounds.View = System.Windows.Forms.View.Details;
            this.lstSounds.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstSounds_MouseUp);
            // 
            // folderBrowse
            // 
            this.folderBrowse.Description = "Choose where to extract the files";
            this.folderBrowse.SelectedPath = "C:/Program Files/Bullfrog/Populous";
            // 
            // editNameToolStripMenuItem
            // 
            this.editNameToolStripMenuItem.Name = "editNameToolStripMenuItem";
            this.editNameToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.editNameToolStripMenuItem.Text = "Edit Name";
            this.editNameToolStripMenuItem.Click += new System.EventHandler(this.EditsoundName);
            // 
            // frmSound
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 539);
            this.Controls.Add(this.lstSounds);
            this.Controls.Add(this.menStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menStrip;
            this.Name = "frmSound";
            this.Text = "Populous Sound Editor";
            this.Load += new System.EventHandler(this.frmSound_Load);
            this.menStrip.ResumeLayout(false);
            this.menStrip.PerformLayout();
            this.sampleMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Constructs

        /// <summary>
        /// Creates the controls only; the list columns are added later, by the Load handler.
        /// </summary>
        public frmSound()
        {
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion

        #region Public methods



        #endregion Public methods

        #region Events

        #region Private methods

        /// <summary>
        /// The relative name resolves against the process's current directory, not necessarily the
        /// executable's folder.
        /// </summary>
        bool SettingsFileExists()
        {
            if (File.Exists("settings.dat"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every read and write of settings goes through this one name, so changing it moves the
        /// whole settings file.
        /// </summary>
        string settingPath()
        {
            return "settings.dat";
        }

        /// <summary>
        /// Sets popPath to a folder that contains the sound archive and writes it to the settings
        /// file. With a settings file it validates the stored path; without one it asks for a
        /// folder first.
        /// </summary>
        private void findPop()
        {
            if (SettingsFileExists())
            {
                FileInfo fi = new FileInfo(settingPath());
                // An empty settings file cannot hold a path string, so the program exits instead
                // of trying to read it.
                if (fi.Length == 0)
                {
                    MBox.ErrorBox("Run-time error: invalid settings file!");
                    Application.Exit();
                    return;
                }
                // A file with a nonzero length that was not written by BinaryWriter can make
                // ReadString throw, and nothing in this method catches that.
                FileStream fs = new FileStream(settingPath(), FileMode.Open);
                BinaryReader br = new BinaryReader(fs);

                // The settings file holds one length-prefixed string written by
                // BinaryWriter.Write, so it must be read back with ReadString.
                popPath = br.ReadString();
                br.Close();
                fs.Close();

                // Seeds the folder dialog with the stored path, so the loop below tests the stored
                // folder before asking.
                folderBrowse.SelectedPath = popPath;

                // Keeps asking for a folder until the sound archive exists under it. Cancel does
                // not leave the loop, because the condition is still false.
                while (!File.Exists(folderBrowse.SelectedPath + popExt))
                {
                    MBox.ErrorBox("Error. No Sound file detected!");
                    DialogResult dr = folderBrowse.ShowDialog();  
                    // OK re-checks the newly chosen folder. Cancel leaves SelectedPath unchanged,
                    // so the loop condition fails again and the error box reappears.
                    if (dr != DialogResult.Cancel)
                    {
                        if (File.Exists(folderBrowse.SelectedPath + popExt))
                        {
                            popPath = folderBrowse.SelectedPath;
                            // Shows the accepted folder before it is saved.
                            MBox.InfoBox(popPath);
                            break;
                        }
                    }
                }

                // Writes the confirmed path back, so the next run starts from the folder that held
                // the archive.
                fs = new FileStream(settingPath(), FileMode.Create);
                // BinaryWriter.Write(string) writes a length prefix followed by UTF-8 bytes, the
                // layout ReadString expects on the next run.
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Write(popPath);
                bw.Close();
                fs.Close();
            }
            else
            {
                // No settings file: the user is asked for a folder once, and the loop below runs
                // only if that choice lacks the archive.
                MBox.ErrorBox("Settings file missing/invalid!");
                folderBrowse.SelectedPath = popPath;
                DialogResult dr = folderBrowse.ShowDialog();


                
                if (!File.Exists(folderBrowse.SelectedPath + popExt))
                {
                    while (!File.Exists(folderBrowse.SelectedPath + popExt))
                    {
                        MBox.ErrorBox("Error. No Sound file detected!");
                        dr = folderBrowse.ShowDialog();
                        // Both the Cancel branch and the OK branch run the same existence check.
                        // The dialog result therefore never changes the outcome, and Cancel only
                        // re-tests the previously selected folder.
                        if (dr == DialogResult.Cancel)
                        {
                            if (File.Exists(folderBrowse.SelectedPath + popExt))
                            {
                                popPath = folderBrowse.SelectedPath;
                                MBox.InfoBox(popPath);
                                break;
                            }
                        }
                        else if (dr != DialogResult.Cancel)
                        {
                            if (File.Exists(folderBrowse.SelectedPath + popExt))
                            {
                                popPath = folderBrowse.SelectedPath;
                                MBox.InfoBox(popPath);
                                break;
                            }
                        }
                    }
                }
                    // The chosen folder is stored even when the first dialog already pointed at a
                    // valid archive.
                    popPath = folderBrowse.SelectedPath;

                    // An empty path means no folder was chosen, so the program exits before
                    // writing settings.
                    if (popPath.Length == 0)
                    {
                        MBox.ErrorBox("Run-time error: 16");
                        Application.Exit();
                        return;
                    }
                    FileStream fs = new FileStream(settingPath(), FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs);
                    bw.Write(popPath);
                    bw.Close();
                    fs.Close();
            }
        }

        /// <summary>
        /// Seven columns; each row added in updateList and updateItem fills the ID text plus six
        /// sub-items in this order.
        /// </summary>
        private void AddColumns()
        {
            // Column order must match the order in which sub-items are added in updateList and
            // updateItem.
            lstSounds.Columns.Add("ID", 50);
            lstSounds.Columns.Add("Name", 130);
            lstSounds.Columns.Add("Headersize", 90);
            lstSounds.Columns.Add("Datasize", 80);
            lstSounds.Columns.Add("Sample Info", 200);
            lstSounds.Columns.Add("Loop", 150);
            lstSounds.Columns.Add("Extra", 100);
        }
        #endregion

        /// <summary>
        /// Columns are added once, at form load, so rows built by later loads always find them in
        /// place.
        /// </summary>
        private void frmSound_Load(object sender, EventArgs e)
        {
            AddColumns();
        }

        #region Helper methods

        /// <summary>
        /// These CStr overloads pick a Convert.ToString overload by argument type; updateList uses
        /// the int form to fill the ID column.
        /// </summary>
        private string CStr(char[] chars)
        {
            return Convert.ToString(chars);
        }

        private string CStr(int integer)
        {
            return Convert.ToString(integer);
        }

        private string CStr(char chr)
        {
            return Convert.ToString(chr);
        }

        private string CStr(uint unsignedint)
        {
            return Convert.ToString(unsignedint);
        }

        private string CString(char[] chars)
        {
            // For example, {'a','b','\0'} gives "ab\0", a string of length 3, because NUL is not
            // treated as a terminator.
            string tmpStr = "";

            // Joins every character, embedded NULs included, up to the array's last index.
            for (int tmpChar = 0; tmpChar <= chars.GetUpperBound(0); tmpChar++)
            {
                tmpStr += chars[tmpChar];
            }
            return tmpStr;
        }

        /// <summary>
        /// Convert.ToUInt16 throws OverflowException outside 0 to 65535, so 70000 or -1 raises
        /// rather than wraps.
        /// </summary>
        private ushort CUShrt(int integer)
        {
            return (Convert.ToUInt16(integer));
        }

        /// <summary>
        /// Negative input throws OverflowException instead of wrapping to a large value.
        /// </summary>
        private uint CUInt(int integer)
        {
            return (Convert.ToUInt32(integer));
        }

        /// <summary>
        /// Any exception from the lookup or the export is shown in a message box and not rethrown,
        /// so callers cannot tell whether the export happened.
        /// </summary>
        private void exportWave(string fPath, int SoundIndex)
        {
            try
            {
                soundManager.getSound(SoundIndex).ExportAsWavFile(fPath);
            }
            catch (Exception e)
            {
                MBox.ErrorBox(e.Message);
            }
        }
        #endregion

        #region GUI Handlers
        #region File

        private void loadSoundd2sdtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();

                // A new dialog is built on every load, so the filter and title are set here each
                // time rather than at design time.
                fileDialog.Filter = "Bullfrog Sound File Format|*.sdt";
                fileDialog.DefaultExt = "sdt";
                fileDialog.Title = "Open SDT File";

                if (fileDialog.ShowDialog() != DialogResult.Cancel)
                {
                    // A new manager replaces the old one, and any unsaved edits in it are lost.
                    // Save is enabled only after a load succeeds.
                    soundManager = new cPopSoundManager(fileDialog.FileName);
                    // The list must be rebuilt because row positions must match slots in the new
                    // manager.
                    updateList();
                    saveAmbientSoundFileToolStripMenuItem.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MBox.ErrorBox(string.Format("There was an error!\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// Clears and refills every row from soundManager. Any red change marks set by updateItem
        /// are lost.
        /// </summary>
        private void updateList()
        {
            lstSounds.Items.Clear();

            // Every row gets seven columns to match AddColumns. A missing sample fills its six
            // detail columns with "<null>" so the columns stay lined up.
            for (int i = 0; i < soundManager.Count; i++)
            {
                cPopSound curSound = soundManager.getSound(i);
                // The ID text is the loop index. Rows are appended in order and the list has no
                // sorting set, so ListViewItem.Index later equals the slot number.
                ListViewItem item = lstSounds.Items.Add(CStr(i));

                if (curSound != null)
                {
                    item.SubItems.Add(curSound.Title);
                    item.SubItems.Add(curSound.HeaderSize.ToString());
                    item.SubItems.Add(curSound.DataSize.ToString());
                    item.SubItems.Add(curSound.SampleInfo());
                    item.SubItems.Add(curSound.LoopInfo());
                    item.SubItems.Add(curSound.ByteToHex(curSound.Unknown));
                }
                else
                {
                    item.SubItems.Add("<null>");
                    item.SubItems.Add("<null>");
                    item.SubItems.Add("<null>");
                    item.SubItems.Add("<null>");
                    item.SubItems.Add("<null>");
                    item.SubItems.Add("<null>");
                }
            }
        }
        #endregion
        #region List

        /// <summary>
        /// Left clicks only change the selection; only a right click with a selection stores
        /// curItem and opens the menu.
        /// </summary>
        private void lstSounds_MouseUp(object sender, MouseEventArgs e)
        {
            // The context menu opens only when a row is selected, which sets curItem for the menu
            // handlers.
            if (lstSounds.SelectedItems.Count == 0) { return; }
            if (e.Button == MouseButtons.Right)
            {
                // SelectedItems[0] is the first selected row, which may not be the row under the
                // pointer when several are selected.
                curItem = lstSounds.SelectedItems[0];
                sampleMenu.Show(lstSounds, e.Location);
            }
        }

        #endregion

        #region ContextMenu

        /// <summary>
        /// Exports to paths the user picks: one save dialog per selected row, or a single dialog
        /// for curItem.
        /// </summary>
        private void exportAS_Click(object sender, EventArgs e)
        {
            try
            {
                int state = lstSounds.SelectedItems.Count;
                int i = 0;

                WaveDlg.Filter = Filter;
                WaveDlg.Title = Title;
                // With several rows selected, the save dialog opens once per row in selection
                // order. With one row, the right-clicked row is used.
                if (state > 1)
                {
                    for (i = 0; i < state; i++)
                    {
                        // Each selected row's Index maps straight to its sample slot, following
                        // the ID-equals-position rule from updateList.
                        cPopSound curSound = soundManager.getSound(lstSounds.SelectedItems[i].Index);
                        DialogResult dr = WaveDlg.ShowDialog();

                        // Exports only when the WAV filter, which is index 1, is chosen in the
                        // dialog.
                        if (dr != DialogResult.Cancel && WaveDlg.FilterIndex == 1)
                        {
                            curSound.ExportAsWavFile(WaveDlg.FileName);
                        }
                    }
                }
                else
                {
                    // With one or zero selected rows this uses curItem, the row stored at the last
                    // right click.
                    cPopSound curSound = soundManager.getSound(curItem.Index);
                    DialogResult dr = WaveDlg.ShowDialog();

                    if (dr != DialogResult.Cancel && WaveDlg.FilterIndex == 1)
                    {
                        curSound.ExportAsWavFile(WaveDlg.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                MBox.ErrorBox(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Exports every sample to popPath\exportedWAV, naming each file from its title. There is
        /// no try block, so an error from CreateDirectory or ExportAsWavFile is not caught in this
        /// method.
        /// </summary>
        private void exportALL_Click(object sender, EventArgs e)
        {
            int i = 0;

            if (folderBrowse.ShowDialog() != DialogResult.Cancel)
            {
                // The chosen folder replaces popPath, so later uses of popPath see the export
                // location.
                popPath = folderBrowse.SelectedPath;
                // Both branches export every sample into the exportedWAV subfolder; the folder is
                // created first only when it does not yet exist.
                if (Directory.Exists(popPath + "\\exportedWAV\\"))
                {
                    for (i = 0; i < soundManager.Count; i++)
                    {
                        cPopSound curSnd = soundManager.getSound(i);
                        // NUL characters are stripped from the title before it is used as a file
                        // name. Files with the same title overwrite each other in the export
                        // folder. An empty slot has nothing to export.
                        if (curSnd != null) curSnd.ExportAsWavFile(popPath + "\\exportedWAV\\" + curSnd.Title.Replace("\0", "") + ".WAV");
                    }
                    MBox.InfoBox(string.Format("WAV files exported successfully to: {0}/exportedWAV/", popPath));
                }
                else
                {
                    // Creates the folder before the loop writes into it; the loop that follows
                    // matches the branch above.
                    Directory.CreateDirectory(popPath + "\\exportedWAV\\");
                    for (i = 0; i < soundManager.Count; i++)
                    {
                        cPopSound curSnd = soundManager.getSound(i);
                        if (curSnd != null) curSnd.ExportAsWavFile(popPath + "\\exportedWAV\\" + curSnd.Title.Replace("\0", "") + ".WAV");
                    }
                    MBox.InfoBox(string.Format("WAV files exported successfully to: {0}/exportedWAV/", popPath));
                }
            
            }
        }

        /// <summary>
        /// Requires a loaded manager; the Save item stays disabled until one exists.
        /// </summary>
        private void saveAmbientSoundFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves over the file that was loaded, then redraws the list so the change marks
                // are cleared.
                soundManager.saveFile(soundManager.FileName);
                updateList();
            }
            catch (Exception ex)
            {
                MBox.ErrorBox(string.Format("There was an error!\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// Replaces the curItem slot with a sample built from a user-chosen WAV, then redraws only
        /// that row.
        /// </summary>
        private void replaceSoundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Created before the dialog opens, so it exists even when the dialog is cancelled.
            cWavFile wavFile = new cWavFile();


            importWAV.Filter = Filter;
            importWAV.Title = "Import WAV file...";

            DialogResult dr = importWAV.ShowDialog();
            try
            {
                if (dr != DialogResult.Cancel)
                {
                    // Only a WAV that loads, of compression type 1, is accepted for a replacement;
                    // anything else is rejected before the archive is touched.
                    if (wavFile.Load(importWAV.FileName) && wavFile.CompressionType == cWavFile.iWFFormatTag)
                    {
                        // The new sample is built from the parsed WAV data.
                        cPopSound tmpSample = new cPopSound(wavFile);
                        // The replacement goes into the slot of the right-clicked row, so the
                        // sample keeps its ID position in the archive.
                        soundManager.ReplaceSound(this.curItem.Index, tmpSample);
                        updateItem(curItem.Index);
                    }
                    else
                    {
                        MBox.ErrorBox("Invalid WAV format!");
                        // Rejection leaves both the manager and the row unchanged.
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MBox.ErrorBox(string.Format("There was an error while importing the Wav file : \"{0}\"", ex.Message));
            }

        }

        /// <summary>
        /// Rewrites the row in place rather than rebuilding the whole list. It clears the first
        /// selected row's sub-items, then refills curItem, so it assumes curItem is that selected
        /// row. Clearing SubItems also drops the item's own text, which is why Text is set again
        /// before the columns are added back in list order.
        /// </summary>
        private void updateItem(int index)
		{
			cPopSound sound = this.soundManager.getSound(index);
			this.lstSounds.SelectedItems[0].SubItems.Clear();
			this.curItem.Text = index.ToString();
			this.curItem.SubItems.Add(sound.Title);
			this.curItem.SubItems.Add(sound.HeaderSize.ToString());
			this.curItem.SubItems.Add(sound.DataSize.ToString());
			this.curItem.SubItems.Add(sound.SampleInfo());
			this.curItem.SubItems.Add(sound.LoopInfo());
			this.curItem.SubItems.Add(sound.ByteToHex(sound.Unknown));
			// Red background with yellow text marks a row whose sample or name was changed since
			// loading. updateList clears the list, so a save or reload drops these marks.
			this.lstSounds.SelectedItems[0].BackColor = Color.FromArgb(255, 255, 10, 10);
			this.lstSounds.SelectedItems[0].ForeColor = Color.Yellow;
		}

        /// <summary>
        /// The About window is modal, so the editor waits until it closes.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
			DMKP_About dmkp_About = new DMKP_About();
			dmkp_About.ShowDialog();
        }

        /// <summary>
        /// Changes nothing, so the menu opens with every item as set in InitializeComponent,
        /// whatever row is chosen.
        /// </summary>
        private void sampleMenu_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Converts the curItem sample to WAV bytes and plays them.
        /// </summary>
        private void playSoundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Plays from an in-memory WAV built from the sample, so no temporary file is written.
            // Play is asynchronous and returns at once.
            MemoryStream waveStream = new MemoryStream(new cWavFile(soundManager.getSound(curItem.Index)).WavFile());
            // SoundPlayer reads the WAV data from the stream, which must be positioned at its
            // start; a new MemoryStream over a byte array starts at position 0.
            SoundPlayer wavPlayer = new SoundPlayer(waveStream);
            wavPlayer.Play();
        }

        private void exportAllAsPopSoundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The target is the user's desktop folder, not popPath.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // Loops over a fixed count of 495 samples, not soundManager.Count, and writes each one
            // into a raw folder on the desktop.
            for (int i = 0; i < 495; i++)
            {
                // Each file is named by slot number; slot 12, for example, becomes
                // raw\12.cPopSound.
                soundManager.getSound(i).ExportRaw(path + @"\raw\" + Convert.ToString(i) + ".cPopSound");
            }
        }

        /// <summary>
        /// Renames the curItem sample from a text dialog, then redraws and marks the row.
        /// </summary>
        private void EditsoundName(object sender, EventArgs e)
        {
            // The dialog opens prefilled with the sample's current title.
            frmStringDialog frmString = new frmStringDialog(soundManager.getSound(curItem.Index).Title);
            if (frmString.ShowDialog() != DialogResult.Cancel)
            {
                // The new title is set on the object returned by getSound, and updateItem then
                // reads it back from the manager to redraw the row.
                cPopSound tempSound = soundManager.getSound(curItem.Index);
                // Names longer than 32 characters are cut to their first 32; for example, a
                // 40-character entry keeps characters 0 to 31.
                if (frmString.FileName.Length > cPopSound.TitleLength)
                {
                    tempSound.Title = frmString.FileName.Substring(0, cPopSound.TitleLength);
                }
                else
                {
                    tempSound.Title = frmString.FileName;
                }
                updateItem(curItem.Index);
            }
        }

        #endregion
        #endregion
    }
}

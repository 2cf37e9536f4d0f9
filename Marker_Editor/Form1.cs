/*
 * Loads a Populous level's height map and header, draws the heights as a 512 by 512 picture, lets
 * the user move any of 256 markers by clicking on the map, and writes only the marker block back
 * into the header. LoadMap fills the shared LevelLoad, PaintMap renders it, and InitialSetup
 * rebuilds the marker list whose selection drives ChangeSelectedMarker. MouseMove records the
 * hovered cell in x and y, and a click stores that cell into the marker at curMarker. A marker
 * holds twice its cell number, so its screen pixel offset is the stored value times two.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using QuaraNix;

namespace Marker_Editor {
    public partial class Form1 : Form {

        /// <summary>
        /// Holds one level in memory: a 128 by 128 grid of heights and 256 marker positions, each
        /// marker created up front so indexing never meets a null.
        /// </summary>
        class LevelLoad {
            public class xypair {
                public byte x;
                public byte y;

                public xypair() {
                    x = 0;
                    y = 0;
                }
            };

            public ushort[,] land = new ushort[128,128];
            public xypair[] markers = new xypair[256];

            public LevelLoad() {
                for (int i = 0; i < 256; i++) {
                    markers[i] = new xypair();
                }
            }
        };

        private DMKP_About abt = new DMKP_About();
        /// <summary>
        /// One 512 by 512 bitmap buffer reused for every paint; each map cell fills a 4 by 4 block.
        /// </summary>
        cByteArrayPicture bMap = new cByteArrayPicture(512, 512);
        /// <summary>
        /// Empty until a load succeeds; SaveMap uses it both as the file to write and as the test
        /// that a level is loaded.
        /// </summary>
        private string HeaderPath = "";
        /// <summary>
        /// Top of the colour scale in MakeColour; heights above it are drawn red.
        /// </summary>
        private int MaxHeight = 1024;
        private LevelLoad level = new LevelLoad();
        /// <summary>
        /// Map cell under the mouse, 0 to 127 on each axis, set by MouseMove and read by
        /// ChangeCurrentMarker.
        /// </summary>
        int x,y;
        byte curMarker;
        private int Version = 1;

        public Form1() {
            InitializeComponent();
            Initial();
        }
        
        
        private void Initial() {
            MELRAVOProgramPaths.InitialRegCheck(Programs.PopulousMarkerEditor_2, Version);
        }

        private void CheckUpdate() {            
            MELRAVOProgramPaths.CheckUpdate(Programs.PopulousMarkerEditor_2);
        }

        private void UpdaterUpdater() {
            this.Enabled = false;
            MELRAVOProgramPaths.UpdateUpdater();
            this.Enabled = true;
        }

        private void LoadMap(string map) {
            try {
                FileInfo fi = new FileInfo(map);
                // The map file must have this exact size; anything else is refused before the
                // header is looked at.
                if (fi.Length != 192137) {
                    MBox.ErrorBox("Map file invalid!");
                    return;
                }

                // A header with the same name and an hdr extension must exist and be exactly 616
                // bytes, or nothing is read.
                if (File.Exists(Path.ChangeExtension(map, "hdr")) && 
                    (new FileInfo(Path.ChangeExtension(map, "hdr"))).Length == 616) {
                    FileStream fs = new FileStream(map, FileMode.Open);
                    BinaryReader br = new BinaryReader(fs);
                                       
                    // Only the first 32768 bytes are read, as 16384 little-endian ushort heights
                    // with the inner index k advancing fastest.
                    for (int j = 0; j < 128; j++) {
                        for (int k = 0; k < 128; k++) {
                            level.land[j,k] = br.ReadUInt16();
                        }
                    }

                    br.Close();
                    fs.Close();

                    fs = new FileStream(Path.ChangeExtension(map, "hdr"), FileMode.Open);
                    br = new BinaryReader(fs);

                    // Markers sit at byte 100 of the header as 256 two-byte pairs, y before x,
                    // ending at byte 612.
                    fs.Seek(100,SeekOrigin.Begin);
                    for (int i = 0; i < 256; i++) {
                        level.markers[i].y = br.ReadByte();
                        level.markers[i].x = br.ReadByte();
                    }

                    br.Close();
                    fs.Close();

                    HeaderPath = Path.ChangeExtension(map, "hdr");

                    PaintMap();
                    InitialSetup();
                }
                else {
                    MBox.InfoBox(string.Format("Header file does not exist with map:{0}",map));
                }
            } catch (Exception e) {
                MBox.ErrorBox(e.Message);
            }
        }

        private void SaveMap() {
            try {
                if (File.Exists(HeaderPath)) {
                    FileStream fs = new FileStream(HeaderPath, FileMode.Open);
                    BinaryWriter bw = new BinaryWriter(fs);

                    // Writes the same 512 bytes in the same y-then-x order LoadMap reads, leaving
                    // the rest of the header and the map file untouched.
                    fs.Seek(100, SeekOrigin.Begin);
                    for (int i = 0; i < 256; i++) {
                        bw.Write(level.markers[i].y);
                        bw.Write(level.markers[i].x);
                    }

                    bw.Close();
                    fs.Close();

                    MBox.InfoBox(string.Format("Saved header correctly: {0}", HeaderPath));
                }
                else {
                    MBox.InfoBox("Please load a level first");
                }
            }
            catch (Exception e) {
                MBox.ErrorBox(e.Message);
            }
        }

        private void PaintMap() {
            Color sCol;

            // Cell (i, j) becomes the 4 by 4 block starting at pixel (i*4, j*4); cell (3, 5) fills
            // x 12 to 15 and y 20 to 23, so i runs horizontally.
            for (int i = 0; i < 128; i++) {
                for (int j = 0; j < 128; j++) {
                    sCol = MakeColour(level.land[i,j]);
                    this.bMap.SetPixel(i * 4, j * 4, sCol);
                    this.bMap.SetPixel(i * 4, (j * 4) + 1, sCol);
                    this.bMap.SetPixel(i * 4, (j * 4) + 2, sCol);
                    this.bMap.SetPixel(i * 4, (j * 4) + 3, sCol);

                    this.bMap.SetPixel((i * 4) + 1, j * 4, sCol);
                    this.bMap.SetPixel((i * 4) + 1, (j * 4) + 1, sCol);
                    this.bMap.SetPixel((i * 4) + 1, (j * 4) + 2, sCol);
                    this.bMap.SetPixel((i * 4) + 1, (j * 4) + 3, sCol);

                    this.bMap.SetPixel((i * 4) + 2, j * 4, sCol);
                    this.bMap.SetPixel((i * 4) + 2, (j * 4) + 1, sCol);
                    this.bMap.SetPixel((i * 4) + 2, (j * 4) + 2, sCol);
                    this.bMap.SetPixel((i * 4) + 2, (j * 4) + 3, sCol);

                    this.bMap.SetPixel((i * 4) + 3, j * 4, sCol);
                    this.bMap.SetPixel((i * 4) + 3, (j * 4) + 1, sCol);
                    this.bMap.SetPixel((i * 4) + 3, (j * 4) + 2, sCol);
                    this.bMap.SetPixel((i * 4) + 3, (j * 4) + 3, sCol);
                }
            }
            imgMap.Image = bMap.getBitmap();
        }

        private Color MakeColour(ushort land) {
            Color result = Color.FromArgb(0xff, 50, 0, 255);
            int r, g, b;
            r = 0; g = 0; b = 0;

            // Height 0 keeps the fixed blue set in result.
            if (land == 0) return result;

            if (land > this.MaxHeight) return Color.Red;
            else {
                // Heights 1 to MaxHeight give green from 64 upward; with MaxHeight 1024, height
                // 512 gives 64 + 97792/1024 = 64 + 95 = 159, and height 1024 gives 255.
                g = 64 + ((land * 191) / this.MaxHeight);
            }

            result = Color.FromArgb(0xff, r, g, b);
            return result;
        }

        private void MouseMove(object sender, MouseEventArgs e) {
            // Dividing the cursor position inside the picture by 4 turns pixels into map cells, so
            // pixel 130 becomes cell 32.
            this.x = this.imgMap.PointToClient(Cursor.Position).X / 4;
            this.y = this.imgMap.PointToClient(Cursor.Position).Y / 4;
            // The label prints y after "X:" and x after "Y:", the same pairing ChangeCurrentMarker
            // and ChangeSelectedMarker use for stored markers.
            this.l_Coord.Text = "X: " + Convert.ToString(this.y) + " | Y: " + Convert.ToString(this.x);
        }

        private void imgMap_Click(object sender, EventArgs e) {
            this.ChangeCurrentMarker();
        }

        private void ChangeCurrentMarker() {

            this.p_XY.Left = imgMap.Left + (this.x * 4);
            this.p_XY.Top = imgMap.Top + (this.y * 4);

            // Stored as twice the cell, so cell 127 gives 254 and still fits a byte;
            // ChangeSelectedMarker doubles it again to get pixels.
            level.markers[curMarker].x = (byte)(this.x * 2);
            level.markers[curMarker].y = (byte)(this.y * 2);

            this.l_curMarker.Text = "X: " + Convert.ToString(level.markers[curMarker].y) +
                                      " | Y: " + Convert.ToString(level.markers[curMarker].x);
        }

        private void InitialSetup() {
            this.l_markers.Items.Clear();

            // The list always holds 256 entries, so a list index and a marker index are the same
            // number.
            for (int i = 0; i < 256; i++) {
                this.l_markers.Items.Add("Marker " + Convert.ToString(i));
            }

            // After Clear the selection is -1, so this assignment raises SelectedIndexChanged and
            // ChangeIndex runs ChangeSelectedMarker.
            this.l_markers.SelectedIndex = curMarker;

            l_curMarker.Text = "X: " + Convert.ToString(level.markers[curMarker].x) +
                                      " | Y: " + Convert.ToString(level.markers[curMarker].y);
            curMarker = 0;

            // ChangeSelectedMarker reads curMarker again from the list's selected index before
            // moving the panel and label.
            ChangeSelectedMarker();
        }

        private void OnFormLoad(object sender, EventArgs e) {
            InitialSetup();
        }

        private void ChangeIndex(object sender, EventArgs e) {
            // Clearing the list for a new map leaves no selection (-1); InitialSetup selects again.
            if (l_markers.SelectedIndex < 0) return;
            ChangeSelectedMarker();
        }

        private void ChangeSelectedMarker() {
            // The index is 0 to 255 here, because ChangeIndex returns on -1 and the list has 256
            // entries.
            curMarker = Convert.ToByte(l_markers.SelectedIndex);

            // A marker stored as 200 (cell 100) lands 400 pixels from the picture's left edge, the
            // same spot a click on cell 100 gives.
            p_XY.Left = (level.markers[curMarker].x * 2) + imgMap.Left;
            p_XY.Top = (level.markers[curMarker].y * 2) + imgMap.Top;

            this.l_curMarker.Text = "X: " + Convert.ToString(level.markers[curMarker].y) +
                                      " | Y: " + Convert.ToString(level.markers[curMarker].x);
        }

        private void b_Open_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "dat";
            ofd.Filter = "Populous Levels | levl2*.dat|Populous Levels| *.dat";
            ofd.Title = "Open Populous map to edit Markers";
            if (ofd.ShowDialog() != DialogResult.Cancel) {
                LoadMap(ofd.FileName);
            }

        }

        private void b_Save_Click(object sender, EventArgs e) {
            SaveMap();
        }

        private void button2_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e) {
            abt.ShowDialog();
        }

        private void UpdateClick(object sender, EventArgs e) {
            CheckUpdate();
        }
    }
}

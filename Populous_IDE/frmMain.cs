/*
 * Is the editor's main window. It owns the one level being edited, builds the menus, and creates
 * the tool windows, wiring their events to itself. Mouse events from the 2D view are turned into
 * Populous points and passed to EditAt, which edits land, objects or markers depending on the
 * view's mode. Settings are loaded before the windows are placed, applied to the view and the
 * autosave timer, and the window visibility is written back on close. Whole-level changes (new,
 * open, generated maps) go through Map.TakeLevel and then RefreshLevel, so every window keeps the
 * same Map reference.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuaraNix;
using Populous_IDE.SDT;
using Populous_IDE.ThreeDeeView;

namespace Populous_IDE
{
    /// <summary>
    /// The IDE's main window: it holds the level being edited, creates the tool windows and joins
    /// their events, and carries the menus
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Version is passed to the registration check at startup, together with the program id.
        /// </summary>
        private const int Version = 1;

        /// <summary>
        /// Map is the one shared level. It is handed by ref to the 2D view and the object window,
        /// and the land editor gets refs to its LandData and objs. The field is never reassigned
        /// here.
        /// </summary>
        private cMapManager Map = new cMapManager();
        /// <summary>
        /// FilePath is null for a level that has never been saved or opened. In that case Save goes
        /// to Save As, autosave skips its tick, and the status bar shows "New level".
        /// </summary>
        private string FilePath;
        private cSettingsFileManager Settings = new cSettingsFileManager();
        /// <summary>
        /// Tool is replaced whenever the land tools window raises a tool change or properties
        /// update. EditAt passes it to the land editor in land mode.
        /// </summary>
        private cToolProperties Tool = new cToolProperties();
        private cLandEditing LandEditor;
        private Timer AutoSaveTimer = new Timer();
        /// <summary>
        /// MouseIsDown and PressedButton hold the drag state. A press sets them and a release
        /// clears MouseIsDown. Moves edit only while the flag is set, and they use the button from
        /// the press.
        /// </summary>
        private bool MouseIsDown;
        private MouseButtons PressedButton;

        private frm2DMapView MapView = new frm2DMapView();
        private frmLandTools LandTools = new frmLandTools();
        private frmObjects Objects;
        /// <summary>
        /// The header window is built here by hand and holds a PropertyGrid. RefreshLevel points
        /// that grid at Map.Header.
        /// </summary>
        private Form HeaderWindow = new Form();
        private PropertyGrid HeaderGrid = new PropertyGrid();
        private MenuStrip Menu = new MenuStrip();
        private ToolStripStatusLabel StatusLabel = new ToolStripStatusLabel();

        public frmMain()
        {
            MELRAVOProgramPaths.InitialRegCheck(Programs.PopulousIDE, Version);
            Text = "Populous IDE";
            ClientSize = new Size(640, 80);
            StatusStrip status = new StatusStrip();
            status.Items.Add(StatusLabel);
            Controls.Add(status);
            Controls.Add(Menu);
            MainMenuStrip = Menu;

            AddMenu("&File", Item("&New", FileNew), Item("&Open...", FileOpen), Item("&Save", FileSave), Item("Save &As...", FileSaveAs), Item("&Export image...", FileExportImage), Item("E&xit", delegate { Close(); }));
            AddMenu("&Mode", Item("&Land", delegate { SetMode(TwoDeeDrawMode.LandOnly); }), Item("&Objects", delegate { SetMode(TwoDeeDrawMode.LandAndObjects); }), Item("&Markers", delegate { SetMode(TwoDeeDrawMode.LandAndMarkers); }));
            AddMenu("&Windows", Item("&2D map", delegate { MapView.Show(); }), Item("Land &tools", delegate { LandTools.Show(); }), Item("&Objects", delegate { Objects.Show(); }), Item("&Header", delegate { HeaderWindow.Show(); }),
                Item("Land &colour key", delegate { new frmLandColourKey().Show(); }), Item("&3D view", delegate { new frm3DMapView(Map).Show(); }));
            AddMenu("&Tools", Item("Landscape and object &styles...", ToolsStyles), Item("Random map from &script...", ToolsScriptMap), Item("&Quick random map", ToolsQuickMap), Item("&MELRAVO random map", ToolsMelravoMap),
                Item("Random &trees", delegate { ObjectEditor().PlaceRandomTrees(100, true); }), Item("Random &wildmen", delegate { ObjectEditor().PlaceRandomWilds(20, true); }),
                Item("Sound &editor", delegate { new frmSound().Show(); }), Item("&Options...", ToolsOptions));
            AddMenu("&Help", Item("Help &topics", delegate { new HelpList().Show(); }), Item("Check for &updates", delegate { MELRAVOProgramPaths.CheckUpdate(Programs.PopulousIDE); }), Item("&About", delegate { new DMKP_About().ShowDialog(); }));

            // The 2D view gets the shared level before any drawing is requested from it.
            MapView.SetLandData(ref Map);
            MapView.HideEvent += delegate { MapView.Hide(); };
            MapView.OnImgMouseDown += MapMouseDown;
            MapView.OnImgMouseMove += MapMouseMove;
            MapView.OnImgMouseUp += delegate { MouseIsDown = false; };
            LandTools.HideEvent += delegate { LandTools.Hide(); };
            LandTools.ToolChangeEvent += delegate(BrushType type, cToolProperties properties) { Tool = properties; };
            LandTools.ToolPropertiesUpdateEvent += delegate(cToolProperties properties) { Tool = properties; };
            Objects = new frmObjects(ref Map);
            Objects.HideEvent += delegate { Objects.Hide(); };
            // Every object is deselected first, so at most one stays selected. A negative newIndex
            // leaves none selected.
            Objects.ObjectChangedEvent += delegate(int oldIndex, int newIndex)
            {
                foreach (cPop3Obj o in Map.objs) o.Selected = false;
                if (newIndex >= 0) Map.objs[newIndex].Selected = true;
                MapView.DrawAll();
            };
            Objects.MapRedrawEvent += delegate { MapView.DrawAll(); };
            HeaderWindow.Text = "Header";
            HeaderWindow.ClientSize = new Size(300, 500);
            HeaderGrid.Dock = DockStyle.Fill;
            HeaderWindow.Controls.Add(HeaderGrid);
            // Closing the header window is cancelled and the window is hidden instead. This keeps
            // it alive, so the Windows menu can show it again.
            HeaderWindow.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = true; HeaderWindow.Hide(); };
            // The land editor is created once, over refs to the level's land and object arrays.
            // Each tile it changes is redrawn singly through OnTileNeedRedraw.
            LandEditor = new cLandEditing(ref Map.LandData, ref Map.objs);
            LandEditor.OnTileNeedRedraw += delegate(byte x, byte y) { MapView.DrawTile(x, y, true); };
            // Autosave writes only to a known path. A new level is not autosaved until it has been
            // saved once.
            AutoSaveTimer.Tick += delegate { if (FilePath != null) SaveLevel(FilePath); };

            // Without a settings file, Settings keeps its defaults. Those defaults are still
            // applied and are saved on close.
            if (File.Exists(cSettingsFileManager.Path))
            {
                Settings.Load();
            }
            ApplySettings();
            // Windows are placed and shown at Load, after the main window exists. Each window's
            // visibility comes from the saved settings.
            Load += delegate
            {
                Place(MapView, 0, 130);
                Place(LandTools, 530, 130);
                Place(Objects, 530, 600);
                Place(HeaderWindow, 780, 130);
                if (Settings.Map2d) MapView.Show();
                if (Settings.LandTools) LandTools.Show();
                if (Settings.HeaderProperties) HeaderWindow.Show();
                if (Settings.ObjectForm) Objects.Show();
                // Auto-load happens only when the last saved file still exists. Otherwise the
                // windows are filled from the empty level.
                if (Settings.AutoLoad && File.Exists(Settings.LastSavedPath)) OpenLevel(Settings.LastSavedPath);
                else RefreshLevel();
            };
            // The visibility of each tool window is stored on close, so the next start shows the
            // same windows.
            FormClosing += delegate
            {
                Settings.Map2d = MapView.Visible;
                Settings.LandTools = LandTools.Visible;
                Settings.ObjectForm = Objects.Visible;
                Settings.HeaderProperties = HeaderWindow.Visible;
                Settings.Save();
            };
        }

        #region Menus
        private ToolStripMenuItem Item(string text, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            // Ampersands and dots are stripped to form the control name. For example, "Save
            // &As..." becomes "Save As".
            item.Name = text.Replace("&", "").Replace(".", "");
            item.Click += click;
            return item;
        }

        private void AddMenu(string text, params ToolStripItem[] items)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            menu.DropDownItems.AddRange(items);
            Menu.Items.Add(menu);
        }
        #endregion

        private static void Place(Form window, int x, int y)
        {
            // Manual start position is what makes the window use Location. Without it, Windows
            // picks the position.
            window.StartPosition = FormStartPosition.Manual;
            window.Location = new Point(x, y);
        }

        #region Settings
        private void ApplySettings()
        {
            MapView.Display = Settings.RenderSize;
            MapView.FlashSelected = Settings.FlashSelected;
            MapView.Flash_Interval = Settings.FlashInterval;
            MapView.Show_Objects = Settings.ShowObjects;
            // The setting is in minutes and the timer works in milliseconds. A value of 5 gives
            // 300000. Zero or a negative value becomes one minute (60000), since the timer does
            // not take an interval below 1.
            AutoSaveTimer.Interval = Math.Max(1, Settings.AutoSaveInterval) * 60000;
            AutoSaveTimer.Enabled = Settings.AutoSave;
        }

        private void ToolsOptions(object sender, EventArgs e)
        {
            frm2DViewOptions options = new frm2DViewOptions(Settings.RenderSize, Settings.FlashInterval, Settings.AutoSaveInterval, Settings.FlashSelected, Settings.ShowObjects, Settings.AutoSave, Settings.AutoLoad);
            // Cancelling the options dialog leaves the settings untouched. OK copies every value
            // back, applies them, then saves them to the file.
            if (options.ShowDialog() != DialogResult.OK) return;
            Settings.RenderSize = options.MapViewSize;
            Settings.FlashInterval = options.FlashInterval;
            Settings.AutoSaveInterval = options.AutosaveInterval;
            Settings.FlashSelected = options.Flash;
            Settings.ShowObjects = options.RenderObjectsMarkerMode;
            Settings.AutoSave = options.Autosave;
            Settings.AutoLoad = options.Autoload;
            ApplySettings();
            Settings.Save();
        }
        #endregion

        #region File
        /// <summary>Redraws every window from the level after it changed as a whole</summary>
        private void RefreshLevel()
        {
            // The header grid, the object list, the whole map and the status text are all
            // refreshed. Any change that replaces the level as a whole needs this.
            HeaderGrid.SelectedObject = Map.Header;
            Objects.UpdateList();
            MapView.DrawAll();
            StatusLabel.Text = FilePath ?? "New level";
        }

        /// <summary>Takes over a level made elsewhere into the level being edited, keeping its header when asked</summary>
        private void UseLevel(cMapManager level, bool keepHeader)
        {
            // keepHeader is false for a new level and for script maps, and true for the quick and
            // MELRAVO random maps.
            Map.TakeLevel(level, keepHeader);
            RefreshLevel();
        }

        private void FileNew(object sender, EventArgs e)
        {
            // The path is cleared before UseLevel, so RefreshLevel shows "New level" rather than
            // the old file.
            FilePath = null;
            UseLevel(new cMapManager(), false);
        }

        public void OpenLevel(string path)
        {
            try
            {
                // FilePath changes only after LoadMap returns. If the load fails, the old path is
                // kept and the error is shown. RefreshLevel runs in both cases.
                Map.LoadMap(path);
                FilePath = path;
            }
            catch (Exception x)
            {
                MBox.ErrorBox(x.Message);
            }
            RefreshLevel();
        }

        public void SaveLevel(string path)
        {
            try
            {
                // The path, the status text and LastSavedPath change only after SaveMap succeeds.
                // LastSavedPath is the file that auto-load opens at the next start.
                Map.SaveMap(path);
                FilePath = path;
                StatusLabel.Text = path;
                Settings.LastSavedPath = path;
                Settings.Save();
            }
            catch (Exception x)
            {
                MBox.ErrorBox(x.Message);
            }
        }

        private void FileOpen(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // The first filter entry lists only files named levl2*.dat, and the second lists any
            // .dat file.
            dialog.Filter = "Populous Levels|levl2*.dat|Populous Levels|*.dat";
            if (dialog.ShowDialog() == DialogResult.OK) OpenLevel(dialog.FileName);
        }

        private void FileSave(object sender, EventArgs e)
        {
            // A level without a path asks for one through Save As. A cancelled dialog saves
            // nothing.
            if (FilePath == null) FileSaveAs(sender, e);
            else SaveLevel(FilePath);
        }

        private void FileSaveAs(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Populous Levels|*.dat";
            if (dialog.ShowDialog() != DialogResult.OK) return;
            SaveLevel(dialog.FileName);
        }

        private void FileExportImage(object sender, EventArgs e)
        {
            new frmIMG(Map).ShowDialog();
        }
        #endregion

        #region Editing
        private void SetMode(TwoDeeDrawMode mode)
        {
            MapView.EditingMode = mode;
            MapView.DrawAll();
        }

        private void MapMouseDown(MouseButtons button, cDmkpPoint point)
        {
            MouseIsDown = true;
            PressedButton = button;
            // The window pixel is turned into a Populous point at the view's current display size.
            // Moves use the size sent with the event.
            cDmkpPoint p = cDmkpPoint.WinToPop(point.X, point.Y, MapView.Display);
            EditAt(p.X, p.Y, button, true);
        }

        private void MapMouseMove(cDmkpPoint point, TwoDeeMapDisplaySize factor)
        {
            // Moves without a held button do nothing, so hovering never edits.
            if (!MouseIsDown) return;
            cDmkpPoint p = cDmkpPoint.WinToPop(point.X, point.Y, factor);
            EditAt(p.X, p.Y, PressedButton, false);
        }

        /// <summary>
        /// Edits the map at a Populous point: (x, y) is the cell that objects and markers store
        /// doubled, and land cell LandData[y, x]. A press selects the object or marker there, or
        /// moves the selected one there; dragging moves it on.
        /// </summary>
        public void EditAt(int x, int y, MouseButtons button, bool press)
        {
            if (MapView.EditingMode == TwoDeeDrawMode.LandOnly)
            {
                // The land editor takes the row (y) before the column (x). The right button is
                // passed as a flag, and press tells a click from a drag.
                LandEditor.ApplyTool(Tool, y, x, button == MouseButtons.Right, press);
            }
            else if (MapView.EditingMode == TwoDeeDrawMode.LandAndObjects)
            {
                // The first non-empty object whose halved position is this cell counts as under
                // the pointer. For example, ux 20 and uy 7 fall in cell (10, 3).
                int under = Array.FindIndex(Map.objs, o => !o.isEmpty() && o.ux / 2 == x && o.uy / 2 == y);
                int selected = Array.FindIndex(Map.objs, o => o.Selected);
                // A press on an object selects it. A press on an empty cell, or any drag, moves
                // the selected object there. With nothing selected, nothing changes.
                if (press && under >= 0)
                {
                    Objects.SelectAnotherItem(under);
                }
                else if (selected >= 0)
                {
                    // Positions are stored doubled, so cell 10 is written as 20. Any odd half-cell
                    // offset is lost on a move.
                    Map.objs[selected].ux = (byte)(x * 2);
                    Map.objs[selected].uy = (byte)(y * 2);
                    Objects.UpdateItem(selected, false);
                    Objects.SelectAnotherItem(selected);
                }
                MapView.DrawAll();
            }
            else
            {
                // Unlike objects, every marker counts here, with no check for empty entries.
                int under = Array.FindIndex(Map.Header.MarkerList, m => m.x / 2 == x && m.y / 2 == y);
                int selected = Map.Header.GetSelectedMarker();
                if (press && under >= 0)
                {
                    // All markers are deselected first, so only the one under the pointer stays
                    // selected.
                    foreach (Marker m in Map.Header.MarkerList) m.Selected = false;
                    Map.Header.MarkerList[under].Selected = true;
                }
                else if (selected >= 0)
                {
                    Map.Header.MarkerList[selected].x = (byte)(x * 2);
                    Map.Header.MarkerList[selected].y = (byte)(y * 2);
                }
                MapView.DrawAll();
            }
        }

        private cObjEditing ObjectEditor()
        {
            // A new editor is made for each use, bound to the current arrays. Its redraw request
            // refreshes the whole level once the random objects are placed.
            cObjEditing editor = new cObjEditing(ref Map.LandData, ref Map.objs);
            editor.OnMapNeedRedraw += RefreshLevel;
            return editor;
        }
        #endregion

        #region Tools
        private void ToolsStyles(object sender, EventArgs e)
        {
            // The object bank goes to the dialog as a byte and comes back as the dialog's tree
            // value cast to ObjBank.
            frmLandscapeObjectStyles styles = new frmLandscapeObjectStyles(Map.Header.Landscape, (byte)Map.Header.ObjectBank);
            if (styles.ShowDialog() != DialogResult.OK) return;
            Map.Header.Landscape = styles.land;
            Map.Header.ObjectBank = (ObjBank)styles.tree;
            RefreshLevel();
        }

        private void ToolsScriptMap(object sender, EventArgs e)
        {
            frmTedRGM generator = new frmTedRGM();
            generator.HideEvent += delegate { generator.Hide(); };
            // The map is taken only when the dialog closes with OK and the generator reports
            // success.
            if (generator.ShowDialog() == DialogResult.OK && generator.generatedSuccessfully)
            {
                UseLevel(generator.ManTemp, false);
            }
        }

        private void ToolsQuickMap(object sender, EventArgs e)
        {
            cRgg generator = new cRgg();
            // A fresh random seed each time gives a different map per click. The player count
            // comes from the current header.
            generator.GenMap(Map.Header.Players, new Random().Next());
            UseLevel(generator.Map, true);
        }

        private void ToolsMelravoMap(object sender, EventArgs e)
        {
            cMELRAVO_RandomMap generator = new cMELRAVO_RandomMap();
            generator.GenerateNew(new Random().Next(), Map.Header.Players, new cMELRAVO_RandomMap_Attributes());
            UseLevel(generator.GetMap, true);
        }
        #endregion
    }
}

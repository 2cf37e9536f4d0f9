/*
 * Drives the IDE end to end through its main window. Each test starts frmMain with a settings file
 * in its own folder and answers every dialog through a ScreenUser callback. It reaches private
 * controls and handlers by name, then checks the map data, the drawn bitmap and the files written.
 * Helpers build a small level (a round island with one object), write a settings file and click
 * menu items by name. Dispose disposes whatever forms a test left open, and the last test instead
 * launches the built executable and clicks its windows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Populous_IDE;
using Populous_IDE.SDT;
using Populous_IDE.ThreeDeeView;
using QuaraNix;
using Xunit;

namespace Tests
{
    /// <summary>The IDE's jobs through its main window, as Program.Main builds it</summary>
    public class IdeTests : IDisposable
    {
        /// <summary>
        /// Evaluated once per test, because xUnit builds a new instance of the class for each
        /// [Fact].
        /// </summary>
        private readonly String folder = Levels.Folder();

        /// <summary>The tool windows outlive the main window only in this test process</summary>
        public void Dispose()
        {
            // The open forms are copied to a list first, because disposing a form removes it from
            // Application.OpenForms and changing that collection while enumerating it would throw.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Dispose();
            }
        }

        private String SettingsPath { get { return Path.Combine(folder, "settings.dat"); } }

        /// <summary>Starts the IDE's main window with its settings file in this test's folder</summary>
        private frmMain Start()
        {
            // The settings path is a static field of an internal type, so it is set by reflection,
            // and this has to happen before the window is built and shown. The first test expects
            // the settings written beforehand to be in force as soon as the window exists.
            typeof(frmMain).Assembly.GetType("Populous_IDE.cSettingsFileManager").GetField("Path").SetValue(null, SettingsPath);
            frmMain main = new frmMain();
            main.Show();
            return main;
        }

        private static void Click(frmMain main, String item)
        {
            MenuStrip menu = ScreenUser.Field<MenuStrip>(main, "Menu");
            // Searches the drop-down items of every top-level menu for a matching Name; First
            // throws when none matches, failing the test.
            menu.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).First(i => i.Name == item).PerformClick();
        }

        private static cMapManager Map(frmMain main)
        {
            return ScreenUser.Field<cMapManager>(main, "Map");
        }

        private String Level(String name)
        {
            // Heights are 300 inside a circle of radius 30 around cell (64, 64) and 0 outside. For
            // (64, 70) the sum is 0 + 36 < 900, so land; for (5, 5) it is 59² + 59² = 6962, so
            // water.
            byte[] dat = Levels.Level((i, j) => (i - 64) * (i - 64) + (j - 64) * (j - 64) < 900 ? 300 : 0);
            // The one object placed here is the one later counted in the object list and found
            // drawn at cell (64, 64).
            Levels.PutObject(dat, 0, 7, 1, 0, 64, 64);
            return Levels.Write(folder, name, dat, Levels.Header("Test level"));
        }

        private static ScreenUser User(Action<Form> answer = null)
        {
            return new ScreenUser(f =>
            {
                // The licence form is always accepted so the main window can come up; any other
                // form goes to the test's answer, or is cancelled when there is none.
                if (f is frmLicense) ScreenUser.Button(f, "Accept").PerformClick();
                else if (answer != null) answer(f);
                else f.DialogResult = DialogResult.Cancel;
            });
        }

        private static void WriteSettings(String path, TwoDeeMapDisplaySize size, bool autoLoad, bool landTools, String lastSaved)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                // The first int, 700, is what the first test reads back as the view's flash
                // interval; size, auto-load and land tools sit at their own positions.
                bw.Write(700); bw.Write(true); bw.Write(true); bw.Write((int)size); bw.Write(autoLoad); bw.Write(false); bw.Write(10);
                bw.Write(true); bw.Write(true); bw.Write(true); bw.Write(true); bw.Write(landTools); bw.Write(0);
                // The last saved path is written only when auto-load is on, so otherwise the file
                // ends here.
                if (autoLoad) bw.Write(lastSaved);
            }
        }

        [Fact]
        public void FirstStartShowsTheLicenceThenAppliesTheSettingsAndLoadsTheLastLevel()
        {
            // Forgetting the licence makes the licence form the first dialog shown.
            MarkerEditorTests.ForgetLicence(Programs.PopulousIDE);
            String level = Level("levl2020");
            // Factor5, auto-load on and land tools off must all show in the new window, and
            // auto-load must open the level with no file dialog, since the default answer cancels.
            WriteSettings(SettingsPath, TwoDeeMapDisplaySize.Factor5, true, false, level);
            using (ScreenUser user = User())
            using (frmMain main = Start())
            {
                Assert.IsType<frmLicense>(user.Dialogs.First());
                frm2DMapView view = ScreenUser.Field<frm2DMapView>(main, "MapView");
                Assert.Equal(TwoDeeMapDisplaySize.Factor5, view.Display);
                Assert.Equal(700, view.Flash_Interval);
                Assert.True(view.Visible);
                Assert.False(ScreenUser.Field<frmLandTools>(main, "LandTools").Visible);
                frmObjects objects = ScreenUser.Field<frmObjects>(main, "Objects");
                SplitContainer split = ScreenUser.Field<SplitContainer>(objects, "splitContainer1");
                // The objects window must fit on the primary screen, and its lower panel inside
                // the split container, so no part is out of reach.
                Assert.True(Screen.PrimaryScreen.Bounds.Contains(objects.Bounds));
                Assert.True(split.ClientRectangle.Contains(split.Panel2.Bounds));
                // Height 300 at the island centre and the header name show that the last saved
                // level was loaded.
                Assert.Equal(300, Map(main).LandData[64, 64]);
                Assert.Equal("Test level", Map(main).Header.Name);
            }
        }

        [Fact]
        public void OpenLoadsTheLevelIntoEveryWindowAndRefusesABadFile()
        {
            String level = Level("levl2021");
            File.WriteAllBytes(Path.Combine(folder, "bad.dat"), new byte[10]);
            // open is captured by the dialog callback, so changing it later redirects the next
            // Open dialog to the bad file.
            String open = level;
            using (ScreenUser user = User(f => ScreenUser.AnswerFileDialog(f, open)))
            using (frmMain main = Start())
            {
                Click(main, "Open");
                Assert.Equal(300, Map(main).LandData[64, 70]);
                Assert.Equal(1, ScreenUser.Field<ListView>(ScreenUser.Field<frmObjects>(main, "Objects"), "lstObjs").Items.Count);
                Assert.Same(Map(main).Header, ScreenUser.Field<PropertyGrid>(main, "HeaderGrid").SelectedObject);
                // At 4 pixels a cell, pixel (21, 21) lies in water cell (5, 5) and (257, 281) in
                // land cell (64, 70), so the two colours must differ.
                Color water = ScreenUser.Field<frm2DMapView>(main, "MapView").Bitmap.getPixel(4 * 5 + 1, 4 * 5 + 1);
                Color land = ScreenUser.Field<frm2DMapView>(main, "MapView").Bitmap.getPixel(4 * 64 + 1, 4 * 70 + 1);
                Assert.NotEqual(water, land);

                // land repainted under the shaman on cell (64, 64) keeps the shaman drawn over it
                frm2DMapView view = ScreenUser.Field<frm2DMapView>(main, "MapView");
                // Object mode draws the objects, so the pixel read next is the shaman's.
                Click(main, "Objects");
                Color shaman = view.Bitmap.getPixel(4 * 64 + 2, 4 * 64 + 2);
                Map(main).LandData[64, 64] = 600;
                view.RepaintTwoAreas(64, 64, 64, 64, true);
                Assert.Equal(shaman, view.Bitmap.getPixel(4 * 64 + 2, 4 * 64 + 2));
                // with land alone the picture box is handed the repainted picture
                Click(main, "Land");
                // The old Image is kept to check that the repaint hands the picture box a new
                // object.
                Image shown = ScreenUser.Field<PictureBox>(view, "imgMap").Image;
                view.RepaintTwoAreas(3, 3, 3, 3, true);
                Assert.NotSame(shown, ScreenUser.Field<PictureBox>(view, "imgMap").Image);

                open = Path.Combine(folder, "bad.dat");
                Click(main, "Open");
                // A 10-byte file of zeros must be refused, with this as the last message shown.
                Assert.Equal("Map file invalid!", user.Messages.Last());
            }
        }

        [Fact]
        public void SaveAsSaveAndAutosaveWriteTheLevel()
        {
            String level = Level("levl2022");
            String copy = Path.Combine(folder, "levl2023.dat");
            // Only the dialog titled Save As gets the copy's path; every other file dialog, such
            // as Open, gets the level.
            using (ScreenUser user = User(f => ScreenUser.AnswerFileDialog(f, f.Text == "Save As" ? copy : level)))
            using (frmMain main = Start())
            {
                Click(main, "Open");
                // Saving an opened level uses its path, which becomes the settings' LastSavedPath.
                Click(main, "Save");
                Assert.Equal(level, ScreenUser.Field<String>(ScreenUser.Field<object>(main, "Settings"), "LastSavedPath"));
                Click(main, "Save As");
                // Save As writes both the .dat and the .hdr, identical to the originals since
                // nothing has been edited yet.
                Assert.Equal(File.ReadAllBytes(level), File.ReadAllBytes(copy));
                Assert.Equal(File.ReadAllBytes(Path.ChangeExtension(level, "hdr")), File.ReadAllBytes(Path.ChangeExtension(copy, "hdr")));
                Assert.Equal(copy, ScreenUser.Field<String>(ScreenUser.Field<object>(main, "Settings"), "LastSavedPath"));

                Map(main).LandData[1, 2] = 77;
                Click(main, "Save");
                // Heights are 128 × 128 UInt16 values from the start of the file, first index
                // first, so cell [1, 2] is at byte (1 × 128 + 2) × 2 = 260. Save now writes to the
                // copy, the last path saved to.
                Assert.Equal(77, BitConverter.ToUInt16(File.ReadAllBytes(copy), (1 * 128 + 2) * 2));

                Map(main).LandData[1, 2] = 88;
                // Timer.OnTick is protected, so it is invoked by reflection to raise the
                // autosave's Tick at once instead of waiting for the interval; the autosave must
                // also write to the copy.
                typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ScreenUser.Field<System.Windows.Forms.Timer>(main, "AutoSaveTimer"), new object[] { EventArgs.Empty });
                Assert.Equal(88, BitConverter.ToUInt16(File.ReadAllBytes(copy), (1 * 128 + 2) * 2));
            }
        }

        [Fact]
        public void HillBrushOnTheMapRaisesTheLandAndTheViewShowsIt()
        {
            using (ScreenUser user = User())
            using (frmMain main = Start())
            {
                frmLandTools tools = ScreenUser.Field<frmLandTools>(main, "LandTools");
                ScreenUser.Field<ComboBox>(tools, "txtHillSize").SelectedItem = "5";
                ScreenUser.Field<RadioButton>(tools, "r_Hill").Checked = true;
                frm2DMapView view = ScreenUser.Field<frm2DMapView>(main, "MapView");

                // a click at pixel (4 * 40 + 2, 4 * 30 + 2) of the map is cell LandData[40, 30]
                ScreenUser.Call(main, "MapMouseDown", MouseButtons.Left, new cDmkpPoint(4 * 40 + 2, 4 * 30 + 2, view.Display, CoordinatesMode.Windows));

                ushort top = Map(main).LandData[40, 30];
                // With hill size 5, the clicked cell rises to HillHeight, its neighbour to a value
                // between 0 and that, and the cell two steps away stays 0.
                Assert.Equal((int)cLandEditing.HillHeight, top);
                Assert.True(Map(main).LandData[39, 30] > 0 && Map(main).LandData[39, 30] < top);
                Assert.Equal(0, Map(main).LandData[42, 30]);
                Color shown = view.Bitmap.getPixel(4 * 40 + 1, 4 * 30 + 1);
                // The view's pixel must carry exactly the land-only colour of the new height, so
                // the repaint follows the edit.
                Assert.Equal(frm2DMapView.PublicMakeColour(top, TwoDeeDrawMode.LandOnly).ToArgb(), shown.ToArgb());
                // the clicked cell goes back to the pixel at its top left
                cDmkpPoint cell = cDmkpPoint.WinToPop(4 * 40 + 2, 4 * 30 + 2, view.Display);
                cDmkpPoint pixel = cDmkpPoint.PopToWin(cell.X, cell.Y, view.Display);
                // Pixel (162, 122) maps to cell (40, 30) and back to (160, 120), the cell's
                // top-left pixel at 4 pixels per cell.
                Assert.Equal(new[] { 4 * 40, 4 * 30 }, new[] { pixel.X, pixel.Y });

                // a right-button drag with the Normal brush lowers every tile it passes
                ushort slope = Map(main).LandData[39, 30];
                ScreenUser.Field<RadioButton>(tools, "r_Normal").Checked = true;
                ScreenUser.Call(main, "MapMouseDown", MouseButtons.Right, new cDmkpPoint(4 * 40 + 2, 4 * 30 + 2, view.Display, CoordinatesMode.Windows));
                ScreenUser.Call(main, "MapMouseMove", new cDmkpPoint(4 * 39 + 2, 4 * 30 + 2, view.Display, CoordinatesMode.Windows), view.Display);
                // Both the pressed cell and the cell the drag moved onto must drop by exactly
                // NormalStep.
                Assert.Equal(new[] { top - cLandEditing.NormalStep, slope - cLandEditing.NormalStep }, new int[] { Map(main).LandData[40, 30], Map(main).LandData[39, 30] });
            }
        }

        /// <summary>Answers frmObj with the group, model and tribe at these list positions</summary>
        private static void ChooseObject(Form f, int group, int model, int tribe)
        {
            // The values set are list positions, not stored bytes: in the next test, positions 0,
            // 6 and 1 come out as group 1, type 7 and tribe 1.
            ScreenUser.Field<ComboBox>(f, "c_Group").SelectedIndex = group;
            ScreenUser.Field<ComboBox>(f, "c_Model").SelectedIndex = model;
            ScreenUser.Field<ComboBox>(f, "c_Tribe").SelectedIndex = tribe;
            ScreenUser.Button(f, "OK").PerformClick();
        }

        [Fact]
        public void ObjectsAreAddedMovedEditedDuplicatedAndDeleted()
        {
            // step counts object dialogs: the first, from Add, creates the shaman, and every later
            // one, from Edit, answers with the spell.
            int step = 0;
            using (ScreenUser user = User(f =>
                {
                    if (step++ == 0) ChooseObject(f, 0, 6, 1);  // a red shaman
                    else ChooseObject(f, 7, 0, 4);              // a neutral Blast spell
                }))
            using (frmMain main = Start())
            {
                frmObjects objects = ScreenUser.Field<frmObjects>(main, "Objects");
                ScreenUser.Button(objects, "Add").PerformClick();
                cPop3Obj added = Map(main).objs[0];
                Assert.Equal(new byte[] { 1, 7, 1 }, new[] { added.ugroup, added.utype, added.utribe });

                Click(main, "Objects");
                ListView rows = ScreenUser.Field<ListView>(objects, "lstObjs");
                rows.Items[0].Selected = true;  // picked in the list
                // a click on empty space in the list leaves no settings to edit
                Assert.True(ScreenUser.Field<Panel>(objects, "p_Normal").Visible);
                // The row is deselected first, so the mouse-up handler finds no selected row at
                // (5, 200).
                rows.Items[0].Selected = false;
                ScreenUser.Call(objects, "MouseUpEvent", rows, new MouseEventArgs(MouseButtons.Left, 1, 5, 200, 0));
                Assert.False(ScreenUser.Field<Panel>(objects, "p_Normal").Visible);
                rows.Items[0].Selected = true;
                // Moving the object to cell (20, 30) stores 40 and 60, twice the cell coordinates,
                // while the list shows the cell value 20.
                main.EditAt(20, 30, MouseButtons.Left, true);
                Assert.Equal(new byte[] { 40, 60 }, new[] { Map(main).objs[0].ux, Map(main).objs[0].uy });
                Assert.Equal("20", ScreenUser.Field<ListView>(objects, "lstObjs").Items[0].SubItems[2].Text);

                ScreenUser.Button(objects, "Edit").PerformClick();
                // Editing replaces group, type and tribe with the spell's (positions 7, 0, 4 give
                // 11, 2, 255) but keeps the position, ux still 40.
                Assert.Equal(new byte[] { 11, 2, 255, 40 }, new[] { Map(main).objs[0].ugroup, Map(main).objs[0].utype, Map(main).objs[0].utribe, Map(main).objs[0].ux });
                Assert.Equal("Blast", rows.Items[0].SubItems[1].Text);

                objects.SelectAnotherItem(0);
                ScreenUser.Button(objects, "Duplicate").PerformClick();
                // The duplicate must match byte for byte yet be a separate object, so changing one
                // leaves the other alone.
                Assert.Equal(Map(main).objs[0].exportObjAsByteArray(), Map(main).objs[1].exportObjAsByteArray());
                Assert.NotSame(Map(main).objs[0], Map(main).objs[1]);

                objects.SelectAnotherItem(1);
                objects.SelectAnotherItem(0);
                // Selecting object 0 after object 1 must clear object 1's Selected flag.
                Assert.False(Map(main).objs[1].Selected);
                ScreenUser.Button(objects, "Delete").PerformClick();
                // After the delete, GetLastObject gives 0, the index of the one object left, and
                // the list renumbers its single row to 1.
                Assert.Equal(0, Map(main).GetLastObject());
                Assert.Equal("1", rows.Items.Cast<ListViewItem>().Single().Text);

                int changes = 0;
                objects.VisibleChanged += delegate { changes++; };
                objects.Hide();
                // One Hide must raise VisibleChanged exactly once.
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void TriggerLinksFollowTheirObjectsAndDiscoveriesTakeTheirKind()
        {
            int step = 0;
            using (ScreenUser user = User(f =>
                {
                    // The IDX dialog is answered with its third row, which must give link 3, the
                    // wildman; links count from 1.
                    if (f is frmAddIDX)
                    {
                        ScreenUser.Field<ListView>(f, "lstObjects").Items[2].Selected = true;
                        ScreenUser.Button(f, "OK").PerformClick();
                        return;
                    }
                    switch (step++)
                    {
                        case 0: ChooseObject(f, 0, 6, 0); break;  // a blue shaman
                        case 1: ChooseObject(f, 5, 2, 4); break;  // a trigger
                        case 2: ChooseObject(f, 0, 0, 4); break;  // a wildman
                        default: ChooseObject(f, 5, 1, 4); break; // a discovery
                    }
                }))
            using (frmMain main = Start())
            {
                frmObjects objects = ScreenUser.Field<frmObjects>(main, "Objects");
                // The three Adds use steps 0 to 2, giving shaman, trigger and wildman at indices
                // 0, 1 and 2.
                for (int i = 0; i < 3; i++) ScreenUser.Button(objects, "Add").PerformClick();
                Assert.True(Map(main).objs[1].IsTrigger());
                // Set directly on the object so the followers edit below can be shown to leave it
                // alone.
                Map(main).objs[1].T_InactiveTime = 7;

                objects.SelectAnotherItem(1);
                KeyPressEventArgs point = new KeyPressEventArgs('.');
                // A '.' typed into the time box must come back Handled, meaning the box refuses
                // it.
                ScreenUser.Call(objects, "txtTriggersKeyPressEvents", ScreenUser.Field<TextBox>(objects, "txtTime"), point);
                Assert.True(point.Handled);
                ScreenUser.Field<TextBox>(objects, "txtFollowers").Text = "9";
                // Setting followers to 9 must store 9 and leave the inactive time at 7.
                Assert.Equal(new byte[] { 9, 7 }, new[] { Map(main).objs[1].T_GetNumWorshippers(), Map(main).objs[1].T_InactiveTime });
                ScreenUser.Button(objects, "Add IDX").PerformClick();
                Assert.Equal(3, Map(main).objs[1].GetIDX(0));
                Assert.Equal("Wildman", ScreenUser.Field<ListView>(objects, "lstIDXs").Items[0].SubItems[1].Text);

                objects.SelectAnotherItem(0);
                ScreenUser.Button(objects, "Delete").PerformClick();
                Assert.True(Map(main).objs[0].IsTrigger());
                Assert.Equal(2, Map(main).objs[0].GetIDX(0));
                // Deleting the shaman moves the trigger to index 0 and its link from 3 to 2, so it
                // still names the wildman: objs[2 - 1] has utype 1.
                Assert.Equal(1, Map(main).objs[Map(main).objs[0].GetIDX(0) - 1].utype);

                // The fourth object dialog falls to the default case, a discovery, which lands at
                // index 2.
                ScreenUser.Button(objects, "Add").PerformClick();
                Assert.True(Map(main).objs[2].IsDiscovery());
                objects.SelectAnotherItem(2);
                ScreenUser.Field<ComboBox>(objects, "c_D_Type").SelectedIndex = 2;
                ScreenUser.Field<ComboBox>(objects, "c_D_Model").SelectedIndex = 3;
                // Type position 2 and model position 3 must be stored as 11 and 5, with 1 at byte
                // 10 of the exported object.
                Assert.Equal(new byte[] { 11, 1, 5 }, new[] { Map(main).objs[2].D_DiscoveryType, Map(main).objs[2].exportObjAsByteArray()[10], Map(main).objs[2].D_Model });
            }
        }

        [Fact]
        public void MarkerIsPickedOnTheMapMovedAndSaved()
        {
            String level = Level("levl2024");
            using (ScreenUser user = User(f => ScreenUser.AnswerFileDialog(f, level)))
            using (frmMain main = Start())
            {
                Click(main, "Open");
                Click(main, "Markers");
                frm2DMapView view = ScreenUser.Field<frm2DMapView>(main, "MapView");
                // marker 10 lies at cell (10, 5); the map shows it at pixel (5 * 4, 10 * 4)
                ScreenUser.Call(main, "MapMouseDown", MouseButtons.Left, new cDmkpPoint(5 * 4 + 1, 10 * 4 + 1, view.Display, CoordinatesMode.Windows));
                Assert.Equal(10, Map(main).Header.GetSelectedMarker());
                // With the marker selected, this second click moves it to the cell under pixel
                // (161, 121).
                ScreenUser.Call(main, "MapMouseDown", MouseButtons.Left, new cDmkpPoint(40 * 4 + 1, 30 * 4 + 1, view.Display, CoordinatesMode.Windows));
                Click(main, "Save");
            }
            byte[] hdr = File.ReadAllBytes(Path.ChangeExtension(level, "hdr"));
            // The marker's two bytes at offset 120 must read 80 and 60, twice the cell
            // coordinates, and the 120 bytes before them must be unchanged.
            Assert.Equal(new byte[] { 80, 60 }, hdr.Skip(120).Take(2));
            Assert.Equal(Levels.Header("Test level").Take(120), hdr.Take(120));
        }

        [Fact]
        public void HeaderFieldsEditedInThePropertyGridAreSaved()
        {
            String level = Level("levl2025");
            using (ScreenUser user = User(f => ScreenUser.AnswerFileDialog(f, level)))
            using (frmMain main = Start())
            {
                Click(main, "Open");
                object header = ScreenUser.Field<PropertyGrid>(main, "HeaderGrid").SelectedObject;
                // The edits go through the header's property descriptors, the same path the
                // PropertyGrid uses to write values.
                PropertyDescriptorCollection fields = TypeDescriptor.GetProperties(header);
                fields["Name"].SetValue(header, "Edited");
                fields["Players"].SetValue(header, (byte)9);
                fields["Armageddon"].SetValue(header, true);
                Click(main, "Save");
            }
            // A separate cMapManager reloads the file after the window has closed, so the checks
            // read what was actually written.
            cMapManager saved = new cMapManager();
            saved.LoadMap(level);
            Assert.Equal("Edited", saved.Header.Name);
            // A Players value of 9 is saved as 4, while the name and the Armageddon flag are saved
            // as entered.
            Assert.Equal(4, saved.Header.Players);
            Assert.True(saved.Header.Armageddon);
        }

        [Fact]
        public void StylesDialogSetsTheLandscapeAndObjectBank()
        {
            using (ScreenUser user = User(f =>
                {
                    ScreenUser.Field<ComboBox>(f, "c_LandStyle").SelectedIndex = 7;
                    ScreenUser.Field<ComboBox>(f, "c_Treestyle").SelectedIndex = 3;
                    // The preview must already be drawn while the dialog is open, before OK.
                    Assert.NotNull(ScreenUser.Field<PictureBox>(f, "imgLand").Image);
                    ScreenUser.Button(f, "OK").PerformClick();
                }))
            using (frmMain main = Start())
            {
                Click(main, "Landscape and object styles");
                Assert.Equal(7, Map(main).Header.Landscape);
                // Landscape position 7 is stored as 7, but tree style position 3 must give
                // ObjBank.Style4.
                Assert.Equal(ObjBank.Style4, Map(main).Header.ObjectBank);
            }
        }

        [Fact]
        public void OptionsAreAppliedAndKeptAcrossARestart()
        {
            using (ScreenUser user = User(f =>
                {
                    ScreenUser.Field<RadioButton>(f, "r_768").Checked = true;
                    ScreenUser.Field<TextBox>(f, "txtFlashInterval").Text = "500";
                    ScreenUser.Button(f, "OK").PerformClick();
                }))
            {
                using (frmMain main = Start())
                {
                    Click(main, "Options");
                    // The 768 option must give Factor6 at once in the open window.
                    Assert.Equal(TwoDeeMapDisplaySize.Factor6, ScreenUser.Field<frm2DMapView>(main, "MapView").Display);
                }
                // The second window must read Factor6 and 500 back from the settings file the
                // first one wrote.
                using (frmMain again = Start())
                {
                    Assert.Equal(TwoDeeMapDisplaySize.Factor6, ScreenUser.Field<frm2DMapView>(again, "MapView").Display);
                    Assert.Equal(500, ScreenUser.Field<frm2DMapView>(again, "MapView").Flash_Interval);
                }
            }
            // pasted text that is no number gives the defaults back
            using (frm2DViewOptions options = new frm2DViewOptions(TwoDeeMapDisplaySize.Factor4, 1000, 10, true, true, false, false))
            {
                // Non-numeric text set straight into the boxes must be replaced with the values
                // the dialog was opened with: 10 for autosave and 1000 for flash.
                ScreenUser.Field<TextBox>(options, "txtAutosaveInterval").Text = "ten";
                ScreenUser.Field<TextBox>(options, "txtFlashInterval").Text = "5x";
                Assert.Equal(new[] { "10", "1000" }, new[] { ScreenUser.Field<TextBox>(options, "txtAutosaveInterval").Text, ScreenUser.Field<TextBox>(options, "txtFlashInterval").Text });
            }
        }

        [Fact]
        public void LandColourKeyDrawsTheHeightColours()
        {
            using (ScreenUser user = User())
            using (frmMain main = Start())
            {
                Click(main, "Land colour key");
                frmLandColourKey key = Application.OpenForms.OfType<frmLandColourKey>().Single();
                using (Bitmap bmp = new Bitmap(key.Width, key.Height))
                using (Graphics gfx = Graphics.FromImage(bmp))
                {
                    // OnPaint is invoked by reflection into an off-screen bitmap so the drawn
                    // pixels can be read. Row 110 must carry the colour of height 1024 - 100 × 2 =
                    // 824.
                    ScreenUser.Call(key, "OnPaint", new PaintEventArgs(gfx, new Rectangle(0, 0, key.Width, key.Height)));
                    Assert.Equal(frm2DMapView.PublicMakeColour(1024 - 100 * 2, TwoDeeDrawMode.LandOnly).ToArgb(), bmp.GetPixel(10 + 20, 10 + 100).ToArgb());
                }
                key.Close();
            }
        }

        [Fact]
        public void ImageIsExportedInEachFormat()
        {
            String level = Level("levl2026");
            // Each format's expected leading bytes, as hex in the order of names;
            // BitConverter.ToString output has its dashes removed before comparing.
            String[] magic = { "424D", "474946", "FFD8", "89504E47", "49492A00" };
            String[] names = { "map.bmp", "map.gif", "map.jpg", "map.png", "map.tiff" };
            int format = 0;
            using (ScreenUser user = User(f =>
                {
                    if (f is frmIMG)
                    {
                        // Save is clicked once per format, and each click opens a Save image
                        // dialog that is answered with names[format] before format++ advances,
                        // keeping names and formats in step.
                        for (int k = 0; k < magic.Length; k++) ScreenUser.Button(f, "Save").PerformClick();
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (f.Text == "Save image") ScreenUser.AnswerFileDialog(f, Path.Combine(folder, names[format]), format++);
                    else ScreenUser.AnswerFileDialog(f, level);
                }))
            using (frmMain main = Start())
            {
                Click(main, "Open");
                Click(main, "Export image");
            }
            for (int k = 0; k < magic.Length; k++)
            {
                byte[] image = File.ReadAllBytes(Path.Combine(folder, names[k]));
                Assert.StartsWith(magic[k], BitConverter.ToString(image).Replace("-", ""));
                using (Image read = Image.FromFile(Path.Combine(folder, names[k])))
                    Assert.Equal(128, read.Width);
            }
        }

        [Fact]
        public void ScriptMapIsTakenOnAcceptAndLeftOnReject()
        {
            // The returned path is what the file dialog is answered with when the IDE asks for the
            // script.
            String script = ScriptMapTests.Script("land = 40\n");
            bool accept = false;
            using (ScreenUser user = User(f =>
                {
                    if (f is frmTedRGM)
                    {
                        // A fixed seed of 42 makes the map reproducible, so it can be compared
                        // with one generated directly below.
                        ScreenUser.Field<CheckBox>(f, "c_Seed").Checked = true;
                        ScreenUser.Field<TextBox>(f, "txtSeed").Text = "42";
                        ScreenUser.Button(f, "Generate").PerformClick();
                        ScreenUser.Button(f, accept ? "Accept" : "Reject").PerformClick();
                    }
                    else ScreenUser.AnswerFileDialog(f, script);
                }))
            using (frmMain main = Start())
            {
                try
                {
                    Click(main, "Random map from script");
                    // After Reject, the land must still be all zeros.
                    Assert.Equal(0, Map(main).LandData.Cast<ushort>().Max());
                    accept = true;
                    Click(main, "Random map from script");
                }
                finally
                {
                    // The run leaves rndmaptemp.dat and .hdr in the startup folder; finally
                    // removes them even when an assertion fails.
                    File.Delete(Path.Combine(Application.StartupPath, "rndmaptemp.dat"));
                    File.Delete(Path.Combine(Application.StartupPath, "rndmaptemp.hdr"));
                }
                rmg.RMS.RandomMapScript rms = new rmg.RMS.RandomMapScript("land = 40");
                rmg.RandomMap expected = new rmg.RandomMap();
                expected.GenerateMap(rms, 4, 42, true);
                // With the same script and seed, the heights must match byte for byte: file cell i
                // is LandData[i / 128, i % 128], two bytes each in BitConverter's order.
                Assert.Equal(expected.GetLevelFile().Take(128 * 128 * 2), Enumerable.Range(0, 128 * 128).SelectMany(i => BitConverter.GetBytes(Map(main).LandData[i / 128, i % 128])));
                Color shown = ScreenUser.Field<frm2DMapView>(main, "MapView").Bitmap.getPixel(3 * 4 + 1, 4 * 4 + 1);
                // Only the green channel of the shown colour is compared.
                Assert.Equal(frm2DMapView.PublicMakeColour(Map(main).LandData[3, 4], TwoDeeDrawMode.LandOnly).G, shown.G);
            }
        }

        [Fact]
        public void NewLevelIsNewInEveryByteAndRandomMapsKeepTheHeaderAndItsPlayers()
        {
            byte[] dat = Levels.Level((i, j) => 300);
            byte[] hdr = Levels.Header("Three tribes");
            // Header byte 9 is set to 3, and each random map below must then hold three objects of
            // group 1, type 7.
            hdr[9] = 3;
            String level = Levels.Write(folder, "levl2028", dat, hdr);
            String saved = Path.Combine(folder, "levl2029.dat"), blank = Path.Combine(folder, "blank.dat");
            // A freshly constructed cMapManager saved to blank.dat is the reference for what New
            // must produce.
            new cMapManager().SaveMap(blank);
            using (ScreenUser user = User(f => ScreenUser.AnswerFileDialog(f, f.Text == "Save As" ? saved : level)))
            using (frmMain main = Start())
            {
                Click(main, "Open");
                Click(main, "New");
                // After New the level has no path, so Save opens the Save As dialog, which is
                // answered with levl2029.
                Click(main, "Save");
                Assert.Equal(File.ReadAllBytes(blank), File.ReadAllBytes(saved));
                Assert.Equal(File.ReadAllBytes(Path.ChangeExtension(blank, "hdr")), File.ReadAllBytes(Path.ChangeExtension(saved, "hdr")));

                // This dialog is not titled Save As, so it gets the three-tribe level again.
                Click(main, "Open");
                Click(main, "Quick random map");
                Assert.Contains(Map(main).LandData.Cast<ushort>(), h => h > 0);
                Assert.Equal(3, Map(main).objs.Count(o => o.ugroup == 1 && o.utype == 7));

                Click(main, "MELRAVO random map");
                Assert.Equal(3, Map(main).objs.Count(o => o.ugroup == 1 && o.utype == 7));
                // This generator must leave every height at 0 while still placing the three group
                // 1, type 7 objects.
                Assert.DoesNotContain(Map(main).LandData.Cast<ushort>(), h => h > 0);
                // The object list must show one row per object, which is the last index plus one.
                Assert.Equal(Map(main).GetLastObject() + 1, ScreenUser.Field<ListView>(ScreenUser.Field<frmObjects>(main, "Objects"), "lstObjs").Items.Count);
                Click(main, "Save");
            }
            // The first 100 header bytes must survive the random maps.
            Assert.Equal(hdr.Take(100), File.ReadAllBytes(Path.ChangeExtension(level, "hdr")).Take(100));
            // The bytes between the heights and ObjectsOffset must match a blank level.
            Assert.Equal(File.ReadAllBytes(blank).Skip(128 * 128 * 2).Take(Levels.ObjectsOffset - 128 * 128 * 2), File.ReadAllBytes(level).Skip(128 * 128 * 2).Take(Levels.ObjectsOffset - 128 * 128 * 2));
        }

        [Fact]
        public void RandomTreesAndWildmenArePlacedOnTheLand()
        {
            String level = Level("levl2027");
            using (ScreenUser user = User(f => ScreenUser.AnswerFileDialog(f, level)))
            using (frmMain main = Start())
            {
                Click(main, "Open");
                Click(main, "Random trees");
                Click(main, "Random wildmen");
                // Expects 100 trees (group 5) and 20 wildmen (group 1, type 1).
                Assert.Equal(100, Map(main).objs.Count(o => o.ugroup == 5));
                Assert.Equal(20, Map(main).objs.Count(o => o.ugroup == 1 && o.utype == 1));
                // Every neutral object (tribe 255) must stand on height 300, read at LandData[uy /
                // 2, ux / 2], halving object coordinates back to cells.
                Assert.All(Map(main).objs.Where(o => o.utribe == 255), o => Assert.Equal(300, Map(main).LandData[o.uy / 2, o.ux / 2]));
                // 121 rows: 100 trees, 20 wildmen and the level's one object.
                Assert.Equal(121, ScreenUser.Field<ListView>(ScreenUser.Field<frmObjects>(main, "Objects"), "lstObjs").Items.Count);
            }
        }

        [Fact]
        public void ThreeDeeViewOpensOnTheLevelAndRotates()
        {
            using (ScreenUser user = User())
            using (frmMain main = Start())
            {
                // The test passes if the 3D view opens, rotates both ways and closes without
                // throwing.
                Click(main, "3D view");
                frm3DMapView view = Application.OpenForms.OfType<frm3DMapView>().Single();
                ScreenUser.Button(view, "RotateLeft").PerformClick();
                ScreenUser.Button(view, "RotateRight").PerformClick();
                view.Close();
            }
        }

        [Fact]
        public void HelpTopicsOpenAndShowATopic()
        {
            // each topic as it shows: its title, whether its whole text stands above OK inside the
            // window, then its texts
            System.Collections.Generic.List<String[]> topics = new System.Collections.Generic.List<String[]>();
            using (ScreenUser user = User(f =>
                {
                    Label[] labels = f.Controls.OfType<Label>().ToArray();
                    Button ok = ScreenUser.Button(f, "OK");
                    // A topic fits when OK lies inside the client area and every label is at least
                    // its preferred height at its width and ends above OK, so no text is cut off
                    // or covered.
                    bool fits = f.ClientRectangle.Contains(ok.Bounds) && labels.All(l => l.Height >= l.GetPreferredSize(new Size(l.Width, 0)).Height && l.Bottom < ok.Top);
                    topics.Add(new[] { f.Text, fits.ToString() }.Concat(labels.Select(l => l.Text)).ToArray());
                    ok.PerformClick();
                }))
            using (frmMain main = Start())
            {
                Click(main, "Help topics");
                HelpList help = Application.OpenForms.OfType<HelpList>().Single();
                // Help3 is static and shows its topic as a dialog, which the callback records and
                // closes.
                HelpList.Help3();
                Assert.Equal(new[] { "TileEdit Tool", "True", "Use this to edit the map manually with the desired settings", "Left Mouse: Raise\nRight Mouse: Lower" }, topics.Last());
                // every topic shows its whole text above the OK button
                for (int n = 1; n <= 6; n++)
                {
                    // Help1 to Help6 are public static methods, found by name.
                    typeof(HelpList).GetMethod("Help" + n).Invoke(null, null);
                    Assert.Equal("True", topics.Last()[1]);
                }
                help.Close();
            }
        }

        [Fact]
        public void SoundEditorOpens()
        {
            using (ScreenUser user = User())
            using (frmMain main = Start())
            {
                Click(main, "Sound editor");
                frmSound sound = Application.OpenForms.OfType<frmSound>().Single();
                Assert.Equal("Populous Sound Editor", sound.Text);
                sound.Close();
            }
        }

        [Fact]
        public void AboutShowsTheAboutBox()
        {
            using (ScreenUser user = User())
            using (frmMain main = Start())
            {
                Click(main, "About");
                Label about = ((DMKP_About)user.Dialogs.Last()).Controls.OfType<Label>().Single();
                Assert.EndsWith("\n\nMELRAVO", about.Text);
                // The label must be at least its preferred height at its width, so its wrapped
                // text is not cut off.
                Assert.True(about.Height >= about.GetPreferredSize(new Size(about.Width, 0)).Height);
            }
        }

        [Fact]
        public void CheckForUpdatesStartsTheUpdaterWithTheIdesId()
        {
            // GetTempFileName creates the empty log file, so the polling loop can read it from the
            // start.
            String log = Path.GetTempFileName();
            MarkerEditorTests.ForgetLicence(Programs.PopulousIDE);
            // The built executable runs as a separate process from the test's folder, with the log
            // path passed along.
            using (RunningProgram program = new RunningProgram(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Populous_IDE.exe"), log))
            {
                // The licence is accepted with a click in its window, and the thank-you window is
                // then closed with Return.
                program.Click(program.Window("License Agreement: Populous IDE"), 353, 333, 484, 357);
                program.Key(program.Window("Thankyou"), "Return");
                String main = program.Window("Populous IDE");
                program.Click(main, 283, 14, 640, 80);  // Help
                program.Click(main, 360, 60, 640, 80);  // Check for updates
                // Polls every 100 ms, at most 100 times (about 10 seconds), until something has
                // been written to the log.
                for (int i = 0; i < 100 && File.ReadAllText(log) == ""; i++)
                {
                    Thread.Sleep(100);
                }
                // The updater turns the id it was given back into a name, so this line shows the
                // IDE passed its own id.
                Assert.Equal("MELRAVO Updater: update check asked for Populous IDE\n", File.ReadAllText(log));
            }
        }
    }
}

/*
 * Drives the Marker Editor's Form1 inside the test process, calling its private handlers and
 * fields by reflection while a ScreenUser answers the licence, message and about dialogs and
 * records them. Levels come from MakeLevel, whose heights grow by 4 with the low cell index so a
 * drawn pixel can be checked against a known height, and whose header bytes follow a pattern so a
 * save can be compared byte by byte. The licence answer lives in the local machine registry, so
 * tests that need the first-start licence clear it first. The last test starts the built program
 * as a separate process and works it through RunningProgram.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Marker_Editor;
using QuaraNix;
using Xunit;

namespace Tests
{
    public class MarkerEditorTests
    {
        public static String MakeLevel(String folder, String name, bool header = true)
        {
            Directory.CreateDirectory(folder);
            // 192137 bytes is the level size the loader accepts; only the first 128 * 128 ushort
            // heights are set, each (i % 128) * 4, from 0 to 508.
            byte[] dat = new byte[192137];
            for (int i = 0; i < 128 * 128; i++)
            {
                BitConverter.GetBytes((ushort)(i % 128 * 4)).CopyTo(dat, i * 2);
            }
            String path = Path.Combine(folder, name + ".dat");
            File.WriteAllBytes(path, dat);
            if (header)
            {
                byte[] hdr = new byte[616];
                for (int i = 0; i < 616; i++)
                {
                    // Each header byte is i * 7 wrapped to a byte, so any byte a save changes
                    // shows up.
                    hdr[i] = (byte)(i * 7);
                }
                File.WriteAllBytes(Path.ChangeExtension(path, "hdr"), hdr);
            }
            return path;
        }

        /// <summary>As on a machine where the program never started: no licence answer stored</summary>
        public static void ForgetLicence(Programs program)
        {
            // The program's key is initialPath followed by its name; CreateSubKey opens it, or
            // makes it when absent.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(REGISTRYMANAGER.initialPath + Converter.GetProgramNameFromEnum(program));
            // The false argument lets this pass when no answer was stored.
            key.DeleteValue(REGISTRYMANAGER.KeyName_FirstRunLicense, false);
            key.Flush(); // the program started next reads the registry from disk
        }

        public static ScreenUser AcceptingUser()
        {
            // Presses the licence's Accept button, or OK on a dialog that has none, so the program
            // takes the licence as accepted.
            return new ScreenUser(f => (ScreenUser.Button(f, "Accept") ?? ScreenUser.Button(f, "OK")).PerformClick());
        }

        [Fact]
        public void FirstStartShowsTheLicenceAndASecondStartGoesStraightIn()
        {
            // The first Form1 shows the licence and, once accepted, a thank-you message; the
            // second start finds the stored answer and shows neither, so the two blocks must run
            // in this order.
            ForgetLicence(Programs.PopulousMarkerEditor_2);
            using (ScreenUser user = AcceptingUser())
            {
                new Form1().Dispose();
                Assert.IsType<frmLicense>(user.Dialogs.Single());
                Assert.StartsWith("Thankyou for accepting", user.Messages.Single());
            }
            using (ScreenUser user = AcceptingUser())
            {
                new Form1().Dispose();
                Assert.Empty(user.Dialogs);
                Assert.Empty(user.Messages);
            }
        }

        [Fact]
        public void LoadDrawsTheLandAndRefusesBadFiles()
        {
            String folder = Path.Combine(Path.GetTempPath(), "markers" + Guid.NewGuid().ToString("N"));
            using (ScreenUser user = AcceptingUser())
            using (Form1 form = new Form1())
            {
                ScreenUser.Call(form, "LoadMap", MakeLevel(folder, "levl2001"));
                ListBox markers = ScreenUser.Field<ListBox>(form, "l_markers");
                // The header holds 256 markers, and the list shows one line for each.
                Assert.Equal(256, markers.Items.Count);
                // Each cell is drawn 4 by 4 pixels with the low cell index, i % 128, along y; 400
                // * 191 / 1024 truncates to 74, giving green 138.
                cByteArrayPicture map = ScreenUser.Field<cByteArrayPicture>(form, "bMap");
                // cell (100, 5) is 400 high: green 64 + 400 * 191 / 1024
                Assert.Equal(64 + 400 * 191 / 1024, map.getPixel(5 * 4 + 2, 100 * 4 + 1).G);
                Assert.NotNull(ScreenUser.Field<PictureBox>(form, "imgMap").Image);

                // A 1000-byte file fails the size check and a level without .hdr fails the header
                // check; each shows one message box, compared as the last two messages.
                File.WriteAllBytes(Path.Combine(folder, "short.dat"), new byte[1000]);
                ScreenUser.Call(form, "LoadMap", Path.Combine(folder, "short.dat"));
                ScreenUser.Call(form, "LoadMap", MakeLevel(folder, "levl2002", false));
                Assert.Equal(new[] { "Map file invalid!", "Header file does not exist with map:" + Path.Combine(folder, "levl2002.dat") }, user.Messages.Skip(user.Messages.Count - 2));
            }
        }

        [Fact]
        public void PickedMarkerMovesToTheClickedCellAndSaveWritesOnlyTheMarkers()
        {
            String level = MakeLevel(Path.Combine(Path.GetTempPath(), "markers" + Guid.NewGuid().ToString("N")), "levl2003");
            byte[] before = File.ReadAllBytes(Path.ChangeExtension(level, "hdr"));
            using (ScreenUser user = AcceptingUser())
            using (Form1 form = new Form1())
            {
                ScreenUser.Call(form, "LoadMap", level);
                // Marker 5 is chosen and the form's private x and y fields are set to 30 and 40
                // before its click handler runs.
                ScreenUser.Field<ListBox>(form, "l_markers").SelectedIndex = 5;
                typeof(Form1).GetField("x", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, 30);
                typeof(Form1).GetField("y", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, 40);
                ScreenUser.Call(form, "imgMap_Click", form, EventArgs.Empty);

                PictureBox img = ScreenUser.Field<PictureBox>(form, "imgMap");
                Panel marker = ScreenUser.Field<Panel>(form, "p_XY");
                // The marker panel is placed 4 pixels per cell from the map image's corner: 30 * 4
                // = 120 across and 40 * 4 = 160 down.
                Assert.Equal(new Point(img.Left + 120, img.Top + 160), marker.Location);
                // The label shows the numbers doubled and swapped: X is 40 * 2 = 80 and Y is 30 *
                // 2 = 60.
                Assert.Equal("X: 80 | Y: 60", ScreenUser.Field<Label>(form, "l_curMarker").Text);

                ScreenUser.Call(form, "b_Save_Click", form, EventArgs.Empty);
                Assert.StartsWith("Saved header correctly", user.Messages.Last());
            }
            byte[] after = File.ReadAllBytes(Path.ChangeExtension(level, "hdr"));
            Assert.Equal(616, after.Length);
            // Marker 5's two bytes sit at 100 + 5 * 2 = 110 and hold 80 then 60.
            Assert.Equal(new byte[] { 80, 60 }, after.Skip(110).Take(2));
            // Bytes before the 512-byte marker block at 100 and after it, from 612, come back
            // unchanged.
            Assert.Equal(before.Take(100).Concat(before.Skip(612)), after.Take(100).Concat(after.Skip(612)));
            // Inside the marker block, every marker but 5, whose bytes 10 and 11 are masked to 0,
            // also comes back unchanged.
            Assert.Equal(before.Skip(100).Take(512).Select((b, i) => i == 10 || i == 11 ? 0 : b), after.Skip(100).Take(512).Select((b, i) => i == 10 || i == 11 ? 0 : b));
        }

        [Fact]
        public void AboutShowsTheAboutBox()
        {
            using (ScreenUser user = AcceptingUser())
            using (Form1 form = new Form1())
            {
                // The form is shown first, since PerformClick does nothing on a button that cannot
                // be selected.
                form.Show();
                ScreenUser.Button(form, "About").PerformClick();
                Assert.IsType<DMKP_About>(user.Dialogs.Last());
            }
        }

        [Fact]
        public void UpdateStartsTheUpdaterWithThisProgramsIdAndExitEnds()
        {
            String log = Path.GetTempFileName();
            String exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Marker_Editor.exe");
            // With the licence forgotten, the new process opens the licence window first; it is
            // accepted by a click and the thank-you box closed with Return.
            ForgetLicence(Programs.PopulousMarkerEditor_2);
            using (RunningProgram program = new RunningProgram(exe, log))
            {
                program.Click(program.Window("License Agreement: Populous Marker Editor 2.0"), 353, 333, 484, 357);
                program.Key(program.Window("Thankyou"), "Return");
                String main = program.Window("Marker Editor 2.0");
                // Click points are given in the designed 784 by 564 client size and scaled to the
                // real window; this one is the update command.
                program.Click(main, 732, 42, 784, 564);
                // The updater writes to the log named by MELRAVO_UPDATER_LOG, which RunningProgram
                // sets; the loop waits up to 100 * 100 ms, 10 seconds, for it.
                for (int i = 0; i < 100 && File.ReadAllText(log) == ""; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("MELRAVO Updater: update check asked for Populous Marker Editor 2.0\n", File.ReadAllText(log));

                // This point is the exit command; the process must then end within 20 seconds.
                program.Click(main, 654, 71, 784, 564);
                Assert.True(program.Process.WaitForExit(20000));
            }
        }
    }
}

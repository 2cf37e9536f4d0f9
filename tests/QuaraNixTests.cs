/*
 * Tests the shared QuaraNix library: machine registration kept as a hash in the local machine
 * registry, the licence form's text, starting the installed updater, reading an updater info file,
 * the byte array picture and centring text. Tests that change registry values or environment
 * variables put them back in finally blocks, and the test assembly turns off parallel runs, so no
 * test sees another's changes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using QuaraNix;
using QuaraNix.Computer_Hash;
using QuaraNix.Updater;
using Xunit;

namespace Tests
{
    public class QuaraNixTests
    {
        [Fact]
        public void RegistrationStoresThisMachineOnFirstRunAndRefusesAnotherMachine()
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(REGISTRYMANAGER.initialPath);
            // The stored hash is kept so the machine's own registration is restored whatever the
            // outcome.
            object before = key.GetValue(Register.KeyName_MachineHash);
            try
            {
                key.DeleteValue(Register.KeyName_MachineHash, false);
                // With no hash stored, check accepts and stores this machine's hash, and a second
                // check matches it.
                Assert.True(Register.check());
                Assert.Equal(new cSystemInfo().GetHASH(), key.GetValue(Register.KeyName_MachineHash));
                Assert.True(Register.check());

                // Any other stored hash makes check refuse.
                key.SetValue(Register.KeyName_MachineHash, Functions.CalculateMD5Hash("another machine"));
                Assert.False(Register.check());
                // PopulousIDE's program name is empty, so initialPath plus that name, as program
                // keys are built, is the same key this test edits.
                Assert.Equal("", Converter.GetProgramNameFromEnum(Programs.PopulousIDE));
            }
            finally
            {
                // With no earlier value, this machine's hash is written, leaving it registered.
                key.SetValue(Register.KeyName_MachineHash, before ?? new cSystemInfo().GetHASH());
            }
        }

        private static String[] LicenseLines(frmLicense f)
        {
            // The form must be shown and its messages handled before its RichTextBox holds the
            // text; trailing newlines are trimmed so the split gives one entry per line.
            f.Show();
            Application.DoEvents();
            return f.Controls.OfType<RichTextBox>().Single().Text.TrimEnd('\n').Split('\n');
        }

        [Fact]
        public void LicenceShowsDefaultTextWithoutTagsAndInsertsLinesAtTheIndex()
        {
            using (frmLicense shown = new frmLicense())
            using (frmLicense longer = new frmLicense(new String[] { "Extra one", "Extra two" }, 2))
            {
                String[] plain = LicenseLines(shown);
                // Formatting tags are removed rather than shown, so the line count equals the
                // default lines and the title reads plainly.
                Assert.Equal(frmLicense.DefaultLicenseLines.Length, plain.Length);
                Assert.Equal("MELRAVO Freeware Licence", plain[0]);
                RichTextBox box = shown.Controls.OfType<RichTextBox>().Single();
                // Characters 1 to 3 of the title are bold; plain[0].Length + 3 skips the newline
                // and lands inside the second line, which is not.
                box.Select(1, 3);
                Assert.True(box.SelectionFont.Bold);
                box.Select(plain[0].Length + 3, 3);
                Assert.False(box.SelectionFont.Bold);

                String[] inserted = LicenseLines(longer);
                // The two extra lines go in at index 2, and the default lines from index 2 on
                // follow them, shifted by two.
                Assert.Equal(plain.Length + 2, inserted.Length);
                Assert.Equal(new[] { "Extra one", "Extra two" }, inserted.Skip(2).Take(2));
                Assert.Equal(plain.Skip(2), inserted.Skip(4));
            }
        }

        [Fact]
        public void OpenUpdaterStartsTheInstalledUpdaterWithTheProgramsId()
        {
            String log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("MELRAVO_UPDATER_LOG", log);
            // stored without a trailing separator, as InitialRegCheck stores paths
            new REGISTRYMANAGER("MELRAVO Updater").SetKeyValue("InstallPath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            try
            {
                // OpenUpdater starts the updater found under that InstallPath with the program's
                // id, which the logged line shows as Populous IDE; the loop waits up to 10
                // seconds.
                MELRAVOProgramPaths.OpenUpdater(Programs.PopulousIDE);
                for (int i = 0; i < 100 && File.ReadAllText(log) == ""; i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Equal("MELRAVO Updater: update check asked for Populous IDE\n", File.ReadAllText(log));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELRAVO_UPDATER_LOG", null);
                Registry.LocalMachine.CreateSubKey(REGISTRYMANAGER.initialPath + "MELRAVO Updater").DeleteValue("InstallPath", false);
            }
        }

        [Fact]
        public void UpdaterInfoReadsBuildAndFileList()
        {
            String path = Path.GetTempFileName();
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                // Two UInt32 values, a count of 2, then two length-prefixed strings as
                // BinaryWriter writes them; Build is read from the second value, 12, and the count
                // gives two FileInfo entries.
                bw.Write((UInt32)7);
                bw.Write((UInt32)12);
                bw.Write((UInt32)2);
                bw.Write("0123456789ABCDEF0123456789ABCDEF");
                bw.Write("MELRAVO Updater.exe");
            }
            cMELRAVOUpdaterInfo info = new cMELRAVOUpdaterInfo(path);
            Assert.Equal((UInt32)12, info.Build);
            Assert.Equal(new[] { "0123456789ABCDEF0123456789ABCDEF", "MELRAVO Updater.exe" }, info.FileInfo);
        }

        [Fact]
        public void PictureReadsBackAndExportsWhatWasDrawnAfterACollection()
        {
            cByteArrayPicture picture = new cByteArrayPicture(10, 3);
            picture.SetPixel(5, 2, Color.FromArgb(200, 100, 50));
            // Collecting garbage between drawing and reading checks that the pixel data still
            // backs the picture afterwards.
            GC.Collect();
            Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), picture.getPixel(5, 2).ToArgb());
            // getBitmap shows the same pixels, and ExportBitmap converts them to the format asked
            // for.
            using (Bitmap shared = picture.getBitmap())
                Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), shared.GetPixel(5, 2).ToArgb());
            using (Bitmap export = picture.ExportBitmap(System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                Assert.Equal(System.Drawing.Imaging.PixelFormat.Format24bppRgb, export.PixelFormat);
                Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), export.GetPixel(5, 2).ToArgb());
            }
        }

        [Fact]
        public void CentredTextPositionLeavesEqualRoomOnEachSide()
        {
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics gfx = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            {
                SizeF size = gfx.MeasureString("Max. Height", font);
                cXY pos = cGDIFunctions.CentralPaintingPositionXY("Max. Height", font, 200, 40, gfx);
                // Centring gives pos = (space - size) / 2, so the room left after the text equals
                // pos on each axis, to three decimals.
                Assert.Equal(200 - size.Width - pos.x, pos.x, 3);
                Assert.Equal(40 - size.Height - pos.y, pos.y, 3);
            }
        }
    }
}

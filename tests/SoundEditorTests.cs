/*
 * Drives the sound-archive editor window and its sound manager against archives and WAV files
 * built on disk by the tests. MakeArchive writes a three-sample archive, and Samples regenerates
 * the same sample bytes so that results can be compared. Open, RightClickRow and Row act on the
 * window through private members reached by ScreenUser. Each test passes ScreenUser a handler that
 * answers the dialogs that appear, choosing a file path by the dialog's title or type. Open must
 * run after the ScreenUser is created, so that the load dialog opened by the click gets an answer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Populous_IDE.SDT;
using Xunit;

namespace Tests
{
    public class SoundEditorTests
    {
        /// <summary>
        /// Titles padded into the 32-byte name slots; the third one, "Wind", is also the file name
        /// that export-all produces for sample 2.
        /// </summary>
        private static readonly String[] Titles = { "Blast", "Shaman Speech", "Wind" };

        /// <summary>An archive of three samples, written byte by byte in the archive's layout</summary>
        public static String MakeArchive(String folder)
        {
            // Per sample the layout is a 32-byte NUL-padded ASCII title, a ushort that is 2 only
            // for sample 2, a uint rate (11025 for sample 0, else 22050), a ushort of 16 for
            // sample 2 or 8, two uints that are 10 and 50 only for sample 1, eight bytes ending in
            // the index, an int length, a uint 64, then the samples. Every field is given, so a
            // byte-for-byte round trip checks all of them.
            String path = Path.Combine(folder, "soundd2.sdt");
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                bw.Write(3u);
                for (int s = 0; s < 3; s++)
                {
                    bw.Write(Encoding.ASCII.GetBytes(Titles[s].PadRight(32, '\0')));
                    bw.Write((ushort)(s == 2 ? 2 : 1));
                    bw.Write(s == 0 ? 11025u : 22050u);
                    bw.Write((ushort)(s == 2 ? 16 : 8));
                    bw.Write(s == 1 ? 10u : 0u);
                    bw.Write(s == 1 ? 50u : 0u);
                    bw.Write(new byte[] { 1, 2, 3, 4, 5, 6, 7, (byte)s });
                    // The length is 100, 200 and 300 for samples 0, 1 and 2, and it must equal the
                    // number of bytes written on the next line.
                    bw.Write(100 * (s + 1));
                    bw.Write(64u);
                    // Each byte is i*(s+3) cut to 8 bits; for sample 1 at i=100 that is 400 mod
                    // 256 = 144.
                    bw.Write(Enumerable.Range(0, 100 * (s + 1)).Select(i => (byte)(i * (s + 3))).ToArray());
                }
            }
            return path;
        }

        private static byte[] Samples(int s)
        {
            // This must stay identical to the expression in MakeArchive, because the tests compare
            // exported and reloaded data against it.
            return Enumerable.Range(0, 100 * (s + 1)).Select(i => (byte)(i * (s + 3))).ToArray();
        }

        private static frmSound Open()
        {
            frmSound form = new frmSound();
            form.Show();
            // Clicking the load item opens a file dialog, which the active ScreenUser handler
            // answers with the archive path.
            ScreenUser.Field<ToolStripMenuItem>(form, "loadSoundd2sdtToolStripMenuItem").PerformClick();
            return form;
        }

        private static void RightClickRow(frmSound form, int row)
        {
            ListView list = ScreenUser.Field<ListView>(form, "lstSounds");
            // Exactly one row is left selected, so the menu actions apply to that row alone.
            foreach (ListViewItem item in list.Items) item.Selected = item.Index == row;
            // The private mouse-up handler is called directly with a right-button event at (5,5),
            // just as a right click would call it.
            ScreenUser.Call(form, "lstSounds_MouseUp", list, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            // The context menu is closed here so that the following menu-item clicks run without
            // it still open.
            ScreenUser.Field<ContextMenuStrip>(form, "sampleMenu").Close();
        }

        private static String[] Row(frmSound form, int row)
        {
            return ScreenUser.Field<ListView>(form, "lstSounds").Items[row].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void LoadedArchiveListsEachSample()
        {
            String archive = MakeArchive(Levels.Folder());
            using (ScreenUser user = new ScreenUser(f => ScreenUser.AnswerFileDialog(f, archive)))
            using (frmSound form = Open())
            {
                Assert.Equal(3, ScreenUser.Field<ListView>(form, "lstSounds").Items.Count);
                // Columns are index, title, the 64 field, length, the format text, the loop text
                // ("none" when both values are 0) and the eight bytes in hex.
                Assert.Equal(new[] { "0", "Blast", "64", "100", "11025 Hz, 8 bit, mono", "none", "01 02 03 04 05 06 07 00" }, Row(form, 0));
                Assert.Equal("10 - 50", Row(form, 1)[5]);
                Assert.Equal("22050 Hz, 16 bit, 2 channels", Row(form, 2)[4]);
            }
        }

        [Fact]
        public void UnchangedArchiveSavesByteIdentical()
        {
            String archive = MakeArchive(Levels.Folder());
            byte[] before = File.ReadAllBytes(archive);
            // Loading and saving with no edits must reproduce every byte, including fields the
            // editor does not display.
            new cPopSoundManager(archive).saveFile(archive);
            Assert.Equal(before, File.ReadAllBytes(archive));
        }

        private static int[] PythonWave(String path)
        {
            // Python's wave module prints channels, frame rate, sample width in bytes and the sum
            // of all raw frame bytes; for 8-bit mono data that sum is the sum of the samples.
            ProcessStartInfo psi = new ProcessStartInfo("python3", "-c \"import wave,sys; w=wave.open(sys.argv[1]); print(w.getnchannels(), w.getframerate(), w.getsampwidth(), sum(w.readframes(w.getnframes())))\" \"" + path + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                // Splitting on spaces and newlines and dropping empty entries yields exactly the
                // four printed integers.
                return p.StandardOutput.ReadToEnd().Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            }
        }

        [Fact]
        public void ExportSelectedAndExportAllWriteWavFilesOfTheSamples()
        {
            String folder = Levels.Folder();
            String archive = MakeArchive(folder);
            String wav = Path.Combine(folder, "speech.wav");
            using (ScreenUser user = new ScreenUser(f =>
                {
                    // A folder browser is confirmed with OK; any other dialog is a file dialog and
                    // receives the WAV path if its title starts with "Export", otherwise the
                    // archive.
                    if (f.Text == "Browse For Folder") ScreenUser.Button(f, "OK").PerformClick();
                    else ScreenUser.AnswerFileDialog(f, f.Text.StartsWith("Export") ? wav : archive);
                }))
            using (frmSound form = Open())
            {
                RightClickRow(form, 1);
                ScreenUser.Field<ToolStripMenuItem>(form, "exportAS").PerformClick();
                cWavFile read = new cWavFile();
                Assert.True(read.Load(wav));
                Assert.Equal(Samples(1), read.Data);
                // Sample 1 should come out as 1 channel, 22050 Hz and 1 byte per sample, read by
                // an independent WAV parser.
                Assert.Equal(new[] { 1, 22050, 1, Samples(1).Sum(b => b) }, PythonWave(wav));
                // The RIFF size at offset 4 counts everything after the first 8 bytes.
                Assert.Equal(new FileInfo(wav).Length - 8, BitConverter.ToUInt32(File.ReadAllBytes(wav), 4));
                // Saving the loaded file again must give identical bytes, which ties cWavFile's
                // writer to its reader.
                Assert.True(read.Save(wav + ".copy"));
                Assert.Equal(File.ReadAllBytes(wav), File.ReadAllBytes(wav + ".copy"));

                // The path is set before the click, and the dialog handler only presses OK, so the
                // export goes into this folder.
                ScreenUser.Field<FolderBrowserDialog>(form, "folderBrowse").SelectedPath = folder;
                ScreenUser.Field<ToolStripMenuItem>(form, "exportALL").PerformClick();
                // Export-all writes each sample as <Title>.WAV in an exportedWAV subfolder; Wind
                // keeps its 2 channels and 16-bit width.
                Assert.Equal(new[] { 2, 22050, 2, Samples(2).Sum(b => b) }, PythonWave(Path.Combine(folder, "exportedWAV", "Wind.WAV")));
                Assert.True(read.Load(Path.Combine(folder, "exportedWAV", "Blast.WAV")));
                Assert.Equal(Samples(0), read.Data);
                Assert.StartsWith("WAV files exported successfully", user.Messages.Last());
            }
        }

        private static String MakeWav(String folder, ushort format, byte[] samples)
        {
            // A 44-byte header follows: RIFF size 36+n, a 16-byte fmt chunk with the given format
            // tag, 1 channel, 8000 Hz, byte rate 8000 (8000 × 1 channel × 1 byte), block align 1,
            // 8 bits, then the data chunk. For 5 samples the RIFF size is 41 and the file is 49
            // bytes.
            String path = Path.Combine(folder, "new" + format + ".wav");
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                bw.Write(Encoding.ASCII.GetBytes("RIFF"));
                bw.Write(36 + samples.Length);
                bw.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                bw.Write(16);
                bw.Write(format);
                bw.Write((ushort)1);
                bw.Write(8000);
                bw.Write(8000);
                bw.Write((ushort)1);
                bw.Write((ushort)8);
                bw.Write(Encoding.ASCII.GetBytes("data"));
                bw.Write(samples.Length);
                bw.Write(samples);
            }
            return path;
        }

        [Fact]
        public void ReplacedSoundAndEditedNameAreSavedIntoTheArchive()
        {
            String folder = Levels.Folder();
            String archive = MakeArchive(folder);
            String wav = MakeWav(folder, 1, new byte[] { 9, 8, 7, 6, 5 });
            using (ScreenUser user = new ScreenUser(f =>
                {
                    // The name dialog gets "Quiet Wind" and is confirmed; file dialogs get the WAV
                    // path when titled "Import…", otherwise the archive.
                    if (f is frmStringDialog)
                    {
                        f.Controls.OfType<TextBox>().Single().Text = "Quiet Wind";
                        ScreenUser.Button(f, "OK").PerformClick();
                    }
                    else ScreenUser.AnswerFileDialog(f, f.Text.StartsWith("Import") ? wav : archive);
                }))
            using (frmSound form = Open())
            {
                RightClickRow(form, 2);
                ScreenUser.Field<ToolStripMenuItem>(form, "replaceSoundToolStripMenuItem").PerformClick();
                // After the replacement the index, title and the 64 field are unchanged, while the
                // length and format come from the 5-byte, 8 kHz mono file.
                Assert.Equal(new[] { "2", "Wind", "64", "5", "8000 Hz, 8 bit, mono" }, Row(form, 2).Take(5));
                ScreenUser.Field<ToolStripMenuItem>(form, "editNameToolStripMenuItem").PerformClick();
                Assert.Equal("Quiet Wind", Row(form, 2)[1]);
                ScreenUser.Field<ToolStripMenuItem>(form, "saveAmbientSoundFileToolStripMenuItem").PerformClick();
            }
            // Reading the archive again from disk shows that the save wrote both the new name and
            // the new data, and left sample 1's data unchanged.
            cPopSoundManager reloaded = new cPopSoundManager(archive);
            Assert.Equal("Quiet Wind", reloaded.getSound(2).Title);
            Assert.Equal(new byte[] { 9, 8, 7, 6, 5 }, reloaded.getSound(2).SoundData);
            Assert.Equal(Samples(1), reloaded.getSound(1).SoundData);
        }

        [Fact]
        public void AFileThatIsNotAWavIsRefusedAndTheArchiveStaysAsItWas()
        {
            String folder = Levels.Folder();
            String archive = MakeArchive(folder);
            byte[] before = File.ReadAllBytes(archive);
            String wav = Path.Combine(folder, "notes.wav");
            // A text file under a .wav name checks that the import rejects content, not file
            // names.
            File.WriteAllText(wav, "not a wave file at all");
            using (ScreenUser user = new ScreenUser(f => ScreenUser.AnswerFileDialog(f, f.Text.StartsWith("Import") ? wav : archive)))
            using (frmSound form = Open())
            {
                RightClickRow(form, 0);
                ScreenUser.Field<ToolStripMenuItem>(form, "replaceSoundToolStripMenuItem").PerformClick();
                Assert.Equal("Invalid WAV format!", user.Messages.Last());
                // The row still shows the original length of 100, so the rejected import changed
                // nothing in memory.
                Assert.Equal("100", Row(form, 0)[3]);
                ScreenUser.Field<ToolStripMenuItem>(form, "saveAmbientSoundFileToolStripMenuItem").PerformClick();
            }
            // Saving after the refused import must reproduce the original archive exactly.
            Assert.Equal(before, File.ReadAllBytes(archive));
        }
    }
}

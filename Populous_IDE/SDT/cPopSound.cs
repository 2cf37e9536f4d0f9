/*
 * Holds one sample of a sound archive and converts it between the archive record, a WAV file and
 * the text the editor shows. The BinaryReader constructor takes one record from the reader's
 * current position and leaves the reader at the next record, which is how cPopSoundManager reads
 * samples back to back. Write emits the same fields in the same order. The WAV constructor and
 * ExportAsWavFile go through cWavFile, and ExportRaw writes one record on its own.
 */
using System;
using System.IO;
using System.Text;

namespace Populous_IDE.SDT
{
    /// <summary>
    /// One sample of a sound archive: its record header (see cPopSoundManager) and its PCM data
    /// </summary>
    public class cPopSound
    {
        public const int TitleLength = 32;
        public const int RecordHeaderSize = 64;

        private string title = "";
        public ushort Channels = 1;
        public uint SampleRate = 22050;
        public ushort BitRate = 8;
        public uint LoopStart;
        public uint LoopEnd;
        public byte[] Unknown = new byte[8];
        public byte[] SoundData = new byte[0];

        public cPopSound()
        {
        }

        /// <summary>A sample made from an imported WAV file</summary>
        public cPopSound(cWavFile wav)
        {
            Channels = wav.Channels;
            SampleRate = wav.SampleRate;
            BitRate = wav.BitRate;
            SoundData = wav.Data;
        }

        /// <summary>Reads one record</summary>
        public cPopSound(BinaryReader br)
        {
            // Reads the fixed 32-byte name and drops only the trailing zero padding, so a name
            // filling all 32 bytes keeps every character.
            title = Encoding.ASCII.GetString(br.ReadBytes(TitleLength)).TrimEnd('\0');
            Channels = br.ReadUInt16();
            SampleRate = br.ReadUInt32();
            BitRate = br.ReadUInt16();
            LoopStart = br.ReadUInt32();
            LoopEnd = br.ReadUInt32();
            Unknown = br.ReadBytes(8);
            // The data size says how many PCM bytes follow. The stored header size after it is
            // read past and not used; Write always stores 64 there.
            int dataSize = br.ReadInt32();
            br.ReadUInt32();
            SoundData = br.ReadBytes(dataSize);
        }

        /// <summary>Writes one record</summary>
        public void Write(BinaryWriter bw)
        {
            byte[] name = new byte[TitleLength];
            // Copies the name into a zeroed 32-byte buffer, so a shorter name is padded with
            // zeros.
            Encoding.ASCII.GetBytes(title).CopyTo(name, 0);
            bw.Write(name);
            bw.Write(Channels);
            bw.Write(SampleRate);
            bw.Write(BitRate);
            bw.Write(LoopStart);
            bw.Write(LoopEnd);
            bw.Write(Unknown);
            // The size comes from SoundData's length, so it always matches the bytes written after
            // the header.
            bw.Write(DataSize);
            bw.Write((uint)HeaderSize);
            bw.Write(SoundData);
        }

        /// <summary>The sample's name, at most 32 characters</summary>
        public string Title
        {
            get { return title; }
            // Longer names are cut to their first 32 characters, so a 40-character name loses its
            // last 8 and still fits Write's 32-byte buffer.
            set { title = value.Length > TitleLength ? value.Substring(0, TitleLength) : value; }
        }

        public int HeaderSize { get { return RecordHeaderSize; } }
        public int DataSize { get { return SoundData.Length; } }

        public string SampleInfo()
        {
            // A channel count of 1 reads as "mono" and any other count as a number, e.g. "22050
            // Hz, 8 bit, 2 channels".
            return string.Format("{0} Hz, {1} bit, {2}", SampleRate, BitRate, Channels == 1 ? "mono" : Channels + " channels");
        }

        public string LoopInfo()
        {
            // A loop counts only when its end is after its start, so LoopStart 100 and LoopEnd 100
            // give "none".
            return LoopEnd > LoopStart ? string.Format("{0} - {1}", LoopStart, LoopEnd) : "none";
        }

        public string ByteToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", " ");
        }

        public void ExportAsWavFile(string path)
        {
            new cWavFile(this).Save(path);
        }

        /// <summary>Writes the sample's record as it stands in the archive</summary>
        public void ExportRaw(string path)
        {
            // Creates the target folder first so that File.Create does not fail on a folder that
            // does not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                Write(bw);
            }
        }
    }
}

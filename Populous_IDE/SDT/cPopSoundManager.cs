using System;
using System.Collections.Generic;
using System.IO;

namespace Populous_IDE.SDT
{
    /// <summary>
    /// A sound archive (.sdt). The layout is this editor's own plain one, little-endian:
    ///   UInt32 number of samples, then each sample's record:
    ///   0 title (32 bytes ASCII, zero padded)   32 UInt16 channels   34 UInt32 sample rate
    ///   38 UInt16 bits per sample   40 UInt32 loop start   44 UInt32 loop end (no loop when not
    ///   after the start)   48 8 bytes kept as read   56 UInt32 data size   60 UInt32 header size (64)
    ///   64 the PCM data
    /// Saving writes the same layout, so an unchanged archive saves byte-identical.
    /// </summary>
    public class cPopSoundManager
    {
        private List<cPopSound> sounds = new List<cPopSound>();
        public string FileName;

        public cPopSoundManager(string fileName)
        {
            FileName = fileName;
            using (BinaryReader br = new BinaryReader(File.OpenRead(fileName)))
            {
                uint count = br.ReadUInt32();
                for (uint i = 0; i < count; i++)
                    sounds.Add(new cPopSound(br));
            }
        }

        public int Count { get { return sounds.Count; } }

        public cPopSound getSound(int i)
        {
            return sounds[i];
        }

        /// <summary>Puts the new sample in slot i; it keeps the slot's name and kept bytes</summary>
        public void ReplaceSound(int i, cPopSound sound)
        {
            sound.Title = sounds[i].Title;
            sound.Unknown = sounds[i].Unknown;
            sounds[i] = sound;
        }

        public void saveFile(string path)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
            {
                bw.Write((uint)sounds.Count);
                foreach (cPopSound s in sounds)
                    s.Write(bw);
            }
            FileName = path;
        }
    }
}

using System;
using System.IO;

namespace Tests
{
    /// <summary>Levels written byte by byte, as the game's files lie on disk</summary>
    public static class Levels
    {
        public const int LevelSize = 192137;
        public const int HeaderSize = 616;
        public const int ObjectsOffset = 81920;

        public static String Folder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "levels" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>Heights by cell, the other bytes a fixed pattern, no objects</summary>
        public static byte[] Level(Func<int, int, int> height)
        {
            byte[] dat = new byte[LevelSize];
            for (int i = 128 * 128 * 2; i < LevelSize; i++)
            {
                dat[i] = (byte)(i * 31 + 7);
            }
            for (int i = 0; i < 128; i++)
                for (int j = 0; j < 128; j++)
                    BitConverter.GetBytes((ushort)height(i, j)).CopyTo(dat, (i * 128 + j) * 2);
            Array.Clear(dat, ObjectsOffset, 2000 * 55);
            return dat;
        }

        /// <summary>Puts an object record: model, group, tribe, cell x, cell y, then data bytes from 9</summary>
        public static void PutObject(byte[] dat, int slot, byte model, byte group, byte tribe, int x, int y, params byte[] data)
        {
            int at = ObjectsOffset + slot * 55;
            dat[at] = model;
            dat[at + 1] = group;
            dat[at + 2] = tribe;
            dat[at + 4] = (byte)(x * 2);
            dat[at + 6] = (byte)(y * 2);
            data.CopyTo(dat, at + 9);
        }

        /// <summary>A header with two players, named, markers i at cell (i % 128, i / 2)</summary>
        public static byte[] Header(String name)
        {
            byte[] hdr = new byte[HeaderSize];
            for (int i = 0; i < HeaderSize; i++)
            {
                hdr[i] = (byte)(i * 13 + 5);
            }
            hdr[9] = 2;
            hdr[10] = 5;
            System.Text.Encoding.ASCII.GetBytes(name.PadRight(32, '\0')).CopyTo(hdr, 16);
            for (int i = 0; i < 256; i++)
            {
                hdr[100 + i * 2] = (byte)(i / 2 * 2);
                hdr[101 + i * 2] = (byte)(i % 128 * 2);
            }
            return hdr;
        }

        public static String Write(String folder, String name, byte[] dat, byte[] hdr)
        {
            String path = Path.Combine(folder, name + ".dat");
            File.WriteAllBytes(path, dat);
            if (hdr != null)
            {
                File.WriteAllBytes(Path.ChangeExtension(path, "hdr"), hdr);
            }
            return path;
        }
    }
}

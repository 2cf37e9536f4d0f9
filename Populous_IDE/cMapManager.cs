using System;
using System.IO;
using ByteBooleanConverter;

namespace Populous_IDE
{
    /// <summary>
    /// Holds one level: its land, its objects and its header, read from and written to the level's
    /// .dat file and the .hdr beside it. Bytes this class does not edit are kept as loaded.
    ///
    /// Level (.dat, 192137 bytes):
    ///   0      128 x 128 heights, UInt16 little-endian; LandData[i, j] at (i * 128 + j) * 2
    ///   32768  the other map layers (kept)
    ///   81920  2000 objects, 55 bytes each (see cPop3Obj)
    ///   191920 the rest (kept)
    /// Header (.hdr, 616 bytes):
    ///   0..2   spells available, 3..5 spells not charging (20 flags each, in cHeaderData's order)
    ///   6      buildings available (8 flags)   7 alliances (6 flags)   8 level flags (3 flags)
    ///   9      players   10 landscape   11 object bank   12 red, 13 yellow, 14 green AI script
    ///   16..47 level name, ASCII, zero padded
    ///   100..611 the 256 markers, two bytes each: y then x
    ///   the rest kept
    /// Flags are packed with cByteBooleanConverter, flag k of a group in byte k / 8 at index k % 8.
    /// </summary>
    public class cMapManager
    {
        public const int LevelSize = 192137;
        public const int HeaderSize = 616;
        public const int MapSize = 128;
        public const int MaxObjects = 2000;
        public const int ObjectsOffset = 81920;
        public const int MarkersOffset = 100;

        private static readonly string[] SpellNames = { "Blast", "Lightning", "Tornado", "Swarm", "Invisibility", "Hypnotise", "Firestorm", "GhostArmy", "Erode", "Swamp", "Landbridge", "AngelOfDeath", "Earthquake", "Flatten", "Volcano", "Convert", "Armageddon", "MagicShield", "Bloodlust", "Teleport" };
        private static readonly string[] BuildingNames = { "Hut", "Tower", "Temple", "SpyHut", "WarriorHut", "FirewarriorHut", "BoatHut", "BalloonHut" };
        private static readonly string[] AllianceNames = { "BlueRed", "BlueYellow", "BlueGreen", "RedYellow", "RedGreen", "YellowGreen" };
        private static readonly string[] FlagNames = { "GodMode", "FogMode", "DisAllowGuestSpells" };

        public delegate void LoadCompleteEvent();
        public event LoadCompleteEvent OnLoadComplete;

        public ushort[,] LandData = new ushort[MapSize, MapSize];
        public cPop3Obj[] objs = new cPop3Obj[MaxObjects];
        private cHeaderData header = new cHeaderData();
        private byte[] levelBytes = new byte[LevelSize];
        private byte[] headerBytes = new byte[HeaderSize];

        public cMapManager()
        {
            for (int i = 0; i < MaxObjects; i++)
            {
                objs[i] = new cPop3Obj();
            }
        }

        public ushort[,] Land { get { return LandData; } }
        public cPop3Obj[] Objects { get { return objs; } }
        public cHeaderData HDRData { get { return header; } set { header = value; } }
        public cHeaderData Header { get { return header; } set { header = value; } }

        #region Load and save
        /// <summary>
        /// Reads the level and the .hdr beside it, then raises OnLoadComplete
        /// </summary>
        public void LoadMap(string datPath)
        {
            string hdrPath = Path.ChangeExtension(datPath, "hdr");
            byte[] level = File.ReadAllBytes(datPath);
            if (level.Length != LevelSize)
                throw new Exception("Map file invalid!");
            if (!File.Exists(hdrPath))
                throw new Exception(string.Format("Header file does not exist with map: {0}", datPath));
            byte[] hdr = File.ReadAllBytes(hdrPath);
            if (hdr.Length != HeaderSize)
                throw new Exception("Header file invalid!");

            levelBytes = level;
            headerBytes = hdr;
            Buffer.BlockCopy(level, 0, LandData, 0, MapSize * MapSize * 2);
            for (int i = 0; i < MaxObjects; i++)
            {
                objs[i] = new cPop3Obj();
                for (int b = 0; b < cPop3Obj.RecordSize; b++)
                    objs[i].setByte(b, level[ObjectsOffset + i * cPop3Obj.RecordSize + b]);
            }
            header = ReadHeader(hdr);
            if (OnLoadComplete != null) OnLoadComplete();
        }

        /// <summary>
        /// Writes the level to datPath and its header beside it
        /// </summary>
        public void SaveMap(string datPath)
        {
            Buffer.BlockCopy(LandData, 0, levelBytes, 0, MapSize * MapSize * 2);
            for (int i = 0; i < MaxObjects; i++)
                objs[i].exportObjAsByteArray().CopyTo(levelBytes, ObjectsOffset + i * cPop3Obj.RecordSize);
            WriteHeader(header, headerBytes);
            File.WriteAllBytes(datPath, levelBytes);
            File.WriteAllBytes(Path.ChangeExtension(datPath, "hdr"), headerBytes);
        }

        private static bool GetFlag(byte[] hdr, int offset, int k)
        {
            return cByteBooleanConverter.byteToBoolean(hdr[offset + k / 8])[k % 8];
        }

        private static void SetFlag(byte[] hdr, int offset, int k, bool value)
        {
            bool[] bits = cByteBooleanConverter.byteToBoolean(hdr[offset + k / 8]);
            bits[k % 8] = value;
            hdr[offset + k / 8] = cByteBooleanConverter.boolToByte(bits);
        }

        /// <summary>Flag group names, their property name suffix and their offset in the header</summary>
        private static readonly object[][] FlagGroups = {
            new object[] { SpellNames, "", 0 }, new object[] { SpellNames, "_Charging", 3 },
            new object[] { BuildingNames, "", 6 }, new object[] { AllianceNames, "", 7 }, new object[] { FlagNames, "", 8 } };

        private static cHeaderData ReadHeader(byte[] hdr)
        {
            cHeaderData h = new cHeaderData();
            foreach (object[] group in FlagGroups)
            {
                string[] names = (string[])group[0];
                for (int k = 0; k < names.Length; k++)
                    typeof(cHeaderData).GetProperty(names[k] + group[1]).SetValue(h, GetFlag(hdr, (int)group[2], k), null);
            }
            h.Players = hdr[9];
            h.Landscape = hdr[10];
            h.ObjectBank = (ObjBank)hdr[11];
            h.RedAI = hdr[12];
            h.YellowAI = hdr[13];
            h.GreenAI = hdr[14];
            h.Name = System.Text.Encoding.ASCII.GetString(hdr, 16, 32).Split('\0')[0];
            for (int i = 0; i < 256; i++)
                h.LoadMarker(i, hdr[MarkersOffset + i * 2 + 1], hdr[MarkersOffset + i * 2]);
            return h;
        }

        private static void WriteHeader(cHeaderData h, byte[] hdr)
        {
            foreach (object[] group in FlagGroups)
            {
                string[] names = (string[])group[0];
                for (int k = 0; k < names.Length; k++)
                    SetFlag(hdr, (int)group[2], k, (bool)typeof(cHeaderData).GetProperty(names[k] + group[1]).GetValue(h, null));
            }
            hdr[9] = h.Players;
            hdr[10] = h.Landscape;
            hdr[11] = (byte)h.ObjectBank;
            hdr[12] = h.RedAI;
            hdr[13] = h.YellowAI;
            hdr[14] = h.GreenAI;
            byte[] name = new byte[32];
            System.Text.Encoding.ASCII.GetBytes(h.Name).CopyTo(name, 0);
            name.CopyTo(hdr, 16);
            for (int i = 0; i < 256; i++)
            {
                hdr[MarkersOffset + i * 2] = h.GetMarker(i).y;
                hdr[MarkersOffset + i * 2 + 1] = h.GetMarker(i).x;
            }
        }
        #endregion

        #region Objects
        /// <summary>First free slot, -1 when all 2000 are used</summary>
        public int GetFirstObject()
        {
            for (int i = 0; i < MaxObjects; i++)
                if (objs[i].isEmpty()) return i;
            return -1;
        }

        /// <summary>Last used slot, -1 when there is none</summary>
        public int GetLastObject()
        {
            for (int i = MaxObjects - 1; i >= 0; i--)
                if (!objs[i].isEmpty()) return i;
            return -1;
        }

        /// <summary>
        /// Puts the used objects first, in their order, and points every trigger link at the same
        /// object in its new place (a link to a free slot is cleared)
        /// </summary>
        public void SortObjects()
        {
            int[] newLink = new int[MaxObjects + 1];
            cPop3Obj[] sorted = new cPop3Obj[MaxObjects];
            int n = 0;
            for (int i = 0; i < MaxObjects; i++)
            {
                if (!objs[i].isEmpty())
                {
                    newLink[i + 1] = n + 1;
                    sorted[n++] = objs[i];
                }
            }
            for (int i = 0; i < MaxObjects; i++)
            {
                if (objs[i].isEmpty())
                    sorted[n++] = objs[i];
            }
            Array.Copy(sorted, objs, MaxObjects);
            for (int i = 0; i < MaxObjects; i++)
            {
                if (!objs[i].IsTrigger()) continue;
                for (int k = 0; k < 10; k++)
                    objs[i].SetIDX(k, (UInt16)newLink[Math.Min((int)objs[i].GetIDX(k), MaxObjects)]);
            }
        }

        /// <summary>Moves the non-zero links of object i first, in their order</summary>
        public void SortTriggerLinks(int i)
        {
            UInt16[] links = new UInt16[10];
            int n = 0;
            for (int k = 0; k < 10; k++)
                if (objs[i].GetIDX(k) != 0) links[n++] = objs[i].GetIDX(k);
            for (int k = 0; k < 10; k++)
                objs[i].SetIDX(k, links[k]);
        }

        /// <summary>Moves object i to the last slot; the objects after it close up</summary>
        public void MoveObjToEnd(int i)
        {
            cPop3Obj moved = objs[i];
            Array.Copy(objs, i + 1, objs, i, MaxObjects - 1 - i);
            objs[MaxObjects - 1] = moved;
        }

        /// <summary>
        /// After object number oldLink (one-based) has moved to the end: links to it become newLink,
        /// and links to the objects after it, which closed up, go down by one
        /// </summary>
        public void FixTriggers(int oldLink, int newLink)
        {
            for (int i = 0; i < MaxObjects; i++)
            {
                if (!objs[i].IsTrigger()) continue;
                for (int k = 0; k < 10; k++)
                {
                    int link = objs[i].GetIDX(k);
                    if (link == oldLink)
                        objs[i].SetIDX(k, (UInt16)newLink);
                    else if (link > oldLink)
                        objs[i].SetIDX(k, (UInt16)(link - 1));
                }
            }
        }
        #endregion

        /// <summary>
        /// Takes over another level's land, objects and other map layers into this level's arrays,
        /// and its header with the header's kept bytes unless keepHeader
        /// </summary>
        public void TakeLevel(cMapManager level, bool keepHeader)
        {
            Array.Copy(level.LandData, LandData, LandData.Length);
            Array.Copy(level.objs, objs, objs.Length);
            levelBytes = (byte[])level.levelBytes.Clone();
            if (keepHeader) return;
            header = level.header;
            headerBytes = (byte[])level.headerBytes.Clone();
        }

        public cMapManager Clone()
        {
            cMapManager copy = new cMapManager();
            copy.LandData = (ushort[,])LandData.Clone();
            for (int i = 0; i < MaxObjects; i++)
                copy.objs[i] = objs[i].Clone();
            copy.header = header.Clone();
            copy.levelBytes = (byte[])levelBytes.Clone();
            copy.headerBytes = (byte[])headerBytes.Clone();
            return copy;
        }
    }
}

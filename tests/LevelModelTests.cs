/*
 * Builds level and header files byte by byte with Levels, then checks that cMapManager loads,
 * edits and saves them, and that its 2000-slot object table keeps trigger links on the same
 * objects when slots are freed, packed or moved. Triggers name linked objects by slot plus one,
 * with 0 meaning no link. The last tests work on a single cPop3Obj, changing its kind and copying
 * it through its 55-byte record. Each test writes into its own temporary folder from
 * Levels.Folder, so no test sees another's files.
 */
using System;
using System.IO;
using System.Linq;
using Populous_IDE;
using Xunit;

namespace Tests
{
    public class LevelModelTests
    {
        [Fact]
        public void LevelAndHeaderLoadAndSaveBackByteIdentical()
        {
            String folder = Levels.Folder();
            // Height of cell (i, j) is i * 8 + j % 3, written as a ushort at (i * 128 + j) * 2;
            // every other byte keeps a fixed pattern, so the byte-identical save below checks
            // those bytes too.
            byte[] dat = Levels.Level((i, j) => i * 8 + j % 3);
            // Levels stores the cell numbers doubled, so this record's x and y bytes are 20 and
            // 40, which the loaded object reports unchanged as ux and uy.
            Levels.PutObject(dat, 0, 7, 1, 2, 10, 20);
            // A group 6 record whose data bytes from offset 9 are read back as a trigger with
            // first link 1, that is, to the object in slot 0.
            Levels.PutObject(dat, 1, 6, 6, 255, 30, 40, 3, 0, 0, 1, 1, 0, 0, 0, 1, 0);
            byte[] hdr = Levels.Header("Two Rivers");
            hdr[0] = 0x80; // first spell flag: Blast
            hdr[7] = 0x40; // second alliance flag: BlueYellow
            String path = Levels.Write(folder, "levl2010", dat, hdr);

            cMapManager map = new cMapManager();
            bool loaded = false;
            map.OnLoadComplete += delegate { loaded = true; };
            map.LoadMap(path);

            Assert.True(loaded);
            // Land is indexed in the same (i, j) order as the height function: 127 * 8 + 5 % 3 =
            // 1018.
            Assert.Equal(127 * 8 + 5 % 3, map.Land[127, 5]);
            Assert.Equal(new byte[] { 7, 1, 2, 20, 40 }, new[] { map.Objects[0].utype, map.Objects[0].ugroup, map.Objects[0].utribe, map.Objects[0].ux, map.Objects[0].uy });
            Assert.True(map.Objects[1].IsTrigger());
            Assert.Equal(1, map.Objects[1].GetIDX(0));
            Assert.True(map.Objects[2].isEmpty());
            Assert.Equal("Two Rivers", map.Header.Name);
            // Landscape is header byte 10, which Levels.Header sets to 5.
            Assert.Equal(5, map.Header.Landscape);
            Assert.True(map.Header.Blast && !map.Header.Lightning && map.Header.BlueYellow && !map.Header.BlueRed);
            // Levels puts marker i's bytes at 100 + i * 2 as (i / 2 * 2, i % 128 * 2); for marker
            // 10 that is byte 120 = 10 and byte 121 = 20, and GetMarker reads x from the second
            // and y from the first.
            Assert.Equal(new byte[] { 20, 10 }, new[] { map.Header.GetMarker(10).x, map.Header.GetMarker(10).y });

            // SaveMap writes the header beside the level under the same name with the .hdr
            // extension, which the next lines read back.
            map.SaveMap(Path.Combine(folder, "copy.dat"));
            Assert.Equal(dat, File.ReadAllBytes(Path.Combine(folder, "copy.dat")));
            Assert.Equal(hdr, File.ReadAllBytes(Path.Combine(folder, "copy.hdr")));
        }

        [Fact]
        public void EditedHeaderFieldsAreWrittenWhereTheyAreRead()
        {
            String folder = Levels.Folder();
            byte[] hdr = Levels.Header("Old");
            // Clears the bytes that hold the spell and alliance flags, so only the flags set below
            // can come back true.
            Array.Clear(hdr, 0, 9);
            String path = Levels.Write(folder, "levl2011", Levels.Level((i, j) => 0), hdr);
            cMapManager map = new cMapManager();
            map.LoadMap(path);
            // Only the first 32 characters survive the save, the size of the name field Levels
            // writes at offset 16.
            map.Header.Name = "A name longer than thirty-two characters";
            map.Header.Teleport = true;
            map.Header.Hut = true;
            map.Header.FogMode = true;
            map.Header.Players = 4;
            // GetMarker hands back the stored marker itself, so setting its x here changes what
            // SaveMap writes.
            map.Header.GetMarker(255).x = 100;
            map.SaveMap(path);

            cMapManager again = new cMapManager();
            again.LoadMap(path);
            Assert.Equal("A name longer than thirty-two ch", again.Header.Name);
            Assert.True(again.Header.Teleport && again.Header.Hut && again.Header.FogMode);
            // These flags stay false, so setting Teleport, Hut and FogMode leaves the neighbouring
            // flags alone.
            Assert.False(again.Header.Bloodlust || again.Header.Tower || again.Header.GodMode);
            Assert.Equal(4, again.Header.Players);
            Assert.Equal(100, again.Header.GetMarker(255).x);
        }

        [Fact]
        public void WrongSizedLevelOrMissingHeaderIsRefused()
        {
            String folder = Levels.Folder();
            File.WriteAllBytes(Path.Combine(folder, "short.dat"), new byte[100]);
            // A level file must be exactly 192137 bytes; a 100-byte file is refused with this
            // message before any header is looked for.
            Assert.Equal("Map file invalid!", Assert.Throws<Exception>(() => new cMapManager().LoadMap(Path.Combine(folder, "short.dat"))).Message);
            // Passing null for the header writes only the .dat file.
            String noHeader = Levels.Write(folder, "levl2012", Levels.Level((i, j) => 0), null);
            Assert.StartsWith("Header file does not exist", Assert.Throws<Exception>(() => new cMapManager().LoadMap(noHeader)).Message);
        }

        /// <summary>
        /// Fills the given slots with normal objects of group 5 whose ux is the slot number, so
        /// each object can be told apart after the table is reordered; utype runs 1 to 6, never 0.
        /// </summary>
        private static cMapManager WithObjects(params int[] usedSlots)
        {
            cMapManager map = new cMapManager();
            foreach (int slot in usedSlots)
            {
                map.objs[slot].ChangeToNormalObject();
                map.objs[slot].ugroup = 5;
                map.objs[slot].utype = (byte)(1 + slot % 6);
                map.objs[slot].ux = (byte)slot;
            }
            return map;
        }

        [Fact]
        public void FirstFreeAndLastUsedSlots()
        {
            cMapManager map = WithObjects(0, 1, 5);
            // Slots 0, 1 and 5 are used: the first free slot is 2 and the last used one is 5,
            // whatever gaps lie before it.
            Assert.Equal(2, map.GetFirstObject());
            Assert.Equal(5, map.GetLastObject());
            // With no object at all GetLastObject gives -1, and with all 2000 slots full
            // GetFirstObject gives -1 too.
            Assert.Equal(-1, new cMapManager().GetLastObject());
            Assert.Equal(-1, WithObjects(Enumerable.Range(0, 2000).ToArray()).GetFirstObject());
        }

        [Fact]
        public void SortingPacksTheObjectsAndKeepsTriggerLinksOnTheirObjects()
        {
            cMapManager map = WithObjects(3, 7, 9);
            map.objs[9].ChangeToTrigger();
            map.objs[9].SetIDX(0, 8);  // the object in slot 7
            map.objs[9].SetIDX(1, 4);  // the object in slot 3
            map.objs[9].SetIDX(2, 6);  // a free slot

            // Packing keeps the order of use: slots 3, 7 and 9 move to 0, 1 and 2, so links 8 and
            // 4 become 2 and 1, and the link to the free slot becomes 0.
            map.SortObjects();

            Assert.Equal(new byte[] { 3, 7 }, new[] { map.objs[0].ux, map.objs[1].ux });
            Assert.True(map.objs[2].IsTrigger());
            Assert.Equal(2, map.GetLastObject());
            Assert.Equal(new ushort[] { 2, 1, 0 }, new[] { map.objs[2].GetIDX(0), map.objs[2].GetIDX(1), map.objs[2].GetIDX(2) });

            map.SortTriggerLinks(2);
            // Once the first link is emptied, sorting closes the gap, so the remaining link to
            // slot 0, stored as 1, moves to the front.
            map.objs[2].SetIDX(0, 0);
            map.SortTriggerLinks(2);
            Assert.Equal(new ushort[] { 1, 0 }, new[] { map.objs[2].GetIDX(0), map.objs[2].GetIDX(1) });
        }

        [Fact]
        public void DeletingAnObjectClearsLinksToItAndKeepsTheOthersOnTheirObjects()
        {
            // Slot 0 becomes a trigger linking to slot 1 (stored 2) and slot 3 (stored 4); the
            // object in slot 3 is remembered by its ux to find it after the move.
            cMapManager map = WithObjects(0, 1, 2, 3);
            map.objs[0].ChangeToTrigger();
            map.objs[0].SetIDX(0, 2);
            map.objs[0].SetIDX(1, 4);
            byte movedUx = map.objs[3].ux;

            // as frmObjects deletes the object in slot 1
            map.objs[1].delObj();
            map.MoveObjToEnd(1);
            map.FixTriggers(2, 0);

            // The three remaining objects are packed into slots 0 to 2 and the freed record sits
            // at the end of the table, slot 1999.
            Assert.Equal(2, map.GetLastObject());
            Assert.True(map.objs[1999].isEmpty());
            // The link to the deleted object becomes 0, and the link to slot 3 follows its object
            // to slot 2, stored as 3.
            Assert.Equal(new ushort[] { 0, 3 }, new[] { map.objs[0].GetIDX(0), map.objs[0].GetIDX(1) });
            Assert.Equal(movedUx, map.objs[map.objs[0].GetIDX(1) - 1].ux);
        }

        [Fact]
        public void ObjectKindsChangeThroughTheRecord()
        {
            cPop3Obj obj = new cPop3Obj();
            // Choosing the third discovery type writes model 2, group 6 and 11 at byte 9 of the
            // record.
            obj.ChangeToDiscovery(cPop3Obj.D_Types_Values[2]);
            Assert.True(obj.IsDiscovery() && !obj.IsNormalObject() && !obj.IsTrigger());
            Assert.Equal(new byte[] { 2, 6, 11 }, obj.exportObjAsByteArray().Take(2).Concat(obj.exportObjAsByteArray().Skip(9).Take(1)));
            obj.D_Mana_Mana = 123456;
            // The mana amount is an Int32 at record offset 13, as BitConverter reads it.
            Assert.Equal(123456, BitConverter.ToInt32(obj.exportObjAsByteArray(), 13));

            obj.ChangeToTrigger();
            Assert.True(obj.IsTrigger() && !obj.IsDiscovery());
            // A new trigger starts with one occurrence; the tenth link, index 9, can hold the
            // highest slot number, 1999.
            Assert.Equal(1, obj.T_getNumOccurrences());
            obj.T_SetWorshipTime(300);
            obj.SetIDX(9, 1999);
            Assert.Equal(300, obj.T_GetWorshipTime());
            Assert.Equal(1999, obj.GetIDX(9));

            obj.ugroup = 1;
            obj.utype = 7;
            obj.ChangeToNormalObject();
            Assert.True(obj.IsNormalObject());
            // Turning the record back into a normal object clears the trigger links.
            Assert.Equal(0, obj.GetIDX(9));
            // ident names the object from its group and type; group 1 with type 7 is a Shaman.
            Assert.Equal("Shaman", obj.ident());

            obj.delObj();
            Assert.True(obj.isEmpty() && !obj.IsNormalObject());
        }

        [Fact]
        public void DuplicatingByBytesGivesAnEqualButSeparateObject()
        {
            cPop3Obj obj = new cPop3Obj();
            obj.ChangeToTrigger();
            obj.utribe = 3;
            obj.SetIDX(0, 5);
            obj.Selected = true;

            // as frmObjects' Duplicate does
            cPop3Obj copy = new cPop3Obj();
            // Only the 55 record bytes are copied, so Selected, which is not among them, stays
            // false on the copy, and the copy's links are its own.
            byte[] export = obj.Clone().exportObjAsByteArray();
            for (int i = 0; i < 55; i++) copy.setByte(i, export[i]);

            Assert.Equal(obj.exportObjAsByteArray(), copy.exportObjAsByteArray());
            Assert.False(copy.Selected);
            copy.SetIDX(0, 6);
            Assert.Equal(5, obj.GetIDX(0));
        }
    }
}

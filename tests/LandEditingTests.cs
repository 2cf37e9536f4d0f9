/*
 * Drives the land editor, the object editor and both random map generators against fresh
 * cMapManager instances, then reads LandData and objs back directly to check the result. Each test
 * builds its own map, so no state is shared between tests. Heights sit on a 128 by 128 grid that
 * wraps at the edges. Object coordinates are stored doubled, so a tile under an object is found at
 * LandData[uy / 2, ux / 2]. Several private members are reached by reflection by their names, so
 * renaming them breaks these tests only at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Populous_IDE;
using Xunit;

namespace Tests
{
    public class LandEditingTests
    {
        /// <summary>
        /// Builds an editor over the map's own arrays and records each redrawn tile as x * 128 + y,
        /// so a redraw sequence compares as a plain int list; for example tile (10, 20) is recorded
        /// as 1300.
        /// </summary>
        private static cLandEditing Editor(cMapManager map, List<int> redrawn)
        {
            cLandEditing editor = new cLandEditing(ref map.LandData, ref map.objs);
            editor.OnTileNeedRedraw += (x, y) => redrawn.Add(x * 128 + y);
            return editor;
        }

        [Fact]
        public void NormalBrushRaisesAndLowersOneTileWithinTheLimits()
        {
            cMapManager map = new cMapManager();
            List<int> redrawn = new List<int>();
            cLandEditing editor = Editor(map, redrawn);
            map.LandData[10, 20] = 1020;
            map.LandData[11, 20] = 5;

            // The fourth argument selects lowering. Raising 1020 is expected to stop at 1024,
            // lowering 5 to stop at 0, and raising an empty tile to give exactly NormalStep.
            editor.ApplyTool(new cToolProperties(BrushType.Normal, -1, -1, false, true), 10, 20, false, true);
            editor.ApplyTool(new cToolProperties(BrushType.Normal, -1, -1, false, true), 11, 20, true, true);
            editor.ApplyTool(new cToolProperties(BrushType.Normal, -1, -1, false, true), 12, 20, false, true);

            Assert.Equal(1024, map.LandData[10, 20]);
            Assert.Equal(0, map.LandData[11, 20]);
            Assert.Equal(cLandEditing.NormalStep, map.LandData[12, 20]);
            // Each call is expected to redraw only its own tile, once, in call order.
            Assert.Equal(new[] { 10 * 128 + 20, 11 * 128 + 20, 12 * 128 + 20 }, redrawn);
        }

        [Fact]
        public void SmoothAndDragBrushes()
        {
            cMapManager map = new cMapManager();
            cLandEditing editor = Editor(map, new List<int>());
            map.LandData[50, 50] = 900;
            editor.ApplyTool(new cToolProperties(BrushType.Smooth, -1, -1, false, true), 50, 50, false, true);
            // A lone 900 among zero neighbours is expected to fall to 100, which matches averaging
            // the 3 by 3 block: 900 / 9 = 100.
            Assert.Equal(100, map.LandData[50, 50]);

            map.LandData[60, 60] = 300;
            cToolProperties drag = new cToolProperties(BrushType.Drag, -1, -1, false, true);
            // The last argument is true only on this first call, which takes up the height 300 at
            // (60, 60); the later calls pass false and are expected to copy that height onto each
            // tile they touch.
            editor.ApplyTool(drag, 60, 60, false, true);
            editor.ApplyTool(drag, 61, 60, false, false);
            editor.ApplyTool(drag, 62, 61, false, false);
            Assert.Equal(new ushort[] { 300, 300 }, new[] { map.LandData[61, 60], map.LandData[62, 61] });
        }

        [Fact]
        public void HillAddsTheHillGridCentredOnTheTileAndWrapsAtTheEdges()
        {
            cMapManager map = new cMapManager();
            cLandEditing editor = Editor(map, new List<int>());
            map.LandData[127, 127] = 1000;
            // A size 5 hill centred on (0, 0) spans -2 to 2 on each axis, so it wraps onto rows
            // and columns 126 and 127 of the grid.
            editor.ApplyTool(new cToolProperties(BrushType.Hill, 5, -1, false, true), 0, 0, false, true);

            // Gets the expected per-cell heights from the private static createGrid, called with
            // the same size and HillHeight the tool uses.
            int[,] grid = (int[,])typeof(cMapManager).Assembly.GetType("cHillMaking").GetMethod("createGrid", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 5, cLandEditing.HillHeight });
            // Grid cell (r, c) lands on ((r + 126) % 128, (c + 126) % 128), so cell (2, 2) is tile
            // (0, 0). Cell (1, 1) falls on the pre-raised tile (127, 127), whose sum is capped at
            // 1024.
            for (int r = 0; r < 5; r++)
                for (int c = 0; c < 5; c++)
                    Assert.Equal(Math.Min(1024, grid[r, c] + (r == 1 && c == 1 ? 1000 : 0)), map.LandData[(r + 126) % 128, (c + 126) % 128]);
            // Tile (3, 3) lies outside the -2 to 2 footprint, so it stays flat.
            Assert.Equal(0, map.LandData[3, 3]);

            // an even size has its peak on the tile too
            editor.ApplyTool(new cToolProperties(BrushType.Hill, 4, -1, false, true), 64, 64, false, true);
            // The map is flat at (64, 64), so the peak there is exactly HillHeight.
            Assert.Equal((int)cLandEditing.HillHeight, map.LandData[64, 64]);
        }

        [Fact]
        public void IslandRaisesADiscWithBumpsWithoutFlatteningTheLand()
        {
            cMapManager map = new cMapManager();
            cLandEditing editor = Editor(map, new List<int>());
            // A strip of height 200 crosses the island, showing that the brush adds to existing
            // heights instead of overwriting them.
            for (int i = 0; i < 128; i++) map.LandData[i, 64] = 200;
            editor.ApplyTool(new cToolProperties(BrushType.Island, 4, 10, false, true), 64, 64, false, true);

            int total = 0;
            for (int i = 0; i < 128; i++)
                for (int j = 0; j < 128; j++)
                {
                    // Tiles with squared distance at most 16 form the radius 4 disc; all other
                    // tiles, the strip included, must keep their old height.
                    int d2 = (i - 64) * (i - 64) + (j - 64) * (j - 64);
                    int before = j == 64 ? 200 : 0;
                    if (d2 > 16) Assert.Equal(before, map.LandData[i, j]);
                    else
                    {
                        Assert.True(map.LandData[i, j] >= before + cLandEditing.IslandHeight);
                        total += map.LandData[i, j] - before;
                    }
                }
            // The disc holds 49 tiles (9 + 14 + 14 + 10 + 2 by column offset), each raised one
            // IslandHeight. The 10 passed to the tool adds 10 more IslandHeight steps as bumps.
            Assert.Equal((49 + 10) * cLandEditing.IslandHeight, total);
        }

        [Fact]
        public void QuickRandomMapRepeatsForTheSameSeedAndPutsShamansOnLand()
        {
            cRgg first = new cRgg();
            // Two generators given the same arguments must match in every height and every
            // exported object byte.
            first.GenMap(4, 12345);
            cRgg second = new cRgg();
            second.GenMap(4, 12345);
            Assert.Equal(first.Map.LandData.Cast<ushort>(), second.Map.LandData.Cast<ushort>());
            Assert.Equal(first.Map.objs.SelectMany(o => o.exportObjAsByteArray()), second.Map.objs.SelectMany(o => o.exportObjAsByteArray()));

            // Shamans are group 1, type 7. Exactly one is expected per tribe 0 to 3, and each must
            // stand on a tile above 0.
            cPop3Obj[] shamans = first.Map.objs.Where(o => o.ugroup == 1 && o.utype == 7).ToArray();
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, shamans.Select(o => o.utribe).OrderBy(t => t));
            foreach (cPop3Obj s in shamans)
                Assert.True(first.Map.LandData[s.uy / 2, s.ux / 2] > 0);

            cRgg other = new cRgg();
            other.GenMap(4, 54321);
            // A different seed must give different land.
            Assert.NotEqual(first.Map.LandData.Cast<ushort>(), other.Map.LandData.Cast<ushort>());
        }

        [Fact]
        public void MelravoRandomMapPlacesEveryTribeApart()
        {
            cMELRAVO_RandomMap generator = new cMELRAVO_RandomMap();
            generator.GenerateNew(77, 4, new cMELRAVO_RandomMap_Attributes());

            // Tribes and distanceModifier are private, so they are read by reflection.
            cMELRAVO_RandomMap_PlayerInfo[] tribes = (cMELRAVO_RandomMap_PlayerInfo[])typeof(cMELRAVO_RandomMap).GetField("Tribes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
            int modifier = (int)typeof(cMELRAVO_RandomMap).GetField("distanceModifier", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
            Assert.Equal(4, tribes.Length);
            Assert.All(tribes, t => Assert.True(t.isPlaced));
            // Each pair of tribes must be at least minDist - distanceModifier apart, either
            // directly or across the wrapped edges. The 0.0001 absorbs floating point error.
            for (int a = 0; a < 4; a++)
                for (int b = a + 1; b < 4; b++)
                    Assert.True(Math.Sqrt(Math.Pow(tribes[a].x - tribes[b].x, 2) + Math.Pow(tribes[a].y - tribes[b].y, 2)) >= cMELRAVO_RandomMap.minDist - modifier - 0.0001
                        || WrappedApart(tribes[a], tribes[b], cMELRAVO_RandomMap.minDist - modifier));
            // the shamans stand on their tribes' cells, stored doubled
            Assert.Equal(tribes.Select(t => new[] { t.x * 2, t.y * 2 }), generator.GetMap.objs.Where(o => o.ugroup == 1 && o.utype == 7).OrderBy(o => o.utribe).Select(o => new int[] { o.ux, o.uy }));

            // tribes near opposite corners are close across both wrapped edges
            MethodInfo distance = typeof(cMapManager).Assembly.GetType("cPlayerDistance").GetMethod("getDistance");
            // Each axis differs by 124, which wraps to 128 - 124 = 4, so the distance is sqrt(4
            // squared + 4 squared) = sqrt(32), checked to six decimal places.
            Assert.Equal(Math.Sqrt(32), (double)distance.Invoke(null, new object[] { 2, 126, 126, 2 }), 6);

            // a team mode set and cleared leaves the map free-for-all
            cMELRAVO_RandomMap_Attributes teams = new cMELRAVO_RandomMap_Attributes();
            // Setting and then clearing any one team mode must leave IsFFA true.
            teams.IsIVO = true; teams.IsIVO = false;
            Assert.True(teams.IsFFA);
            teams.IsOVE = true; teams.IsOVE = false;
            Assert.True(teams.IsFFA);
            teams.IsTVB = true; teams.IsTVB = false;
            Assert.True(teams.IsFFA);
        }

        /// <summary>
        /// Uses the shorter way round on each axis; for example x values 5 and 120 give dx 115,
        /// which becomes 128 - 115 = 13.
        /// </summary>
        private static bool WrappedApart(cMELRAVO_RandomMap_PlayerInfo a, cMELRAVO_RandomMap_PlayerInfo b, int limit)
        {
            int dx = Math.Abs(a.x - b.x), dy = Math.Abs(a.y - b.y);
            return Math.Sqrt(Math.Pow(Math.Min(dx, 128 - dx), 2) + Math.Pow(Math.Min(dy, 128 - dy), 2)) >= limit - 0.0001;
        }

        [Fact]
        public void RandomTreesAndWildmenGoOnLandOnlyAndClearTheOldOnes()
        {
            cMapManager map = new cMapManager();
            for (int i = 20; i < 40; i++)
                for (int j = 50; j < 70; j++)
                    map.LandData[i, j] = 100;
            // Seeds one old tree, one old wildman and one tribe 0 shaman, so the test can check
            // that the old ones are cleared and the shaman kept.
            map.objs[0].ugroup = 5; map.objs[0].utype = 3; map.objs[0].utribe = 255;
            map.objs[1].ugroup = 1; map.objs[1].utype = 1; map.objs[1].utribe = 255;
            map.objs[2].ugroup = 1; map.objs[2].utype = 7; map.objs[2].utribe = 0;
            cObjEditing editor = new cObjEditing(ref map.LandData, ref map.objs);
            int redraws = 0;
            editor.OnMapNeedRedraw += () => redraws++;

            // With the flag true, the old tree and wildman are expected to be cleared, so the
            // counts end at exactly 50 and 30.
            editor.PlaceRandomTrees(50, true);
            editor.PlaceRandomWilds(30, true);

            Assert.Equal(50, map.objs.Count(o => o.ugroup == 5));
            Assert.Equal(30, map.objs.Count(o => o.ugroup == 1 && o.utype == 1));
            Assert.True(map.objs[2].ugroup == 1 && map.objs[2].utype == 7);
            Assert.All(map.objs.Where(o => !o.isEmpty() && o.utribe == 255), o => Assert.True(map.LandData[o.uy / 2, o.ux / 2] > 0));
            // Packs each tree's position into one int so that duplicate spots would lower the
            // distinct count.
            Assert.Equal(50, map.objs.Where(o => o.ugroup == 5).Select(o => o.ux * 256 + o.uy).Distinct().Count());
            // Each placement call is expected to raise OnMapNeedRedraw once.
            Assert.Equal(2, redraws);

            // with every slot taken, placing stops at the first refused tree
            foreach (cPop3Obj o in map.objs.Where(o => o.utype == 0)) { o.ugroup = 3; o.utype = 1; }
            using (ScreenUser user = new ScreenUser())
            {
                // Exactly one message is expected, rather than one for each of the five trees.
                editor.PlaceRandomTrees(5, false);
                Assert.Equal(new[] { "Error! Maxium objects reached! Operation halted." }, user.Messages);
            }
        }
    }
}

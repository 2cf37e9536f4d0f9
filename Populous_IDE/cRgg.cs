/*
 * Generates a random 128 by 128 heightmap in a cMapManager and fills its object layer with tribes,
 * trees and rocks. GenMap picks one of five base terrains from the seed, smooths and lowers it,
 * and retries with a new seed until at least ten tiles hold land. GetLand lists those tiles in
 * terrDat, and tribe() samples them for spawn points, using tribepos to keep tribes apart. All
 * randomness after seeding flows through the shared field R.
 */
using System;

namespace Populous_IDE
{
    public class cRgg
    {
        /// <summary>
        /// Rebuilt on every GenMap pass; tribe() indexes into it, so it must hold at least one
        /// entry before any tribe is placed.
        /// </summary>
        private TerrainData[] terrDat;   //array of land height and X,Y values
        /// <summary>
        /// Also returned by Map, so both give the same instance that GenMap writes into.
        /// </summary>
        public cMapManager theMap = new cMapManager();   //Map data - Heightmap, Textures, Object Layer and MarkerLayer
        /// <summary>
        /// Replaced by a seeded instance inside GenMap, so land, spawn and tree choices in a GenMap
        /// call follow pSeed rather than this clock-seeded one.
        /// </summary>
        private System.Random R = new System.Random();    //For generating random numbers
        /// <summary>
        /// Per tribe, [n,0] is x, [n,1] is y and [n,2] is 1 once placed; GenMap never clears it, so
        /// a tribe placed by an earlier call on this instance is skipped.
        /// </summary>
        private int[,] tribepos = new int[4,3];   //a 4 by 3 array for tribe positions.
        private int RAND_MAX = 32767;

        public cRgg()
        {

        }

        public cMapManager Map
        {
            get { return theMap; }
        }
 
        private void GetLand()
        {   //gets all the land available on the map and resizes the array terrDat to suit
            int i = 0;
            terrDat = new TerrainData[0];
            for (byte x = 0; x < 128; x++)
            {
                for (byte y = 0; y < 128; y++)
                {   //for each tile in the landmap
                    if (theMap.LandData[x, y] > 0)
                    {
                        System.Array.Resize(ref terrDat, i + 1);
                        terrDat[i] = new TerrainData();
                        terrDat[terrDat.Length - 1].height = theMap.LandData[x, y];
                        terrDat[terrDat.Length - 1].x = x;
                        terrDat[terrDat.Length - 1].y = y;
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true on every path; the loop ends only once the map has at least ten land tiles.
        /// </summary>
        public bool GenMap(byte pPlayers, int pSeed)
        {
            while (true)
            {
                byte x;
                byte y;
                byte xx, yy;
                uint g;
                int q = 0, w = 0;
                byte count;
                uint cou = 0;

                R = new System.Random(pSeed);

                //First, create a basic map
                g = (uint)(pSeed % 5);

                // g picks the base terrain; a negative pSeed gives a negative remainder whose uint
                // cast matches none of the five branches, so LandData keeps its prior values and q
                // and w stay 0.
                if (g == 0)
                {   //WHITE NOISE
                    for (x = 0; x < 128; x++)
                    {
                        for (y = 0; y < 128; y++)
                        {
                            cou = (uint)R.Next(1000);
                            cou += 100;
                            theMap.LandData[x, y] = (ushort)cou;
                            // About one cell in 500 also gets a spike of 15000 to 64999 added.
                            if (R.Next(500) == 1)
                                theMap.LandData[x, y] += (ushort)(R.Next(50000) + 15000);
                        }
                    }
                    q = 40; //Number of Averaging Executions
                    w = R.Next(100) + 550; //Amount of Reduction
                }

                if (g == 1)
                {	//SINGULARITIES
                    for (x = 0; x < 128; x++)
                    {
                        for (y = 0; y < 128; y++)
                        {
                            theMap.LandData[x, y] = (ushort)(R.Next(1000) + 100);
                            // A cell has a 1 in 100 chance of raising the 7 by 7 block centred on
                            // it, offsets -3 to 3 wrapped by mv, by 500 to 2499 per cell.
                            if (R.Next(100) == 1)
                            {
                                for (xx = 0; xx < 7; xx++)
                                {
                                    for (yy = 0; yy < 7; yy++)
                                    {
                                        cou = (ushort)(R.Next(2000) + 500);
                                        theMap.LandData[mv(x, xx - 3), mv(y, yy - 3)] = (ushort)(theMap.LandData[mv(x, xx - 3), mv(y, yy - 3)] + cou);
                                    }
                                }
                            }
                        }
                    }
                    q = 50;
                    w = R.Next(100) + 450;
                }
                if (g == 2)
                {   //SINE CURVE OVERLAY
                    double s;
                    double f = 0;

                    for (x = 0; x < 128; x++)
                    {
                        for (y = 0; y < 128; y++)
                        {
                            // f grows by 0.002 per cell in scan order, so heights trace |sin f|
                            // scaled to 0..1000 along the scan.
                            f = f + 0.002;
                            if (f > 360)
                                f = 0;
                            s = Math.Sin(f);
                            if (s < 0)
                                s = s * -1f;
                            theMap.LandData[x, y] = (ushort)((s) * 1000f);
                        }
                    }
                    // Only two smoothing passes and no reduction, so the wave shape is largely
                    // kept.
                    q = 2;
                    w = 0;
                }
                if (g == 3)
                {   //30 PEAKS
                    for (x = 0; x < 128; x++)
                    {
                        for (y = 0; y < 128; y++)
                        {
                            theMap.LandData[x, y] = 0;
                            // Roughly one cell in 1000 seeds 40 random points within 10 tiles,
                            // each set, not added, to 5000..14999.
                            if (R.Next(1000) == 1)
                            {
                                for (count = 0; count < 40; count++)
                                {
                                    theMap.LandData[mv(x, R.Next(21) - 10), mv(y, R.Next(21) - 10)] = (ushort)(R.Next(10000) + 5000);
                                }
                            }
                        }
                    }
                    q = 40;
                    w = 500;
                }
                if (g == 4)
                {	//HILLS//
                    for (x = 0; x < 128; x++)
                    {
                        for (y = 0; y < 128; y++)
                        {
                            theMap.LandData[x, y] = 0;
                            // Sparser peaks than the previous branch: about one cell in 600 seeds
                            // 80 points at 2000..6999.
                            if (R.Next(600) == 1)
                            {
                                for (count = 0; count < 80; count++)
                                {
                                    theMap.LandData[mv(x, R.Next(21) - 10), mv(y, R.Next(21) - 10)] = (ushort)(R.Next(5000) + 2000);
                                }
                            }
                        }
                    }
                    q = 40;
                    w = 200;
                }

                //Now that we have a basic map, we can start to tweak it....
                //Smooth it out...
                if (q > 0)
                {
                    for (count = 0; count < q; count++)
                    {
                        for (x = 0; x < 128; x++)
                        {
                            for (y = 0; y < 128; y++)
                            {
                                // Weighted 3 by 3 average: centre weight 6, the (x, y+1) neighbour
                                // 4, the other seven 1, total 17; nine cells of 100 give 1700 / 17
                                // = 100. The sum is computed as int, and updates are in place, so
                                // cells already changed this pass feed later ones.
                                theMap.LandData[x, y] = (ushort)((theMap.LandData[mv(x, 1), mv(y, 1)] + theMap.LandData[mv(x, 1), y] + theMap.LandData[mv(x, 1), mv(y, -1)] + theMap.LandData[x, mv(y, 1)] * 4 + theMap.LandData[x, y] * 6 + theMap.LandData[x, mv(y, -1)] + theMap.LandData[mv(x, -1), mv(y, 1)] + theMap.LandData[mv(x, -1), y] + theMap.LandData[mv(x, -1), mv(y, -1)]) / 17);
                            }
                        }
                    }
                }

                //...reduce the land...
                if (w > 0)
                {
                    for (x = 0; x < 128; x++)
                    {
                        for (y = 0; y < 128; y++)
                        {
                            // Lowers every tile by w and clamps at 0; with w = 500, 700 becomes
                            // 200 and 400 becomes 0. GetLand and placetrees only use tiles above
                            // 0.
                            if (theMap.LandData[x, y] < w)
                            {
                                theMap.LandData[x, y] = 0;
                            }
                            else
                            {
                                theMap.LandData[x, y] -= (ushort)w;
                            }
                        }
                    }
                }

                GetLand();
                //Generate a different map if there is not enough space for players.
                if (terrDat.Length >= 10)
                {
                    break;
                }
                else
                {
                    // The new seed comes from the current generator, so the whole retry sequence
                    // is fixed by the starting seed.
                    pSeed = R.Next();
                }
            }   //end while

                //...Add the trees and tribes...
            tribe(0);
            // Tribes 0 and 1 are always placed; 2 and 3 only when pPlayers exceeds 2 and 3.
            tribe(1);
            if (pPlayers > 2)
            {
                tribe(2);
                if (pPlayers > 3)
                {
                    tribe(3);
                }
            }
            placetrees(R.Next(80) + 20);
            return true;
        }   //end GenMap

        /// <summary>
        /// Wraps onto 0..127 with a single adjustment: mv(127, 1) is 0 and mv(0, -1) is 127. The
        /// result stays in range only when v + n lies within -128..255.
        /// </summary>
        private byte mv(int v, int n)
        {
            v = v + n;
            if (v > 127)
            {
                v = v - 128;
            }
            if (v < 0)
            {
                v = 128 + v;
            }
            return (byte)v;
        }   //end mv

        private void tribe(int num)
        {   //generates a tribe
            byte i, x, y, ok;
            // d is the required spacing; it starts at 60 and drops by one after every 1000 tries
            // counted by d2, so the spacing relaxes on crowded maps.
            int d = 60;
            int d2 = 0;
            int test = 0;
            while (tribepos[num, 2] != 1)    //While this tribe isn't placed
            {
                d2++;
                if (d2 > 1000)
                {
                    d2 = 0; d--;     //if this attempt is taking too long, decrease required distance
                }
                test = R.Next(terrDat.Length);
                TerrainData td = terrDat[test];     //get a possible spawn position from the array
                x = td.x;
                y = td.y;
                ok = 1;

                // Tiles with height below 2 are rejected.
                if (theMap.LandData[x, y] < 2)
                {
                    ok = 0;
                }
                else
                {
                    for (i = 0; i < 4; i++)
                    {   //and with each other tribe....
                        if (i != num)
                        {
                            if (tribepos[i, 2] == 1)
                            {   //...if another tribe is in that position, check radius is OK...
                                // The first test is plain Euclidean distance; the second shifts
                                // both points by 64 with wrap so pairs near opposite edges are
                                // compared across the seam. For x = 2 and 125 with equal y, the
                                // direct gap is 123, but after the shift it is 66 against 61, only
                                // 5, so the spot fails while d exceeds 5.
                                if (Math.Sqrt(Math.Pow(System.Math.Abs(x - tribepos[i, 0]), 2) + Math.Pow(System.Math.Abs(y - tribepos[i, 1]), 2)) < d)
                                {
                                    ok = 0;
                                }
                                else if (Math.Sqrt(Math.Pow(System.Math.Abs(mv(x, 64) - mv(tribepos[i, 0], 64)), 2) + Math.Pow(System.Math.Abs(mv(y, 64) - mv(tribepos[i, 1], 64)), 2)) < d)
                                {
                                    ok = 0;
                                }
                            }
                        }
                    }
                }
                if (ok == 1)
                {   //...Good spot!
                    tribepos[num, 0] = x;
                    tribepos[num, 1] = y;
                    tribepos[num, 2] = 1;
                    tribehere(num, x, y);
                }
            }   //end while
        }   //end tribe

        private void tribehere(int tribe, int x, int y)
        {   //Put the units on the map
            tribepos[tribe, 0] = x;
            tribepos[tribe, 1] = y;
            tribepos[tribe, 2] = 1;
            // One type 7 object owned by the tribe, then six type 1 objects with tribe 255 in the
            // rows above and below the centre.
            place((byte)tribe, 7, 1, (byte)x, (byte)y);
            place(255, 1, 1, (byte)(x - 1), (byte)(y - 1));
            place(255, 1, 1, (byte)x, (byte)(y - 1));
            place(255, 1, 1, (byte)(x + 1), (byte)(y - 1));
            place(255, 1, 1, (byte)(x - 1), (byte)(y + 1));
            place(255, 1, 1, (byte)x, (byte)(y + 1));
            place(255, 1, 1, (byte)(x + 1), (byte)(y + 1));
        }

        /// <summary>
        /// Returns the first slot whose utype is 0. That slot is treated as free.
        /// </summary>
        private int freeunit()
        {
            int i = 0;
            for (; theMap.objs[i].utype > 0; i++) { }
            return i;
        }

        private void place(byte tribe, byte type, byte group, byte x, byte y)
        {
            // Only these six fields are written; any other fields of the reused slot keep their
            // values.
            int i = freeunit();
            theMap.objs[i].utribe = tribe;
            theMap.objs[i].ugroup = group;
            theMap.objs[i].utype = type;
            // ux takes y*2 and uy takes x*2, so object coordinates are doubled and the axes
            // swapped against LandData[x, y]; tile (10, 3) becomes ux 6, uy 20.
            theMap.objs[i].ux = (byte)(y * 2);
            theMap.objs[i].uy = (byte)(x * 2);
            theMap.objs[i].uangle = 0;
        }   //end place

        private void placetrees(int trees)
        {   //place the tree objects on the map
            int landtiles = 0;
            int inc, inc2;
            byte x, y;
            for (x = 0; x < 128; x++)
            {
                for (y = 0; y < 128; y++)
                {
                    if (theMap.LandData[x, y] > 0)
                    {
                        landtiles += 1;
                    }
                }
            }
            inc2 = 0;
            byte cx, cy;
            // Retries random cells until enough land cells are hit, and the same cell may be
            // picked twice; GenMap guarantees land exists, so a hit is possible.
            while (trees > inc2)
            {
                cx = (byte)R.Next(128);
                cy = (byte)R.Next(128);
                if (theMap.LandData[cx, cy] > 0)
                {
                    inc2 += 1;
                    place(255, 4, 5, cx, cy);   //object 4 is a tree.
                }
            }

            inc = 0;
            // One rock per 200 land tiles by integer division: 5000 land tiles give 25, and fewer
            // than 200 give none.
            while (landtiles / 200 > inc)
            {
                cx = (byte)R.Next(128);
                cy = (byte)R.Next(128);
                if (theMap.LandData[cx, cy] > 0)
                {
                    inc += 1;
                    place(255, 1, 1, cx, cy);  //object 1 are rocks
                }
            }
        }   //end placetrees

        // we will need a random number generator that accepts
        // the max sample number, which is the integer of range
        // from 0 to generate a random
        private int rnd(int M)
        {
            double X = R.Next() / (RAND_MAX + 1d);
            double Y = X * M;
            int Z = (int)Y;
            int result = Z + 1;
            return result;
        }

    }   //end class
}

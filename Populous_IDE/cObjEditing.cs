/*
 * Generates random trees and wild objects on land cells of a shared height map and writes them
 * into a shared object table. Both public placement methods follow the same path: optionally clear
 * the matching objects, collect every cell with height above zero into Terrain, and pick cells at
 * random. Each picked cell gets an object in the first free slot through Place, and is then
 * removed from Terrain through Delete, so no cell is picked twice. The land and object arrays are
 * held by reference, so every edit lands directly in the caller's arrays. After placing,
 * OnMapNeedRedraw is raised once.
 */
#region references
using System;
using QuaraNix;
#endregion

namespace Populous_IDE
{
    public class cObjEditing
    {
        //event handling;

        public delegate void TileNeedRedraw(byte x, byte y);
        public event TileNeedRedraw OnTileNeedRedraw;

        public delegate void MapNeedRedraw();
        /// <summary>
        /// Raised after a random placement run finishes, so the whole map can be repainted at once
        /// instead of tile by tile.
        /// </summary>
        public event MapNeedRedraw OnMapNeedRedraw;

        private ushort[,] land = new ushort[cMapManager.MapSize, cMapManager.MapSize];
        private cPop3Obj[] objs = new cPop3Obj[cMapManager.MaxObjects];
        /// <summary>
        /// Starts empty and is rebuilt by GetLand before each placement run; Delete shrinks it by
        /// one entry per placed object.
        /// </summary>
        TerrainData[] Terrain = new TerrainData[0];

        /// <summary>
        /// Throws when either land dimension's upper bound exceeds MapSize or when there are more
        /// objects than MaxObjects; otherwise it keeps the caller's arrays themselves, not copies.
        /// </summary>
        public cObjEditing(ref ushort[,] _land, ref cPop3Obj[] _objects)
        {
            if (_land.GetUpperBound(0) > cMapManager.MapSize || _land.GetUpperBound(1) > cMapManager.MapSize)
            {
                throw new Exception("Array sizes are incorrect!");
            }
            else
            {
                if (_objects.Length > cMapManager.MaxObjects)
                {
                    throw new Exception("Array size is incorrect!");
                }
                else
                {
                    land = _land;
                    objs = _objects;
                }
            }
        }
        /// <summary>
        /// Replaces both arrays with no size checks.
        /// </summary>
        public void SetLandObjs(ref ushort[,] _land, ref cPop3Obj[] _objects)
        {
            land = _land;
            objs = _objects;
        }


        /// <summary>
        /// Deletes a terrain array index.
        /// </summary>
        /// <param name="Index">The index of the array to be deleted</param>
        public bool Delete(int Index)
        {
            // Moves the entry at Index to the end by adjacent swaps, then cuts one slot off, so
            // the other entries keep their order. For example, [A,B,C,D] with Index 1 becomes
            // A,C,B,D, then A,C,D,B, then A,C,D.
            try
            {
                TerrainData[] temp = Terrain;

                // An index equal to the length is treated as the last entry.
                if (Index == temp.Length)
                {
                    Index--;
                }

                while (Index != temp.Length - 1)
                {
                    Swap(Index, Index + 1);
                    Index++;
                }

                Array.Resize<TerrainData>(ref temp, temp.Length - 1);

                Terrain = temp;
                return true;
            }
            catch (Exception e)
            {
                MBox.ErrorBox(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Swaps 2 terrain array indexes.
        /// </summary>
        /// <param name="Index1">index 1</param>
        /// <param name="Index2">index 2</param>
        public bool Swap(int Index1, int Index2)
        {
            if (InBounds(Index1, Index2))
            {
                try
                {
                    TerrainData temp = Terrain[Index1];
                    Terrain[Index1] = Terrain[Index2];
                    Terrain[Index2] = temp;
                    return true;
                }
                catch (Exception e)
                {
                    MBox.ErrorBox(e.Message);
                    return false;
                }
            }
            else return false;
        }
        /// <summary>
        /// Accepts indices from 0 through Terrain.Length inclusive.
        /// </summary>
        private bool InBounds(int Index1, int Index2)
        {
            if (Index1 > Terrain.Length || Index1 < 0) return false;
            if (Index2 > Terrain.Length || Index2 < 0) return false;
            return true;
        }

        /// <summary>
        /// Collects the land tiles of the map.
        /// </summary>
        private void GetLand()
        {
            // Scans the cells by x and then by y, and grows the array by one for each cell whose
            // height is nonzero.
            Terrain = new TerrainData[0];
            int count = 0;
            for (byte x = 0; x < cMapManager.MapSize; x++)
            {
                for (byte y = 0; y < cMapManager.MapSize; y++)
                {
                    if (land[x, y] > 0)
                    {
                        System.Array.Resize<TerrainData>(ref Terrain, count + 1);
                        Terrain[count] = new TerrainData();
                        Terrain[Terrain.Length - 1].height = land[x, y];
                        Terrain[Terrain.Length - 1].x = x;
                        Terrain[Terrain.Length - 1].y = y;
                        count++;
                    }
                }
            }
        }


        public void PlaceRandomTrees(int trees, bool clear)
        {
            // Clearing removes objects with group 5 and types 1 to 6.
            if (clear)
            {
                for (int i = 0; i < cMapManager.MaxObjects; i++)
                {
                    if (objs[i].ugroup == 5 && objs[i].utype >= 1 && objs[i].utype <= 6)
                    {
                        objs[i].delObj();
                    }
                }
            }

            int Index;

            GetLand();
            Random rand = new Random((int)DateTime.Now.Ticks);
            int count = Terrain.Length;
            // Maps with fewer than 10 land cells get no trees and no redraw event.
            if (count < 10) return;
            if (trees > count)
            {
                // When more trees are asked for than there are land cells, rand.Next(1,3) yields 1
                // or 2, so the count becomes 0.7 or 0.8 of the land cells; 100 cells give 70 or 80
                // trees.
                trees = (int)((0.6 + (((double)rand.Next(1, 3)) / 10L)) * count);
            }
            for (int i = 0; i < trees; i++)
            {
                // count shrinks with Terrain after each Delete, which keeps the random index
                // inside the array.
                Index = rand.Next(count);
                // Tribe 255, group 5 and a type from 1 to 5 are used; the loop stops once the
                // object table is full.
                if (!Place(255, (byte)rand.Next(1, 6), 5, Terrain[Index].x, Terrain[Index].y)) break;
                Delete(Index);
                count--;
            }
            if (OnMapNeedRedraw != null) OnMapNeedRedraw();
        }


        public void PlaceRandomWilds(int wilds, bool clear)
        {
            // Passes false for the extra flag.
            PlaceRandomWilds(wilds, clear, false);
        }
        private void PlaceRandomWilds(int wilds, bool clear, bool reincarnationSites)
        {
            GetLand();
            Random rand = new Random((int)DateTime.Now.Ticks);
            if (clear)
            {
                for (int i = 0; i < cMapManager.MaxObjects; i++)
                {
                    // Clearing removes only objects with group 1 and type 1.
                    if (objs[i].ugroup == 1 && objs[i].utype == 1)
                    {
                        objs[i].delObj();
                    }
                }
            }

            int Index;
            int count = Terrain.Length;

            if (count < 10) return;
            if (wilds > count)
            {
                wilds = (int)((0.6 + (((double)rand.Next(1, 3)) / 10L)) * count);
            }

            for (int i = 0; i < wilds; i++)
            {
                Index = rand.Next(count);
                if (!Place(255, 1, 1, Terrain[Index].x, Terrain[Index].y)) break;
                Delete(Index);
                count--;
            }

            if (OnMapNeedRedraw != null) OnMapNeedRedraw();
        }


        /// <summary>
        /// Items go into the first free slot. When no slot is free, an error box is shown and false
        /// is returned, so the caller stops placing.
        /// </summary>
        private bool Place(byte tribe, byte type, byte group, byte x, byte y)
        {
            int free = freeunit();
            if (free == -1)
            {
                MBox.ErrorBox("Error! Maxium objects reached! Operation halted.");
                return false;
            }

            objs[free].utribe = tribe;
            objs[free].ugroup = group;
            objs[free].utype = type;
            // The object's ux comes from the cell's y and uy from its x, and each is doubled; cell
            // x=3, y=10 gives ux=20, uy=6.
            objs[free].ux = (byte)(y * 2);
            objs[free].uy = (byte)(x * 2);
            objs[free].uangle = 0;
            return true;
        }
        int freeunit()
        {
            int i = 0;
            // A slot counts as free when its utype is 0.
            while (i < cMapManager.MaxObjects && objs[i].utype > 0)
            {
                i++;
            }
            // Returns -1 once the scan has passed index 1999.
            if (i > 1999) return -1;//no free objects
            return i;
        }
    }
}

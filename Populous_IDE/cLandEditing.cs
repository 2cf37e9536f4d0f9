using System;

namespace Populous_IDE
{
    /// <summary>
    /// Edits the heights of a 128x128 map in place with the land tools' brushes. Heights stay within
    /// 0..1024; every change wraps around the map edges and raises OnTileNeedRedraw for its tile.
    /// </summary>
    public class cLandEditing
    {
        public const int MaxHeight = frm2DMapView.MaxHeight;
        /// <summary>Height a Normal brush click raises or lowers a tile by</summary>
        public const int NormalStep = 16;
        /// <summary>Centre height of a Hill brush (cHillMaking.createGrid)</summary>
        public const double HillHeight = 128;
        /// <summary>Height an Island brush adds, and each of its bumps adds again</summary>
        public const int IslandHeight = 64;

        public delegate void TileNeedRedraw(byte x, byte y);
        public event TileNeedRedraw OnTileNeedRedraw;

        private ushort[,] land;
        private ushort dragHeight;
        private Random random = new Random();

        public cLandEditing(ref ushort[,] _land, ref cPop3Obj[] _objects)
        {
            land = _land;
        }

        /// <summary>Moves v by n on the 128 wide map, wrapping at the edges; mv(127, 1) is 0</summary>
        public static int mv(int v, int n)
        {
            v = (v + n) % frm2DMapView.PopMapW_H;
            return v < 0 ? v + frm2DMapView.PopMapW_H : v;
        }

        /// <summary>
        /// Sets the tile to value when plop is set, otherwise adds the value (positive) or takes it
        /// away; the height stays within 0..MaxHeight
        /// </summary>
        public void changeTileValue(int x, int y, int value, bool positive, bool plop, bool redraw)
        {
            x = mv(x, 0);
            y = mv(y, 0);
            int height = plop ? value : land[x, y] + (positive ? value : -value);
            land[x, y] = (ushort)Math.Max(0, Math.Min(MaxHeight, height));
            if (redraw && OnTileNeedRedraw != null) OnTileNeedRedraw((byte)x, (byte)y);
        }

        /// <summary>
        /// Applies the brush at tile (x, y). lower is the right mouse button (Normal lowers with it);
        /// start is the press that begins a stroke (Drag takes the height of that tile). Sizes and bumps
        /// come as frmLandTools limits them (hill 3..6, island 3..7 with 0..10 bumps).
        /// </summary>
        public void ApplyTool(cToolProperties tool, int x, int y, bool lower, bool start)
        {
            switch (tool.Type)
            {
                case BrushType.Normal:
                    changeTileValue(x, y, NormalStep, !lower, false, true);
                    break;
                case BrushType.Smooth:
                    Smooth(x, y);
                    break;
                case BrushType.Drag:
                    if (start) dragHeight = land[mv(x, 0), mv(y, 0)];
                    changeTileValue(x, y, dragHeight, true, true, true);
                    break;
                case BrushType.Hill:
                    Hill(x, y, tool.Size);
                    break;
                case BrushType.Island:
                    Island(x, y, tool.Size, tool.NumBumps);
                    break;
            }
        }

        /// <summary>Sets the tile to the average of itself and its eight neighbours</summary>
        public void Smooth(int x, int y)
        {
            int sum = 0;
            for (int i = -1; i <= 1; i++)
                for (int j = -1; j <= 1; j++)
                    sum += land[mv(x, i), mv(y, j)];
            changeTileValue(x, y, sum / 9, true, true, true);
        }

        /// <summary>Adds cHillMaking's size x size grid with its peak (row size / 2, column (size - 1) / 2) on the tile</summary>
        public void Hill(int x, int y, int size)
        {
            int[,] grid = cHillMaking.createGrid(size, HillHeight);
            for (int r = 0; r < size; r++)
                for (int c = 0; c < size; c++)
                    changeTileValue(mv(x, r - size / 2), mv(y, c - (size - 1) / 2), grid[r, c], true, false, true);
        }

        /// <summary>
        /// Adds IslandHeight to a disc of the given radius (not plop: the land under it is raised),
        /// then that again to the given number of random tiles within it
        /// </summary>
        public void Island(int x, int y, int size, int bumps)
        {
            for (int i = -size; i <= size; i++)
                for (int j = -size; j <= size; j++)
                    if (i * i + j * j <= size * size)
                        changeTileValue(mv(x, i), mv(y, j), IslandHeight, true, false, true);
            for (int b = 0; b < bumps; b++)
            {
                int i = random.Next(-size, size + 1), j = random.Next(-size, size + 1);
                if (i * i + j * j <= size * size)
                    changeTileValue(mv(x, i), mv(y, j), IslandHeight, true, false, true);
                else
                    b--;
            }
        }
    }
}

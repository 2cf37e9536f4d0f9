using System.Collections.Generic;

namespace Populous_IDE
{
    /// <summary>
    /// The tiles a drawing changed: its centre, the tiles of its perimeter and the tiles filled in,
    /// each with the height it was given
    /// </summary>
    public class cLandAreaInfo
    {
        public readonly int CentreX;
        public readonly int CentreY;
        public readonly List<TerrainData> Perimeter = new List<TerrainData>();
        public readonly List<TerrainData> Area = new List<TerrainData>();

        public cLandAreaInfo(int x, int y)
        {
            CentreX = x;
            CentreY = y;
        }

        public void AddPerimeterInfo(int x, int y, int h)
        {
            Perimeter.Add(Tile(x, y, h));
        }

        public void AddNewInfo(int x, int y, int h)
        {
            Area.Add(Tile(x, y, h));
        }

        private static TerrainData Tile(int x, int y, int h)
        {
            TerrainData t = new TerrainData();
            t.x = (byte)x;
            t.y = (byte)y;
            t.height = (ushort)h;
            return t;
        }
    }
}

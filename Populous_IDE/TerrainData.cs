namespace Populous_IDE
{
    /// <summary>
    /// A land cell: its map coordinates and height
    /// </summary>
    public class TerrainData
    {
        public byte x;
        public byte y;
        public ushort height;
    }
}

namespace Populous_IDE
{
    /// <summary>
    /// A tribe of a MELRAVO random map: whether and where (map tile) it is placed, and how many of
    /// its people were placed
    /// </summary>
    public class cMELRAVO_RandomMap_PlayerInfo
    {
        public bool isPlaced;
        public int x;
        public int y;
        public int num_wilds;
    }
}

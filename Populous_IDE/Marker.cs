namespace Populous_IDE
{
    /// <summary>
    /// A header marker: the doubled map coordinates as stored, and whether the editor has it selected
    /// </summary>
    public class Marker
    {
        public byte x;
        public byte y;
        public bool Selected;
    }
}

namespace Populous_IDE
{
    /// <summary>
    /// Cette classe represente la taille des bâtiments.
    /// ex: Un bâtiment de 3x4 carrées aura un width de 3 et un height de 4.
    /// </summary>
    public class BuildingSize
    {
        public double width;
        public double height;

        public BuildingSize(double w, double h)
        {
            width = w;
            height = h;
        }

        /// <summary>
        /// Maps a building type code to its footprint in squares, width then height.
        /// </summary>
        public static BuildingSize getBuildingSize(int type)
        {
            switch (type)
            {
                case 4:
                    return new BuildingSize(1, 1);

                case 5:
                    // Not square: 3 wide, 4 high, so the two sides must not be swapped.
                    return new BuildingSize(3, 4);

                case 6:
                    return new BuildingSize(2, 2);

                case 8:
                    return new BuildingSize(4, 4);

                case 15:
                    return new BuildingSize(4, 5);

                case 13:
                case 18:
                case 19:
                case 1:
                case 2:
                case 3:
                case 7:
                    return new BuildingSize(3, 3);

                // Any other code gets a footprint smaller than one square.
                default:
                    return new BuildingSize(0.9, 0.9);
            }
        }
    }
}

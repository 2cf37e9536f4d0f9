/*
 * Holds a position together with the display scale and coordinate system it is expressed in. The
 * static helpers convert between window pixels and map cells by dividing or multiplying by the
 * display factor's integer value, and they swap the two axes.
 */
using System.Drawing;

namespace Populous_IDE
{
    public class cDmkpPoint
    {
        private int x;
        private int y;
        private TwoDeeMapDisplaySize DisplayMode;
        private CoordinatesMode CoordinatesMode;

        public cDmkpPoint()
        {
            this.x = 0;
            this.y = 0;
            this.DisplayMode = TwoDeeMapDisplaySize.Factor4;
            this.CoordinatesMode = CoordinatesMode.Windows;
        }

        public cDmkpPoint(int _x, int _y, TwoDeeMapDisplaySize _d, CoordinatesMode _c)
        {
            this.x = _x;
            this.y = _y;
            this.DisplayMode = _d;
            this.CoordinatesMode = _c;
        }

        public cDmkpPoint(Point WindowsPointCoordinate, TwoDeeMapDisplaySize _d, CoordinatesMode _c)
        {
            this.x = WindowsPointCoordinate.X;
            this.y = WindowsPointCoordinate.Y;
            this.DisplayMode = _d;
            this.CoordinatesMode = _c;
        }

        public int X { get { return this.x; } }
        public int Y { get { return this.y; } }
        public CoordinatesMode CoordinateSystem { get { return this.CoordinatesMode; } }

        /// <summary>
        /// Integer division truncates, so every pixel inside one cell maps to that same cell. If
        /// the factor's value were 4, pixel (41, 17) gives 41/4 = 10 and 17/4 = 4. Because the axes
        /// are swapped, the result is the point (4, 10). A factor whose value is zero throws
        /// DivideByZeroException.
        /// </summary>
        public static cDmkpPoint WinToPop(int _x, int _y, TwoDeeMapDisplaySize CurrentFactor)
        {
            int x, y;

            x = _x / (int)CurrentFactor;
            y = _y / (int)CurrentFactor;

            return new cDmkpPoint(y, x, TwoDeeMapDisplaySize.Populous, CoordinatesMode.Populous);
        }

        public static cDmkpPoint PopToWin(int x, int y, TwoDeeMapDisplaySize CurrentFactor)
        {
            // This multiplies by the factor as well as swapping the axes, so it reverses WinToPop
            // to the cell's top-left pixel; with a factor value of 4, (4, 10) becomes (40, 16).
            return new cDmkpPoint(y * (int)CurrentFactor, x * (int)CurrentFactor, TwoDeeMapDisplaySize.Populous, CoordinatesMode.Windows);
        }
    }
}

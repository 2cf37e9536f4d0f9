using System;
using System.Drawing;

namespace QuaraNix
{
    public static class cGDIFunctions
    {
        /// <summary>
        /// Where to draw the text so that it is centred in an area of the given size
        /// </summary>
        /// <returns>Left and top of the text, relative to the area</returns>
        public static cXY CentralPaintingPositionXY(String Text, Font TextFont, int width, int height, Graphics gfx)
        {
            SizeF size = gfx.MeasureString(Text, TextFont);
            return new cXY((width - size.Width) / 2, (height - size.Height) / 2);
        }
    }
}

/*
 * Holds an x and y position in floating point, for drawing text.
 */
using System;

namespace QuaraNix
{
    /// <summary>
    /// A drawing position
    /// </summary>
    public class cXY
    {
        public float x;
        public float y;

        public cXY(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }
}

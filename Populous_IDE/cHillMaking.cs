/*
 * Builds a square grid of whole-number elevations shaped like a cone, with full height at the
 * centre cell, falling linearly with distance and held at zero.
 */
using System;

class cHillMaking
{
    internal static int[,] createGrid(int size, double height)
    {
        int[,] res = new int[size, size];
        for (int r = 0; r < size; r++)
        {
            for (int c = 0; c < size; c++)
            {
                double dist = 0;
                if (size % 2 == 0)
                {
                    dist = Math.Sqrt(Math.Pow(r - size / 2, 2) + Math.Pow(c - (size - 1) / 2, 2));
                }
                else
                {
                    dist = Math.Sqrt(Math.Pow(r - (size - 1) / 2, 2) + Math.Pow(c - (size - 1) / 2, 2));
                }

                // Height drops by height/(size/2) per cell of distance: with size 5 and height 10,
                // the centre gets 10, one step away gets 5 and two steps gets 0; the int cast
                // truncates any fraction.
                double elevation = height - (height / (size / 2) * dist);
                if (elevation < 0)
                    elevation = 0;
                res[r, c] = (int)elevation;
            }
        }
        return res;
    }
}

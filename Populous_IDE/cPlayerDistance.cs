using System;

class cPlayerDistance
{
    public const int MAP_WIDTH = 128;
    public const int MAP_HEIGHT = 128;

    /// <summary>
    /// Tries the plain offset plus copies of one point shifted one map right, down and diagonally,
    /// keeping the smallest. Example: x1=2, x2=126 gives 124 plainly but 4 with x1+128. Shifts only
    /// go positive, so the point moved should be the one with the smaller coordinate; each point
    /// gets its turn, and one point can move right while the other moves down.
    /// </summary>
    public static double getDistance(int x1, int y1, int x2, int y2)
    {
        double temp;
        double final;

        // A meilleure distance possible

        // Normal
        final = dist2Point(x1, y1, x2, y2);
        Console.WriteLine(final.ToString());
        // Map deux sur sa droite
        temp = dist2Point(x1 + MAP_WIDTH, y1, x2, y2);

        // Each candidate is folded into the running minimum, so the order of the checks does not
        // change the result.
        final = minDouble(final, temp);

        Console.WriteLine(final.ToString());
        // Map trois en dessous
        temp = dist2Point(x1, y1 + MAP_HEIGHT, x2, y2);

        final = minDouble(final, temp);

        Console.WriteLine(final.ToString());
        // Map quatre en diagonale droite
        temp = dist2Point(x1 + MAP_WIDTH, y1 + MAP_HEIGHT, x2, y2);

        final = minDouble(final, temp);

        Console.WriteLine(final.ToString());

        // Attaquant revient au pied, defenseur reste normal
        temp = dist2Point(x1, y1, x2, y2);

        final = minDouble(final, temp);

        Console.WriteLine(final.ToString());
        // Attaquant revient au pied, defenseur sur map deux à sa droite
        temp = dist2Point(x1, y1, x2 + MAP_WIDTH, y2);

        final = minDouble(final, temp);

        Console.WriteLine(final.ToString());
        // Attaquant revient au pied, defenseur sur map trois en dessous
        temp = dist2Point(x1, y1, x2, y2 + MAP_HEIGHT);

        final = minDouble(final, temp);

        Console.WriteLine(final.ToString());
        // Attaquant revient au pied, defenseur sur map quatre en diagonale
        temp = dist2Point(x1, y1, x2 + MAP_WIDTH, y2 + MAP_HEIGHT);

        final = minDouble(final, temp);

        Console.WriteLine(final.ToString());
        // Attacker one map right, defender one map down, and the other way round
        final = minDouble(final, dist2Point(x1 + MAP_WIDTH, y1, x2, y2 + MAP_HEIGHT));
        final = minDouble(final, dist2Point(x1, y1 + MAP_HEIGHT, x2 + MAP_WIDTH, y2));
        return final;
    }

    public static double minDouble(double a, double b)
    {
        if (a < b)
            return a;
        else
            return b;
    }

    /// <summary>
    /// Plain Euclidean distance with no wrapping; inputs are used as given.
    /// </summary>
    public static double dist2Point(int x1, int y1, int x2, int y2)
    {
        double d1 = Math.Pow((double)x2 - x1, 2d);
        double d2 = Math.Pow((double)y2 - y1, 2d);
        double res = Math.Sqrt(d1 + d2);

        Console.WriteLine(x1 + ", " + y1 + ", " + x2 + ", " + y2 + ", result: " + res);
        return res;
    }
}

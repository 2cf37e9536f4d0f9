using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace QuaraNix
{
/// <summary>
/// Holds a width x height image as 4 bytes per pixel, row by row, in B, G, R, unused order, and
/// hands out bitmaps that share this memory.
/// </summary>
public class cByteArrayPicture
{
    const int BYTES_PER_PIXEL = 4;
    private Byte[] picture;
    private int width;
    private int height;
    private IntPtr pointer;
    private GCHandle pin;

    public cByteArrayPicture(int width, int height)
    {
        // Array stores values as BGR
        picture = new Byte[width * height * BYTES_PER_PIXEL];
        // Bitmaps from getBitmap read pixels through this address, so later drawing shows up in
        // them without copying; the array is pinned so that the address stays valid.
        pin = GCHandle.Alloc(picture, GCHandleType.Pinned);
        pointer = pin.AddrOfPinnedObject();
        this.width = width;
        this.height = height;
    }
    ~cByteArrayPicture()
    {
        if (pin.IsAllocated)
            pin.Free();
    }
    // Move values on an x, y point so that they wrap around the map
    private int MV_X(int v, int n)
    {
        v += n;
        if (v > width - 1)
            v -= width;
        if (v < 0)
            v = width + v;
        return v;
    }
    private int MV_Y(int v, int n)
    {
        v += n;
        if (v > height - 1)
            v -= height;
        if (v < 0)
            v = height + v;
        return v;
    }
    public void SetPixel(int x, int y, Color color)
    {
        // Ensure pixel is on the map
        x = MV_X(x, 0);
        y = MV_Y(y, 0);
        if (inBounds(x, y))
        {
            int position = getArrayPosition(x, y);
            picture[position + 3] = 255; // libgdiplus reads the unused byte of Format32bppRgb as alpha
            // Only fully opaque colors overwrite; alpha 0 still goes through the blend and leaves
            // the old pixel nearly unchanged.
            if (color.A == 255)
            {
                // Color isn't transparent, just set the color of the pixel
                picture[position] = color.B;
                picture[position + 1] = color.G;
                picture[position + 2] = color.R;
            }
            else
            {
                // Treat the color as transparent! Don't just set the colour of the pixel,
                // instead blend the new and old colors

                // byte arrays are saved as BGR in memory
                byte bCache = picture[position];
                byte gCache = picture[position + 1];
                byte rCache = picture[position + 2];
                //color.A is a number from 0 - 255
                double amount = color.A / 256d; // amount is a NUMBER between 0 and 1 
                byte newB = (Byte)(color.B * amount + bCache * (1 - amount));
                byte newR = (Byte)(color.R * amount + rCache * (1 - amount));
                byte newG = (Byte)(color.G * amount + gCache * (1 - amount));

                picture[position] = newB;
                picture[position + 1] = newG;
                picture[position + 2] = newR;
            }
        }
    }
    /// <summary>
    /// Covers 0 to width - 1 and 0 to height - 1.
    /// </summary>
    public bool inBounds(int x, int y)
    {
        if ((x >= 0) && (x < width) && (y >= 0) && (y < height))
            return true;
        else
            return false;
    }
    private int getArrayPosition(int x, int y)
    {
        if (inBounds(x, y))
            return ((width * y + x) * BYTES_PER_PIXEL);
        // Callers check inBounds first, so -1 is never used as an index by the shown code.
        return -1;
    }
    public Color getPixel(int x, int y)
    {
        // returns a black pixel if out of bounds
        if (inBounds(x, y))
        {
            int pos = getArrayPosition(x, y);
            // The bytes are stored blue, green, red.
            return Color.FromArgb(picture[pos + 2], picture[pos + 1], picture[pos]);
        }
        return Color.Black;
    }
    public Byte[] getByteArray()
    {
        return picture;
    }
    public Bitmap getBitmap()
    {
        // Export as BGR
        Bitmap bmp = new Bitmap(width, height,
        BYTES_PER_PIXEL * width, PixelFormat.Format32bppRgb, pointer);
        return bmp;
    }
    /// <summary>
    /// Only 24 and 32 bit RGB are recognised. A 32 bit export shares this memory; any other
    /// format is a converted copy.
    /// </summary>
    public Bitmap ExportBitmap(PixelFormat PixelFormat)
    {
        int bytes_per_pixel_ = 3;
        switch (PixelFormat)
        {
        case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
            bytes_per_pixel_ = 3;
            break;
        case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
            bytes_per_pixel_ = 4;
            break;
            default:
            bytes_per_pixel_ = 3;
            Console.Write("Error, unsupported pixel format!");
            break;
        }
        // Export as BGR; the buffer holds 4 bytes a pixel whatever format is asked for
        Bitmap bmp = new Bitmap(width, height,
        BYTES_PER_PIXEL * width, System.Drawing.Imaging.PixelFormat.Format32bppRgb, pointer);
        if (bytes_per_pixel_ == BYTES_PER_PIXEL)
            return bmp;
        Bitmap copy = new Bitmap(width, height, PixelFormat);
        using (bmp)
        using (Graphics g = Graphics.FromImage(copy))
            g.DrawImageUnscaled(bmp, 0, 0);
        return copy;
    }
    public void clear(Color color)
    {
        drawRectangle(0, 0, width, height, color);
    }
    public void clear()
    {
        clear(Color.Black);
    }
    /// <summary>
    /// Fills the area with wrap-around; zero or negative width or height draws nothing.
    /// </summary>
    public void drawRectangle(int left, int top, int width, int height, Color color)
    {
        // Will not draw a border.
        for (int x = left; x < left + width; x++)
        {
            for (int y = top; y < top + height; y++)
            {
                SetPixel(x, y, color);
            }
        }
    }
    /// <summary>
    /// Border overwrites the outer ring; rectangles under 3 pixels wide or high have no fill, only
    /// border.
    /// </summary>
    public void drawRectangle(int left, int top, int width, int height, Color colour, Color borderColour_)
    {
        for (int x = left+1; x < left + width - 1; x++) //fillcolor
        {
            for (int y = top+1; y < top + height - 1; y++)
            {
                SetPixel(x, y, colour);
            }
        }
        for (int x = left; x < left + width; x++) //borderH
        {
            SetPixel(x, top, borderColour_);
            SetPixel(x, height + top - 1, borderColour_);
        }
        for (int y = top+1; y < top + height -1; y++) //borderV
        {
            SetPixel(left, y, borderColour_);
            SetPixel(left + width - 1, y, borderColour_);
        }
        
    }
    /// <summary>
    /// Bresenham line drawing with doubled deltas so the error term stays an integer; both end
    /// points are drawn.
    /// </summary>
    public void drawLine(int x0, int y0, int x1, int y1, Color color)
    {
        int dy = y1 - y0;
        int dx = x1 - x0;
        int stepx, stepy;

        if (dy < 0)
        {
            dy = -dy;
            stepy = -1;
        }
        else stepy = 1;

        if (dx < 0)
        {
            dx = -dx;
            stepx = -1;
        }
        else stepx = 1;

        dy <<= 1;
        dx <<= 1;

        SetPixel(x0, y0, color);
        if (dx > dy)
        {
            // Steps along x for shallow lines, moving y one step whenever the error term becomes
            // non-negative.
            int fraction = dy - (dx >> 1); // same as 2 * dy - dx
            while (x0 != x1)
            {
                if (fraction >= 0)
                {
                    y0 += stepy;
                    fraction -= dx; // same as fraction -= 2*dx
                }
                x0 += stepx;
                fraction += dy; // same as fraction += 2*dy
                SetPixel(x0, y0, color);
            }
        }
        else
        {
            // Steep lines step along y instead, so each row gets exactly one pixel.
            int fraction = dx - (dy >> 1);
            while (y0 != y1)
            {
                if (fraction >= 0)
                {
                    x0 += stepx;
                    fraction -= dy;
                }
                y0 += stepy;
                fraction += dx;
                SetPixel(x0, y0, color);
            }
        }
    }
    public int getWidth()
    {
        return this.width;
    }
    public int getHeight()
    {
        return this.height;
    }
}
}

/*
 * Converts a byte to an eight-element bool array and back, with element 0 holding the most
 * significant bit, so boolToByte undoes byteToBoolean.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ByteBooleanConverter
{
    class cByteBooleanConverter
    {
        public static bool[] byteToBoolean(byte byteVal)
        {
            
            int val = byteVal;
            bool[] boolVals = new bool[8];

            // Filling from index 7 downward while shifting right puts the lowest bit last, e.g. 5
            // (00000101) gives five false values, then true, false, true.
            for (int i = 7; i >= 0; i--)
            {
                boolVals[i] = ((val & 1) == 1);
                val >>= 1; 
            }

            return boolVals;
        }
        public static byte boolToByte(bool[] boolVals)
        {

            // For an array of the wrong length it writes a console message and returns 0 rather
            // than throwing.
            if (boolVals.Length != 8)
            {
                Console.Write("UHHHHH... boolToByte -> boolVals ain't of length 8");
                return byte.MinValue;
            }

            int val = 0;
            for (int i = 0; i < 8;i++)
            {
                val <<= 1;
                if (boolVals[i])
                    val++;
                
            }

            return Convert.ToByte(val);
        }
    }
}

/*
 * Holds one brush configuration; its fields are set only by the constructors and read through
 * get-only properties.
 */
using System;

namespace Populous_IDE
{
    public class cToolProperties
    {
        private BrushType _Type;
        private int _Size;
        private int _NumBumps;
        private bool _Plop;
        private bool _Positive;

        /// <summary>
        /// Defaults are Normal type, size 1, four bumps, plop off and positive on.
        /// </summary>
        public cToolProperties()
        {
            _Type = BrushType.Normal;
            _Size = 1;
            _NumBumps = 4;
            _Plop = false;
            _Positive = true;
        }

       /// <summary>
       /// Arguments are stored unchecked, so Size may fall outside the BrushSize range of 1 to 3.
       /// </summary>
       public cToolProperties(BrushType tool, int Size, int NumBumps, bool plop, bool positive)
       {
           _Type = tool;
           _Size = Size;
           _NumBumps = NumBumps;
           _Plop = plop;
           _Positive = positive;
       }

       public BrushType Type
       {
           get
           { return _Type; }
       }

       public int Size
       {
           get { return _Size; }
       }

       public int NumBumps
       {
           get { return _NumBumps; }
       }

       public bool Plop
       {
           get { return _Plop; }
       }

       
    }
}

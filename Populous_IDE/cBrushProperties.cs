/*
 * Holds the size, speed and type chosen for a brush. The constructor sets all three, each Set
 * method replaces one, and read-only properties return them.
 */
using System;

namespace Populous_IDE
{
    public class cBrushProperties
    {
        BrushSize _Size;
        BrushSpeed _Speed;
        BrushType _Type;

        public cBrushProperties(BrushSize Size, BrushSpeed Speed, BrushType Type)
        {
            this._Size = Size;
            this._Speed = Speed;
            this._Type = Type;
        }
        public void SetSpeed(BrushSpeed Speed) { this._Speed = Speed; }
        public void SetType(BrushType Type) { this._Type = Type; }
        public void SetSize(BrushSize Size) { this._Size = Size; }

        public BrushType Type { get { return _Type; } }
        /// <summary>
        /// The speed value is exposed under the name Factor.
        /// </summary>
        public BrushSpeed Factor { get { return _Speed; } }
        public BrushSize Size { get { return _Size; } }
    }
}

/*
 * Holds one mutable 16-bit ID number, set at construction.
 */
using System;

namespace Populous_IDE
{
    public class cObjID
    {
        public UInt16 IDNumber;

        public cObjID(UInt16 newIdNo)
        {
            IDNumber = newIdNo;
        }
    }
}

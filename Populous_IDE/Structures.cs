/*
 * Declares the editor's plain value types: structs of bool flags for alliances, buildings, game
 * flags and spells, and enums with explicit numeric values for brush settings, close status,
 * coordinate mode, object bank, map drawing, and random-map land type and stonehead count.
 */
using System;

namespace Populous_IDE
{
    /// <summary>
    /// A struct, so assigning or passing it copies all six flags; changing a copy leaves the
    /// original untouched.
    /// </summary>
    public struct Alliances
    {
        public bool BR;
        public bool BY;
        public bool BG;
        public bool RY;
        public bool RG;
        public bool YG;
    }

    /// <summary>
    /// Each member's value is its size from 1 to 3, so casting to int gives the size directly.
    /// </summary>
    public enum BrushSize : int
    {
        Size1 = 1,
        Size2 = 2,
        Size3 = 3
    }
    public enum BrushSpeed : int
    {
        Speed1 = 1,
        Speed2 = 2,
        Speed3 = 3,
    }

    public enum BrushType : int
    {
        Normal = 0,
        Smooth = 1,
        Drag = 2,
        Hill = 3,
        Island = 4,
    }

    public struct Buildings
    {
        public bool Hut;
        public bool Tower;
        public bool Temple;
        public bool SpyHut;
        public bool WarriorHut;
        public bool FirewarriorHut;
        public bool BoatHut;
        public bool BalloonHut;
    }

    public enum CloseStatus : int
    {
        Closing = 0,
        SaveCancelled = 1,
        Idle = 2,
    }

    public enum CoordinatesMode : int
    {
        Populous = 0,
        Windows = 1,
    }

    public struct Flags
    {
        public bool God;
        public bool Fog;
        public bool NoGuestSpells;
    }

    public enum ObjBank : byte
    {
        /// <summary>
        /// Style1 is 0 and numbering resumes at 2; no member has the value 1, so (ObjBank)1 is an
        /// unnamed value.
        /// </summary>
        Style1 = 0,
        Style2 = 2,
        Style3 = 3,
        Style4 = 4,
        Style5 = 5,
        Style6 = 6,
        Style7 = 7
    }

    public struct Spells
    {
        public bool Blast;
        public bool Lightning;
        public bool Tornado;
        public bool Swarm;
        public bool Invisibility;
        public bool Hypnotise;
        public bool Firestorm;
        public bool GhostArmy;
        public bool Erode;
        public bool Swamp;
        public bool Landbridge;
        public bool AngelOfDeath;
        public bool Earthquake;
        public bool Flatten;
        public bool Volcano;
        public bool Convert;
        public bool Armageddon;
        public bool MagicShield;
        public bool Bloodlust;
        public bool Teleport;
    }

    /// <summary>
    /// This enum is used when drawing the map on a TwoDee form
    /// indicating the information to draw
    /// </summary>
    public enum TwoDeeDrawMode : int
    {
        
        /// <summary>
        /// Values are 0, 2 and 3 with 1 unnamed, so code that compares by number must use these
        /// values.
        /// </summary>
        LandOnly = 0,
        LandAndObjects = 2,
        LandAndMarkers = 3,
    }

    /// <summary>
    /// This enum is used when drawing the map on a TwoDee form
    /// indicating the size in pixels to draw each tile
    /// </summary>
    public enum TwoDeeMapDisplaySize : int
    {
        /// <summary>
        /// Each value is the multiplier itself, running from 1 to 8 with 2 and 3 absent.
        /// </summary>
        Populous = 1, //1
        Factor4 = 4,
        Factor5 = 5,
        Factor6 = 6,
        Factor7 = 7,
        Factor8 = 8,

    }

    //Random Maps
    public enum cMELRAVO_RandomMap_Landtype
    {
        Islands = 0,
        Mountainous = 1,
        Geometric = 2,
        Plains = 3
    }

    public enum cMELRAVO_RandomMap_Stoneheads
    {
        /// <summary>
        /// Each member's value equals the count it names, zero through six.
        /// </summary>
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6
    }

}

/*
 * Wraps one level object as its raw 55-byte record. Every property reads or writes bytes of that
 * array, so bytes no property covers stay as loaded. An object's kind comes from its group and
 * model bytes, and the Change methods clear the data bytes from 9 on and set the group, model and
 * defaults of the new kind. Parallel name and value tables map stored bytes to display names, and
 * ident, TribeString and the colour properties turn a record into labels and colours for the
 * editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Populous_IDE
{
    /// <summary>
    /// One object of a level: a 55-byte record, read and written only through the record.
    /// Layout (little-endian):
    ///   0 model (utype, 0 = free slot)   1 group (ugroup)   2 tribe (utribe, 255 = neutral)
    ///   3 x within the cell   4 ux (doubled map x)   5 y within the cell   6 uy (doubled map y)
    ///   7 uangle (direction; for a trigger the head type)   8 kept as loaded
    ///   9..54 data of the kind:
    ///     discovery (group 6, model 2): 9 discovery type, 10 set to 1 once edited, 11 availability,
    ///       12 model, 13..16 mana (Int32)
    ///     trigger (group 6, model 6): 9 cell radius, 10 start inactive, 11 inactive time,
    ///       12 create player owned, 13 occurrences, 14 worshippers, 15..16 worship time (UInt16),
    ///       17..36 ten one-based object links (UInt16, 0 = none)
    ///     land bridge effect (group 7): 9 target ux, 10 target uy
    /// The model numbers follow what is generally known of the game; the data layout of the kinds
    /// is this editor's own.
    /// </summary>
    public class cPop3Obj
    {
        /// <summary>
        /// cMapManager slices the level by this size and fills each object with setByte over
        /// indices 0..54.
        /// </summary>
        public const int RecordSize = 55;
        /// <summary>
        /// First byte of the kind-specific data; bytes 0..8 survive a change of kind.
        /// </summary>
        private const int DataStart = 9;

        public const byte GROUP_PERSONS = 1;
        public const byte GROUP_GENERAL = 6;
        public const byte GROUP_EFFECTS = 7;
        public const byte GENERAL_DISCOVERY = 2;
        public const byte GENERAL_TRIGGER = 6;
        public const byte EFFECT_LANDBRIDGE = 59;

        #region Tables
        /// <summary>
        /// Name and value tables are parallel: the name at index i stands for the byte value at
        /// index i, e.g. group value 11 is "Spells".
        /// </summary>
        public static string[] N_GROUPS_Models = new string[] { "Persons", "Buildings", "Creatures", "Vehicles", "Scenery", "General", "Effects", "Spells" };
        public static byte[] N_GROUPS_Models_Values = new byte[] { 1, 2, 3, 4, 5, 6, 7, 11 };
        public static string[] N_PERSONS_Models = new string[] { "Wildman", "Brave", "Warrior", "Preacher", "Spy", "Firewarrior", "Shaman", "Angel of Death" };
        public static byte[] N_PERSONS_Models_Values = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        public static string[] N_BUILDINGS_Models = new string[] { "Small Hut", "Medium Hut", "Large Hut", "Drum Tower", "Temple", "Spy Hut", "Warrior Hut", "Firewarrior Hut", "Boat Hut", "Balloon Hut", "Vault of Knowledge" };
        public static byte[] N_BUILDINGS_Models_Values = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 13, 15, 19 };
        public static string[] N_CREATURE_Models = new string[] { "Eagle" };
        public static byte[] N_CREATURE_Models_Values = new byte[] { 1 };
        public static string[] N_VEHICLES_Models = new string[] { "Boat", "Balloon" };
        public static byte[] N_VEHICLES_Models_Values = new byte[] { 1, 3 };
        public static string[] N_SCENERY_Models = new string[] { "Tree 1", "Tree 2", "Tree 3", "Tree 4", "Tree 5", "Tree 6", "Plant 1", "Plant 2", "Stone Head", "Fire", "Wood Pile", "Rock" };
        public static byte[] N_SCENERY_Models_Values = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 13 };
        public static string[] N_GENERAL_Models = new string[] { "Light", "Discovery", "Trigger" };
        public static byte[] N_GENERAL_Models_Values = new byte[] { 1, GENERAL_DISCOVERY, GENERAL_TRIGGER };
        public static string[] N_EFFECT_Models = new string[] { "Simple Blast", "Lightning", "Earthquake", "Flatten", "Volcano", "Swamp", "Land Bridge" };
        public static byte[] N_EFFECT_Models_Values = new byte[] { 1, 23, 38, 39, 40, 41, EFFECT_LANDBRIDGE };
        public static string[] N_SPELLS_Models = new string[] { "Blast", "Lightning", "Tornado", "Swarm", "Invisibility", "Hypnotise", "Firestorm", "Ghost Army", "Erode", "Swamp", "Land Bridge", "Angel of Death", "Earthquake", "Flatten", "Volcano", "Armageddon", "Magic Shield", "Bloodlust", "Teleport" };
        /// <summary>
        /// Spell values skip 17, so index 15, Armageddon, has value 18; names and values must stay
        /// aligned.
        /// </summary>
        public static byte[] N_SPELLS_Models_Values = new byte[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 18, 19, 20, 21 };
        public static string[] N_TEAMS = new string[] { "Blue", "Red", "Yellow", "Green", "Neutral" };
        /// <summary>
        /// Neutral is stored as 255, not 4, so tribes are looked up by value rather than by index.
        /// </summary>
        public static byte[] N_TEAMS_VALUES = new byte[] { 0, 1, 2, 3, 255 };
        public static string[] N_DIRECTIONS = new string[] { "North", "North East", "East", "South East", "South", "South West", "West", "North West" };
        /// <summary>
        /// Each step of 32 is the next of eight directions across the byte's 256 values.
        /// </summary>
        public static byte[] N_DIRECTIONS_VALUES = new byte[] { 0, 32, 64, 96, 128, 160, 192, 224 };

        public static string[] D_Types = new string[] { "Building", "Mana", "Spell" };
        /// <summary>
        /// Discovery types as stored in byte 9; ChangeToDiscovery tells them apart by their
        /// position in this table.
        /// </summary>
        public static byte[] D_Types_Values = new byte[] { 2, 6, 11 };
        public static string[] D_Availabilities = new string[] { "Permanent", "Level only", "Once" };
        public static byte[] D_Availabilities_Values = new byte[] { 0, 1, 2 };
        public static string[] D_Buildings_Models = new string[] { "Hut", "Drum Tower", "Temple", "Spy Hut", "Warrior Hut", "Firewarrior Hut", "Boat Hut", "Balloon Hut" };
        public static byte[] D_Buildings_Models_Values = new byte[] { 1, 4, 5, 6, 7, 8, 13, 15 };
        /// <summary>
        /// The same arrays as the placed-spell tables, not copies, so changing one changes both.
        /// </summary>
        public static string[] D_Spells_Models = N_SPELLS_Models;
        public static byte[] D_Spells_Models_Values = N_SPELLS_Models_Values;
        /// <summary>
        /// The model byte a mana discovery gets, since mana has no model to choose.
        /// </summary>
        public static byte D_Mana_Model_Value = 0;
        #endregion

        /// <summary>
        /// All of the object's stored state. It starts all zero, which isEmpty reads as a free
        /// slot.
        /// </summary>
        private byte[] record = new byte[RecordSize];
        /// <summary>
        /// Kept apart from the record so that selection never reaches the saved bytes.
        /// </summary>
        private bool selected;

        public byte[] exportObjAsByteArray()
        {
            // Returns a copy, so writing into the returned array does not change the object.
            return (byte[])record.Clone();
        }

        /// <summary>
        /// Only the array's own bounds apply: an index outside 0..54 throws.
        /// </summary>
        public void setByte(int i, byte b)
        {
            record[i] = b;
        }

        public cPop3Obj Clone()
        {
            // Deep copy of the record and the selection, so edits to one object leave the other
            // unchanged.
            cPop3Obj copy = new cPop3Obj();
            copy.record = (byte[])record.Clone();
            copy.selected = selected;
            return copy;
        }

        #region Record fields
        /// <summary>
        /// Model and group together decide the kind; see the Kinds region.
        /// </summary>
        public byte utype { get { return record[0]; } set { record[0] = value; } }
        public byte ugroup { get { return record[1]; } set { record[1] = value; } }
        public byte utribe { get { return record[2]; } set { record[2] = value; } }
        /// <summary>
        /// The doubled map coordinates. Bytes 3 and 5, the position within the cell, have no
        /// property and are kept as loaded.
        /// </summary>
        public byte ux { get { return record[4]; } set { record[4] = value; } }
        public byte uy { get { return record[6]; } set { record[6] = value; } }
        /// <summary>
        /// Holds the direction, or for a trigger its head type.
        /// </summary>
        public byte uangle { get { return record[7]; } set { record[7] = value; } }

        /// <summary>Selection in the editor; not stored</summary>
        public bool Selected { get { return selected; } set { selected = value; } }

        public bool isEmpty()
        {
            // Only the model byte decides: a record with model 0 counts as free whatever its other
            // bytes hold.
            return utype == 0;
        }

        public void delObj()
        {
            // Zeroes every byte, model included, so the slot becomes free and its group, tribe and
            // position are lost as well.
            record = new byte[RecordSize];
            selected = false;
        }
        #endregion

        #region Kinds
        public bool IsDiscovery() { return ugroup == GROUP_GENERAL && utype == GENERAL_DISCOVERY; }
        public bool IsTrigger() { return ugroup == GROUP_GENERAL && utype == GENERAL_TRIGGER; }
        public bool IsEffect() { return ugroup == GROUP_EFFECTS; }
        public bool IsEffectLandBridge() { return IsEffect() && utype == EFFECT_LANDBRIDGE; }
        /// <summary>
        /// Excludes empty slots and the three special kinds; any other group and model, even one
        /// missing from the tables, counts as normal.
        /// </summary>
        public bool IsNormalObject() { return !isEmpty() && !IsDiscovery() && !IsTrigger() && !IsEffect(); }

        private void ClearData()
        {
            // Clears bytes 9..54, which is 46 bytes; position, tribe, direction and byte 8 stay.
            Array.Clear(record, DataStart, RecordSize - DataStart);
        }

        public void ChangeToNormalObject()
        {
            // Only the kind data is cleared. Group and model are left as they are, so the object
            // keeps testing as the same kind until the caller changes them.
            ClearData();
        }

        public void ChangeToDiscovery(byte type)
        {
            ClearData();
            ugroup = GROUP_GENERAL;
            utype = GENERAL_DISCOVERY;
            D_DiscoveryType = type;
            // Mana (type 6) gets availability Once and the mana model byte. Building (2) gets the
            // first building, Hut, and any other type value takes the spell branch with the first
            // spell, Blast.
            if (type == D_Types_Values[1])
            {
                D_Availability = D_Availabilities_Values[2];
                D_Model = D_Mana_Model_Value;
            }
            else
            {
                D_Model = type == D_Types_Values[0] ? D_Buildings_Models_Values[0] : D_Spells_Models_Values[0];
            }
        }

        public void ChangeToTrigger()
        {
            ClearData();
            ugroup = GROUP_GENERAL;
            utype = GENERAL_TRIGGER;
            // A new trigger fires once; every other trigger byte is zero, including all ten links,
            // which means no links.
            T_setNumOccurrences(1);
        }
        #endregion

        #region Discovery
        public byte D_DiscoveryType { get { return record[9]; } set { record[9] = value; } }
        public byte D_Availability { get { return record[11]; } set { record[11] = value; } }
        public byte D_Model { get { return record[12]; } set { record[12] = value; } }
        /// <summary>
        /// Bytes 13..16 as an Int32 in BitConverter's machine byte order. The setter casts the long
        /// down, so 2147483648 is stored as -2147483648.
        /// </summary>
        public long D_Mana_Mana { get { return BitConverter.ToInt32(record, 13); } set { BitConverter.GetBytes((Int32)value).CopyTo(record, 13); } }
        #endregion

        #region Trigger
        /// <summary>
        /// Discovery, trigger and land bridge fields share bytes from 9 on; which meaning applies
        /// depends on IsDiscovery, IsTrigger or IsEffectLandBridge.
        /// </summary>
        public byte T_CellRadius { get { return record[9]; } set { record[9] = value; } }
        public byte T_StartInactive { get { return record[10]; } set { record[10] = value; } }
        public byte T_InactiveTime { get { return record[11]; } set { record[11] = value; } }
        /// <summary>
        /// Any non-zero byte reads as true; the setter stores 1 or 0.
        /// </summary>
        public bool T_CreatePlayerOwned { get { return record[12] != 0; } set { record[12] = (byte)(value ? 1 : 0); } }
        public byte T_getNumOccurrences() { return record[13]; }
        public void T_setNumOccurrences(byte n) { record[13] = n; }
        public byte T_GetNumWorshippers() { return record[14]; }
        public void T_SetNumWorshippers(byte n) { record[14] = n; }
        /// <summary>
        /// Bytes 15..16 as a UInt16 in BitConverter's machine byte order.
        /// </summary>
        public UInt16 T_GetWorshipTime() { return BitConverter.ToUInt16(record, 15); }
        public void T_SetWorshipTime(UInt16 t) { BitConverter.GetBytes(t).CopyTo(record, 15); }

        /// <summary>Link i (0..9): a one-based object number, 0 for none</summary>
        public UInt16 GetIDX(int i) { return BitConverter.ToUInt16(record, 17 + i * 2); }
        /// <summary>
        /// Link i is the two bytes at 17 + 2 * i, so link 9 ends at byte 36. cMapManager's
        /// SortObjects and FixTriggers rewrite these values when objects move.
        /// </summary>
        public void SetIDX(int i, UInt16 link) { BitConverter.GetBytes(link).CopyTo(record, 17 + i * 2); }
        #endregion

        #region Land bridge
        public byte E_LB_X { get { return record[9]; } set { record[9] = value; } }
        /// <summary>
        /// The target, in doubled map coordinates like ux and uy.
        /// </summary>
        public byte E_LB_Y { get { return record[10]; } set { record[10] = value; } }
        #endregion

        #region Names and colours
        /// <summary>The model tables of the groups, in N_GROUPS_Models_Values order</summary>
        private static readonly string[][] GroupModelNames = { N_PERSONS_Models, N_BUILDINGS_Models, N_CREATURE_Models, N_VEHICLES_Models, N_SCENERY_Models, N_GENERAL_Models, N_EFFECT_Models, N_SPELLS_Models };
        /// <summary>
        /// Must list the groups in the same order as GroupModelNames, so that index g picks a
        /// matching name table and value table.
        /// </summary>
        private static readonly byte[][] GroupModelValues = { N_PERSONS_Models_Values, N_BUILDINGS_Models_Values, N_CREATURE_Models_Values, N_VEHICLES_Models_Values, N_SCENERY_Models_Values, N_GENERAL_Models_Values, N_EFFECT_Models_Values, N_SPELLS_Models_Values };

        /// <summary>The object's name in its group's table, or group:model when it has none</summary>
        public string ident()
        {
            if (isEmpty()) return "Empty";
            // Finds the group's index, then the model's index in that group's values. Group 2 with
            // model 13 gives index 1, then index 8, which is "Boat Hut".
            int g = Array.IndexOf(N_GROUPS_Models_Values, ugroup);
            if (g >= 0)
            {
                int m = Array.IndexOf(GroupModelValues[g], utype);
                if (m >= 0) return GroupModelNames[g][m];
            }
            // An unknown group or model falls back to numbers, e.g. "9:4".
            return ugroup + ":" + utype;
        }

        public string TribeString
        {
            get
            {
                int t = Array.IndexOf(N_TEAMS_VALUES, utribe);
                // Tribes missing from the table show their number, e.g. "Tribe 7".
                return t >= 0 ? N_TEAMS[t] : "Tribe " + utribe;
            }
        }

        public Color TribeColour
        {
            get
            {
                switch (utribe)
                {
                    case 0: return Color.Blue;
                    case 1: return Color.Red;
                    case 2: return Color.Yellow;
                    // Green shows as Lime; neutral 255 and any other value show as White.
                    case 3: return Color.Lime;
                    default: return Color.White;
                }
            }
        }

        public Color TribeColourFLASH
        {
            // A very light tint of TribeColour, made by ControlPaint.
            get { return ControlPaint.LightLight(TribeColour); }
        }

        /// <summary>Text colour that reads on TribeColour</summary>
        public Color ForeColour
        {
            // Weighs red, green and blue by 299, 587 and 114, which sum to 1000, and picks black
            // above 128000, near the midpoint. Yellow gives 225930, so black; blue gives 29070, so
            // white.
            get { return TribeColour.R * 299 + TribeColour.G * 587 + TribeColour.B * 114 > 128000 ? Color.Black : Color.White; }
        }
        #endregion
    }
}

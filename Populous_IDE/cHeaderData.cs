/*
 * Holds the editable header settings of one level and 256 marker positions, exposing the settings
 * as categorized properties for a property grid. The settings are the name, player count,
 * landscape and object style, level flags, six pairwise alliances, three AI script numbers, spell
 * and building availability, and spell charging. Most properties pass straight through to a
 * private field or to a member of a Spells, Buildings, Alliances or Flags value; only Name,
 * Players and Landscape adjust what they are given. The constructor fills every Marker slot, which
 * Clone and GetSelectedMarker rely on because they read all 256 slots without a null check.
 */
using System;
using System.ComponentModel;


namespace Populous_IDE
{
	/// <summary>
	/// This class contains all editable header data for a level file
	/// </summary>
	public class cHeaderData
	{
        /// <summary>
        /// Clones this instance
        /// </summary>
        /// <returns></returns>
        public cHeaderData Clone()
        {
            // Fields are assigned one by one, so a field added to the class later keeps its
            // default in the copy unless a matching line is added here.
            cHeaderData Copy = new cHeaderData();

            Copy.LevelName = this.LevelName;
            Copy.AvailableSpells = this.AvailableSpells;
            Copy.AvailableBuildings = this.AvailableBuildings;
            Copy.SpellsNotCharging = this.SpellsNotCharging;
            Copy.NumPlayers = this.NumPlayers;
            Copy.RedScript = this.RedScript;
            Copy.YellowScript = this.YellowScript;
            Copy.GreenScript = this.GreenScript;
            Copy.Allies = this.Allies;
            Copy.LandScape = this.LandScape;
            Copy.TreeStyle = this.TreeStyle;
            Copy.LevelFlags = this.LevelFlags;

            // Each copy gets 256 new Marker objects carrying only x and y, so edits to the copy's
            // markers never reach this instance; any other marker state, such as Selected, is
            // whatever a new Marker starts with.
            for (int i = 0; i < 256; i++)
            {
                Copy.Markers[i] = new Marker();
                Copy.Markers[i].x = this.Markers[i].x;
                Copy.Markers[i].y = this.Markers[i].y;
            }

            return Copy;
        }

        #region Variables
		/// <summary>
		/// Backing store for Name; the Name setter keeps it to at most 32 characters, while Clone
		/// copies it directly from another header.
		/// </summary>
		private string LevelName = "";
		/// <summary>
		/// Availability of each spell, read and written by the properties in the Spells category.
		/// </summary>
		private Spells AvailableSpells;
		/// <summary>
		/// Availability of each building type, read and written by the properties in the Buildings
		/// category.
		/// </summary>
		private Buildings AvailableBuildings;
		/// <summary>
		/// A second Spells value, separate from AvailableSpells, backing the Spells Charging
		/// properties, so a spell's charging setting can be changed without touching its
		/// availability.
		/// </summary>
		private Spells SpellsNotCharging;
		/// <summary>
		/// Starts at 2, the lowest count the Players setter will store.
		/// </summary>
		private byte NumPlayers = 2;
		/// <summary>
		/// The three script numbers start at 10 and their properties accept any byte.
		/// </summary>
		private byte RedScript = 10;
		private byte YellowScript = 10;
		private byte GreenScript = 10;
		/// <summary>
		/// Holds one flag per tribe pair, exposed through the six Alliances properties.
		/// </summary>
		private Alliances Allies;			
		/// <summary>
		/// Starts at 0; the Landscape setter keeps it at 36 or below.
		/// </summary>
		private byte LandScape;
		private ObjBank TreeStyle;
		/// <summary>
		/// Carries the God, Fog and NoGuestSpells members exposed in the General category.
		/// </summary>
		private Flags LevelFlags;

		
		/// <summary>
		/// Parallel arrays: the label at an index pairs with the byte at the same index, so the
		/// labels "1" to "6" pair with 2 to 7 and value 1 has no label.
		/// </summary>
		public static string[] H_ObjectStyles_Models = new string[] {"0","1","2","3","4","5","6"}; 
		public static byte[] H_ObjectStyles_Models_Values = new byte[] {0, 2, 3, 4, 5, 6, 7};
    
		/// <summary>
		/// Fixed 256 slots indexed by marker number; the same array object is returned by
		/// MarkerList and can also be reached directly through this public field.
		/// </summary>
		public Marker[] Markers = new Marker[256];
        #endregion

        #region New

        /// <summary>
        /// New instance of cHeaderData, must be used initially and will allocate memory for level marker positions
        /// </summary>
        public cHeaderData()
        {
            // Every slot gets a Marker up front so that any index from 0 to 255 can be
            // dereferenced by GetSelectedMarker, Clone and callers of GetMarker.
            for (int i = 0; i < 256; i++)
            {
                Markers[i] = new Marker();
            }
        }
        #endregion

        #region Marker Stuff

        /// <summary>
        /// Updates the instance to include a new marker.
        /// </summary>
        /// <param name="index">Marker index</param>
        /// <param name="x">Marker UberX</param>
        /// <param name="y">Marker UberY</param>
        public void LoadMarker(int index, byte x,byte y) 
        {
            // Indexes greater than 256 throw a plain Exception here; 256 itself and negative
            // indexes reach the array access, which throws IndexOutOfRangeException.
            if (index > 256)
                throw new Exception("Index out of range");

            if(Markers[index] == null)
                Markers[index] = new Marker();

            // The slot is always replaced by a fresh Marker, so the earlier object and any state
            // it held, such as Selected, are dropped, and references obtained earlier through
            // GetMarker no longer track this slot.
            Markers[index] = new Marker();
            Markers[index].x = x; Markers[index].y=y;
        }

        /// <summary>
        /// Gets a marker from the list
        /// </summary>
        /// <param name="index">Index of marker</param>
        /// <returns>Marker Interface for index</returns>
        public Marker GetMarker(int index)
        {
            if (index > 256)
                throw new Exception("Index out of range");
            // Returns the stored object itself, not a copy, so changing its x, y or Selected
            // changes this header directly.
            return Markers[index];
        }

        /// <summary>
        /// Gets the index of the current selected marker
        /// </summary>
        /// <returns>Index of first selected marker, -1 if no markers are selected</returns>
        public int GetSelectedMarker()
        {
            // Scans upward from 0 and returns on the first hit, so when several markers are
            // selected the lowest index wins, e.g. markers 3 and 7 selected gives 3.
            for (int i = 0; i < 256; i++)
            {
                if (Markers[i].Selected == true)
                    return i;
            }
            return -1;
        }

        #endregion

        #region Properties

        #region General

        #region Level Name

        /// <summary>
        /// The name of this level
        /// </summary>
		[Description("Level name, max length is 32")]
        [Category("General")]
		[System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get
            {
                // Returns the stored name, which is empty for a new header.
                return LevelName;
            }

            set
            {
                // A 40-character name keeps its first 32 characters and shorter names pass
                // unchanged; a null value throws when Length is read.
                string NameValue = value;
                if (NameValue.Length > 32)
                    NameValue = NameValue.Substring(0, 32);

                LevelName = NameValue;

            }
        }
        #endregion

        #region Players

        /// <summary>
        /// Num players allowed
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("General")]
        [Description("The number of tribes, valid numbers are 2, 3 and 4")]
        public byte Players
        {
            get
            {
                return NumPlayers;
            }

            set
            {
                // Out-of-range counts are clamped rather than rejected: 0 or 1 becomes 2, 7
                // becomes 4, and 3 stays 3, so values set through this property stay within 2 to
                // 4.
                byte Value = value;
                //Force Value to be within start and end
                if (Value < 2)
                    Value = 2;
                if (Value > 4)
                    Value = 4;

                NumPlayers = Value;
            }
        }

        #endregion

        #region Landscape

        /// <summary>
        /// Texture of landscape
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Description("Landscape style: valid values are 0 - 36")]
        [Category("General")]
        public byte Landscape
        {
            get
            {
                return LandScape;
            }

            set
            {
                // A byte cannot be negative, so only the upper bound is checked; 50 is stored as
                // 36, and 0 to 36 pass unchanged.
                byte Value = value;
                //Force Value to be within start and end
                if (Value > 36)
                    Value = 36;
                

                LandScape = Value;
            }
        }

        #endregion

        #region Object style

        /// <summary>
        /// The style of objects, ie the graphic representation
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("General")]
        [Description("Object style")]
        public ObjBank ObjectBank
        {
            get
            {
                return TreeStyle;
            }

            set
            {
                // Stored as given, with no range check, unlike the numeric General settings above.
                TreeStyle = value;
            }
        }

        #endregion

        #region God mode

        /// <summary>
        /// God spells
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("General")]
        [Description("God Mode: the ability to cast spells without limit to the range; the shaman is invulnerable and invisible")]
        public bool GodMode
        {
            get
            {
                // God, Fog and DisAllowGuestSpells all read and write members of the single
                // LevelFlags value, so they are kept and cloned together.
                return LevelFlags.God;
            }

            set
            {
                LevelFlags.God = value;
            }
        }

        #endregion

        #region Fog Of War

        /// <summary>
        /// Fog of war
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("General")]
        [Description("Fog of War: the land is blanketted in darkness until explored")]
        public bool FogMode
        {
            get
            {
                // Reads the Fog member of LevelFlags; it is independent of God and NoGuestSpells.
                return LevelFlags.Fog;
            }

            set
            {
                LevelFlags.Fog = value;
            }
        }

        #endregion

        #region Disallow Guest Spells

        /// <summary>
        /// Guest spells do not work
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("General")]
        [Description("Guest Spells are : Teleport, Armageddon and Bloodlust")]
        public bool DisAllowGuestSpells
        {
            get
            {
                // True here stops guest spells through the level flags; it does not clear
                // Teleport, Armageddon or Bloodlust in AvailableSpells, which are separate fields.
                return LevelFlags.NoGuestSpells;
            }

            set
            {
                LevelFlags.NoGuestSpells = value;
            }
        }

        #endregion

        #region Marker List

        /// <summary>
        /// List of markers
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("General")]
        [Description("The list of markers")]
        [Browsable(false)]
        public Marker[] MarkerList
        {
            get
            {
                // Although there is no setter, this returns the live Markers array, so callers can
                // still edit or replace its elements; Browsable(false) keeps it out of the
                // property grid.
                return Markers;
            }
            
        }

        #endregion

        #endregion

        #region Alliances

        #region Blue-Red

        /// <summary>
        /// BR ally
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("Alliances")]
        [Description("Allied = true, not allied = false")]
        public bool BlueRed
        {
            get
            {
                // Backed by the BR member of Allies; each of the six pairs among Blue, Red, Yellow
                // and Green has its own flag, and setting one pair changes no other.
                return Allies.BR;
            }

            set
            {
                Allies.BR = value;
            }
        }

        #endregion

        #region Blue-Yellow

        /// <summary>
        /// BY ally
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("Alliances")]
        [Description("Allied = true, not allied = false")]
        public bool BlueYellow
        {
            get
            {
                // Backed by the BY member of Allies, independent of the other five pair flags.
                return Allies.BY;
            }

            set
            {
                Allies.BY = value;
            }
        }

        #endregion

        #region Blue-Green

        /// <summary>
        /// BG ally
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("Alliances")]
        [Description("Allied = true, not allied = false")]
        public bool BlueGreen
        {
            get
            {
                // Backed by the BG member of Allies; changing it leaves the Red and Yellow pairs
                // untouched.
                return Allies.BG;
            }

            set
            {
                Allies.BG = value;
            }
        }

        #endregion

        #region Red-Green

        /// <summary>
        /// RG ally
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("Alliances")]
        [Description("Allied = true, not allied = false")]
        public bool RedGreen
        {
            get
            {
                // Backed by the RG member of Allies, a pair that involves no Blue flag.
                return Allies.RG;
            }

            set
            {
                Allies.RG = value;
            }
        }

        #endregion

        #region Red-Yellow

        /// <summary>
        /// RY ally
        /// </summary>
        [System.ComponentModel.DefaultValue("")]
        [Category("Alliances")]
        [Description("Allied = true, not allied = false")]
        public bool RedYellow
        {
            get
            {
                // Backed by the RY member of Allies; the property name lists Red first, and so
                // does the member name.
                return Allies.RY;
            }

            set
            {
                Allies.RY = value;
            }
        }

        #endregion

        #region Yellow-Green

        /// <summary>
        /// YG ally
        /// </summary>
        [DefaultValue("")]
        [Category("Alliances")]
        [Description("Allied = true, not allied = false")]
        public bool YellowGreen
        {
            get
            {
                // Backed by the YG member of Allies, the last of the six pair flags.
                return Allies.YG;
            }

            set
            {
                Allies.YG = value;
            }
        }

        #endregion

        #endregion

        #region AI

        #region Red AI

        /// <summary>
        /// Script number of CPU tribe Red
        /// </summary>
        [DefaultValue("")]
        [Category("AI")]
        [Description("Script number of Dakini (Red) Tribe (0 - 255)")]
        public byte RedAI
        {
            get
            {
                // No clamping is done: every byte from 0 to 255 is stored as given, and a new
                // header starts at 10.
                return RedScript;
            }

            set
            {
                RedScript = value;
            }
        }

        #endregion

        #region Yellow AI

        /// <summary>
        /// Script number of CPU tribe Yellow
        /// </summary>
        [Category("AI")]
        [DefaultValue("")]
        [Description("Script number of Chumara (Yellow) Tribe (0 - 255)")]
        public byte YellowAI
        {
            get
            {
                // Same pass-through rule as RedAI, writing YellowScript instead.
                return YellowScript;
            }

            set
            {
                YellowScript = value;
            }
        }


        #endregion

        #region Green AI

        /// <summary>
        /// Script number of CPU tribe Green
        /// </summary>
        [DefaultValue("")]
        [Category("AI")]
        [Description("Script number of Matak (Green) Tribe (0 - 255)")]
        public byte GreenAI
        {
            get
            {
                // Same pass-through rule as RedAI, writing GreenScript; Blue has no script
                // property here.
                return GreenScript;
            }

            set
            {
                GreenScript = value;
            }
        }


        #endregion

        #endregion

        #region Spells


        #region Blast

        /// <summary>
        /// Blast viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Blast
        {
            get
            {
                // Reads the Blast member of AvailableSpells; Blast_Charging lives in
                // SpellsNotCharging, so the two can be set independently.
                return AvailableSpells.Blast;
            }

            set
            {
                AvailableSpells.Blast = value;
            }
        }

        #endregion

        #region Lightning

        /// <summary>
        /// Lightning viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Lightning
        {
            get
            {
                // Lightning availability, stored in AvailableSpells with no check against any
                // other setting.
                return AvailableSpells.Lightning;
            }

            set
            {
                AvailableSpells.Lightning = value;
            }
        }

        #endregion

        #region Tornado

        /// <summary>
        /// Tornado viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Tornado
        {
            get
            {
                // Tornado availability; the setter writes straight through to AvailableSpells.
                return AvailableSpells.Tornado;
            }

            set
            {
                AvailableSpells.Tornado = value;
            }
        }

        #endregion

        #region Swarm

        /// <summary>
        /// Swarm viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Swarm
        {
            get
            {
                // Swarm availability, read from the same AvailableSpells value as every other
                // property in this category.
                return AvailableSpells.Swarm;
            }

            set
            {
                AvailableSpells.Swarm = value;
            }
        }

        #endregion

        #region Invisibility

        /// <summary>
        /// Invisibility viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Invisibility
        {
            get
            {
                // Invisibility availability; changing it does not alter Invisibility_Charging.
                return AvailableSpells.Invisibility;
            }

            set
            {
                AvailableSpells.Invisibility = value;
            }
        }

        #endregion

        #region Hypnotise

        /// <summary>
        /// Hypnotise viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Hypnotise
        {
            get
            {
                // Hypnotise availability, passed straight through to AvailableSpells.Hypnotise.
                return AvailableSpells.Hypnotise;
            }

            set
            {
                AvailableSpells.Hypnotise = value;
            }
        }

        #endregion

        #region Firestorm

        /// <summary>
        /// Firestorm viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Firestorm
        {
            get
            {
                // Firestorm availability, with no dependency on which buildings are enabled.
                return AvailableSpells.Firestorm;
            }

            set
            {
                AvailableSpells.Firestorm = value;
            }
        }

        #endregion

        #region Ghost Army

        /// <summary>
        /// Ghost army viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool GhostArmy
        {
            get
            {
                // GhostArmy availability, stored in AvailableSpells alongside the other spell
                // flags.
                return AvailableSpells.GhostArmy;
            }

            set
            {
                AvailableSpells.GhostArmy = value;
            }
        }

        #endregion

        #region Erode

        /// <summary>
        /// Erode viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Erode
        {
            get
            {
                // Erode availability; reads and writes one member of AvailableSpells and nothing
                // else.
                return AvailableSpells.Erode;
            }

            set
            {
                AvailableSpells.Erode = value;
            }
        }

        #endregion

        #region Swamp

        /// <summary>
        /// Swamp viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Swamp
        {
            get
            {
                // Swamp availability, written through to AvailableSpells without validation.
                return AvailableSpells.Swamp;
            }

            set
            {
                AvailableSpells.Swamp = value;
            }
        }

        #endregion

        #region Landbridge

        /// <summary>
        /// Landbridge viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Landbridge
        {
            get
            {
                // Landbridge availability; independent of its charging flag in SpellsNotCharging.
                return AvailableSpells.Landbridge;
            }

            set
            {
                AvailableSpells.Landbridge = value;
            }
        }

        #endregion

        #region Angel Of Death

        /// <summary>
        /// AngelOfDeath viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool AngelOfDeath
        {
            get
            {
                // AngelOfDeath availability, a direct pass-through to AvailableSpells.
                return AvailableSpells.AngelOfDeath;
            }

            set
            {
                AvailableSpells.AngelOfDeath = value;
            }
        }

        #endregion

        #region Earthquake

        /// <summary>
        /// Earthquake viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Earthquake
        {
            get
            {
                // Earthquake availability, stored in AvailableSpells with no side effects.
                return AvailableSpells.Earthquake;
            }

            set
            {
                AvailableSpells.Earthquake = value;
            }
        }

        #endregion

        #region Flatten

        /// <summary>
        /// Flatten viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Flatten
        {
            get
            {
                // Flatten availability; the setter only changes this one member of
                // AvailableSpells.
                return AvailableSpells.Flatten;
            }

            set
            {
                AvailableSpells.Flatten = value;
            }
        }

        #endregion

        #region Volcano

        /// <summary>
        /// Volcano viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Volcano
        {
            get
            {
                // Volcano availability, passed straight to AvailableSpells.Volcano.
                return AvailableSpells.Volcano;
            }

            set
            {
                AvailableSpells.Volcano = value;
            }
        }

        #endregion

        #region Convert

        /// <summary>
        /// Convert viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Convert
        {
            get
            {
                // Inside this class the name Convert now refers to this property, so any call to
                // the System.Convert class here has to be written with its full name.
                return AvailableSpells.Convert;
            }

            set
            {
                AvailableSpells.Convert = value;
            }
        }

        #endregion

        #region Armageddon

        /// <summary>
        /// Armageddon viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Armageddon
        {
            get
            {
                // Armageddon availability; DisAllowGuestSpells is stored elsewhere and does not
                // change this value.
                return AvailableSpells.Armageddon;
            }

            set
            {
                AvailableSpells.Armageddon = value;
            }
        }

        #endregion

        #region Magic Shield

        /// <summary>
        /// MagicShield viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool MagicShield
        {
            get
            {
                // MagicShield availability, stored in AvailableSpells without checks.
                return AvailableSpells.MagicShield;
            }

            set
            {
                AvailableSpells.MagicShield = value;
            }
        }

        #endregion

        #region Bloodlust

        /// <summary>
        /// Bloodlust viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Bloodlust
        {
            get
            {
                // Bloodlust availability; like Armageddon and Teleport it is kept apart from the
                // guest-spell flag in LevelFlags.
                return AvailableSpells.Bloodlust;
            }

            set
            {
                AvailableSpells.Bloodlust = value;
            }
        }

        #endregion

        #region Teleport

        /// <summary>
        /// Teleport viability
        /// </summary>
        [DefaultValue("")]
        [Category("Spells")]
        [Description("Enabled = true, disabled = false")]
        public bool Teleport
        {
            get
            {
                // Teleport availability, the last member of AvailableSpells exposed here.
                return AvailableSpells.Teleport;
            }

            set
            {
                AvailableSpells.Teleport = value;
            } 
        }
        
        #endregion

        #endregion

        #region Buildings


        #region Hut

        /// <summary>
        /// Viability for hut
        /// </summary>
        [DefaultValue("")]
        [Category("Buildings")]
        [Description("Enabled = true, disabled = false")]
        public bool Hut
        {
            get
            {
                // Reads the Hut member of AvailableBuildings; every Buildings property passes
                // straight through in the same way.
                return AvailableBuildings.Hut;
            }

            set
            {
                AvailableBuildings.Hut = value;
            }
        }

        #endregion

        #region Tower

        /// <summary>
        /// Viability for Tower
        /// </summary>
        [DefaultValue("")]
        [Category("Buildings")]
        [Description("Enabled = true, disabled = false")]
        public bool Tower
        {
            get
            {
                // Tower availability, written directly to AvailableBuildings.
                return AvailableBuildings.Tower;
            }

            set
            {
                AvailableBuildings.Tower = value;
            }
        }

        #endregion

        #region Spy Hut

        /// <summary>
        /// Viability for Spy Hut
        /// </summary>
        [DefaultValue("")]
        [Category("Buildings")]
        [Description("Enabled = true, disabled = false")]
        public bool SpyHut
        {
            get
            {
                // SpyHut availability, stored with no dependency on spells or alliances.
                return AvailableBuildings.SpyHut;
            }

            set
            {
                AvailableBuildings.SpyHut = value;
            }
        }

        #endregion

        #region Warrior Hut

        /// <summary>
        /// Viability for Warrior
        /// </summary>
        [DefaultValue("")]
        [Category("Buildings")]
        [Description("Enabled = true, disabled = false")]
        public bool WarriorHut
        {
            get
            {
                // WarriorHut availability; the setter changes only this member of
                // AvailableBuildings.
                return AvailableBuildings.WarriorHut;
            }

            set
            {
                AvailableBuildings.WarriorHut = value;
            }
        }

        #endregion

        #region Firewarrior Hut

        /// <summary>
        /// Viability for Firewarrior
        /// </summary>
        [DefaultValue("")]
        [Category("Buildings")]
        [Description("Enabled = true, disabled = false")]
        public bool FirewarriorHut
        {
            get
            {
                // FirewarriorHut availability, passed through to AvailableBuildings unchanged.
                return AvailableBuildings.FirewarriorHut;
            }

            set
            {
                AvailableBuildings.FirewarriorHut = value;
            }
        }

        #endregion

        #region Boat Hut

        /// <summary>
        /// Viability for Boat
        /// </summary>
        [DefaultValue("")]
        [Category("Buildings")]
        [Description("Enabled = true, disabled = false")]
        public bool BoatHut
        {
            get
            {
                // BoatHut availability, with no link to the landscape or player count.
                return AvailableBuildings.BoatHut;
            }

            set
            {
                AvailableBuildings.BoatHut = value;
            }
        }

        #endregion

        #region Balloon Hut

        /// <summary>
        /// Viability for Balloon
        /// </summary>
        [DefaultValue("")]
        [Category("Buildings")]
        [Description("Enabled = true, disabled = false")]
        public bool BalloonHut
        {
            get
            {
                // BalloonHut availability, written straight to AvailableBuildings.BalloonHut.
                return AvailableBuildings.BalloonHut;
            }

            set
            {
                AvailableBuildings.BalloonHut = value;
            }
        }

        #endregion

        #region Temple

        /// <summary>
        /// Viability for Temple
        /// </summary>
        [Category("Buildings")]
        [DefaultValue("")]
        [Description("Enabled = true, disabled = false")]
        public bool Temple
        {
            get
            {
                // Temple availability, the last building exposed; Clone carries all of these over
                // by assigning AvailableBuildings as a whole.
                return AvailableBuildings.Temple;
            }

            set
            {
                AvailableBuildings.Temple = value;
            }
        }

        #endregion

        #endregion

        #region Charging Magic


        #region Blast

        /// <summary>
        /// Blast pre-charging
        /// </summary>
       [Description("Not charging = true, charging = false")]
       [Category("Spells Charging")]
       [DefaultValue("")]
        public bool Blast_Charging
        {
            get
            {
                // Reads the Blast member of SpellsNotCharging, not AvailableSpells, so the name's
                // "Charging" suffix maps to the not-charging value.
                return SpellsNotCharging.Blast;
            }

            set
            {
                SpellsNotCharging.Blast = value;
            }
        }

        #endregion

        #region Lightning

        /// <summary>
        /// Lightning pre-charging
        /// </summary>
        
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Lightning_Charging
        {
            get
            {
                // Lightning member of SpellsNotCharging; independent of whether Lightning is
                // available.
                return SpellsNotCharging.Lightning;
            }

            set
            {
                SpellsNotCharging.Lightning = value;
            }
        }

        #endregion

        #region Tornado

        /// <summary>
        /// Tornado pre-charging
        /// </summary>
        
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Tornado_Charging
        {
            get
            {
                // Tornado member of SpellsNotCharging, written through without checks.
                return SpellsNotCharging.Tornado;
            }

            set
            {
                SpellsNotCharging.Tornado = value;
            }
        }

        #endregion

        #region Swarm

        /// <summary>
        /// Swarm pre-charging
        /// </summary>
        [Description("Not charging = true, charging = false")]
        [DefaultValue("")]
        [Category("Spells Charging")]
        public bool Swarm_Charging
        {
            get
            {
                // Swarm member of SpellsNotCharging; setting it leaves AvailableSpells.Swarm as it
                // was.
                return SpellsNotCharging.Swarm;
            }

            set
            {
                SpellsNotCharging.Swarm = value;
            }
        }

        #endregion

        #region Invisibility

        /// <summary>
        /// Invisibility pre-charging
        /// </summary>
        [Description("Not charging = true, charging = false")]
        [DefaultValue("")]
        [Category("Spells Charging")]
        public bool Invisibility_Charging
        {
            get
            {
                // Invisibility member of SpellsNotCharging, stored as given.
                return SpellsNotCharging.Invisibility;
            }

            set
            {
                SpellsNotCharging.Invisibility = value;
            }
        }

        #endregion

        #region Hypnotise

        /// <summary>
        /// Hypnotise pre-charging
        /// </summary>
        
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Hypnotise_Charging
        {
            get
            {
                // Hypnotise member of SpellsNotCharging, a direct pass-through.
                return SpellsNotCharging.Hypnotise;
            }

            set
            {
                SpellsNotCharging.Hypnotise = value;
            }
        }

        #endregion

        #region Firestorm

        /// <summary>
        /// Firestorm pre-charging
        /// </summary>
        
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Firestorm_Charging
        {
            get
            {
                // Firestorm member of SpellsNotCharging; no link to Firestorm availability.
                return SpellsNotCharging.Firestorm;
            }

            set
            {
                SpellsNotCharging.Firestorm = value;
            }
        }

        #endregion

        #region Ghost Army

        /// <summary>
        /// GhostArmy pre-charging
        /// </summary>
        [Description("Not charging = true, charging = false")]
        [DefaultValue("")]
        [Category("Spells Charging")]
        public bool GhostArmy_Charging
        {
            get
            {
                // GhostArmy member of SpellsNotCharging, written straight through.
                return SpellsNotCharging.GhostArmy;
            }

            set
            {
                SpellsNotCharging.GhostArmy = value;
            }
        }

        #endregion

        #region Erode

        /// <summary>
        /// Erode pre-charging
        /// </summary>
        [Description("Not charging = true, charging = false")]
        [DefaultValue("")]
        [Category("Spells Charging")]
        public bool Erode_Charging
        {
            get
            {
                // Erode member of SpellsNotCharging, stored without validation.
                return SpellsNotCharging.Erode;
            }

            set
            {
                SpellsNotCharging.Erode = value;
            }
        }

        #endregion

        #region Swamp

        /// <summary>
        /// Swamp pre-charging
        /// </summary>
        [Description("Not charging = true, charging = false")]
        [DefaultValue("")]
        [Category("Spells Charging")]
        public bool Swamp_Charging
        {
            get
            {
                // Swamp member of SpellsNotCharging; the availability flag is untouched.
                return SpellsNotCharging.Swamp;
            }

            set
            {
                SpellsNotCharging.Swamp = value;
            }
        }

        #endregion

        #region Landbridge

        /// <summary>
        /// Landbridge pre-charging
        /// </summary>
       
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Landbridge_Charging
        {
            get
            {
                // Landbridge member of SpellsNotCharging, passed through unchanged.
                return SpellsNotCharging.Landbridge;
            }

            set
            {
                SpellsNotCharging.Landbridge = value;
            }
        }

        #endregion

        #region Angel Of Death

        /// <summary>
        /// AngelOfDeath pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool AngelOfDeath_Charging
        {
            get
            {
                // AngelOfDeath member of SpellsNotCharging, stored as given.
                return SpellsNotCharging.AngelOfDeath;
            }

            set
            {
                SpellsNotCharging.AngelOfDeath = value;
            }
        }

        #endregion

        #region Earthquake

        /// <summary>
        /// Earthquake pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Earthquake_Charging
        {
            get
            {
                // Earthquake member of SpellsNotCharging; reads and writes only this member.
                return SpellsNotCharging.Earthquake;
            }

            set
            {
                SpellsNotCharging.Earthquake = value;
            }
        }

        #endregion

        #region Flatten

        /// <summary>
        /// Flatten pre-charging
        /// </summary>
        [Description("Not charging = true, charging = false")]
        [DefaultValue("")]
        [Category("Spells Charging")]
        public bool Flatten_Charging
        {
            get
            {
                // Flatten member of SpellsNotCharging, written directly.
                return SpellsNotCharging.Flatten;
            }

            set
            {
                SpellsNotCharging.Flatten = value;
            }
        }

        #endregion

        #region Volcano

        /// <summary>
        /// Volcano pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Volcano_Charging
        {
            get
            {
                // Volcano member of SpellsNotCharging, with no side effects.
                return SpellsNotCharging.Volcano;
            }

            set
            {
                SpellsNotCharging.Volcano = value;
            }
        }

        #endregion

        #region Convert

        /// <summary>
        /// Convert pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Convert_Charging
        {
            get
            {
                // Convert member of SpellsNotCharging; the property is named Convert_Charging, so
                // it does not shadow System.Convert.
                return SpellsNotCharging.Convert;
            }

            set
            {
                SpellsNotCharging.Convert = value;
            }
        }

        #endregion

        #region Armageddon

        /// <summary>
        /// Armageddon pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Armageddon_Charging
        {
            get
            {
                // Armageddon member of SpellsNotCharging, unaffected by DisAllowGuestSpells.
                return SpellsNotCharging.Armageddon;
            }

            set
            {
                SpellsNotCharging.Armageddon = value;
            }
        }

        #endregion

        #region Magic Shield

        /// <summary>
        /// MagicShield pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool MagicShield_Charging
        {
            get
            {
                // MagicShield member of SpellsNotCharging, passed straight through.
                return SpellsNotCharging.MagicShield;
            }

            set
            {
                SpellsNotCharging.MagicShield = value;
            }
        }

        #endregion

        #region Bloodlust

        /// <summary>
        /// Bloodlust pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Bloodlust_Charging
        {
            get
            {
                // Bloodlust member of SpellsNotCharging, stored as given.
                return SpellsNotCharging.Bloodlust;
            }

            set
            {
                SpellsNotCharging.Bloodlust = value;
            }
        }

        #endregion

        #region Teleport

        /// <summary>
        /// Teleport pre-charging
        /// </summary>
        [DefaultValue("")]
        [Category("Spells Charging")]
        [Description("Not charging = true, charging = false")]
        public bool Teleport_Charging
        {
            get
            {
                // Teleport member of SpellsNotCharging, the last charging flag; Clone copies all
                // of them by assigning SpellsNotCharging as a whole.
                return SpellsNotCharging.Teleport;
            }

            set
            {
                SpellsNotCharging.Teleport = value;
            } 
        }
        #endregion

        #endregion

        #endregion
	}
}

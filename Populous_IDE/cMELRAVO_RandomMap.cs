using System;
using System.Collections.Generic;


namespace Populous_IDE
{
    /// <summary>
    /// Generates random maps into a private cMapManager, with 2 to 4 players and tribes kept apart
    /// by distance rules.
    /// </summary>
    public class cMELRAVO_RandomMap
    {
        //PUBLIC
        #region PUBLIC
        //public constants
        public const int MaxWilds = 200;
        public const int MinWilds = 20;
        public const int MaxPlayers = 4;
        public const int MinPlayers = 2;
        public const double MaxTrig = 2 * Math.PI;
        public const double MinTrig = -2 * Math.PI;
        public const int MaxTribePlaceAttempts = 1000;

        //map distances
        public const int alliesMaxDist = 20;
        /// <summary>
        /// This works out as 20 + 2 * 20 = 60.
        /// </summary>
        public const int enemiesMinDist = 20 + (2 * alliesMaxDist);
        public const int minDist = 40; //from the centre of tribe to the centre of another

        //Island FFA distances
        public const int IslandFFA_IslandMinDist = 30;
        public const int IslandFFA_IslandMaxDist = 70;

        //functions
        public cMapManager GetMap
        {
            get
            {
                // A clone is returned, so callers cannot change the generator's own map.
                return Map.Clone();
            }
        }

        public cMELRAVO_RandomMap()
        {
            System.Random r = new Random();
            // Random.Next has an exclusive upper bound, so this picks 2 to 4 players.
            Initialise(r.Next(), r.Next(MinPlayers, MaxPlayers + 1), new cMELRAVO_RandomMap_Attributes());
        }

        public cMELRAVO_RandomMap(int seed, int players, cMELRAVO_RandomMap_Attributes MapAttributes)
        {
            Initialise(seed, players, MapAttributes);
        }

        /// <summary>
        /// Clamps players to 2..4, then creates a fresh map and editors that share the map's land
        /// and object arrays by ref.
        /// </summary>
        private void Initialise(int seed, int players, cMELRAVO_RandomMap_Attributes _MapAttributes)
        {
            //Ok, lets just make sure this is in bounds..
            if (players > MaxPlayers)
                players = MaxPlayers;
            else if (players < MinPlayers)
                players = MinPlayers;

            Seed = seed;
            Players = players;

            //Initialise all the classes, and variables
            Map = new cMapManager();
            LandEditor = new cLandEditing(ref Map.LandData, ref Map.objs);
            ObjectEditor = new cObjEditing(ref Map.LandData, ref Map.objs);


            //the place where you store information on each player
            Tribes = new cMELRAVO_RandomMap_PlayerInfo[players];
            for (int i = 0; i < players; i++) //intialise all of them
            {
                Tribes[i] = new cMELRAVO_RandomMap_PlayerInfo();
            }

            //Sort out the map attributes
            MapAttributes = _MapAttributes;
        }

        public void GenerateNew()
        {
            System.Random r = new Random();
            GenerateNew(r.Next(), r.Next(MinPlayers, MaxPlayers + 1), new cMELRAVO_RandomMap_Attributes());
        }

        public void GenerateNew(int seed, int players, cMELRAVO_RandomMap_Attributes MapAttributes)
        {
            Initialise(seed, players, MapAttributes);
            Generate();
        }

        public void Generate() //Important function which actually generates the map
        {
            // The Random is seeded from Seed, so the sequence drawn here repeats for the same
            // seed.
            System.Random r = new Random(Seed);
            int seed = Seed % 5;
            int tries = 0;

            //Place the tribes on the map
            for (int i = 0; i < Players; i++) //for each player
            {
                distanceModifier = 0;
                while (!(PlaceTribe(i)))
                {
                    tries++;
                    // Every 1000 failed attempts, the minimum distance between tribes is lowered
                    // by 1.
                    if (tries >= MaxTribePlaceAttempts) //don't want an endless loop
                    {
                        distanceModifier++;
                        tries = 0;
                    }
                }
            }

            // These draws only advance r, so that the later draws shift with them.
            r.Next(seed + MinWilds, MaxWilds);
            r.Next(seed + MinWilds, MaxWilds);

            int i2 = 0, i3 = 0;
            int maxtimes = 500;
            int div = 1;



            switch (seed)
            {
                case 0:
                    switch (MapAttributes.MapType)
                    {
                        case cMELRAVO_RandomMap_Landtype.Islands:

                            div = 10;
                            while (maxtimes > 0)
                            {
                                // Seed % MaxTrig stays within 0 to 2π for positive seeds, so the
                                // sine is in -1..1 and the lower bound becomes 0 or -1.
                                double d = Math.Sin(Seed % MaxTrig);
                                i2 = r.Next((int)(d), 127);
                                i3 = (int)((i2 * MaxTrig) % 128);
                                isBetweenXandZDistanceFromAnyPlayer(i2, i3, IslandFFA_IslandMinDist, IslandFFA_IslandMaxDist);
                                maxtimes--;
                            }

                            break;
                        case cMELRAVO_RandomMap_Landtype.Mountainous:
                            div = 50;

                            break;
                        case cMELRAVO_RandomMap_Landtype.Plains:

                            div = 20;

                            break;
                        case cMELRAVO_RandomMap_Landtype.Geometric:

                            div = enemiesMinDist;

                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

            //done.
        }

        /// <summary>
        /// Returns true once the tribe is placed, and false when this attempt fails. Any exception
        /// also gives false.
        /// </summary>
        public bool PlaceTribe(int tribe)
        {
            //init
            try
            {
                bool ok = true; //no placed tribe is too close yet
                cMELRAVO_RandomMap_PlayerInfo pi = Tribes[tribe];
                if (pi.isPlaced)
                {
                    return true; //in case this function is called repeatedly.
                    //if this isn't here, all players will be placed in the same spot.
                }
                // Adding the current millisecond makes repeated attempts with the same Seed pick
                // different spots.
                System.Random r = new Random((Seed % 128) + System.DateTime.Now.Millisecond);
                int x = r.Next(0, 127);
                int y = r.Next(0, 127);
                int i;


                //Is there anywhere where there isn't a landmass (in other words, where there's water, and we can't place a tribe?
                while (true)
                {
                    if (MapAttributes.IsFFA)
                    {
                        for (i = 0; i < Players; i++)
                        {
                            if (Tribes[i].isPlaced)
                            {
                                // Any placed tribe closer than the limit refuses the spot; the limit is
                                // minDist reduced by distanceModifier.
                                if (cPlayerDistance.getDistance(x, y, Tribes[i].x, Tribes[i].y) >= minDist - distanceModifier) //wanna keep tribes away from each other...
                                {
                                }
                                else
                                {
                                    ok = false;
                                }
                            }
                        }
                        if (ok)
                        {
                            // Returns early when all 2000 object slots are in use.
                            int element = GetFreeUnit();

                            if (element < 0)
                            {
                                Console.Write(string.Format("There was an error, tribe {0} was not placed!", tribe));
                                return false; //no free objects! if the program ever gets to this point...
                            }

                            //place the unit down
                            if (PlaceObject((byte)tribe, 7, 1, (byte)x, (byte)y))
                            {
                                pi.num_wilds++;
                                pi.isPlaced = true;
                                pi.x = x;
                                pi.y = y;
                            }
                            else
                                pi.isPlaced = false;
                            //(and add any missing info...)
                            if (PlaceObject((byte)tribe, 1, 1, (byte)mv(x, -1), (byte)y))
                                pi.num_wilds++;
                            if (PlaceObject((byte)tribe, 1, 1, (byte)x, (byte)mv(y, 1)))
                                pi.num_wilds++;
                            if (PlaceObject((byte)tribe, 1, 1, (byte)mv(x, -1), (byte)mv(y, 1)))
                                pi.num_wilds++;
                            if (PlaceObject((byte)tribe, 1, 1, (byte)mv(x, 1), (byte)mv(y, -1)))
                                pi.num_wilds++;
                            if (PlaceObject((byte)tribe, 1, 1, (byte)mv(x, -1), (byte)mv(y, -1)))
                                pi.num_wilds++;
                            if (PlaceObject((byte)tribe, 1, 1, (byte)mv(x, 1), (byte)mv(y, 1)))
                                pi.num_wilds++;
                            if (PlaceObject((byte)tribe, 1, 1, (byte)mv(x, 1), (byte)y))
                                pi.num_wilds++;
                            if (PlaceObject((byte)tribe, 1, 1, (byte)x, (byte)mv(y, -1)))
                                pi.num_wilds++;
                            break;
                        }
                        Console.Write(string.Format("There was an error, tribe {0} was not placed!", tribe));
                        return false;
                    }
                    else if (Players == 2) //Do this if there's only 2 players
                    {
                        // Only the two-player, non-FFA case changes the teams. The loop keeps
                        // running after it.
                        MapAttributes.Teams.SetNone(true);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                
            }
            return false; //epic fail
        }

        //END PUBLIC
        #endregion


        //PRIVATE
        #region PRIVATE
        #region Private Variables
        //MEMBERS
        //variables
        private int distanceModifier = 0; //Used when the game requires tribes to be placed closer together (no free space)
        private int Seed;
        private int Players;
        private cMELRAVO_RandomMap_PlayerInfo[] Tribes;
        private cMapManager Map;
        private cLandEditing LandEditor;
        private cObjEditing ObjectEditor;
        //map attributes
        private cMELRAVO_RandomMap_Attributes MapAttributes;
        #endregion

        //functions
        #region Private Map Generation Functions
        /////////////////////////////////////////////
        //////So, what do we need to know here?//////
        private bool isXDistanceFromAnyPlayers(int x, int y, int minDist) //should return true if player has an x distance away from any other players
        {
            double d = 0;
            for (int i = 0; i < Players; i++)
            {
                if (Tribes[i].isPlaced)
                {
                    d = cPlayerDistance.getDistance(x, y, Tribes[i].x, Tribes[i].y);
                    if (d >= minDist)
                    {
                        //good
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool isBetweenXandZDistanceFromAnyPlayer(int x, int y, int MinDist, int MaxDist)
        {
            for (int i = 0; i < Players; i++)
            {
                if (!isXDistanceFromAnyPlayers(x, y, MinDist))
                {
                    return false;
                }
                if (isXDistanceFromAnyPlayers(x, y, MaxDist))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An out-of-range tribe index is clamped to the nearest valid one. An unplaced tribe
        /// counts as far enough.
        /// </summary>
        private bool isXDistanceFromOnePlayer(int x, int y, int minDist, int tribe)
        {
            if (tribe >= Players)
            {
                tribe = Players - 1;
            }
            else if (tribe < 0)
            {
                tribe = 0;
            }
            double d = 0;
            if (Tribes[tribe].isPlaced)
            {
                d = cPlayerDistance.getDistance(x, y, Tribes[tribe].x, Tribes[tribe].y);
                if (d >= minDist)
                {
                    //checking again
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Both limits are inclusive.
        /// </summary>
        private bool isBetweenXandZDistance(int x, int y, int minDist, int maxDist, int x2, int y2)
        {
            double d = cPlayerDistance.getDistance(x, y, x2, y2);
            if ((d <= maxDist) && (d >= minDist))
            {
                return true;
            }
            return false;
        }
        #endregion
        //generate functions
        #region Generate Help Functions
        private int mv(int m, int n)
        {
            //m and n are any integers.
            return cLandEditing.mv(m, n);
        }
        private bool PlaceObject(byte tribe, byte type, byte group, byte x, byte y)
        {
            // If no slot is free, GetFreeUnit returns -1 and nothing is written.
            return PlaceObject(GetFreeUnit(), tribe, type, group, x, y);
        }
        private bool PlaceObject(int index, byte tribe, byte type, byte group, byte x, byte y)
        {
            if (index < 0)
            {
                return false;
            }
            Map.objs[index].ChangeToNormalObject();
            Map.objs[index].utype = type;
            Map.objs[index].ugroup = group;
            Map.objs[index].utribe = tribe;
            Map.objs[index].ux = (byte)(x * 2);
            Map.objs[index].uy = (byte)(y * 2);
            return true;
        }
        private int GetFreeUnit()
        {
            int i = 0;
            // Scans for the first empty object. 2000 slots are the limit, and any index at or
            // above that is reported as -1.
            for (; !(Map.objs[i].isEmpty()); i++) { }
            if (i >= cMapManager.MaxObjects) { return -1; }
            return i;
        }
        #endregion
        //END PRIVATE
        #endregion

        //New (and untested) Functions.
        #region New Functions

        #region Drawing List
        public cLandAreaInfo DrawCircle(int radius, int x, int y, bool fill, bool plop)
        {
            //Circle - this is going to be tricky
            cLandAreaInfo lai = new cLandAreaInfo(x, y);

            int a, b; //X and Y coords

            if (radius < 3)
            {
                radius = 3;
            }
            if (radius > 50)
            {
                radius = 50;
            }
            // The number of perimeter steps is 8 times the clamped radius. For example, a radius
            // of 10 gives 80 points spaced 2π/80 apart.
            int steps = 8 * radius;

            for (double d = 0; d < 2.0 * Math.PI; d = d + 2.0 * Math.PI / steps)
            {
                a = (int)(Math.Cos(d) * radius);
                b = (int)(Math.Sin(d) * radius);
                LandEditor.changeTileValue((mv(a, x)), (mv(b, y)), 50, true, plop, false);
                lai.AddPerimeterInfo(mv(a, x), mv(b, y), 50);
            }
            if (fill)
            {   //X and Y are centre.
                int ii2, jj2;
                // The fill scans the bounding square and keeps points within the radius.
                // Coordinates outside 0..127 wrap through mv.
                for (ii2 = x - radius; ii2 < x + radius; ii2++)
                {
                    for (jj2 = y - radius; jj2 < y + radius; jj2++)
                    {
                        if (Math.Sqrt(Math.Pow(ii2 - x, 2) + Math.Pow(jj2 - y, 2)) <= radius)
                        {
                            LandEditor.changeTileValue(mv(ii2, 0), mv(jj2, 0), 50, true, plop, false);
                            lai.AddNewInfo(mv(ii2, 0), mv(jj2, 0), 50);
                        }
                    }
                }   //done!
            }
            return lai;
        }
        #endregion

        #endregion
    }
}

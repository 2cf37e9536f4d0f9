using System;

namespace Populous_IDE
{
    /// <summary>
    /// Settings for random map generation. The team mode lives in the Teams struct, which the
    /// IsOVE, IsIVO and IsTVB properties read and write.
    /// </summary>
    public class cMELRAVO_RandomMap_Attributes
    {
        public cDMKP_RandomMap_AllianceType Teams; //if the map has teams, these are the types of teams used 
        public bool IsTeamMap;
        public cMELRAVO_RandomMap_Landtype MapType;
        public cMELRAVO_RandomMap_Stoneheads NumberOfHeads;

        public cMELRAVO_RandomMap_Attributes()
        {
        }

        public cMELRAVO_RandomMap_Stoneheads NumberOfWorshipObjects { get { return NumberOfHeads; } set { NumberOfHeads = value; } }

        /// <summary>
        /// Teams is a struct field, not a property, so SetOVE and the other setters change the
        /// stored value in place. Through a property they would only change a copy.
        /// </summary>
        public bool IsOVE { get { return Teams.GetOVE(); } set { Teams.SetOVE(value); } }
        public bool IsIVO { get { return Teams.GetIVO(); } set { Teams.SetIVO(value); } }
        public bool IsTVB { get { return Teams.GetTVB(); } set { Teams.SetTVB(value); } }
        /// <summary>
        /// True only when none of the three team modes is set.
        /// </summary>
        public bool IsFFA { get { return IsTVB || IsIVO || IsOVE ? false : true; } }
    }

    /// <summary>
    /// At most one of IVO, OVE and TVB is true after any setter is called with true. The none flag
    /// is only refreshed when a setter is called with false.
    /// </summary>
    public struct cDMKP_RandomMap_AllianceType
    {
        bool IVO;
        bool OVE;
        bool TVB;
        bool none;

        public bool GetIVO() { return this.IVO; }
        public bool GetOVE() { return this.OVE; }
        public bool GetTVB() { return this.TVB; }
        public bool GetNone() { return this.none; }


        public void SetIVO(bool attribute)
        {
            // Setting one mode to true clears the other two, so the modes stay mutually exclusive.
            if (attribute == true) //its true
            {
                this.IVO = attribute;
                this.OVE = !attribute;
                this.TVB = !attribute;
            }
            else //its false so need to check if OVE or TVB is true
            {
                this.IVO = false;
                if (this.IVO == false && this.OVE == false && this.TVB == false) { this.none = true; }
                else { this.none = false; }
            }
        }
        public void SetOVE(bool attribute)
        {
            if (attribute == true) //its true
            {
                this.IVO = !attribute;
                this.OVE = attribute;
                this.TVB = !attribute;
            }
            else //its false so need to check if IVO or TVB is true
            {
                this.OVE = false;
                if (this.IVO == false && this.OVE == false && this.TVB == false) { this.none = true; }
                else { this.none = false; }
            }
        }
        public void SetTVB(bool attribute)
        {
            if (attribute == true) //its true
            {
                this.IVO = !attribute;
                this.OVE = !attribute;
                this.TVB = attribute;
            }
            else //its false so need to check if IVO or OVE is true
            {
                this.TVB = false;
                if (this.IVO == false && this.OVE == false && this.TVB == false) { this.none = true; }
                else { this.none = false; }
            }
        }
        /// <summary>
        /// SetNone(true) clears all three modes but leaves the none flag as it was. SetNone(false)
        /// always throws.
        /// </summary>
        public void SetNone(bool attribute)
        {
            if (attribute == true) //its true
            {
                this.IVO = !attribute;
                this.OVE = !attribute;
                this.TVB = !attribute;
            }//all are false
            else throw new Exception("Must have alliance type, if it is set to none then it must be either TVB, IVO or OVE!");
        }
    }
}

/*
 * Dialog for choosing an object's group, model and tribe. The public byte fields carry the values
 * both ways: a constructor sets them on the way in, and the OK click overwrites them on the way
 * out. Each cPop3Obj name array is paired with a value array of the same order, so list position i
 * shows name i and stands for value i. On load the form fills the lists, then selects the entries
 * whose values match the incoming fields. Changing the group rebuilds the model list.
 */
using System;
using System.Windows.Forms;

namespace Populous_IDE
{
    public partial class frmObj : Form
    {
        /// <summary>
        /// With this constructor the dialog opens with group 1, model 1 and tribe 255. Because 255
        /// is above 3, the tribe is looked up through the value search in frmObj_Load.
        /// </summary>
        public frmObj()
        {
            InitializeComponent();
        }
        public byte _group = 1;
        public byte _model = 1;
        public byte _tribe = 255;

        public frmObj(byte group, byte model, byte tribe)
        {
            InitializeComponent();
            this._group = group;
            this._model = model;
            this._tribe = tribe;
        }
 
        /// <summary>
        /// Both lists are cleared first, so calling this again does not add the entries twice. The
        /// order of the items must match the order of the value arrays used to map a selection back
        /// to a value.
        /// </summary>
        private void LoadTheGroups()
        {
            c_Group.Items.Clear();
            c_Tribe.Items.Clear();
 
            // Loading in the "group" combobox...
            for (int i = 0; i < cPop3Obj.N_GROUPS_Models.Length; i++)
            {
                c_Group.Items.Add(cPop3Obj.N_GROUPS_Models[i]);
            }

            // Loading in the "team" box...
            for (int i = 0; i < cPop3Obj.N_TEAMS.Length; i++)
            {
                c_Tribe.Items.Add(cPop3Obj.N_TEAMS[i]);
            }

        }

        /// <summary>
        /// The model names are chosen by comparing the group value with the eight entries of
        /// N_GROUPS_Models_Values. Each loop is bounded by the length of the value array but
        /// indexes the name array, so each pair of arrays must be the same length. Group entry 2
        /// shows only the first creature name. Any other group value lists a single "Error" item.
        /// </summary>
        private void LoadModels(int group, bool Loading)
        {
            c_Model.Items.Clear();

            if (group == cPop3Obj.N_GROUPS_Models_Values[0])
            {
                for (int i = 0; i < cPop3Obj.N_PERSONS_Models_Values.Length; i++)
                {
                    c_Model.Items.Add(cPop3Obj.N_PERSONS_Models[i]);
                }
            }
            else if (group == cPop3Obj.N_GROUPS_Models_Values[1])
            {
                for (int i = 0; i < cPop3Obj.N_BUILDINGS_Models_Values.Length; i++)
                {
                    c_Model.Items.Add(cPop3Obj.N_BUILDINGS_Models[i]);
                }
            }
            else if (group == cPop3Obj.N_GROUPS_Models_Values[2])
            {
                c_Model.Items.Add(cPop3Obj.N_CREATURE_Models[0]);           
            }
            else if (group == cPop3Obj.N_GROUPS_Models_Values[3])
            {
                for (int i = 0; i < cPop3Obj.N_VEHICLES_Models_Values.Length; i++)
                {
                    c_Model.Items.Add(cPop3Obj.N_VEHICLES_Models[i]);
                }
            }
            else if (group == cPop3Obj.N_GROUPS_Models_Values[4])
            {
                for (int i = 0; i < cPop3Obj.N_SCENERY_Models_Values.Length; i++)
                {
                    c_Model.Items.Add(cPop3Obj.N_SCENERY_Models[i]);
                }
            }
            else if (group == cPop3Obj.N_GROUPS_Models_Values[5])
            {
                for (int i = 0; i < cPop3Obj.N_GENERAL_Models_Values.Length; i++)
                {
                    c_Model.Items.Add(cPop3Obj.N_GENERAL_Models[i]);
                }
            }
            else if (group == cPop3Obj.N_GROUPS_Models_Values[6])
            {
                for (int i = 0; i < cPop3Obj.N_EFFECT_Models_Values.Length; i++)
                {
                    c_Model.Items.Add(cPop3Obj.N_EFFECT_Models[i]);
                }
            }
            else if (group == cPop3Obj.N_GROUPS_Models_Values[7])
            {
                for (int i = 0; i < cPop3Obj.N_SPELLS_Models_Values.Length; i++)
                {
                    c_Model.Items.Add(cPop3Obj.N_SPELLS_Models[i]);
                }
            }
            else
            {
                c_Model.Items.Add("Error");
            }
            // When the user changes the group, selecting the first model keeps
            // c_Model.SelectedIndex valid for btnOK_Click. While loading, frmObj_Load chooses the
            // selection itself.
            if (Loading==false)
                c_Model.SelectedIndex = 0;
        }

        private void frmObj_Load(object sender, EventArgs e)
        {
            // The lists must be filled before any SelectedIndex is set. Setting
            // c_Group.SelectedIndex below raises SelectedIndexChanged, which calls LoadModels with
            // Loading false.
            LoadTheGroups(); // first load the combobox options...
 
            // Select the right group
            for (int i = 0; i < cPop3Obj.N_GROUPS_Models_Values.Length; i++)
            {
                // The loop does not stop at the first match, so with duplicate values the last
                // match wins. If no value matches, no group is selected.
                if (_group == cPop3Obj.N_GROUPS_Models_Values[i])
                    c_Group.SelectedIndex = i;
            }

            // Select the right team

            if (_tribe > 3)
            {
                for (int i = 0; i < cPop3Obj.N_TEAMS_VALUES.Length; i++)
                {
                    if (_tribe == cPop3Obj.N_TEAMS_VALUES[i])
                    {
                        c_Tribe.SelectedIndex = i;
                    }
                }
            }
            else
            {
                c_Tribe.SelectedIndex = _tribe; 
            }

            // The model list was already filled once, when the group selection raised its event.
            // This call refills it with Loading true, which leaves it with no selection until the
            // search below sets one.
            LoadModels(_group, true); // load the model list

            // and select the model

            // ok first find the group
            if (_group == cPop3Obj.N_GROUPS_Models_Values[0])
            {
                for (int i = 0; i < cPop3Obj.N_PERSONS_Models_Values.Length; i++)
                {
                    if (_model == cPop3Obj.N_PERSONS_Models_Values[i])
                    {
                        c_Model.SelectedIndex = i;
                    }
                }
            }
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[1])
            {
                for (int i = 0; i < cPop3Obj.N_BUILDINGS_Models_Values.Length; i++)
                {
                    if (_model == cPop3Obj.N_BUILDINGS_Models_Values[i])
                    {
                        c_Model.SelectedIndex = i;
                    }
                }
            }
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[2])
            {
                c_Model.SelectedIndex = 0;
            }
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[3])
            {
                for (int i = 0; i < cPop3Obj.N_VEHICLES_Models_Values.Length; i++)
                {
                    if (_model == cPop3Obj.N_VEHICLES_Models_Values[i])
                    {
                        c_Model.SelectedIndex = i;
                    }
                }
            }
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[4])
            {
                for (int i = 0; i < cPop3Obj.N_SCENERY_Models_Values.Length; i++)
                {
                    if (_model == cPop3Obj.N_SCENERY_Models_Values[i])
                    {
                        c_Model.SelectedIndex = i;
                    }
                }
            }
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[5])
            {
                for (int i = 0; i < cPop3Obj.N_GENERAL_Models_Values.Length; i++)
                {
                    if (_model == cPop3Obj.N_GENERAL_Models_Values[i])
                    {
                        c_Model.SelectedIndex = i;
                    }
                }
            }
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[6])
            {
                for (int i = 0; i < cPop3Obj.N_EFFECT_Models_Values.Length; i++)
                {
                    if (_model == cPop3Obj.N_EFFECT_Models_Values[i])
                    {
                        c_Model.SelectedIndex = i;
                    }
                }
            }
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[7])
            {
                for (int i = 0; i < cPop3Obj.N_SPELLS_Models_Values.Length; i++)
                {
                    if (_model == cPop3Obj.N_SPELLS_Models_Values[i])
                    {
                        c_Model.SelectedIndex = i;
                    }
                }
            }

        }

        private void c_Group_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The group list position is turned back into a group value through the matching value
            // array before the model list is rebuilt.
            LoadModels(cPop3Obj.N_GROUPS_Models_Values[c_Group.SelectedIndex],false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // These lines reverse the mapping used in frmObj_Load, turning list positions back
            // into values. Because btnOK has DialogResult OK, the dialog closes after this handler
            // runs, and the caller then reads _group, _model and _tribe. Group entry 2 always
            // takes the first creature value.
            _group = cPop3Obj.N_GROUPS_Models_Values[c_Group.SelectedIndex];
            _tribe = cPop3Obj.N_TEAMS_VALUES[c_Tribe.SelectedIndex];

            if (_group == cPop3Obj.N_GROUPS_Models_Values[0])
                _model = cPop3Obj.N_PERSONS_Models_Values[c_Model.SelectedIndex];
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[1])
                _model = cPop3Obj.N_BUILDINGS_Models_Values[c_Model.SelectedIndex];
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[2])
                _model = cPop3Obj.N_CREATURE_Models_Values[0];
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[3])
                _model = cPop3Obj.N_VEHICLES_Models_Values[c_Model.SelectedIndex];
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[4])
                _model = cPop3Obj.N_SCENERY_Models_Values[c_Model.SelectedIndex];
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[5])
                _model = cPop3Obj.N_GENERAL_Models_Values[c_Model.SelectedIndex];
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[6])
                _model = cPop3Obj.N_EFFECT_Models_Values[c_Model.SelectedIndex];
            else if (_group == cPop3Obj.N_GROUPS_Models_Values[7])
                _model = cPop3Obj.N_SPELLS_Models_Values[c_Model.SelectedIndex];

  
        }
    }
}

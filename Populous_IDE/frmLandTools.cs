/*
 * Provides a tool window for choosing a terrain brush (Normal, Smooth, Drag, Hill, Island) and the
 * sizes for Hill and Island, and reports the choices to its owner through events. Checking a radio
 * button raises ToolChangeEvent; GetInformation then rebuilds cToolProperties from the checked
 * button and the combo boxes and raises ToolPropertiesUpdateEvent. Click handlers show the options
 * group that matches the brush. Closing the window is turned into HideEvent. Each event is raised
 * with no null check, so the owner must subscribe before the form loads and before any brush is
 * changed.
 */
using System;
using System.Windows.Forms;

namespace Populous_IDE
{
    public partial class frmLandTools : Form
    {
        public delegate void OnHide();
        public event OnHide HideEvent;

        public delegate void OnToolChange(BrushType tool, cToolProperties properties);
        public event OnToolChange ToolChangeEvent;

        public delegate void OnToolPropertiesUpdate(cToolProperties properties);
        public event OnToolPropertiesUpdate ToolPropertiesUpdateEvent;

        /// <summary>
        /// Holds the properties from the last GetInformation call; ToolChangeEvent receives this
        /// value before it is rebuilt.
        /// </summary>
        private cToolProperties ToolProperties = new cToolProperties();

        public frmLandTools()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged, so this fires the same events a user click would.
        /// Click does not run, so the visible options group is left unchanged. A brush that is
        /// already checked, or a value not listed here, raises nothing.
        /// </summary>
        public void ResetTool(BrushType tool)
        {
            switch (tool)
            {
                case BrushType.Normal:
                    r_Normal.Checked = true;
                    break;
                case BrushType.Smooth:
                    r_Smooth.Checked = true;
                    break;
                case BrushType.Island:
                    r_Island.Checked = true;
                    break;
                
                case BrushType.Drag:
                    r_Drag.Checked = true;
                    break;

                case BrushType.Hill:
                    r_Hill.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// The close is cancelled so the form instance stays alive for reuse; hiding it is left to
        /// HideEvent's handler.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = true;
            HideEvent();
        }
        
        /// <summary>
        /// Each radio handler raises ToolChangeEvent with the properties from the previous
        /// selection, then rebuilds them via GetInformation, so listeners get the new brush type
        /// first and the matching sizes in the following update. The button being unchecked raises
        /// no ToolChangeEvent.
        /// </summary>
        private void r_Normal_CheckedChanged(object sender, EventArgs e)
        {
            if (r_Normal.Checked) ToolChangeEvent(BrushType.Normal, ToolProperties);
            // GetInformation also runs for the button being unchecked, so one brush switch can
            // raise ToolPropertiesUpdateEvent more than once.
            GetInformation();
        }
        private void r_Smooth_CheckedChanged(object sender, EventArgs e)
        {
            if (r_Smooth.Checked) ToolChangeEvent(BrushType.Smooth, ToolProperties);
            GetInformation();
        }
        private void r_Drag_CheckedChanged(object sender, EventArgs e)
        {
            if (r_Drag.Checked) ToolChangeEvent(BrushType.Drag, ToolProperties);
            GetInformation();
        }
        private void r_Hill_CheckedChanged(object sender, EventArgs e)
        {
            if (r_Hill.Checked) ToolChangeEvent(BrushType.Hill, ToolProperties);
            GetInformation();
        }
        private void r_Island_CheckedChanged(object sender, EventArgs e)
        {
            if (r_Island.Checked) ToolChangeEvent(BrushType.Island, ToolProperties);
            GetInformation();
        }


        /// <summary>
        /// Size fields that a brush doesn't use are passed as -1. Island with size "5" and bumps
        /// "2" gives cToolProperties(Island, 5, 2, false, true). Convert.ToInt32 needs numeric text
        /// in the combo boxes, and LoadToolForm gives each one a selected item.
        /// </summary>
        private void GetInformation()
        {
            if (r_Normal.Checked)
            {
                ToolProperties = new cToolProperties(BrushType.Normal, -1, -1, false, true);
            }
            else if (r_Smooth.Checked)
            {
                ToolProperties = new cToolProperties(BrushType.Smooth, -1, -1, false, true);
            }
            else if (r_Drag.Checked)
            {
                ToolProperties = new cToolProperties(BrushType.Drag, -1, -1, false, true);
            }
            else if (r_Hill.Checked)
            {
                ToolProperties = new cToolProperties(BrushType.Hill, Convert.ToInt32(txtHillSize.Text), -1, false, true);
            }
            else if (r_Island.Checked)
            {
                ToolProperties = new cToolProperties(BrushType.Island, Convert.ToInt32(txtIslandSize.Text), Convert.ToInt32(txtIslandBumps.Text), false, true);
            }
            ToolPropertiesUpdateEvent(ToolProperties);
        }

        /// <summary>
        /// Both option groups sit at the same location, so each Click handler shows at most one of
        /// them. The Smooth and Drag buttons also use r_Normal_Click.
        /// </summary>
        private void r_Hill_Click(object sender, EventArgs e)
        {
            g_HillOptions.Visible = true;
            g_IslandOptions.Visible = false;
        }

        private void r_Island_Click(object sender, EventArgs e)
        {
            g_IslandOptions.Visible = true;
            g_HillOptions.Visible = false;
        }

        private void r_Normal_Click(object sender, EventArgs e)
        {
            g_HillOptions.Visible = false;
            g_IslandOptions.Visible = false;
        }
        private void txtHillKeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits, backspace (8) and '.' (46); every other key is swallowed.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != 8 && e.KeyChar != 46)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps the value within 3 to 6, which matches the list's items; "9" becomes "6" and empty
        /// text becomes "3". Setting Text here raises TextChanged again, but a value that is
        /// already clamped passes unchanged.
        /// </summary>
        private void txtHillSize_TextChanged(object sender, EventArgs e)
        {
            if (txtHillSize.Text.Length == 0)
            {
                txtHillSize.Text = "3";
            }
            if (Convert.ToInt32(txtHillSize.Text) > 6)
            {
                txtHillSize.Text = "6";
            }
            if (Convert.ToInt32(txtHillSize.Text) < 3)
            {
                txtHillSize.Text = "3";
            }
        }

        /// <summary>
        /// Keeps the island size within 3 to 7, and empty text becomes "3".
        /// </summary>
        private void txtIslandSize_TextChanged(object sender, EventArgs e)
        {
            if (txtIslandSize.Text.Length == 0)
            {
                txtIslandSize.Text = "3";
            }
            if (Convert.ToInt32(txtIslandSize.Text) > 7)
            {
                txtIslandSize.Text = "7";
            }
            if (Convert.ToInt32(txtIslandSize.Text) < 3)
            {
                txtIslandSize.Text = "3";
            }
        }

        /// <summary>
        /// Keeps the bump count within 0 to 10, and empty text becomes "0".
        /// </summary>
        private void txtIslandBumps_TextChanged(object sender, EventArgs e)
        {
            if (txtIslandBumps.Text.Length == 0)
            {
                txtIslandBumps.Text = "0";
            }
            if (Convert.ToInt32(txtIslandBumps.Text) > 10)
            {
                txtIslandBumps.Text = "10";
            }
            if (Convert.ToInt32(txtIslandBumps.Text) < 0)
            {
                txtIslandBumps.Text = "0";
            }
        }

        /// <summary>
        /// The button is hidden by the designer settings; if shown, it re-sends the current
        /// properties.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            GetInformation();
        }

        /// <summary>
        /// Changing a size or bump selection publishes the new properties at once, with no need to
        /// press Update.
        /// </summary>
        private void txtIslandSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetInformation();
        }

        private void txtIslandBumps_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetInformation();
        }

        private void txtHillSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetInformation();
        }

        /// <summary>
        /// Selecting the first items ("3", "0", "3") raises SelectedIndexChanged for each box, so
        /// three property updates are sent while the form loads.
        /// </summary>
        private void LoadToolForm(object sender, EventArgs e)
        {
            this.txtIslandSize.SelectedIndex = 0;
            this.txtIslandBumps.SelectedIndex = 0;
            this.txtHillSize.SelectedIndex = 0;
        }
    }
}

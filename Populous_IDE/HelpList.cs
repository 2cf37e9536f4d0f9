/*
 * Shows a tree of help topics and opens a help dialog for the topic the user double-clicks.
 * Selecting a node stores it in node; the double-click handler reads that node's Tag, and the tags
 * "1" to "6" each call one of the static HelpN methods, which build a frmHelp from three strings,
 * show it modally and dispose it.
 */
using System;
using System.Windows.Forms;

namespace Populous_IDE {
    public partial class HelpList : Form {
        /// <summary>
        /// Starts as a blank node with a null Tag, so a double-click before any selection reaches
        /// the empty-tag check and does nothing.
        /// </summary>
        TreeNode node = new TreeNode();
        
        public HelpList() {
            InitializeComponent();
        }
        
        /// <summary>
        /// Static, so a topic can be shown without a HelpList; Dispose follows ShowDialog because a
        /// form shown modally is not disposed when it closes.
        /// </summary>
        public static void Help1() {
            frmHelp help = new frmHelp("This tool is a randomly generating island tool, its Plop element is false which means that it will not erase any underlying land and will instead increment it with the resulting shape.",
                "To use this tool, simply set the desired settings and click on the map area to use the tool", "Island Tool");
                
            help.ShowDialog();
            help.Dispose();
        }

        public static void Help2() {
            frmHelp help = new frmHelp("Enter a value that is less than or equal to the maximum land height (1024) and is greater than or equal to 0", 
                "Set the desired settings and press OK" + '\n' + "LandScape checkbox will make the tool alter the entire map by lowering it by the value chosen.",
                "Sea Level Tool");

            help.ShowDialog();
            help.Dispose();
        }

        public static void Help3() {
            frmHelp help = new frmHelp("Use this to edit the map manually with the desired settings", "Left Mouse: Raise" + '\n' + "Right Mouse: Lower", "TileEdit Tool");
            help.ShowDialog();
            help.Dispose();
        }

        public static void Help4() {
            frmHelp help = new frmHelp("Use this to smooth the map manually with the cursor", "Left Mouse: Smooth", "Smooth Tool");
            help.ShowDialog();
            help.Dispose();
        }

        public static void Help5() {
            frmHelp help = new frmHelp("This tool will raise the land under the cursor by varying degrees and sizes", "Left Mouse: Raise", "Raise Tool");
            help.ShowDialog();
            help.Dispose();
        }

        public static void Help6() {
            frmHelp help = new frmHelp("This Form will allow you to generate a random map based on your choice of variables",
                                        "SmoothX: the number of times the level will be smoothened " + '\n' + '\n' +
                                        "Hills, Islands: the number of randomly placed hills and islands on the level " + '\n' + '\n' +
                                        "Variable: a wildcard used in random generation formulae " + '\n' + '\n' +
                                        "Wilds: a variable to dictate the number of wildmen " + '\n' + '\n' +
                                        "Seed: used to initialise the random class " + '\n' + '\n' +
                                        "Players: the number of players this map is for " , "Random Map Tool");
            help.ShowDialog();
            help.Dispose();
        }
        
        private void HelpChange(object sender, TreeViewEventArgs e) {
            // Kept because the DoubleClick event carries no node of its own.
            node = ListOfSubjects.SelectedNode;
        }

        private void ListOfSubjects_DoubleClick(object sender, EventArgs e) {
            Object obj = node.Tag;
                        
            // Convert.ToString turns a null Tag into an empty string, so both the blank initial
            // node and the "Map Editing" category, whose Tag is "", stop here.
            if (Convert.ToString(obj) == "") return;

            // The tag is compared with 1 to 6 in turn; a value outside that range opens nothing.
            if (Convert.ToInt32(obj) == 1) HelpList.Help1();
            if (Convert.ToInt32(obj) == 2) HelpList.Help2();
            if (Convert.ToInt32(obj) == 3) HelpList.Help3();
            if (Convert.ToInt32(obj) == 4) HelpList.Help4();
            if (Convert.ToInt32(obj) == 5) HelpList.Help5();
            if (Convert.ToInt32(obj) == 6) HelpList.Help6();
        }        
    }
}

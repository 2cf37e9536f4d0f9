namespace Populous_IDE {
    partial class HelpList {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Island  Tool");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Sea Level Tool");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("TileEdit");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Smooth Tile");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Raise");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Random Map Tool");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Map Editing", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            this.ListOfSubjects = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // ListOfSubjects
            // 
            this.ListOfSubjects.Location = new System.Drawing.Point(12, 12);
            this.ListOfSubjects.Name = "ListOfSubjects";
            treeNode1.Name = "Node1";
            treeNode1.Tag = "1";
            treeNode1.Text = "Island  Tool";
            treeNode2.Name = "Node3";
            treeNode2.Tag = "2";
            treeNode2.Text = "Sea Level Tool";
            treeNode3.Name = "Node0";
            treeNode3.Tag = "3";
            treeNode3.Text = "TileEdit";
            treeNode4.Name = "Node1";
            treeNode4.Tag = "4";
            treeNode4.Text = "Smooth Tile";
            treeNode5.Name = "Node2";
            treeNode5.Tag = "5";
            treeNode5.Text = "Raise";
            treeNode6.Name = "Node0";
            treeNode6.Tag = "6";
            treeNode6.Text = "Random Map Tool";
            treeNode7.Name = "Node0";
            treeNode7.Tag = "";
            treeNode7.Text = "Map Editing";
            this.ListOfSubjects.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7});
            this.ListOfSubjects.Size = new System.Drawing.Size(268, 242);
            this.ListOfSubjects.TabIndex = 0;
            this.ListOfSubjects.DoubleClick += new System.EventHandler(this.ListOfSubjects_DoubleClick);
            this.ListOfSubjects.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.HelpChange);
            // 
            // HelpList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.ListOfSubjects);
            this.Name = "HelpList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Help Topics";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView ListOfSubjects;
    }
}

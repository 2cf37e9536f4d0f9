/*
 * Lists the objects of a shared cMapManager, lets the user add, edit, duplicate and delete them,
 * and edits the selected object's settings in one of four overlapping panels. Key, mouse and
 * selection handlers record the previous row in OldIndex, set CurItem from the list's selection,
 * raise ObjectChangedEvent and call ShowPanel. ShowPanel fills the matching panel while
 * LoadingData is set. Each control's change handler then calls UpdateObject, which writes the
 * controls back into Manager.objs[CurItem.Index]. List rows follow manager order, so row i stands
 * for object i. Closing is turned into hiding, reported through HideEvent, and map changes are
 * announced through MapRedrawEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Populous_IDE {

    /// <summary>
    /// Built once by the constructor and kept alive across closes. Its list rows, CurItem and the
    /// manager's object array must stay index-aligned for every handler to reach the right object.
    /// </summary>
    public class frmObjects : Form {

        private System.ComponentModel.IContainer components = null;
        private ListView lstObjs;
        private SplitContainer splitContainer1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private GroupBox g_Objects;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Panel p_Trigger;
        private ComboBox c_HEADTYPE;
        private Label label1;
        private TextBox txt_Occurrences;
        private Label label2;
        private TextBox txtFollowers;
        private Label label3;
        private ToolTip toolTip1;
        private Button btnAddIDX;
        private ListView lstIDXs;
        private Label label5;
        private Label label4;
        private TextBox txtTime;
        private Button btnDelIDX;
        private Button btnUpdate;
        private CheckBox chk_StartInactive;
        private CheckBox chk_Create_POwned;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private GroupBox group_IDXs;
        private Button btnSelectObject;
        private Label label6;
        private TextBox txtCellRadius;
        private Label label7;
        private TextBox txtInactiveTime;
        private Label label8;
        private Panel p_Discovery;
        private TextBox txtMana;
        private ComboBox c_D_Model;
        private ComboBox c_D_Type;
        private ComboBox c_D_Availability;
        private Label label9;
        private Label label12;
        private Label label10;
        private Label label11;
        private Panel p_EffectLandbridge;
        private TextBox txtLandBridgeTarget;
        private Label lblLandbridgeTarget;
        private Button btnDuplicate;
        private Panel p_Normal;
        private Label label13;
        private ComboBox c_N_ObjOrientation;

        /// <summary>
        /// Row whose object the panels show and UpdateObject writes to. The selection handlers set
        /// it from the list, and a click on empty space sets it to null; ShowPanel checks the
        /// list's selection before using it.
        /// </summary>
        private ListViewItem CurItem;
        /// <summary>
        /// Row selected before the latest Up/Down key or mouse press, captured in KeyDown and
        /// MouseDown and reported as the old index of ObjectChangedEvent. It is 0 until first set.
        /// </summary>
        private int OldIndex;

        /// <summary>
        /// Releases the container that owns the tooltip; the controls themselves are disposed by
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. The object list fills the left side of the split and the
        /// buttons and settings group the fixed right side. The four settings panels all dock to
        /// fill the same group and start hidden until ShowPanel picks one. The numeric boxes share
        /// one digit-only key filter, and layout is suspended while controls are added.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lstObjs = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.splitContainer1 = new SplitContainer();
            this.btnDuplicate = new Button();
            this.btnUpdate = new Button();
            this.btnDelete = new Button();
            this.btnEdit = new Button();
            this.btnAdd = new Button();
            this.g_Objects = new GroupBox();
            this.p_Normal = new Panel();
            this.label13 = new Label();
            this.c_N_ObjOrientation = new ComboBox();
            this.p_EffectLandbridge = new Panel();
            this.txtLandBridgeTarget = new TextBox();
            this.lblLandbridgeTarget = new Label();
            this.p_Discovery = new Panel();
            this.label12 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label9 = new Label();
            this.txtMana = new TextBox();
            this.c_D_Model = new ComboBox();
            this.c_D_Type = new ComboBox();
            this.c_D_Availability = new ComboBox();
            this.p_Trigger = new Panel();
            this.label8 = new Label();
            this.label7 = new Label();
            this.txtInactiveTime = new TextBox();
            this.label6 = new Label();
            this.txtCellRadius = new TextBox();
            this.group_IDXs = new GroupBox();
            this.lstIDXs = new ListView();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.btnSelectObject = new Button();
            this.btnAddIDX = new Button();
            this.btnDelIDX = new Button();
            this.chk_StartInactive = new CheckBox();
            this.chk_Create_POwned = new CheckBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.txtTime = new TextBox();
            this.txtFollowers = new TextBox();
            this.label3 = new Label();
            this.txt_Occurrences = new TextBox();
            this.label2 = new Label();
            this.c_HEADTYPE = new ComboBox();
            this.label1 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.g_Objects.SuspendLayout();
            this.p_Normal.SuspendLayout();
            this.p_EffectLandbridge.SuspendLayout();
            this.p_Discovery.SuspendLayout();
            this.p_Trigger.SuspendLayout();
            this.group_IDXs.SuspendLayout();
            this.SuspendLayout();
            //
            // lstObjs
            //
            this.lstObjs.AutoArrange = false;
            this.lstObjs.BackColor = SystemColors.Window;
            this.lstObjs.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader4,
                this.columnHeader5});
            this.lstObjs.Dock = DockStyle.Fill;
            this.lstObjs.FullRowSelect = true;
            this.lstObjs.GridLines = true;
            this.lstObjs.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lstObjs.HideSelection = false;
            this.lstObjs.Location = new Point(0, 0);
            this.lstObjs.MultiSelect = false;
            this.lstObjs.Name = "lstObjs";
            this.lstObjs.Size = new Size(194, 366);
            this.lstObjs.TabIndex = 0;
            this.lstObjs.UseCompatibleStateImageBehavior = false;
            this.lstObjs.View = View.Details;
            this.lstObjs.VirtualListSize = 50;
            this.lstObjs.SelectedIndexChanged += new EventHandler(this.SelectedObjectChangedEvent);
            this.lstObjs.MouseUp += new MouseEventHandler(this.MouseUpEvent);
            this.lstObjs.MouseDown += new MouseEventHandler(this.MouseDownEvent);
            this.lstObjs.KeyUp += new KeyEventHandler(this.lstObjs_KeyUp);
            this.lstObjs.KeyDown += new KeyEventHandler(this.lstObjs_KeyDown);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "IDX";
            this.columnHeader1.Width = 31;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Object";
            this.columnHeader2.Width = 52;
            //
            // columnHeader3
            //
            this.columnHeader3.Text = "X";
            this.columnHeader3.Width = 30;
            //
            // columnHeader4
            //
            this.columnHeader4.Text = "Y";
            this.columnHeader4.Width = 30;
            //
            // columnHeader5
            //
            this.columnHeader5.Text = "Tribe";
            this.columnHeader5.Width = 47;
            //
            // splitContainer1
            //
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel2;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.lstObjs);
            this.splitContainer1.Panel2.Controls.Add(this.btnDuplicate);
            this.splitContainer1.Panel2.Controls.Add(this.btnUpdate);
            this.splitContainer1.Panel2.Controls.Add(this.btnDelete);
            this.splitContainer1.Panel2.Controls.Add(this.btnEdit);
            this.splitContainer1.Panel2.Controls.Add(this.btnAdd);
            this.splitContainer1.Panel2.Controls.Add(this.g_Objects);
            this.splitContainer1.Size = new Size(584, 366);
            this.splitContainer1.SplitterDistance = 194;
            this.splitContainer1.TabIndex = 1;
            //
            // btnDuplicate
            //
            this.btnDuplicate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDuplicate.Location = new Point(304, 70);
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Size = new Size(75, 23);
            this.btnDuplicate.TabIndex = 5;
            this.btnDuplicate.Text = "Duplicate";
            this.toolTip1.SetToolTip(this.btnDuplicate, "Duplicate the currently selected object");
            this.btnDuplicate.UseVisualStyleBackColor = true;
            this.btnDuplicate.Click += new EventHandler(this.btnDuplicate_Click);
            //
            // btnUpdate
            //
            this.btnUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnUpdate.Location = new Point(304, 281);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(75, 23);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "Update Obj.";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Visible = false;
            //
            // btnDelete
            //
            this.btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDelete.Location = new Point(304, 99);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.toolTip1.SetToolTip(this.btnDelete, "Delete currently selected object");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            //
            // btnEdit
            //
            this.btnEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEdit.Location = new Point(304, 41);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(75, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "Edit";
            this.toolTip1.SetToolTip(this.btnEdit, "Edit currently selected object, and change its type and group, owner etc");
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            //
            // btnAdd
            //
            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAdd.Location = new Point(304, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.toolTip1.SetToolTip(this.btnAdd, "Add an object to the end of the list");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            //
            // g_Objects
            //
            this.g_Objects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.g_Objects.Controls.Add(this.p_Discovery);
            this.g_Objects.Controls.Add(this.p_Trigger);
            this.g_Objects.Controls.Add(this.p_Normal);
            this.g_Objects.Controls.Add(this.p_EffectLandbridge);
            this.g_Objects.Location = new Point(0, 0);
            this.g_Objects.Name = "g_Objects";
            this.g_Objects.Size = new Size(298, 366);
            this.g_Objects.TabIndex = 0;
            this.g_Objects.TabStop = false;
            this.g_Objects.Text = "Current Object Settings";
            //
            // p_Normal
            //
            this.p_Normal.Controls.Add(this.label13);
            this.p_Normal.Controls.Add(this.c_N_ObjOrientation);
            this.p_Normal.Dock = DockStyle.Fill;
            this.p_Normal.Location = new Point(3, 16);
            this.p_Normal.Name = "p_Normal";
            this.p_Normal.Size = new Size(292, 347);
            this.p_Normal.TabIndex = 3;
            this.p_Normal.Visible = false;
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new Point(12, 25);
            this.label13.Name = "label13";
            this.label13.Size = new Size(49, 13);
            this.label13.TabIndex = 1;
            this.label13.Text = "Direction";
            //
            // c_N_ObjOrientation
            //
            this.c_N_ObjOrientation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.c_N_ObjOrientation.FormattingEnabled = true;
            this.c_N_ObjOrientation.Location = new Point(63, 25);
            this.c_N_ObjOrientation.Name = "c_N_ObjOrientation";
            this.c_N_ObjOrientation.Size = new Size(121, 21);
            this.c_N_ObjOrientation.TabIndex = 0;
            this.c_N_ObjOrientation.SelectedIndexChanged += new EventHandler(this.c_N_ObjOrientation_SelectedIndexChanged);
            //
            // p_EffectLandbridge
            //
            this.p_EffectLandbridge.Controls.Add(this.txtLandBridgeTarget);
            this.p_EffectLandbridge.Controls.Add(this.lblLandbridgeTarget);
            this.p_EffectLandbridge.Dock = DockStyle.Fill;
            this.p_EffectLandbridge.Location = new Point(3, 16);
            this.p_EffectLandbridge.Name = "p_EffectLandbridge";
            this.p_EffectLandbridge.Size = new Size(292, 347);
            this.p_EffectLandbridge.TabIndex = 2;
            this.p_EffectLandbridge.Visible = false;
            //
            // txtLandBridgeTarget
            //
            this.txtLandBridgeTarget.BackColor = Color.FromArgb(255, 255, 192);
            this.txtLandBridgeTarget.Location = new Point(25, 43);
            this.txtLandBridgeTarget.Name = "txtLandBridgeTarget";
            this.txtLandBridgeTarget.ReadOnly = true;
            this.txtLandBridgeTarget.Size = new Size(100, 20);
            this.txtLandBridgeTarget.TabIndex = 1;
            //
            // lblLandbridgeTarget
            //
            this.lblLandbridgeTarget.AutoSize = true;
            this.lblLandbridgeTarget.Location = new Point(22, 22);
            this.lblLandbridgeTarget.Name = "lblLandbridgeTarget";
            this.lblLandbridgeTarget.Size = new Size(94, 13);
            this.lblLandbridgeTarget.TabIndex = 0;
            this.lblLandbridgeTarget.Text = "Landbridge Target";
            //
            // p_Discovery
            //
            this.p_Discovery.Controls.Add(this.label12);
            this.p_Discovery.Controls.Add(this.label10);
            this.p_Discovery.Controls.Add(this.label11);
            this.p_Discovery.Controls.Add(this.label9);
            this.p_Discovery.Controls.Add(this.txtMana);
            this.p_Discovery.Controls.Add(this.c_D_Model);
            this.p_Discovery.Controls.Add(this.c_D_Type);
            this.p_Discovery.Controls.Add(this.c_D_Availability);
            this.p_Discovery.Dock = DockStyle.Fill;
            this.p_Discovery.Location = new Point(3, 16);
            this.p_Discovery.Name = "p_Discovery";
            this.p_Discovery.Size = new Size(292, 347);
            this.p_Discovery.TabIndex = 1;
            this.p_Discovery.Visible = false;
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new Point(12, 115);
            this.label12.Name = "label12";
            this.label12.Size = new Size(65, 13);
            this.label12.TabIndex = 7;
            this.label12.Text = "Mana Count";
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Location = new Point(12, 46);
            this.label10.Name = "label10";
            this.label10.Size = new Size(36, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Model";
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.Location = new Point(12, 74);
            this.label11.Name = "label11";
            this.label11.Size = new Size(56, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Availability";
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 19);
            this.label9.Name = "label9";
            this.label9.Size = new Size(31, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Type";
            //
            // txtMana
            //
            this.txtMana.Enabled = false;
            this.txtMana.Location = new Point(78, 115);
            this.txtMana.MaxLength = 6;
            this.txtMana.Name = "txtMana";
            this.txtMana.Size = new Size(161, 20);
            this.txtMana.TabIndex = 5;
            this.txtMana.Text = "0";
            this.txtMana.TextChanged += new EventHandler(this.txtMana_TextChanged);
            this.txtMana.KeyPress += new KeyPressEventHandler(this.txtTriggersKeyPressEvents);
            //
            // c_D_Model
            //
            this.c_D_Model.DropDownStyle = ComboBoxStyle.DropDownList;
            this.c_D_Model.FormattingEnabled = true;
            this.c_D_Model.Location = new Point(78, 46);
            this.c_D_Model.Name = "c_D_Model";
            this.c_D_Model.Size = new Size(161, 21);
            this.c_D_Model.TabIndex = 4;
            this.c_D_Model.SelectedIndexChanged += new EventHandler(this.c_D_Model_SelectedIndexChanged);
            //
            // c_D_Type
            //
            this.c_D_Type.DropDownStyle = ComboBoxStyle.DropDownList;
            this.c_D_Type.FormattingEnabled = true;
            this.c_D_Type.Items.AddRange(new object[] {
                "Building",
                "Mana",
                "Spell"});
            this.c_D_Type.Location = new Point(78, 19);
            this.c_D_Type.Name = "c_D_Type";
            this.c_D_Type.Size = new Size(161, 21);
            this.c_D_Type.TabIndex = 2;
            this.c_D_Type.SelectedIndexChanged += new EventHandler(this.c_D_Type_SelectedIndexChanged);
            //
            // c_D_Availability
            //
            this.c_D_Availability.DropDownStyle = ComboBoxStyle.DropDownList;
            this.c_D_Availability.FormattingEnabled = true;
            this.c_D_Availability.Items.AddRange(new object[] {
                "Permanent",
                "Level",
                "Once"});
            this.c_D_Availability.Location = new Point(78, 74);
            this.c_D_Availability.Name = "c_D_Availability";
            this.c_D_Availability.Size = new Size(161, 21);
            this.c_D_Availability.TabIndex = 3;
            this.c_D_Availability.SelectedIndexChanged += new EventHandler(this.c_D_Availability_SelectedIndexChanged);
            //
            // p_Trigger
            //
            this.p_Trigger.Controls.Add(this.label8);
            this.p_Trigger.Controls.Add(this.label7);
            this.p_Trigger.Controls.Add(this.txtInactiveTime);
            this.p_Trigger.Controls.Add(this.label6);
            this.p_Trigger.Controls.Add(this.txtCellRadius);
            this.p_Trigger.Controls.Add(this.group_IDXs);
            this.p_Trigger.Controls.Add(this.chk_StartInactive);
            this.p_Trigger.Controls.Add(this.chk_Create_POwned);
            this.p_Trigger.Controls.Add(this.label5);
            this.p_Trigger.Controls.Add(this.label4);
            this.p_Trigger.Controls.Add(this.txtTime);
            this.p_Trigger.Controls.Add(this.txtFollowers);
            this.p_Trigger.Controls.Add(this.label3);
            this.p_Trigger.Controls.Add(this.txt_Occurrences);
            this.p_Trigger.Controls.Add(this.label2);
            this.p_Trigger.Controls.Add(this.c_HEADTYPE);
            this.p_Trigger.Controls.Add(this.label1);
            this.p_Trigger.Dock = DockStyle.Fill;
            this.p_Trigger.Location = new Point(3, 16);
            this.p_Trigger.Name = "p_Trigger";
            this.p_Trigger.Size = new Size(292, 347);
            this.p_Trigger.TabIndex = 0;
            this.p_Trigger.Visible = false;
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new Point(202, 47);
            this.label8.Name = "label8";
            this.label8.Size = new Size(55, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "0 = infinite";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new Point(12, 151);
            this.label7.Name = "label7";
            this.label7.Size = new Size(71, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Inactive Time";
            //
            // txtInactiveTime
            //
            this.txtInactiveTime.Location = new Point(113, 151);
            this.txtInactiveTime.MaxLength = 3;
            this.txtInactiveTime.Name = "txtInactiveTime";
            this.txtInactiveTime.Size = new Size(86, 20);
            this.txtInactiveTime.TabIndex = 18;
            this.txtInactiveTime.Text = "1";
            this.toolTip1.SetToolTip(this.txtInactiveTime, "Rate that the worship meter depletes. Usually set to 1.");
            this.txtInactiveTime.TextChanged += new EventHandler(this.txtInactiveTime_TextChanged);
            this.txtInactiveTime.KeyPress += new KeyPressEventHandler(this.txtTriggersKeyPressEvents);
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 125);
            this.label6.Name = "label6";
            this.label6.Size = new Size(60, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Cell Radius";
            //
            // txtCellRadius
            //
            this.txtCellRadius.Location = new Point(113, 125);
            this.txtCellRadius.MaxLength = 3;
            this.txtCellRadius.Name = "txtCellRadius";
            this.txtCellRadius.Size = new Size(86, 20);
            this.txtCellRadius.TabIndex = 16;
            this.txtCellRadius.Text = "1";
            this.toolTip1.SetToolTip(this.txtCellRadius, "Radii in which the discoveries can be placed. Usually set to 1.");
            this.txtCellRadius.TextChanged += new EventHandler(this.txtCellRadius_TextChanged);
            this.txtCellRadius.KeyPress += new KeyPressEventHandler(this.txtTriggersKeyPressEvents);
            //
            // group_IDXs
            //
            this.group_IDXs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.group_IDXs.Controls.Add(this.lstIDXs);
            this.group_IDXs.Controls.Add(this.btnSelectObject);
            this.group_IDXs.Controls.Add(this.btnAddIDX);
            this.group_IDXs.Controls.Add(this.btnDelIDX);
            this.group_IDXs.Location = new Point(3, 203);
            this.group_IDXs.Name = "group_IDXs";
            this.group_IDXs.Size = new Size(286, 141);
            this.group_IDXs.TabIndex = 15;
            this.group_IDXs.TabStop = false;
            this.group_IDXs.Text = "IDXs";
            //
            // lstIDXs
            //
            this.lstIDXs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstIDXs.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader6,
                this.columnHeader7,
                this.columnHeader8,
                this.columnHeader9});
            this.lstIDXs.FullRowSelect = true;
            this.lstIDXs.GridLines = true;
            this.lstIDXs.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lstIDXs.HideSelection = false;
            this.lstIDXs.Location = new Point(6, 19);
            this.lstIDXs.MultiSelect = false;
            this.lstIDXs.Name = "lstIDXs";
            this.lstIDXs.Size = new Size(184, 116);
            this.lstIDXs.TabIndex = 9;
            this.lstIDXs.UseCompatibleStateImageBehavior = false;
            this.lstIDXs.View = View.Details;
            //
            // columnHeader6
            //
            this.columnHeader6.Text = "IDX";
            this.columnHeader6.Width = 30;
            //
            // columnHeader7
            //
            this.columnHeader7.Text = "Object";
            this.columnHeader7.Width = 50;
            //
            // columnHeader8
            //
            this.columnHeader8.Text = "X";
            this.columnHeader8.Width = 30;
            //
            // columnHeader9
            //
            this.columnHeader9.Text = "Y";
            this.columnHeader9.Width = 30;
            //
            // btnSelectObject
            //
            this.btnSelectObject.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSelectObject.Location = new Point(196, 48);
            this.btnSelectObject.Name = "btnSelectObject";
            this.btnSelectObject.Size = new Size(75, 23);
            this.btnSelectObject.TabIndex = 14;
            this.btnSelectObject.Text = "Select Obj";
            this.toolTip1.SetToolTip(this.btnSelectObject, "Selects the object indicated by the currently selected IDX");
            this.btnSelectObject.UseVisualStyleBackColor = true;
            this.btnSelectObject.Click += new EventHandler(this.SelectObjClick);
            //
            // btnAddIDX
            //
            this.btnAddIDX.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddIDX.Location = new Point(196, 19);
            this.btnAddIDX.Name = "btnAddIDX";
            this.btnAddIDX.Size = new Size(75, 23);
            this.btnAddIDX.TabIndex = 2;
            this.btnAddIDX.Text = "Add IDX";
            this.toolTip1.SetToolTip(this.btnAddIDX, "Opens a dialog for you to select an object to link to");
            this.btnAddIDX.UseVisualStyleBackColor = true;
            this.btnAddIDX.Click += new EventHandler(this.AddIDXClick);
            //
            // btnDelIDX
            //
            this.btnDelIDX.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDelIDX.Location = new Point(196, 77);
            this.btnDelIDX.Name = "btnDelIDX";
            this.btnDelIDX.Size = new Size(75, 23);
            this.btnDelIDX.TabIndex = 10;
            this.btnDelIDX.Text = "Delete IDX";
            this.toolTip1.SetToolTip(this.btnDelIDX, "Deletes the IDX from the trigger");
            this.btnDelIDX.UseVisualStyleBackColor = true;
            this.btnDelIDX.Click += new EventHandler(this.btnDelIDX_Click);
            //
            // chk_StartInactive
            //
            this.chk_StartInactive.AutoSize = true;
            this.chk_StartInactive.Location = new Point(15, 180);
            this.chk_StartInactive.Name = "chk_StartInactive";
            this.chk_StartInactive.Size = new Size(89, 17);
            this.chk_StartInactive.TabIndex = 13;
            this.chk_StartInactive.Text = "Start Inactive";
            this.toolTip1.SetToolTip(this.chk_StartInactive, "Whether the trigger starts inactive. Useful for stoneheads you wish to rise.");
            this.chk_StartInactive.UseVisualStyleBackColor = true;
            this.chk_StartInactive.Click += new EventHandler(this.chk_StartInactive_Click);
            this.chk_StartInactive.KeyPress += new KeyPressEventHandler(this.TriggerCheckBoxesKeyPress);
            //
            // chk_Create_POwned
            //
            this.chk_Create_POwned.AutoSize = true;
            this.chk_Create_POwned.Location = new Point(113, 180);
            this.chk_Create_POwned.Name = "chk_Create_POwned";
            this.chk_Create_POwned.Size = new Size(126, 17);
            this.chk_Create_POwned.TabIndex = 12;
            this.chk_Create_POwned.Text = "Create Player Owned";
            this.toolTip1.SetToolTip(this.chk_Create_POwned, "Makes whatever is triggered, owned by the player who successfully worships.");
            this.chk_Create_POwned.UseVisualStyleBackColor = true;
            this.chk_Create_POwned.Click += new EventHandler(this.chk_Create_POwned_Click);
            this.chk_Create_POwned.KeyPress += new KeyPressEventHandler(this.TriggerCheckBoxesKeyPress);
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new Point(202, 102);
            this.label5.Name = "label5";
            this.label5.Size = new Size(65, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Game Turns";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 99);
            this.label4.Name = "label4";
            this.label4.Size = new Size(81, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Time to worship";
            //
            // txtTime
            //
            this.txtTime.Location = new Point(113, 99);
            this.txtTime.MaxLength = 5;
            this.txtTime.Name = "txtTime";
            this.txtTime.Size = new Size(86, 20);
            this.txtTime.TabIndex = 6;
            this.txtTime.Text = "120";
            this.toolTip1.SetToolTip(this.txtTime, "Time to worship in game turns. 12 game turns = 1 second");
            this.txtTime.TextChanged += new EventHandler(this.txtTime_TextChanged);
            this.txtTime.KeyPress += new KeyPressEventHandler(this.txtTriggersKeyPressEvents);
            //
            // txtFollowers
            //
            this.txtFollowers.Location = new Point(113, 73);
            this.txtFollowers.MaxLength = 3;
            this.txtFollowers.Name = "txtFollowers";
            this.txtFollowers.Size = new Size(86, 20);
            this.txtFollowers.TabIndex = 5;
            this.txtFollowers.Text = "1";
            this.toolTip1.SetToolTip(this.txtFollowers, "Number of followers needed to worship");
            this.txtFollowers.TextChanged += new EventHandler(this.txtFollowers_TextChanged);
            this.txtFollowers.KeyPress += new KeyPressEventHandler(this.txtTriggersKeyPressEvents);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 73);
            this.label3.Name = "label3";
            this.label3.Size = new Size(51, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Followers";
            //
            // txt_Occurrences
            //
            this.txt_Occurrences.Location = new Point(113, 47);
            this.txt_Occurrences.MaxLength = 3;
            this.txt_Occurrences.Name = "txt_Occurrences";
            this.txt_Occurrences.Size = new Size(86, 20);
            this.txt_Occurrences.TabIndex = 3;
            this.txt_Occurrences.Text = "1";
            this.toolTip1.SetToolTip(this.txt_Occurrences, "Number of times the trigger can be triggered. 0 = infinite");
            this.txt_Occurrences.TextChanged += new EventHandler(this.txt_Occurrences_TextChanged);
            this.txt_Occurrences.KeyPress += new KeyPressEventHandler(this.txtTriggersKeyPressEvents);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 47);
            this.label2.Name = "label2";
            this.label2.Size = new Size(96, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Num. Occurrences";
            //
            // c_HEADTYPE
            //
            this.c_HEADTYPE.DropDownStyle = ComboBoxStyle.DropDownList;
            this.c_HEADTYPE.FormattingEnabled = true;
            this.c_HEADTYPE.Items.AddRange(new object[] {
                "Stonehead",
                "Timed",
                "Player Death",
                "Obelisk",
                "Vault of Knowledge",
                "Gargoyle"});
            this.c_HEADTYPE.Location = new Point(113, 19);
            this.c_HEADTYPE.Name = "c_HEADTYPE";
            this.c_HEADTYPE.Size = new Size(86, 21);
            this.c_HEADTYPE.TabIndex = 1;
            this.toolTip1.SetToolTip(this.c_HEADTYPE, "Stonehead type");
            this.c_HEADTYPE.SelectedIndexChanged += new EventHandler(this.c_HEADTYPE_SelectedIndexChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Head Type";
            //
            // frmObjects
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 366);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "frmObjects";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmObjects";
            this.Load += new EventHandler(this.ObjectFormLoad);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.g_Objects.ResumeLayout(false);
            this.p_Normal.ResumeLayout(false);
            this.p_Normal.PerformLayout();
            this.p_EffectLandbridge.ResumeLayout(false);
            this.p_EffectLandbridge.PerformLayout();
            this.p_Discovery.ResumeLayout(false);
            this.p_Discovery.PerformLayout();
            this.p_Trigger.ResumeLayout(false);
            this.p_Trigger.PerformLayout();
            this.group_IDXs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Takes no arguments; listeners only learn that the window was closed or hidden, not
        /// which.
        /// </summary>
        public delegate void OnHide();
        public event OnHide HideEvent;
        /// <summary>
        /// Closing is cancelled so the window survives and can be shown again; owners learn of it
        /// through HideEvent.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            // base.OnFormClosing is not called, so handlers attached to this form's FormClosing
            // event are not raised; the window stays visible until something else hides it.
            e.Cancel = true;
            if (HideEvent != null) HideEvent();
        }
        /// <summary>
        /// Raises HideEvent whenever the window becomes hidden, whether by closing or by code.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            // The event is raised before base.OnVisibleChanged, so HideEvent listeners run before
            // VisibleChanged subscribers.
            if (!this.Visible && HideEvent != null) HideEvent();
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// oldIndex is the row selected before the change; newIndex is the new row, or -1 when
        /// nothing is selected.
        /// </summary>
        public delegate void OnObjectChanged(int oldIndex, int newIndex);
        /// <summary>
        /// Raised by SelectedObjectChangedEvent with the new row, and by MouseUpEvent with -1 when
        /// a click leaves nothing selected.
        /// </summary>
        public event OnObjectChanged ObjectChangedEvent;

        public delegate void OnMapNeedRedraw();
        /// <summary>
        /// Raised by UpdateList(true), by UpdateItem with redraw set and after every direction
        /// change.
        /// </summary>
        public event OnMapNeedRedraw MapRedrawEvent;

        /// <summary>
        /// Shared map manager; every read and write of object data in this form goes through it.
        /// </summary>
        cMapManager Manager;
        /// <summary>
        /// Controls are built before the manager is stored. No rows exist until a caller runs
        /// UpdateList.
        /// </summary>
        public frmObjects(ref cMapManager Man) {
            InitializeComponent();
            this.Manager = Man;
        }

        /// <summary>
        /// Runs once on first show, after the constructor, so the combos are filled before any
        /// object can be selected.
        /// </summary>
        private void ObjectFormLoad(object sender, EventArgs e) {
            // Mono scales the splitter distance with the form and leaves the fixed settings panel
            // outside the client area, so the list is given what the settings panel leaves.
            splitContainer1.SplitterDistance = splitContainer1.Width - splitContainer1.Panel2.Width - splitContainer1.SplitterWidth;
            // Replaces the designer's fixed items, so position i in each combo lines up with index
            // i of the value table that UpdateObject and LoadDiscovery index by it.
            c_D_Type.Items.Clear();
            for (int i = 0; i < cPop3Obj.D_Types.Length; i++)
                c_D_Type.Items.Add(cPop3Obj.D_Types[i]);

            c_D_Availability.Items.Clear();
            for (int i = 0; i < cPop3Obj.D_Availabilities.Length; i++)
                c_D_Availability.Items.Add(cPop3Obj.D_Availabilities[i]);

            c_N_ObjOrientation.Items.Clear();
            for (int i = 0; i < cPop3Obj.N_DIRECTIONS.Length; i++)
                c_N_ObjOrientation.Items.Add(cPop3Obj.N_DIRECTIONS[i]);
        }

        //Quick way to perform IIF via: IIF(bool expression, byte ifTrue, byte ifFalse)
        private byte IIF(Boolean expression, byte ifTrue, byte ifFalse) {
            return expression ? ifTrue : ifFalse;
        }

        /// <summary>
        /// True while ShowPanel fills the controls from an object. Setting SelectedIndex or Text
        /// raises change events, and this flag stops those events from writing the half-filled
        /// controls back into the object.
        /// </summary>
        private bool LoadingData;

        /// <summary>
        /// All writes to LoadingData go through this setter. ShowPanel sets it at the start and
        /// clears it on both of its exits.
        /// </summary>
        private void SetLoading(bool val)
        {
            LoadingData = val;
        }

        private bool GetLoading()
        {
            return LoadingData;
        }

        /// <summary>
        /// Rebuilds every row from the manager after sorting, so row i always matches
        /// Manager.Objects[i]. Coordinates are stored doubled and shown halved, so ux 100 is listed
        /// as X 50.
        /// </summary>
        public void UpdateList() {
            lstObjs.BeginUpdate();
            // Sorting happens before the rows are built, so row order follows the sorted manager.
            Manager.SortObjects();

            // Clearing the rows also clears the selection, so the ShowPanel call below finds
            // nothing selected and hides every panel.
            lstObjs.Items.Clear();
            // Only used to supply the default font for the tribe cell.
            ListViewItem TempItem = new ListViewItem();
            // The bound is inclusive. When GetLastObject returns 4, rows 0 to 4 are built and
            // labelled "1" to "5".
            for (int i = 0; i <= Manager.GetLastObject(); i++) {
                ListViewItem ListItem = new ListViewItem(System.Convert.ToString(i + 1), -1);
                ListItem.UseItemStyleForSubItems = false;
                ListItem.SubItems.Add(Manager.Objects[i].ident());
                ListItem.SubItems.Add(System.Convert.ToString(Manager.Objects[i].ux / 2));
                ListItem.SubItems.Add(System.Convert.ToString(Manager.Objects[i].uy / 2));
                // UseItemStyleForSubItems is false above so that only this tribe cell takes the
                // tribe colours.
                ListItem.SubItems.Add(Manager.Objects[i].TribeString, Manager.Objects[i].ForeColour, Manager.Objects[i].TribeColour, TempItem.Font);
                // Rows are appended in object order, which keeps row i matched to object i for
                // every other method here.
                lstObjs.Items.Add(ListItem);
            }
            // Called inside BeginUpdate, so the panel is switched before the list repaints.
            ShowPanel();
            lstObjs.EndUpdate();
        }

        /// <summary>
        /// A redraw is requested only when asked for and when a listener is attached.
        /// </summary>
        public void UpdateList(bool redraw) {
            this.UpdateList();
            if (redraw) if (MapRedrawEvent != null) MapRedrawEvent();
        }

        /// <summary>
        /// Replaces a single row in place. The row at index must already exist, which is why Add
        /// and Duplicate append an empty row before calling this.
        /// </summary>
        public void UpdateItem(int index, Boolean redraw) {
            // The landbridge text box is refreshed here even when its panel is hidden, so it is
            // current when the row is later selected.
            lstObjs.BeginUpdate();

            if (Manager.Objects[index].IsEffectLandBridge())
                LoadEffectLandBridge(index);

            ListViewItem TempItem = new ListViewItem();
            // The row text is one-based, as in UpdateList, so object 0 shows as "1", the same number
            // a trigger link uses.
            ListViewItem ListItem = new ListViewItem(System.Convert.ToString(index + 1), -1);
            ListItem.UseItemStyleForSubItems = false;
            ListItem.SubItems.Add(Manager.Objects[index].ident());
            ListItem.SubItems.Add(System.Convert.ToString(Manager.Objects[index].ux / 2));
            ListItem.SubItems.Add(System.Convert.ToString(Manager.Objects[index].uy / 2));
            ListItem.SubItems.Add(Manager.Objects[index].TribeString, Manager.Objects[index].ForeColour, Manager.Objects[index].TribeColour, TempItem.Font);
            // Replaces the row object itself, so index must be inside the current row count.
            lstObjs.Items[index] = ListItem;
            ShowPanel();
            // The map redraw is requested before EndUpdate lets the list repaint.
            if (redraw) if (MapRedrawEvent != null) MapRedrawEvent();
            lstObjs.EndUpdate();
        }

        /// <summary>
        /// Clears every selection flag, in the list and on the objects, so only Newindex ends up
        /// selected. Nothing happens while the first free slot is 0.
        /// </summary>
        public void SelectAnotherItem(int Newindex) {
            // A first free slot of 0 means the list holds no objects, so there is no row to
            // select.
            if (Manager.GetFirstObject() == 0) return;
            // The loop assumes the list has a row for every index up to GetLastObject, as
            // UpdateList builds it.
            for (int i = 0, last = Manager.GetLastObject(); i <= last; i++) {
                lstObjs.Items[i].Selected = false;
                Manager.objs[i].Selected = false;
            }
            // Setting Selected raises SelectedIndexChanged. SelectedObjectChangedEvent then sets
            // CurItem and reports ObjectChangedEvent with the stored OldIndex. The deselections in
            // the loop raise it too, but that handler returns while nothing is selected.
            lstObjs.Items[Newindex].Selected = true;
            Manager.objs[Newindex].Selected = true;
            // CurItem is also set here so ShowPanel reads the new row even if no selection event
            // was raised.
            CurItem = lstObjs.SelectedItems[0];
            ShowPanel();
        }

        #region EVENTS
        /// <summary>
        /// Only Up and Down are let through. OldIndex is taken before the key moves the selection,
        /// so KeyUp and SelectedIndexChanged can report the old and new rows.
        /// </summary>
        private void lstObjs_KeyDown(object sender, KeyEventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) return;
            if (lstObjs.SelectedItems[0].Index < 0) return;
            // Other keys are marked handled so that typing does not jump the selection.
            if (!((e.KeyCode == Keys.Up) | (e.KeyCode == Keys.Down))) {
                e.Handled = true;
                return;
            }
            OldIndex = lstObjs.SelectedItems[0].Index;
        }

        /// <summary>
        /// Runs after the arrow key has moved the selection, so SelectedItems already holds the new
        /// row. ObjectChangedEvent comes from SelectedIndexChanged, not from here.
        /// </summary>
        private void lstObjs_KeyUp(object sender, KeyEventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) return;
            if (lstObjs.SelectedItems[0].Index < 0) return;
            if (!((e.KeyCode == Keys.Up) | (e.KeyCode == Keys.Down))) {
                e.Handled = true;
                return;
            }
            CurItem = lstObjs.SelectedItems[0];
            ShowPanel();
        }

        /// <summary>
        /// A click on empty space leaves nothing selected, so listeners get -1 as the new index and
        /// the settings panels are hidden.
        /// </summary>
        private void MouseUpEvent(object sender, MouseEventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) {
                CurItem = null;
                if (ObjectChangedEvent != null) ObjectChangedEvent(OldIndex, -1);
                ShowPanel();
                return;
            }

            // The panel is refreshed even when the click kept the same row, so its controls show
            // the stored values again.
            CurItem = lstObjs.SelectedItems[0];
            ShowPanel();
        }

        /// <summary>
        /// Records the selection before the click changes it.
        /// </summary>
        private void MouseDownEvent(object sender, MouseEventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) return;
            if (lstObjs.SelectedItems[0].Index < 0) return;
            OldIndex = lstObjs.SelectedItems[0].Index;
        }

        /// <summary>
        /// Returns early when the selection is empty, so the -1 deselection report comes only from
        /// MouseUpEvent.
        /// </summary>
        private void SelectedObjectChangedEvent(object sender, EventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) return;
            if (lstObjs.SelectedItems[0].Index < 0) return;
            CurItem = lstObjs.SelectedItems[0];
            if (ObjectChangedEvent != null) ObjectChangedEvent(OldIndex, CurItem.Index);
            ShowPanel();
        }

        /// <summary>
        /// Trigger links are one-based object numbers, with at most 10 slots. After sorting, the
        /// first 0 ends the list. Link 5 shows object Manager.objs[4].
        /// </summary>
        private void LoadIDXs() {
            cPop3Obj obj = Manager.objs[CurItem.Index];
            // Sorting first moves the empty slots behind the links, which lets the loop stop at
            // the first 0.
            Manager.SortTriggerLinks(CurItem.Index);
            lstIDXs.Items.Clear();

            cPop3Obj ob;
            // Counts the list rows added. Because the loop stops at the first empty slot, it stays
            // equal to i.
            int n = 0;
            for (int i = 0; i < 10; i++) {
                if (obj.GetIDX(i) == 0) break;

                // Links are one-based, so link 1 refers to Manager.objs[0].
                ob = Manager.objs[obj.GetIDX(i) - 1];

                lstIDXs.Items.Add(System.Convert.ToString(obj.GetIDX(i)));
                lstIDXs.Items[n].SubItems.Add(ob.ident());
                lstIDXs.Items[n].SubItems.Add(System.Convert.ToString(ob.ux / 2));
                lstIDXs.Items[n].SubItems.Add(System.Convert.ToString(ob.uy / 2));
                n += 1;
            }
        }

        /// <summary>
        /// Refreshes one link row in place; the slot at index must hold a non-zero link.
        /// </summary>
        private void LoadIDX(int index) {
            // Same one-based rule as LoadIDXs: a link of 3 reads Manager.objs[2].
            cPop3Obj ob = Manager.objs[Manager.objs[CurItem.Index].GetIDX(index) - 1];
            lstIDXs.Items[index].SubItems.Clear();
            lstIDXs.Items[index].Text = System.Convert.ToString(Manager.objs[CurItem.Index].GetIDX(index));
            lstIDXs.Items[index].SubItems.Add(ob.ident());
            lstIDXs.Items[index].SubItems.Add(System.Convert.ToString(ob.ux / 2));
            lstIDXs.Items[index].SubItems.Add(System.Convert.ToString(ob.uy / 2));
        }

        /// <summary>
        /// uangle holds the head type for triggers. Values 0 to 5 map straight to the combo order,
        /// and any other value shows as Stonehead.
        /// </summary>
        private void LoadTrigger() {
            cPop3Obj obj = Manager.objs[CurItem.Index];

            switch (obj.uangle)
            {
                case 0:
                    c_HEADTYPE.SelectedIndex = 0;
                    break;
                case 1:
                    c_HEADTYPE.SelectedIndex = 1;
                    break;
                case 2:
                    c_HEADTYPE.SelectedIndex = 2;
                    break;
                case 3:
                    c_HEADTYPE.SelectedIndex = 3;
                    break;
                case 4:
                    c_HEADTYPE.SelectedIndex = 4;
                    break;
                case 5:
                    c_HEADTYPE.SelectedIndex = 5;
                    break;
                default:
                    c_HEADTYPE.SelectedIndex = 0;
                    break;
            }

            // Setting these texts raises their TextChanged handlers. They may cap the text, but
            // their UpdateObject call returns at once because ShowPanel has set LoadingData.
            txt_Occurrences.Text = System.Convert.ToString(obj.T_getNumOccurrences());
            txtTime.Text = System.Convert.ToString(obj.T_GetWorshipTime());
            txtFollowers.Text = System.Convert.ToString(obj.T_GetNumWorshippers());

            // Any positive stored value shows as checked. UpdateObject writes back only 1 or 0, so
            // a stored 2 becomes 1 after the next edit.
            if (obj.T_StartInactive > 0) chk_StartInactive.Checked = true;
            else chk_StartInactive.Checked = false;

            if (obj.T_CreatePlayerOwned) chk_Create_POwned.Checked = true;
            else chk_Create_POwned.Checked = false;

            txtCellRadius.Text = System.Convert.ToString(obj.T_CellRadius);
            txtInactiveTime.Text = System.Convert.ToString(obj.T_InactiveTime);
            // Links are loaded last, after the trigger fields, and the sort inside LoadIDXs writes
            // the reordered links back to the object.
            LoadIDXs();
        }

        #region ADDIDX
        private void AddIDXClick(object sender, EventArgs e) {
            // All 10 link slots are full once the last one is non-zero, so no more can be added.
            if (Manager.objs[CurItem.Index].GetIDX(9) > 0) return;
            frmAddIDX frmAddIDX;
            // The picker gets the same manager, so its indexes refer to the same object array as
            // this list.
            frmAddIDX = new frmAddIDX(ref Manager);
            frmAddIDX.Text = "Choose object";
            // Only OK with a real pick counts. Cancel, or OK with Index -1, leaves the links
            // unchanged.
            if (frmAddIDX.ShowDialog() == DialogResult.OK)
                if (frmAddIDX.Index > -1) {
                    // The new one-based link goes into the last slot, then the links are sorted
                    // before the list is reloaded.
                    Manager.objs[CurItem.Index].SetIDX(9, System.Convert.ToUInt16(frmAddIDX.Index + 1));
                    Manager.SortTriggerLinks(CurItem.Index);
                    LoadIDXs();
                }
        }
        #endregion

        private void SelectObjClick(object sender, EventArgs e) {
            if (lstIDXs.SelectedItems.Count < 1) return;
            if (lstIDXs.SelectedItems[0].Index < 0) return;
            // GetIDX is one-based, hence index - 1 when selecting. UpdateObject runs first so the
            // current edits are stored before the selection moves.
            int index = Manager.objs[CurItem.Index].GetIDX(lstIDXs.SelectedItems[0].Index);
            // UpdateObject still sees the old CurItem, so the trigger's edits are stored on the
            // trigger and not on the linked object.
            UpdateObject();
            SelectAnotherItem(index - 1);
        }

        private void btnDelIDX_Click(object sender, EventArgs e) {
            if (lstIDXs.SelectedItems.Count < 1) return;
            if (lstIDXs.SelectedItems[0].Index < 0) return;
            // Writing 0 empties the slot; LoadIDXs sorts again before listing.
            Manager.objs[CurItem.Index].SetIDX(lstIDXs.SelectedItems[0].Index, 0);
            LoadIDXs();
        }

        /// <summary>
        /// Allows backspace (char 8) and digits only, as the boxes hold whole numbers. Pasted text
        /// is not filtered here.
        /// </summary>
        private void txtTriggersKeyPressEvents(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == 8) return;
            // Any character that is not a digit or backspace is swallowed. For example, typing
            // "1a2" leaves "12".
            if ((e.KeyChar >= '0') & (e.KeyChar <= '9')) return;
            e.Handled = true;
        }

        private void txtTime_TextChanged(object sender, EventArgs e) {
            // An emptied box becomes "0" so the conversion below has a number. Setting Text raises
            // this handler again, which then passes.
            if (txtTime.Text.Length < 1) txtTime.Text = "0";
            // Capped at 16384, which fits the UInt16 that UpdateObject converts to.
            if (System.Convert.ToUInt32(txtTime.Text) > 16384) txtTime.Text = "16384";
            // The cap is applied before UpdateObject, so the ToUInt16 conversion there never sees
            // more than 16384.
            UpdateObject();
        }

        private void txt_Occurrences_TextChanged(object sender, EventArgs e) {
            if (txt_Occurrences.Text.Length < 1) txt_Occurrences.Text = "0";
            // Capped at 255 to fit the byte it is stored in; typing 300 becomes 255.
            if (System.Convert.ToUInt32(txt_Occurrences.Text) > 255) txt_Occurrences.Text = "255";
            UpdateObject();
        }

        /// <summary>
        /// The boxes have MaxLength 3, so 999 can be typed. The cap brings it down to 255 before
        /// ToByte runs in UpdateObject.
        /// </summary>
        private void txtFollowers_TextChanged(object sender, EventArgs e) {
            if (txtFollowers.Text.Length < 1) txtFollowers.Text = "0";
            if (System.Convert.ToUInt32(txtFollowers.Text) > 255) txtFollowers.Text = "255";
            UpdateObject();
        }

        private void txtCellRadius_TextChanged(object sender, EventArgs e)
        {
            // Same empty-to-"0" and 255 rules as the other byte fields; the value is stored in
            // T_CellRadius.
            if (txtCellRadius.Text.Length < 1) txtCellRadius.Text = "0";
            if (System.Convert.ToUInt32(txtCellRadius.Text) > 255) txtCellRadius.Text = "255";
            UpdateObject();
        }

        private void txtInactiveTime_TextChanged(object sender, EventArgs e)
        {
            // Same rules again; the value is stored in T_InactiveTime.
            if (txtInactiveTime.Text.Length < 1) txtInactiveTime.Text = "0";
            if (System.Convert.ToUInt32(txtInactiveTime.Text) > 255) txtInactiveTime.Text = "255";
            UpdateObject();
        }

        /// <summary>
        /// Click is raised after the check box has toggled, so UpdateObject reads the new Checked
        /// state.
        /// </summary>
        private void chk_StartInactive_Click(object sender, EventArgs e) {
            UpdateObject();
        }

        private void chk_Create_POwned_Click(object sender, EventArgs e) {
            UpdateObject();
        }

        private void TriggerCheckBoxesKeyPress(object sender, KeyPressEventArgs e) {
            // Space is the only key let through to the check boxes. It also writes the current
            // state back through UpdateObject.
            if (e.KeyChar == ' ') {
                UpdateObject();
            } else {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the combo index as the head type. During loading this returns without writing,
        /// because LoadingData is set.
        /// </summary>
        private void c_HEADTYPE_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateObject();
        }

        private void c_D_Type_SelectedIndexChanged(object sender, EventArgs e) {
            // The object is converted only on a user change. During loading, the type combo just
            // mirrors the stored type.
            if (c_D_Type.SelectedIndex == 0 && !GetLoading()) {
                // The object is converted before the model list is reloaded, so the first model
                // that LoadBuildingsList selects is written into the already converted object.
                Manager.objs[CurItem.Index].ChangeToDiscovery(2);
                LoadBuildingsList();
            }

            if (c_D_Type.SelectedIndex == 1 && !GetLoading()) {
                Manager.objs[CurItem.Index].ChangeToDiscovery(6);
                LoadMana();
            }

            if (c_D_Type.SelectedIndex == 2 && !GetLoading()) {
                Manager.objs[CurItem.Index].ChangeToDiscovery(11);
                LoadSpellsList();
            }

            // Runs on every change. While loading it returns at once, so a stored object is never
            // rewritten just by being shown.
            UpdateObject();
        }

        private void c_D_Model_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateObject();
        }

        private void c_D_Availability_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateObject();
        }

        private void txtMana_TextChanged(object sender, EventArgs e) {
            if (txtMana.Text.Length < 1) txtMana.Text = "0";
            // MaxLength 6 already limits typed input; the cap also covers text set from code.
            if (System.Convert.ToInt64(txtMana.Text) > 100000000) txtMana.Text = "100000000";
            UpdateObject();
        }

        /// <summary>
        /// Building and spell discoveries use a model and an availability; mana is disabled for
        /// them. Selecting index 0 raises the model change handler.
        /// </summary>
        private void LoadBuildingsList() {
            c_D_Model.Enabled = true;
            txtMana.Enabled = false;
            c_D_Availability.Enabled = true;
            c_D_Model.Items.Clear();
            for (int i = 0; i < cPop3Obj.D_Buildings_Models.Length; i++) {
                c_D_Model.Items.Add(cPop3Obj.D_Buildings_Models[i]);
            }
            // Selecting index 0 triggers c_D_Model_SelectedIndexChanged. Outside loading this
            // writes the first model's value into the object; during loading LoadDiscovery then
            // replaces the selection with the stored model.
            c_D_Model.SelectedIndex = 0;
        }
        private void LoadSpellsList() {
            c_D_Model.Enabled = true;
            txtMana.Enabled = false;
            c_D_Availability.Enabled = true;
            c_D_Model.Items.Clear();
            for (int i = 0; i < cPop3Obj.D_Spells_Models.Length; i++) {
                c_D_Model.Items.Add(cPop3Obj.D_Spells_Models[i]);
            }
            c_D_Model.SelectedIndex = 0;
        }

        /// <summary>
        /// Mana discoveries have no model and use fixed availability index 2, so that combo is
        /// locked.
        /// </summary>
        private void LoadMana() {
            // When called from the type handler the index is already 1. From LoadDiscovery it runs
            // while loading, so the type handler converts nothing.
            c_D_Type.SelectedIndex = 1;

            c_D_Model.Enabled = false;
            txtMana.Enabled = true;
            c_D_Availability.SelectedIndex = 2;
            c_D_Availability.Enabled = false;
            // Focus moves to the mana box, the only field the user can still change for mana.
            txtMana.Focus();
        }

        /// <summary>
        /// Matches the stored values against the value tables and selects the matching entries.
        /// When nothing matches, the selection that LoadBuildingsList, LoadSpellsList or LoadMana
        /// just set stays.
        /// </summary>
        private void LoadDiscovery() {
            cPop3Obj obj = Manager.objs[CurItem.Index];

            if (obj.D_DiscoveryType == cPop3Obj.D_Types_Values[0]) {
                LoadBuildingsList();
                c_D_Type.SelectedIndex = 0;
                // The loops do not stop on a match, so if a value appears twice in a table the
                // later index is selected.
                for (int i = 0; i < cPop3Obj.D_Availabilities_Values.Length; i++)
                    if (cPop3Obj.D_Availabilities_Values[i] == obj.D_Availability) c_D_Availability.SelectedIndex = i;
                for (int i = 0; i < cPop3Obj.D_Buildings_Models_Values.Length; i++)
                    if (cPop3Obj.D_Buildings_Models_Values[i] == obj.D_Model) c_D_Model.SelectedIndex = i;
            }

            if (obj.D_DiscoveryType == cPop3Obj.D_Types_Values[1]) {
                LoadMana();
                // Same selection LoadMana has just made; kept so every branch sets the type combo
                // the same way.
                c_D_Type.SelectedIndex = 1;
                for (int i = 0; i < cPop3Obj.D_Availabilities_Values.Length; i++)
                    if (cPop3Obj.D_Availabilities_Values[i] == obj.D_Availability) c_D_Availability.SelectedIndex = i;
                // Set after the availability, so the capped mana handler runs last. A stored
                // 200000000 is shown as 100000000, but the object keeps its value until a later
                // edit, because UpdateObject returns while loading.
                txtMana.Text = System.Convert.ToString(obj.D_Mana_Mana);
            }

            if (obj.D_DiscoveryType == cPop3Obj.D_Types_Values[2]) {
                LoadSpellsList();
                c_D_Type.SelectedIndex = 2;
                for (int i = 0; i < cPop3Obj.D_Availabilities_Values.Length; i++)
                    if (cPop3Obj.D_Availabilities_Values[i] == obj.D_Availability) c_D_Availability.SelectedIndex = i;
                for (int i = 0; i < cPop3Obj.D_Spells_Models_Values.Length; i++)
                    if (cPop3Obj.D_Spells_Models_Values[i] == obj.D_Model) c_D_Model.SelectedIndex = i;
            }

        }

        /// <summary>
        /// Reads Manager.Objects rather than objs, the same array UpdateItem uses for row text.
        /// </summary>
        private void LoadEffectLandBridge(int Index) {
            // Shown halved, like the list coordinates.
            txtLandBridgeTarget.Text = System.Convert.ToString(Manager.Objects[Index].E_LB_X / 2) + ", " + System.Convert.ToString(Manager.Objects[Index].E_LB_Y / 2);
        }

        #endregion

        #region PANEL
        /// <summary>
        /// Shows only the panel that fits the selected object's kind, and loads it while
        /// LoadingData is set so that nothing is written back. Plain effects show no panel.
        /// </summary>
        private void ShowPanel() {
            // Set first, so every change event raised while a panel is filled is ignored by
            // UpdateObject.
            SetLoading(true);
            // With nothing selected, every panel is hidden and the loading flag is cleared before
            // returning.
            if ((lstObjs.SelectedItems.Count < 1) || (!(lstObjs.SelectedItems[0].Index > -1))) {
                p_Trigger.Visible = false;
                p_Discovery.Visible = false;
                p_EffectLandbridge.Visible = false;
                p_Normal.Visible = false;
                SetLoading(false);
                return;
            }

            // CurItem must already point at the selected row; every caller sets it before calling.
            // The checks run in this order and the first matching kind wins.
            if (Manager.objs[CurItem.Index].IsNormalObject()) {
                LoadNormalObject();

                p_Trigger.Visible = false;
                p_Discovery.Visible = false;
                p_EffectLandbridge.Visible = false;
                p_Normal.Visible = true;

            } else if (Manager.objs[CurItem.Index].IsDiscovery()) {
                LoadDiscovery();

                p_Trigger.Visible = false;
                p_Discovery.Visible = true;
                p_EffectLandbridge.Visible = false;
                p_Normal.Visible = false;

            } else if (Manager.objs[CurItem.Index].IsTrigger()) {
                LoadTrigger();

                p_Trigger.Visible = true;
                p_Discovery.Visible = false;
                p_EffectLandbridge.Visible = false;
                p_Normal.Visible = false;

            } else if (Manager.objs[CurItem.Index].IsEffectLandBridge()) {
                p_Trigger.Visible = false;
                p_Discovery.Visible = false;
                p_EffectLandbridge.Visible = true;
                p_Normal.Visible = false;
                LoadEffectLandBridge(CurItem.Index);

            } else if (Manager.objs[CurItem.Index].IsEffect()) {
                p_Trigger.Visible = false;
                p_Discovery.Visible = false;
                p_EffectLandbridge.Visible = false;
                p_Normal.Visible = false;
            }
            SetLoading(false);
        }
        #endregion

        #region NormalObject
        /// <summary>
        /// For normal objects uangle holds a direction value. A value not in the table is reset to
        /// 0 and the first direction is shown.
        /// </summary>
        private void LoadNormalObject() {
            for (int i = 0; i < cPop3Obj.N_DIRECTIONS_VALUES.Length; i++)
                if (Manager.objs[CurItem.Index].uangle == cPop3Obj.N_DIRECTIONS_VALUES[i]) {
                    c_N_ObjOrientation.SelectedIndex = i;
                    return;
                }
            // This reset writes to the object even though LoadingData is set, so viewing an object
            // with an unknown direction changes it to 0.
            Manager.objs[CurItem.Index].uangle = 0;
            c_N_ObjOrientation.SelectedIndex = 0;
        }

        private void c_N_ObjOrientation_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateObject();
            // The redraw request is made even during loading, when UpdateObject has returned
            // without writing.
            MapRedrawEvent();
        }
        #endregion

        #region UPDATEOBJECT
        /// <summary>
        /// Copies the controls back into the selected object. It does nothing while loading, and
        /// only refreshes the panel when the first free slot is below 1.
        /// </summary>
        private void UpdateObject() {
            if (GetLoading()) return;
            // A first free slot below 1 means there are no objects, so there is nothing to write
            // into.
            if (Manager.GetFirstObject() < 1) {
                ShowPanel();
                return;
            }
            // The object is taken from CurItem, so the selection must not have moved since the
            // panel was filled.
            cPop3Obj obj = Manager.objs[CurItem.Index];

            if (obj.IsTrigger()) {
                obj.T_CreatePlayerOwned = chk_Create_POwned.Checked;
                // Checked is stored as 1 and unchecked as 0, through the byte IIF helper.
                obj.T_StartInactive = IIF(chk_StartInactive.Checked, 1, 0);
                // The head type is stored as the combo index, the reverse of LoadTrigger.
                obj.uangle = (byte)c_HEADTYPE.SelectedIndex;
                // The text handlers have already capped these values, so the byte and UInt16
                // conversions stay in range.
                obj.T_setNumOccurrences(System.Convert.ToByte(txt_Occurrences.Text));
                obj.T_SetNumWorshippers(System.Convert.ToByte(txtFollowers.Text));
                obj.T_SetWorshipTime(System.Convert.ToUInt16(txtTime.Text));
                obj.T_CellRadius = System.Convert.ToByte(txtCellRadius.Text);
                obj.T_InactiveTime = System.Convert.ToByte(txtInactiveTime.Text);
            }

            if (obj.IsDiscovery()) {
                // The combo positions are turned back into stored values through the tables, so
                // the combo items must keep the tables' order.
                obj.D_DiscoveryType = cPop3Obj.D_Types_Values[c_D_Type.SelectedIndex];
                obj.D_Availability = cPop3Obj.D_Availabilities_Values[c_D_Availability.SelectedIndex];

                if (c_D_Type.SelectedIndex == 0) {
                    obj.D_Model = cPop3Obj.D_Buildings_Models_Values[c_D_Model.SelectedIndex];
                    obj.setByte(10, 1);
                } else if (c_D_Type.SelectedIndex == 1) {
                    // Mana uses one fixed model value whatever the model combo shows, since that
                    // combo is disabled for mana.
                    obj.D_Model = cPop3Obj.D_Mana_Model_Value;
                    obj.D_Mana_Mana = System.Convert.ToInt64(txtMana.Text);
                    obj.setByte(10, 1);
                } else if (c_D_Type.SelectedIndex == 2) {
                    obj.D_Model = cPop3Obj.D_Spells_Models_Values[c_D_Model.SelectedIndex];
                    obj.setByte(10, 1);
                }
            }

            if (obj.IsNormalObject()) {
                // Stores the direction value from the table, not the combo index.
                obj.uangle = cPop3Obj.N_DIRECTIONS_VALUES[c_N_ObjOrientation.SelectedIndex];
            }
        }
        #endregion

        #region BUTTONS
        private void btnAdd_Click(object sender, EventArgs e) {
            // New objects go into the first free slot; -1 means there is none.
            int i = Manager.GetFirstObject();
            if (i == -1) return;
            frmObj frmObj;
            DialogResult result;
            frmObj = new frmObj();
            frmObj.Text = "Add new object";
            result = frmObj.ShowDialog();

            // Any result except Cancel is taken as accepted.
            if (result != DialogResult.Cancel) {

                // Group 6 model 2 becomes a discovery and group 6 model 6 a trigger. The kind is
                // set before group, type and tribe so those fields are written last.
                if (frmObj._group == cPop3Obj.GROUP_GENERAL && frmObj._model == cPop3Obj.GENERAL_DISCOVERY)
                    Manager.objs[i].ChangeToDiscovery(2);
                else if (frmObj._group == cPop3Obj.GROUP_GENERAL && frmObj._model == cPop3Obj.GENERAL_TRIGGER)
                    Manager.objs[i].ChangeToTrigger();
                else
                    Manager.objs[i].ChangeToNormalObject();

                Manager.objs[i].ugroup = frmObj._group;
                Manager.objs[i].utype = frmObj._model;
                Manager.objs[i].utribe = frmObj._tribe;

                // Appends an empty row so that UpdateItem can replace it at index i.
                lstObjs.Items.Add("");
                // This relies on i being the index of the row just appended, meaning the first
                // free slot equals the current row count.
                UpdateItem(i, true);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) return;
            if (lstObjs.SelectedItems[0].Index < 0) return;
            // CurItem is used for the object, while the checks above use the list selection; both
            // must point at the same row.
            int index = CurItem.Index;
            cPop3Obj obj;
            obj = Manager.objs[index];

            frmObj frmObj;
            DialogResult Result;
            frmObj = new frmObj(obj.ugroup, obj.utype, obj.utribe);
            frmObj.Text = "Edit Object IDX:" + (index + 1).ToString();
            Result = frmObj.ShowDialog();

            if (Result != DialogResult.Cancel) {

                if (frmObj._group == cPop3Obj.GROUP_GENERAL && frmObj._model == cPop3Obj.GENERAL_DISCOVERY) //Discovery
                {
                    // An existing discovery or trigger keeps its settings. Only an object of
                    // another kind is converted.
                    if (!obj.IsDiscovery())
                        obj.ChangeToDiscovery(2);
                } else if (frmObj._group == cPop3Obj.GROUP_GENERAL && frmObj._model == cPop3Obj.GENERAL_TRIGGER) //Triggers
                  {
                    if (!obj.IsTrigger())
                        obj.ChangeToTrigger();
                } else if (frmObj._group == cPop3Obj.GROUP_EFFECTS) //Effect
                  {
                    // An existing effect keeps its state; any other object chosen as group 7 is
                    // reset as a normal object.
                    if (!obj.IsEffect())
                        obj.ChangeToNormalObject();
                } else //Else, it certainly should mean a Normal Object
                    obj.ChangeToNormalObject();

                // As in Add, these fields are written after any kind change, so the conversion
                // cannot overwrite the chosen values.
                obj.utype = frmObj._model;
                obj.ugroup = frmObj._group;
                obj.utribe = frmObj._tribe;

                // Only this row is rebuilt, and the map is asked to redraw.
                UpdateItem(index, true);
            }
        }

        private void btnDuplicate_Click(object sender, EventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) return;
            if (lstObjs.SelectedItems[0].Index < 0) return;
            int i = Manager.GetFirstObject();
            // With no free slot, nothing is duplicated.
            if (i == -1) return;
            cPop3Obj newObj = new cPop3Obj();

            cPop3Obj eObj = Manager.objs[CurItem.Index].Clone();
            byte[] export = eObj.exportObjAsByteArray();
            // Copies the first 55 exported bytes of a clone into a fresh object at the free slot.
            for (int b = 0; b < cPop3Obj.RecordSize; b++) {
                newObj.setByte(b, export[b]);
            }

            // The copy replaces whatever object sat in the free slot.
            Manager.objs[i] = newObj;


            // As in Add, an empty row is appended at index i for UpdateItem to replace.
            lstObjs.Items.Add("");
            UpdateItem(i, true);
        }

        private void btnDelete_Click(object sender, EventArgs e) {
            if (lstObjs.SelectedItems.Count < 1) return;
            if (lstObjs.SelectedItems[0].Index < 0) return;
            int index = CurItem.Index;
            // The deleted object moves to the end, and links to its one-based number are then
            // cleared across the triggers.
            Manager.objs[index].delObj();
            Manager.MoveObjToEnd(index);
            // Links use one-based numbers, so deleting row 2 clears trigger links holding 3.
            Manager.FixTriggers(index + 1, 0);

            // The last row is dropped to match the shortened object list, then the list is rebuilt
            // from the manager.
            lstObjs.Items[(lstObjs.Items.Count - 1)].Remove();
            Manager.GetFirstObject();
            // The rebuild leaves nothing selected and requests no map redraw.
            UpdateList(false);

            // Reselects the row before the deleted one, or row 0 if the first row was deleted.
            if (lstObjs.Items.Count > 0) {
                if (index == 0)
                    SelectAnotherItem(index);
                else
                    SelectAnotherItem(index - 1);
                return;
            }
            if (lstObjs.Items.Count == 1)
                SelectAnotherItem(0);


        }
        #endregion
    }
}

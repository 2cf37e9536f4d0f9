using System.Windows.Forms;
namespace Populous_IDE
{
    partial class frmObj
    {
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        #region Variables
        private ComboBox c_Tribe;
        private ComboBox c_Group;
        private ComboBox c_Model;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnCancel;
        private Button btnOK;
        #endregion
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_Tribe = new System.Windows.Forms.ComboBox();
            this.c_Group = new System.Windows.Forms.ComboBox();
            this.c_Model = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // c_Tribe
            // 
            this.c_Tribe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_Tribe.FormattingEnabled = true;
            this.c_Tribe.Location = new System.Drawing.Point(56, 66);
            this.c_Tribe.Name = "c_Tribe";
            this.c_Tribe.Size = new System.Drawing.Size(121, 21);
            this.c_Tribe.TabIndex = 0;
            // 
            // c_Group
            // 
            this.c_Group.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_Group.FormattingEnabled = true;
            this.c_Group.Location = new System.Drawing.Point(56, 12);
            this.c_Group.Name = "c_Group";
            this.c_Group.Size = new System.Drawing.Size(121, 21);
            this.c_Group.TabIndex = 1;
            this.c_Group.SelectedIndexChanged +=new System.EventHandler(c_Group_SelectedIndexChanged); 
            // 
            // c_Model
            // 
            this.c_Model.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.c_Model.FormattingEnabled = true;
            this.c_Model.Location = new System.Drawing.Point(56, 39);
            this.c_Model.Name = "c_Model";
            this.c_Model.Size = new System.Drawing.Size(121, 21);
            this.c_Model.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Group";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Model";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Tribe";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(102, 94);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(18, 94);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // frmObj
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(197, 144);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.c_Model);
            this.Controls.Add(this.c_Group);
            this.Controls.Add(this.c_Tribe);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmObj";
            this.Text = "frmObj";
            this.Load += new System.EventHandler(this.frmObj_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

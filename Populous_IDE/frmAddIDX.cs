/*
 * Shows a modal list of every object in the level so the caller can pick one to link to a trigger.
 * The constructor fills one row per object from the map manager, and the caller reads Index after
 * ShowDialog returns. The manager is passed by ref but only read here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Populous_IDE
{
    /// <summary>
    /// Lists the level's objects to link to a trigger; Index is the chosen object, -1 for none
    /// </summary>
    public class frmAddIDX : Form
    {
        private ListView lstObjects;
        private Button btnOK;
        private Button btnCancel;

        public frmAddIDX(ref cMapManager Manager)
        {
            lstObjects = new ListView();
            btnOK = new Button();
            btnCancel = new Button();
            lstObjects.Location = new Point(12, 12);
            lstObjects.Size = new Size(260, 300);
            lstObjects.View = View.Details;
            lstObjects.FullRowSelect = true;
            lstObjects.MultiSelect = false;
            lstObjects.HideSelection = false;
            lstObjects.Columns.Add("IDX", 40);
            lstObjects.Columns.Add("Object", 90);
            lstObjects.Columns.Add("X", 40);
            lstObjects.Columns.Add("Y", 40);
            lstObjects.Name = "lstObjects";
            // The bound is inclusive, so objects 0 through GetLastObject() are listed. Any slots
            // past that index are left out.
            for (int i = 0; i <= Manager.GetLastObject(); i++)
            {
                // The IDX column counts from one, while Index returns the zero-based row. So the
                // row showing "1" is object 0.
                ListViewItem item = lstObjects.Items.Add(Convert.ToString(i + 1));
                item.SubItems.Add(Manager.objs[i].ident());
                // Object coordinates are stored doubled, so halving shows the map cell. For
                // example, ux 21 shows as 10 through integer division.
                item.SubItems.Add(Convert.ToString(Manager.objs[i].ux / 2));
                item.SubItems.Add(Convert.ToString(Manager.objs[i].uy / 2));
            }
            btnOK.Location = new Point(116, 320);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            // Both buttons set DialogResult, so a click closes the dialog with that result and
            // needs no handler.
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Location = new Point(197, 320);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 355);
            Controls.Add(lstObjects);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>The chosen object's index, -1 when none is chosen</summary>
        public int Index
        {
            // Rows are added in object order and the list is never sorted, so the selected row
            // number is the object's position in Manager.objs.
            get { return lstObjects.SelectedIndices.Count > 0 ? lstObjects.SelectedIndices[0] : -1; }
        }
    }
}

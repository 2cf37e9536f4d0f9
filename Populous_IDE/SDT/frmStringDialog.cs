/*
 * Builds, in code, a small fixed-size dialog with one text box prefilled with the given name and
 * OK and Cancel buttons. Each button's DialogResult closes the form when clicked and tells the
 * caller which one was pressed. Enter and Escape act as OK and Cancel through AcceptButton and
 * CancelButton. The caller reads FileName after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Populous_IDE.SDT
{
    /// <summary>
    /// Asks for a name: OK keeps the edited text in FileName, Cancel leaves it
    /// </summary>
    public class frmStringDialog : Form
    {
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;

        public frmStringDialog(string name)
        {
            txtName = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            txtName.Location = new Point(12, 12);
            txtName.Size = new Size(260, 20);
            txtName.Text = name;
            txtName.Name = "txtName";
            btnOK.Location = new Point(116, 40);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Location = new Point(197, 40);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(284, 75);
            Controls.Add(txtName);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Name";
        }

        /// <summary>
        /// Returns the text box's current text whichever button closed the form, so the caller must
        /// check the dialog result.
        /// </summary>
        public string FileName
        {
            get { return txtName.Text; }
        }
    }
}

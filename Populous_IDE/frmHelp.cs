/*
 * Builds a fixed-size help dialog from three strings: a description at the top, usage text below
 * it, and the title in the caption. The form's height follows the length of the usage text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Populous_IDE
{
    /// <summary>
    /// A help topic: what the tool does and how to use it, under the topic's title
    /// </summary>
    public class frmHelp : Form
    {
        private Label lblDescription;
        private Label lblUsage;
        private Button btnOK;

        public frmHelp(string description, string usage, string title)
        {
            lblDescription = new Label();
            lblUsage = new Label();
            btnOK = new Button();
            lblDescription.Location = new Point(12, 12);
            // The description box has a fixed height of 80. Longer text is cut off rather than
            // growing the form.
            lblDescription.Size = new Size(360, 80);
            lblDescription.Text = description;
            lblDescription.Name = "lblDescription";
            lblUsage.Location = new Point(12, 100);
            lblUsage.Text = usage;
            // A preferred size with width 360 and height 0 gives the height the text needs when
            // wrapped to 360 pixels. The label then grows to fit the whole usage text.
            lblUsage.Size = new Size(360, lblUsage.GetPreferredSize(new Size(360, 0)).Height);
            lblUsage.Name = "lblUsage";
            // The OK button sits 10 pixels under the usage label, and the client height ends 12
            // pixels under the button. Longer usage text pushes both down.
            btnOK.Location = new Point(297, lblUsage.Bottom + 10);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            AcceptButton = btnOK;
            ClientSize = new Size(384, btnOK.Bottom + 12);
            Controls.Add(lblDescription);
            Controls.Add(lblUsage);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
        }
    }
}

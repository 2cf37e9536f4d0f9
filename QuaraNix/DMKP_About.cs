/*
 * Shows a fixed-size about box whose caption and text are built from the running application's
 * product name and version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaraNix
{
    /// <summary>
    /// About box naming the running program and its version
    /// </summary>
    public class DMKP_About : Form
    {
        private Label lblProgram;
        private Button btnOK;

        public DMKP_About()
        {
            this.lblProgram = new Label();
            this.btnOK = new Button();
            this.lblProgram.Location = new Point(12, 12);
            this.lblProgram.Size = new Size(300, 60);
            this.lblProgram.Name = "lblProgram";
            // The version is cut at the first '+', so "1.2.0+abc" shows as "1.2.0". A version
            // without '+' is shown whole. The "\n" breaks put each part on its own line.
            this.lblProgram.Text = Application.ProductName + "\nVersion " + Application.ProductVersion.Split('+')[0] + "\n\nMELRAVO";
            this.btnOK.Location = new Point(237, 80);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Name = "btnOK";
            // DialogResult on the button closes the dialog when it is clicked, and AcceptButton
            // does the same when Enter is pressed.
            this.btnOK.DialogResult = DialogResult.OK;
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(324, 115);
            this.Controls.Add(this.lblProgram);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About " + Application.ProductName;
        }
    }
}

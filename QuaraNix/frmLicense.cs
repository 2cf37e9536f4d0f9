/*
 * Builds the licence dialog from the default licence lines, with extra lines inserted when a
 * caller supplies them. The caller reads OK or Cancel from ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuaraNix
{
    /// <summary>
    /// The licence agreement shown on a program's first start: Accept closes with OK, Decline with Cancel
    /// </summary>
    public class frmLicense : Form
    {
        /// <summary>
        /// The [B] and [/B] marks go into the box as plain text. ParseText is run on them once the
        /// form is shown. Empty strings become blank lines.
        /// </summary>
        public static readonly String[] DefaultLicenseLines = new String[] {
            "[B]MELRAVO Freeware Licence[/B]",
            "",
            "This program is freeware: you may use it and give it away free of charge, as long as it is given away whole and unchanged.",
            "",
            "[B]No selling[/B]",
            "You may not sell this program or take money for giving it to others.",
            "",
            "[B]No warranty[/B]",
            "This program is given as it is, without warranty of any kind. You use it at your own risk; the authors are not liable for any loss or damage that comes from its use.",
            "",
            "[B]Game files[/B]",
            "Keep copies of your game files and levels before you change them.",
            "",
            "Accept to agree to this licence, or Decline to close the program."
        };

        private RichTextBox rtbLicense;
        private Button btnAccept;
        private Button btnDecline;

        /// <summary>
        /// An index of -1 means no extra lines are inserted, so only the default text is shown.
        /// </summary>
        public frmLicense() : this(new String[] { }, -1)
        {
        }

        public frmLicense(String[] AdditionalLicenseLines, Int32 IndexToInsert)
        {
            List<String> lines = new List<String>(DefaultLicenseLines);
            // A negative index skips insertion. An index past the end is clamped, so with the 14
            // default lines an index of 20 appends the extra lines. Index 3 puts them before the
            // fourth line.
            if (IndexToInsert >= 0)
            {
                lines.InsertRange(Math.Min(IndexToInsert, lines.Count), AdditionalLicenseLines);
            }
            InitializeComponent();
            // Lines are joined with "\n" only, which the RichTextBox takes as line breaks.
            rtbLicense.Text = String.Join("\n", lines.ToArray());
            // the formatting holds only once the box is shown: under Mono it is dropped before the box
            // exists, and set on the wrong letters before the box is laid out
            Shown += delegate { cRTFFunctions.ParseText(ref rtbLicense); };
        }

        /// <summary>
        /// Layout is suspended while the controls are set up, and resumed without forcing an
        /// immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtbLicense = new RichTextBox();
            this.btnAccept = new Button();
            this.btnDecline = new Button();
            this.SuspendLayout();
            this.rtbLicense.Location = new Point(12, 12);
            this.rtbLicense.Size = new Size(460, 300);
            this.rtbLicense.ReadOnly = true;
            this.rtbLicense.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
            this.rtbLicense.Name = "rtbLicense";
            this.btnAccept.Location = new Point(316, 322);
            this.btnAccept.Size = new Size(75, 23);
            this.btnAccept.Text = "Accept";
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.DialogResult = DialogResult.OK;
            this.btnDecline.Location = new Point(397, 322);
            this.btnDecline.Size = new Size(75, 23);
            this.btnDecline.Text = "Decline";
            this.btnDecline.Name = "btnDecline";
            this.btnDecline.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnAccept;
            this.CancelButton = this.btnDecline;
            this.ClientSize = new Size(484, 357);
            this.Controls.Add(this.rtbLicense);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnDecline);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "License Agreement";
            this.ResumeLayout(false);
        }
    }
}

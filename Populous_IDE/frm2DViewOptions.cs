/*
 * Options dialog for the 2D map view: the constructor takes the caller's current settings, builds
 * the controls and copies the values into them. When OK or Cancel is clicked, and again when the
 * form closes, GetCurChecked reads the controls back into the public fields and M_Size. The caller
 * then reads those fields and MapViewSize. Key filtering and the TextChanged handlers keep both
 * interval boxes holding in-range digit strings, so the integer conversions in GetCurChecked can
 * parse them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Populous_IDE
{
    public class frm2DViewOptions : Form
    {
        private IContainer components;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton r_512;
        private System.Windows.Forms.RadioButton r_640;
        private System.Windows.Forms.RadioButton r_768;
        private System.Windows.Forms.RadioButton r_896;
        private System.Windows.Forms.RadioButton r_1024;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtFlashInterval;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox c_RenderObjectsMarkerMode;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox c_Autosave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAutosaveInterval;
        private System.Windows.Forms.CheckBox c_Flash;
        private System.Windows.Forms.CheckBox c_Autoload;

        /// <summary>
        /// These public fields carry settings both ways: the caller's values come in through the
        /// constructor, and the edited values are read back here once the dialog closes.
        /// </summary>
        public int FlashInterval;
        public int AutosaveInterval;
        public bool Flash;
        public bool RenderObjectsMarkerMode;
        public bool Autosave;
        public bool Autoload;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons set a DialogResult, so clicking either one closes a modal dialog, and both
        /// run ExitThis first. Each interval box gets its Text before its TextChanged handler is
        /// attached, so the designer defaults are not clamped here.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.r_512 = new System.Windows.Forms.RadioButton();
            this.r_640 = new System.Windows.Forms.RadioButton();
            this.r_768 = new System.Windows.Forms.RadioButton();
            this.r_896 = new System.Windows.Forms.RadioButton();
            this.r_1024 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtFlashInterval = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.c_Flash = new System.Windows.Forms.CheckBox();
            this.c_RenderObjectsMarkerMode = new System.Windows.Forms.CheckBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.c_Autoload = new System.Windows.Forms.CheckBox();
            this.c_Autosave = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAutosaveInterval = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(176, 241);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(ExitThis);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(257, 241);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler (ExitThis);
            // 
            // r_512
            // 
            this.r_512.AutoSize = true;
            this.r_512.Checked = true;
            this.r_512.Location = new System.Drawing.Point(12, 21);
            this.r_512.Name = "r_512";
            this.r_512.Size = new System.Drawing.Size(72, 17);
            this.r_512.TabIndex = 2;
            this.r_512.TabStop = true;
            this.r_512.Text = "512 x 512";
            this.r_512.UseVisualStyleBackColor = true;
            // 
            // r_640
            // 
            this.r_640.AutoSize = true;
            this.r_640.Location = new System.Drawing.Point(12, 44);
            this.r_640.Name = "r_640";
            this.r_640.Size = new System.Drawing.Size(72, 17);
            this.r_640.TabIndex = 3;
            this.r_640.Text = "640 x 640";
            this.r_640.UseVisualStyleBackColor = true;
            // 
            // r_768
            // 
            this.r_768.AutoSize = true;
            this.r_768.Location = new System.Drawing.Point(12, 67);
            this.r_768.Name = "r_768";
            this.r_768.Size = new System.Drawing.Size(72, 17);
            this.r_768.TabIndex = 4;
            this.r_768.TabStop = true;
            this.r_768.Text = "768 x 768";
            this.r_768.UseVisualStyleBackColor = true;
            // 
            // r_896
            // 
            this.r_896.AutoSize = true;
            this.r_896.Location = new System.Drawing.Point(12, 90);
            this.r_896.Name = "r_896";
            this.r_896.Size = new System.Drawing.Size(72, 17);
            this.r_896.TabIndex = 5;
            this.r_896.TabStop = true;
            this.r_896.Text = "896 x 896";
            this.r_896.UseVisualStyleBackColor = true;
            // 
            // r_1024
            // 
            this.r_1024.AutoSize = true;
            this.r_1024.Location = new System.Drawing.Point(12, 113);
            this.r_1024.Name = "r_1024";
            this.r_1024.Size = new System.Drawing.Size(84, 17);
            this.r_1024.TabIndex = 6;
            this.r_1024.TabStop = true;
            this.r_1024.Text = "1024 x 1024";
            this.r_1024.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.r_1024);
            this.groupBox1.Controls.Add(this.r_512);
            this.groupBox1.Controls.Add(this.r_896);
            this.groupBox1.Controls.Add(this.r_640);
            this.groupBox1.Controls.Add(this.r_768);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(122, 148);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "2D View Size";
            // 
            // txtFlashInterval
            // 
            this.txtFlashInterval.Location = new System.Drawing.Point(27, 19);
            this.txtFlashInterval.MaxLength = 5;
            this.txtFlashInterval.Name = "txtFlashInterval";
            this.txtFlashInterval.Size = new System.Drawing.Size(58, 20);
            this.txtFlashInterval.TabIndex = 8;
            this.txtFlashInterval.Text = "1000";
            this.txtFlashInterval.TextChanged += new System.EventHandler(this.txtFlashInterval_TextChanged);
            this.txtFlashInterval.KeyPress += new KeyPressEventHandler (KeyPressEvent);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.c_Flash);
            this.groupBox2.Controls.Add(this.c_RenderObjectsMarkerMode);
            this.groupBox2.Controls.Add(this.textBox2);
            this.groupBox2.Controls.Add(this.txtFlashInterval);
            this.groupBox2.Location = new System.Drawing.Point(140, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(192, 148);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Rendering";
            // 
            // c_Flash
            // 
            this.c_Flash.AutoSize = true;
            this.c_Flash.Checked = true;
            this.c_Flash.CheckState = System.Windows.Forms.CheckState.Checked;
            this.c_Flash.Location = new System.Drawing.Point(6, 19);
            this.c_Flash.Name = "c_Flash";
            this.c_Flash.Size = new System.Drawing.Size(15, 14);
            this.c_Flash.TabIndex = 12;
            this.c_Flash.UseVisualStyleBackColor = true;
            // 
            // c_RenderObjectsMarkerMode
            // 
            this.c_RenderObjectsMarkerMode.AutoSize = true;
            this.c_RenderObjectsMarkerMode.Checked = true;
            this.c_RenderObjectsMarkerMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.c_RenderObjectsMarkerMode.Location = new System.Drawing.Point(6, 44);
            this.c_RenderObjectsMarkerMode.Name = "c_RenderObjectsMarkerMode";
            this.c_RenderObjectsMarkerMode.Size = new System.Drawing.Size(173, 17);
            this.c_RenderObjectsMarkerMode.TabIndex = 10;
            this.c_RenderObjectsMarkerMode.Text = "Render objects in marker mode";
            this.c_RenderObjectsMarkerMode.UseVisualStyleBackColor = true;
            // 
            // textBox2
            // 
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Location = new System.Drawing.Point(91, 19);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(86, 21);
            this.textBox2.TabIndex = 9;
            this.textBox2.Text = "Flash Interval (ms)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Autosave every";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.c_Autoload);
            this.groupBox3.Controls.Add(this.c_Autosave);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.txtAutosaveInterval);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(12, 166);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(320, 69);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Miscellaneous";
            // 
            // c_Autoload
            // 
            this.c_Autoload.AutoSize = true;
            this.c_Autoload.Checked = true;
            this.c_Autoload.CheckState = System.Windows.Forms.CheckState.Checked;
            this.c_Autoload.Location = new System.Drawing.Point(6, 46);
            this.c_Autoload.Name = "c_Autoload";
            this.c_Autoload.Size = new System.Drawing.Size(208, 17);
            this.c_Autoload.TabIndex = 16;
            this.c_Autoload.Text = "Load last saved map on startup (if any)";
            this.c_Autoload.UseVisualStyleBackColor = true;
            // 
            // c_Autosave
            // 
            this.c_Autosave.AutoSize = true;
            this.c_Autosave.Checked = true;
            this.c_Autosave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.c_Autosave.Location = new System.Drawing.Point(6, 22);
            this.c_Autosave.Name = "c_Autosave";
            this.c_Autosave.Size = new System.Drawing.Size(100, 17);
            this.c_Autosave.TabIndex = 15;
            this.c_Autosave.Text = "Autosave every";
            this.c_Autosave.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(210, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Minutes";
            // 
            // txtAutosaveInterval
            // 
            this.txtAutosaveInterval.Location = new System.Drawing.Point(112, 23);
            this.txtAutosaveInterval.Name = "txtAutosaveInterval";
            this.txtAutosaveInterval.Size = new System.Drawing.Size(92, 20);
            this.txtAutosaveInterval.TabIndex = 13;
            this.txtAutosaveInterval.Text = "10";
            this.txtAutosaveInterval.TextChanged += new System.EventHandler(this.txtAutosaveInterval_TextChanged);
            this.txtAutosaveInterval.KeyPress += new KeyPressEventHandler (KeyPressEvent);
            // 
            // frm2DViewOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 276);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm2DViewOptions";
            this.Text = "Options";
            this.FormClosing += new FormClosingEventHandler (FormClosingEvent);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
    }
    /// <summary>
    /// Factor4 matches r_512, which the designer checks by default.
    /// </summary>
    private TwoDeeMapDisplaySize M_Size = TwoDeeMapDisplaySize.Factor4;

    public frm2DViewOptions(TwoDeeMapDisplaySize cur_siz, int flashinterval, int autosavinterval, bool flash, bool renderobjmark, bool autosav, bool autoload)
    {
        // InitializeComponent must run first because SetCurChecked writes to controls that it
        // creates.
        InitializeComponent();
        M_Size = cur_siz;
        FlashInterval = flashinterval;
        AutosaveInterval = autosavinterval;
        Flash = flash;
        RenderObjectsMarkerMode = renderobjmark;
        Autosave = autosav;
        Autoload = autoload;
        // Writing the interval boxes' Text fires their TextChanged handlers, so out-of-range
        // values get corrected on the way in, e.g. an autosave interval of 0 is shown as "10".
        SetCurChecked();
    }

    private void GetCurChecked()
    {
        // The five radio buttons share groupBox1, so at most one is checked. If none is checked,
        // M_Size keeps its previous value.
        if (this.r_512.Checked)
            M_Size = TwoDeeMapDisplaySize.Factor4;
        else if (this.r_640.Checked)
            M_Size = TwoDeeMapDisplaySize.Factor5;
        else if (this.r_768.Checked)
            M_Size = TwoDeeMapDisplaySize.Factor6;
        else if (this.r_896.Checked)
            M_Size = TwoDeeMapDisplaySize.Factor7;
        else if (this.r_1024.Checked)
            M_Size = TwoDeeMapDisplaySize.Factor8;

        Flash = this.c_Flash.Checked;
        RenderObjectsMarkerMode = this.c_RenderObjectsMarkerMode.Checked;
        Autosave = this.c_Autosave.Checked;
        Autoload = this.c_Autoload.Checked;
        // Convert.ToInt32 relies on the TextChanged handlers having left only digits within int
        // range in both boxes.
        AutosaveInterval = Convert.ToInt32(txtAutosaveInterval.Text);
        FlashInterval = Convert.ToInt32(txtFlashInterval.Text);
    }
    private void SetCurChecked()
    {
        // Any M_Size outside Factor4..Factor8 matches no case, and r_512 stays checked from the
        // designer.
        switch (M_Size)
        {
            case TwoDeeMapDisplaySize.Factor4:
                this.r_512.Checked = true;
                break;
            case TwoDeeMapDisplaySize.Factor5:
                this.r_640.Checked = true;
                break;
            case TwoDeeMapDisplaySize.Factor6:
                this.r_768.Checked = true;
                break;
            case TwoDeeMapDisplaySize.Factor7:
                this.r_896.Checked = true;
                break;
            case TwoDeeMapDisplaySize.Factor8:
                this.r_1024.Checked = true;
                break;
        }
        this.c_Flash.Checked = Flash;
        this.c_RenderObjectsMarkerMode.Checked = RenderObjectsMarkerMode;
        this.c_Autosave.Checked = Autosave;
        this.c_Autoload.Checked = Autoload;
        this.txtAutosaveInterval.Text = Convert.ToString (AutosaveInterval);
        this.txtFlashInterval.Text = Convert.ToString(FlashInterval);

    }

    /// <summary>
    /// Read-only; it reflects the last GetCurChecked result, or the constructor value if that has
    /// not run.
    /// </summary>
    public TwoDeeMapDisplaySize MapViewSize
    {
        get
        {
            return M_Size;
        }
    }

    /// <summary>
    /// Runs on the click before the dialog result closes the form; FormClosingEvent then reads the
    /// controls a second time.
    /// </summary>
    private void ExitThis(object sender, EventArgs e)
    {
        GetCurChecked();
    }

    private void FormClosingEvent(object sender, FormClosingEventArgs e)
    {
        GetCurChecked();
    }

    private void KeyPressEvent(object sender, KeyPressEventArgs e)
    {
        // KeyChar 8 is Backspace, so only Backspace and 0–9 reach the box. Pasted text bypasses
        // this filter and is handled by the TextChanged handlers.
        if (e.KeyChar != 8 & (e.KeyChar < '0' | e.KeyChar > '9'))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Clamps the autosave interval in minutes to 1..100; empty, pasted non-digits or zero become
    /// "10", and digits too many for an int "100". Setting Text re-enters this handler once with the
    /// corrected value.
    /// </summary>
    private void txtAutosaveInterval_TextChanged(object sender, EventArgs e)
    {
        int minutes;
        if (!Int32.TryParse(txtAutosaveInterval.Text, NumberStyles.None, null, out minutes))
        {
            txtAutosaveInterval.Text = txtAutosaveInterval.Text != "" && txtAutosaveInterval.Text.All(Char.IsDigit) ? "100" : "10";
        }
        if (Convert.ToInt32(txtAutosaveInterval.Text) == 0)
        {
            txtAutosaveInterval.Text = "10";
        }
        if (Convert.ToInt32(txtAutosaveInterval.Text) > 100)
        {
            txtAutosaveInterval.Text = "100";
        }
    }

    /// <summary>
    /// Each assignment to Text re-raises this handler, so fixes chain: empty or pasted non-digits
    /// become "1000"; a single digit gets a "0" appended, e.g. "5" becomes "50"; zero becomes
    /// "1000"; anything above 10000 is clamped. MaxLength 5 keeps the parse within int range.
    /// </summary>
    private void txtFlashInterval_TextChanged(object sender, EventArgs e)
    {
        int milliseconds;
        if (!Int32.TryParse(txtFlashInterval.Text, NumberStyles.None, null, out milliseconds))
        {
            txtFlashInterval.Text = "1000";
        }
        if (txtFlashInterval.Text.Length < 2)
        {
            txtFlashInterval.Text += "0";
        }
        if (Convert.ToInt32(txtFlashInterval.Text) == 0)
        {
            txtFlashInterval.Text = "1000";
        }
        if (Convert.ToInt32(txtFlashInterval.Text) > 10000)
        {
            txtFlashInterval.Text = "10000";
        }
    }
  
    }
//end of class
}

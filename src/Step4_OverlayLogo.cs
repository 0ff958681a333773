/*
 * A wizard page where the user chooses whether to add an overlay logo, picks either an image file
 * or coloured text, and picks one of nine positions, with each choice written straight into the
 * shared WorkSession. The checkbox enables the other controls, and the two radio buttons decide
 * which text box feeds the session's single logo string. Every handler resets IsAllowNext and
 * ErrorString, so Next stays blocked until the active mode has input. Each time the page gets a
 * parent, ParentChanged reloads the controls from the session.
 */
namespace TaldeLin
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class Step4_OverlayLogo : WizardPage
    {
        private IContainer components;
        private Label lblDesc;
        private Label lblTitle;
        private TextBox txtTextLogo;
        private Label label4;
        private Button btnBrowse;
        private TextBox txtImageLogoFile;
        private Label label3;
        private RadioButton rdoTextLogo;
        private RadioButton rdoImageLogo;
        private CheckBox chkAddOverlayLogo;
        private ComboBox cmbLogoPosition;
        private Label label5;
        private OpenFileDialog openFileDialog1;
        private Label label6;
        private PictureBox picColor;
        private Button btnColor;
        private ColorDialog colorDialog1;
        /// <summary>
        /// Given to the constructor; handlers write into it as controls change, and ParentChanged
        /// reads it back.
        /// </summary>
        private WorkSession _session;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every input except the checkbox starts disabled, and the position list holds nine
        /// entries in row order, from index 0 (Top + Left) to 8 (Bottom + Right).
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDesc = new Label();
            this.lblTitle = new Label();
            this.txtTextLogo = new TextBox();
            this.label4 = new Label();
            this.btnBrowse = new Button();
            this.txtImageLogoFile = new TextBox();
            this.label3 = new Label();
            this.rdoTextLogo = new RadioButton();
            this.rdoImageLogo = new RadioButton();
            this.chkAddOverlayLogo = new CheckBox();
            this.cmbLogoPosition = new ComboBox();
            this.label5 = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.label6 = new Label();
            this.picColor = new PictureBox();
            this.btnColor = new Button();
            this.colorDialog1 = new ColorDialog();
            ((ISupportInitialize)this.picColor).BeginInit();
            base.SuspendLayout();
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new Point(3, 30);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new Size(0x5d, 13);
            this.lblDesc.TabIndex = 5;
            this.lblDesc.Text = "Insert overlay logo";
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0xde);
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(0xf5, 0x18);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Step 4: Overlay Logo && Text";
            this.txtTextLogo.Anchor = AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Left);
            this.txtTextLogo.Enabled = false;
            this.txtTextLogo.Location = new Point(0x72, 0xab);
            this.txtTextLogo.Name = "txtTextLogo";
            this.txtTextLogo.Size = new Size(0xdd, 20);
            this.txtTextLogo.TabIndex = 5;
            this.txtTextLogo.Enter += new EventHandler(this.txtTextLogo_Enter);
            this.txtTextLogo.TextChanged += new EventHandler(this.txtTextLogo_TextChanged);
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Location = new Point(0x2e, 0xae);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x1c, 13);
            this.label4.TabIndex = 0x13;
            this.label4.Text = "Text";
            this.btnBrowse.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Location = new Point(0x155, 0x74);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(0x4b, 0x17);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.txtImageLogoFile.Anchor = AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Left);
            this.txtImageLogoFile.Enabled = false;
            this.txtImageLogoFile.Location = new Point(0x72, 0x76);
            this.txtImageLogoFile.Name = "txtImageLogoFile";
            this.txtImageLogoFile.Size = new Size(0xdd, 20);
            this.txtImageLogoFile.TabIndex = 3;
            this.txtImageLogoFile.Enter += new EventHandler(this.txtImageLogoFile_Enter);
            this.txtImageLogoFile.TextChanged += new EventHandler(this.txtImageLogoFile_TextChanged);
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new Point(0x2e, 0x79);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x31, 13);
            this.label3.TabIndex = 0x10;
            this.label3.Text = "Filename";
            this.rdoTextLogo.AutoSize = true;
            this.rdoTextLogo.Enabled = false;
            this.rdoTextLogo.Location = new Point(7, 0x91);
            this.rdoTextLogo.Name = "rdoTextLogo";
            this.rdoTextLogo.Size = new Size(0x49, 0x11);
            this.rdoTextLogo.TabIndex = 2;
            this.rdoTextLogo.TabStop = true;
            this.rdoTextLogo.Text = "Text Logo";
            this.rdoTextLogo.UseVisualStyleBackColor = true;
            this.rdoTextLogo.CheckedChanged += new EventHandler(this.rdoTextLogo_CheckedChanged);
            this.rdoImageLogo.AutoSize = true;
            this.rdoImageLogo.Enabled = false;
            this.rdoImageLogo.Location = new Point(7, 90);
            this.rdoImageLogo.Name = "rdoImageLogo";
            this.rdoImageLogo.Size = new Size(0x51, 0x11);
            this.rdoImageLogo.TabIndex = 1;
            this.rdoImageLogo.TabStop = true;
            this.rdoImageLogo.Text = "Image Logo";
            this.rdoImageLogo.UseVisualStyleBackColor = true;
            this.rdoImageLogo.CheckedChanged += new EventHandler(this.rdoImageLogo_CheckedChanged);
            this.chkAddOverlayLogo.AutoSize = true;
            this.chkAddOverlayLogo.Location = new Point(7, 0x39);
            this.chkAddOverlayLogo.Name = "chkAddOverlayLogo";
            this.chkAddOverlayLogo.Size = new Size(0xa1, 0x11);
            this.chkAddOverlayLogo.TabIndex = 0;
            this.chkAddOverlayLogo.Text = "Add Overlay Logo to Image?";
            this.chkAddOverlayLogo.UseVisualStyleBackColor = true;
            this.chkAddOverlayLogo.CheckedChanged += new EventHandler(this.chkAddOverlayLogo_CheckedChanged);
            this.cmbLogoPosition.Anchor = AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Left);
            this.cmbLogoPosition.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLogoPosition.Enabled = false;
            this.cmbLogoPosition.FormattingEnabled = true;
            this.cmbLogoPosition.Items.AddRange(new object[] { "Top + Left", "Top + Center", "Top + Right", "Middle + Left", "Middle + Center", "Middle + Right", "Bottom + Left", "Bottom + Center", "Bottom + Right" });
            this.cmbLogoPosition.Location = new Point(0x72, 0xfe);
            this.cmbLogoPosition.Name = "cmbLogoPosition";
            this.cmbLogoPosition.Size = new Size(0xdd, 0x15);
            this.cmbLogoPosition.TabIndex = 7;
            this.cmbLogoPosition.SelectedIndexChanged += new EventHandler(this.cmbLogoPosition_SelectedIndexChanged);
            this.label5.AutoSize = true;
            this.label5.Enabled = false;
            this.label5.Location = new Point(4, 230);
            this.label5.Name = "label5";
            this.label5.Size = new Size(110, 13);
            this.label5.TabIndex = 0x18;
            this.label5.Text = "Overlay Logo Position";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Image files (jpg, jpeg, png, gif)|*.jpg;*.jpeg;*.png;*.gif|All files|*.*";
            this.label6.AutoSize = true;
            this.label6.Enabled = false;
            this.label6.Location = new Point(0x2e, 0xcc);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x1f, 13);
            this.label6.TabIndex = 0x19;
            this.label6.Text = "Color";
            this.picColor.BackColor = Color.White;
            this.picColor.BorderStyle = BorderStyle.FixedSingle;
            this.picColor.Enabled = false;
            this.picColor.Location = new Point(0x72, 0xc9);
            this.picColor.Name = "picColor";
            this.picColor.Size = new Size(0x2a, 20);
            this.picColor.TabIndex = 0x1a;
            this.picColor.TabStop = false;
            this.btnColor.Enabled = false;
            this.btnColor.Location = new Point(0xa2, 0xc9);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new Size(0x4b, 0x17);
            this.btnColor.TabIndex = 6;
            this.btnColor.Text = "Select Color";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new EventHandler(this.btnColor_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.btnColor);
            base.Controls.Add(this.picColor);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.cmbLogoPosition);
            base.Controls.Add(this.chkAddOverlayLogo);
            base.Controls.Add(this.txtTextLogo);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.txtImageLogoFile);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.rdoTextLogo);
            base.Controls.Add(this.rdoImageLogo);
            base.Controls.Add(this.lblDesc);
            base.Controls.Add(this.lblTitle);
            base.Name = "Step4_OverlayLogo";
            base.Size = new Size(440, 0x128);
            base.ParentChanged += new EventHandler(this.Step4_OverlayLogo_ParentChanged);
            ((ISupportInitialize)this.picColor).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Next starts allowed because by default no logo is wanted.
        /// </summary>
        public Step4_OverlayLogo(WorkSession session) : base()
        {
            this.InitializeComponent();
            this.lblTitle.Text = FrmTaldeLin.STEP4_TITLE;
            this.lblDesc.Text = FrmTaldeLin.STEP4_DESC;
            this._session = session;
            base.IsAllowNext = true;
            // Must follow the _session assignment, because changing the index from -1 to 8 fires
            // SelectedIndexChanged, which stores 8 (Bottom + Right) in the session.
            this.cmbLogoPosition.SelectedIndex = 8;
        }

        private void cmbLogoPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index maps to the list order; for example, Middle + Center stores 4.
            this._session.ImageOverlayLogoMode = this.cmbLogoPosition.SelectedIndex;
        }

        private void chkAddOverlayLogo_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking enables every logo control at once while no mode is chosen yet; the radio
            // handlers then narrow which ones stay enabled.
            this.rdoImageLogo.Enabled = this.rdoTextLogo.Enabled = this.cmbLogoPosition.Enabled = this.txtImageLogoFile.Enabled = this.txtTextLogo.Enabled = this.btnBrowse.Enabled = this.label3.Enabled = this.label4.Enabled = this.label5.Enabled = this.label6.Enabled = this.btnColor.Enabled = this.picColor.Enabled = this.chkAddOverlayLogo.Checked;
            if (!this.chkAddOverlayLogo.Checked)
            {
                // The radios are cleared before the boxes, so the TextChanged handlers that follow
                // find no mode checked and leave the session string unchanged.
                this.rdoImageLogo.Checked = this.rdoTextLogo.Checked = false;
                this.txtImageLogoFile.Text = "";
                this.txtTextLogo.Text = "";
                base.IsAllowNext = true;
            }
            else
            {
                // Blocks Next with the choose-a-type error until one radio is checked.
                base.IsAllowNext = false;
                base.ErrorString = FrmTaldeLin.ERROR_OVERLAY_LOGO_TYPE_SELECTED;
            }
            this._session.IsAddOverlayLogo = this.chkAddOverlayLogo.Checked;
        }

        private void rdoImageLogo_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked radio acts; when a radio is unchecked its handler does
            // nothing, and its partner's handler does the work.
            if (this.rdoImageLogo.Checked)
            {
                this.txtTextLogo.Enabled = false;
                this.picColor.Enabled = false;
                this.btnColor.Enabled = false;
                this.txtImageLogoFile.Enabled = true;
                this.btnBrowse.Enabled = true;
                this._session.IsImageOverlayLogo = true;
                // The shared string takes this mode's box, so no text is left in it as a path.
                this._session.ImageOverlayLogoString = this.txtImageLogoFile.Text;
                // Next is allowed only once a file name has been typed, and the file opens.
                base.IsAllowNext = this.txtImageLogoFile.Text.Length > 0;
                // Set before the check, so an empty box keeps the missing-image error and the file
                // check is skipped.
                base.ErrorString = FrmTaldeLin.ERROR_OVERLAY_LOGO_IMAGE_MISSING;
                if (base.IsAllowNext)
                {
                    base.CheckValidImageFile(this.txtImageLogoFile.Text);
                }
            }
        }

        private void rdoTextLogo_CheckedChanged(object sender, EventArgs e)
        {
            // Text mode needs only non-empty text, with no file check, and it enables the colour
            // controls.
            if (this.rdoTextLogo.Checked)
            {
                this.txtTextLogo.Enabled = true;
                this.picColor.Enabled = true;
                this.btnColor.Enabled = true;
                this.txtImageLogoFile.Enabled = false;
                this.btnBrowse.Enabled = false;
                this._session.IsImageOverlayLogo = false;
                this._session.ImageOverlayLogoString = this.txtTextLogo.Text;
                base.IsAllowNext = this.txtTextLogo.Text.Length > 0;
                base.ErrorString = FrmTaldeLin.ERROR_OVERLAY_LOGO_TEXT_MISSING;
            }
        }

        private void txtImageLogoFile_Enter(object sender, EventArgs e)
        {
            // Focusing a box switches to its mode, and that radio's handler copies the box into
            // the session.
            if (this.chkAddOverlayLogo.Checked)
            {
                this.rdoImageLogo.Checked = true;
            }
        }

        private void txtTextLogo_Enter(object sender, EventArgs e)
        {
            if (this.chkAddOverlayLogo.Checked)
            {
                this.rdoTextLogo.Checked = true;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Switches to image mode before the dialog, so the TextChanged raised by the chosen
            // path is recorded; cancelling leaves the box unchanged.
            if (this.chkAddOverlayLogo.Checked)
            {
                this.rdoImageLogo.Checked = true;
            }
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.txtImageLogoFile.Text = this.openFileDialog1.FileName;
            }
        }

        private void txtImageLogoFile_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit, so the session string and the file check follow the box live;
            // edits made while text mode is active are ignored.
            if (this.rdoImageLogo.Checked)
            {
                this._session.ImageOverlayLogoString = this.txtImageLogoFile.Text;
                base.IsAllowNext = this.txtImageLogoFile.Text.Length > 0;
                base.ErrorString = FrmTaldeLin.ERROR_OVERLAY_LOGO_IMAGE_MISSING;
                base.CheckValidImageFile(this.txtImageLogoFile.Text);
            }
        }

        private void txtTextLogo_TextChanged(object sender, EventArgs e)
        {
            if (this.rdoTextLogo.Checked)
            {
                this._session.ImageOverlayLogoString = this.txtTextLogo.Text;
                base.IsAllowNext = this.txtTextLogo.Text.Length > 0;
                base.ErrorString = FrmTaldeLin.ERROR_OVERLAY_LOGO_TEXT_MISSING;
            }
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            // A cancelled dialog keeps the previous colour in both the swatch and the session.
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.picColor.BackColor = this.colorDialog1.Color;
                this._session.LogoFontColor = this.picColor.BackColor;
            }
        }

        private void Step4_OverlayLogo_ParentChanged(object sender, EventArgs e)
        {
            // Removing the page from a parent leaves the controls as they are.
            if (this.Parent == null)
            {
                return;
            }
            this.picColor.BackColor = this._session.LogoFontColor;
            this.colorDialog1.Color = this._session.LogoFontColor;
            // The checkbox is set first, so its handler enables or clears the other controls
            // before the radios are restored.
            this.chkAddOverlayLogo.Checked = this._session.IsAddOverlayLogo;
            // Both radios come from the session: exactly one is checked when the overlay is on,
            // and neither when it is off.
            this.rdoImageLogo.Checked = (this._session.IsAddOverlayLogo && this._session.IsImageOverlayLogo);
            this.rdoTextLogo.Checked = (this._session.IsAddOverlayLogo && !(this._session.IsImageOverlayLogo));
            // Filled after the radios, so the TextChanged handler of the checked mode writes the
            // value back to the session and recomputes IsAllowNext.
            this.txtImageLogoFile.Text = this._session.IsImageOverlayLogo ? this._session.ImageOverlayLogoString : "";
            this.txtTextLogo.Text = this._session.IsImageOverlayLogo ? "" : this._session.ImageOverlayLogoString;
            this.cmbLogoPosition.SelectedIndex = this._session.ImageOverlayLogoMode;
            // Repeats the image check because TextChanged does not fire when the restored path
            // equals the box's current text.
            if (this._session.IsAddOverlayLogo && this._session.IsImageOverlayLogo)
            {
                base.CheckValidImageFile(this.txtImageLogoFile.Text);
            }
        }
    }
}

/*
 * Edits the watermark settings. The checkbox turns every watermark control on or off, and a pair
 * of radio buttons picks an image file or text. Both choices share the session's
 * ImageWatermarkString, which the handlers fill only from the text box of the chosen type.
 * IsAllowNext and ErrorString are rewritten on each change to name what is still missing: the
 * type, the file path or the text. ParentChanged restores the controls from the session when the
 * page comes back.
 */
namespace TaldeLin
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class Step3_Watermark : WizardPage
    {
        private IContainer components;
        private Label lblDesc;
        private Label lblTitle;
        private TextBox txtTextWatermark;
        private Label label4;
        private Button btnBrowse;
        private TextBox txtImageWatermarkFile;
        private Label label3;
        private RadioButton rdoTextWatermark;
        private RadioButton rdoImageWatermark;
        private CheckBox chkAddWatermark;
        private ComboBox cmbWatermarkMode;
        private Label label5;
        private OpenFileDialog openFileDialog1;
        private WorkSession _session;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblDesc = new Label();
            this.lblTitle = new Label();
            this.txtTextWatermark = new TextBox();
            this.label4 = new Label();
            this.btnBrowse = new Button();
            this.txtImageWatermarkFile = new TextBox();
            this.label3 = new Label();
            this.rdoTextWatermark = new RadioButton();
            this.rdoImageWatermark = new RadioButton();
            this.chkAddWatermark = new CheckBox();
            this.cmbWatermarkMode = new ComboBox();
            this.label5 = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            base.SuspendLayout();
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new Point(3, 30);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.TabIndex = 5;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0xde);
            this.lblTitle.Location = new Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 4;
            this.txtTextWatermark.Anchor = AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Left);
            this.txtTextWatermark.Enabled = false;
            this.txtTextWatermark.Location = new Point(0x72, 0xab);
            this.txtTextWatermark.Name = "txtTextWatermark";
            this.txtTextWatermark.Size = new Size(0xdd, 20);
            this.txtTextWatermark.TabIndex = 5;
            this.txtTextWatermark.Enter += new EventHandler(this.txtTextWatermark_Enter);
            this.txtTextWatermark.TextChanged += new EventHandler(this.txtTextWatermark_TextChanged);
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Location = new Point(0x2e, 0xae);
            this.label4.Name = "label4";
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
            this.txtImageWatermarkFile.Anchor = AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Left);
            this.txtImageWatermarkFile.Enabled = false;
            this.txtImageWatermarkFile.Location = new Point(0x72, 0x76);
            this.txtImageWatermarkFile.Name = "txtImageWatermarkFile";
            this.txtImageWatermarkFile.Size = new Size(0xdd, 20);
            this.txtImageWatermarkFile.TabIndex = 3;
            this.txtImageWatermarkFile.Enter += new EventHandler(this.txtImageWatermarkFile_Enter);
            this.txtImageWatermarkFile.TextChanged += new EventHandler(this.txtImageWatermarkFile_TextChanged);
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new Point(0x2e, 0x79);
            this.label3.Name = "label3";
            this.label3.Text = "Filename";
            this.rdoTextWatermark.AutoSize = true;
            this.rdoTextWatermark.Enabled = false;
            this.rdoTextWatermark.Location = new Point(7, 0x91);
            this.rdoTextWatermark.Name = "rdoTextWatermark";
            this.rdoTextWatermark.TabIndex = 2;
            this.rdoTextWatermark.TabStop = true;
            this.rdoTextWatermark.Text = "Text Watermark";
            this.rdoTextWatermark.UseVisualStyleBackColor = true;
            this.rdoTextWatermark.CheckedChanged += new EventHandler(this.rdoTextWatermark_CheckedChanged);
            this.rdoImageWatermark.AutoSize = true;
            this.rdoImageWatermark.Enabled = false;
            this.rdoImageWatermark.Location = new Point(7, 90);
            this.rdoImageWatermark.Name = "rdoImageWatermark";
            this.rdoImageWatermark.TabIndex = 1;
            this.rdoImageWatermark.TabStop = true;
            this.rdoImageWatermark.Text = "Image Watermark";
            this.rdoImageWatermark.UseVisualStyleBackColor = true;
            this.rdoImageWatermark.CheckedChanged += new EventHandler(this.rdoImageWatermark_CheckedChanged);
            this.chkAddWatermark.AutoSize = true;
            this.chkAddWatermark.Location = new Point(7, 0x39);
            this.chkAddWatermark.Name = "chkAddWatermark";
            this.chkAddWatermark.TabIndex = 0;
            this.chkAddWatermark.Text = "Add watermark to image?";
            this.chkAddWatermark.UseVisualStyleBackColor = true;
            this.chkAddWatermark.CheckedChanged += new EventHandler(this.chkAddWatermark_CheckedChanged);
            this.cmbWatermarkMode.Anchor = AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Left);
            this.cmbWatermarkMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbWatermarkMode.Enabled = false;
            this.cmbWatermarkMode.FormattingEnabled = true;
            this.cmbWatermarkMode.Items.AddRange(new object[] { "Center", "Tiled", "Large Center" });
            this.cmbWatermarkMode.Location = new Point(0x72, 0xe4);
            this.cmbWatermarkMode.Name = "cmbWatermarkMode";
            this.cmbWatermarkMode.Size = new Size(0xdd, 0x15);
            this.cmbWatermarkMode.TabIndex = 6;
            this.cmbWatermarkMode.SelectedIndexChanged += new EventHandler(this.cmbWatermarkMode_SelectedIndexChanged);
            this.label5.AutoSize = true;
            this.label5.Enabled = false;
            this.label5.Location = new Point(4, 0xcc);
            this.label5.Name = "label5";
            this.label5.Text = "Watermark Mode";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Image files (jpg, jpeg, png, gif)|*.jpg;*.jpeg;*.png;*.gif|All files|*.*";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.label5);
            base.Controls.Add(this.cmbWatermarkMode);
            base.Controls.Add(this.chkAddWatermark);
            base.Controls.Add(this.txtTextWatermark);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.txtImageWatermarkFile);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.rdoTextWatermark);
            base.Controls.Add(this.rdoImageWatermark);
            base.Controls.Add(this.lblDesc);
            base.Controls.Add(this.lblTitle);
            base.Name = "Step3_Watermark";
            base.Size = new Size(440, 0x128);
            base.ParentChanged += new EventHandler(this.Step3_Watermark_ParentChanged);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public Step3_Watermark(WorkSession session) : base()
        {
            this.InitializeComponent();
            this.lblTitle.Text = FrmTaldeLin.STEP3_TITLE;
            this.lblDesc.Text = FrmTaldeLin.STEP3_DESC;
            this._session = session;
            // Without a watermark nothing is required, so Next is open from the start.
            base.IsAllowNext = true;
            // Index 0 is "Center", WatermarkMode 0; this also stores it in the session.
            this.cmbWatermarkMode.SelectedIndex = 0;
        }

        private void cmbWatermarkMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items follow WatermarkMode: 0 centred, 1 tiled, 2 large centred.
            this._session.WatermarkMode = this.cmbWatermarkMode.SelectedIndex;
        }

        private void chkAddWatermark_CheckedChanged(object sender, EventArgs e)
        {
            this.rdoImageWatermark.Enabled = this.rdoTextWatermark.Enabled = this.cmbWatermarkMode.Enabled = this.txtImageWatermarkFile.Enabled = this.txtTextWatermark.Enabled = this.btnBrowse.Enabled = this.label3.Enabled = this.label4.Enabled = this.label5.Enabled = this.chkAddWatermark.Checked;
            if (!this.chkAddWatermark.Checked)
            {
                // Emptying the boxes raises their TextChanged handlers, but with both radios now
                // off those handlers leave the session alone.
                this.rdoImageWatermark.Checked = this.rdoTextWatermark.Checked = false;
                this.txtImageWatermarkFile.Text = "";
                this.txtTextWatermark.Text = "";
                base.IsAllowNext = true;
            }
            else
            {
                // Blocks the next step until a watermark type is chosen; the radio handlers lift this.
                base.IsAllowNext = false;
                base.ErrorString = FrmTaldeLin.ERROR_WATERMARK_TYPE_SELECTED;
            }
            // Only this flag changes on turning off; IsImageWatermark and ImageWatermarkString
            // keep their earlier values in the session.
            this._session.IsAddWatermark = this.chkAddWatermark.Checked;
        }

        private void rdoImageWatermark_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoImageWatermark.Checked)
            {
                this.txtTextWatermark.Enabled = false;
                this.txtImageWatermarkFile.Enabled = true;
                this.btnBrowse.Enabled = true;
                this._session.IsImageWatermark = true;
                // Switching type copies that type's box into the shared string, so the session
                // holds the chosen type's value.
                this._session.ImageWatermarkString = this.txtImageWatermarkFile.Text;
                // An empty path blocks Next with ERROR_WATERMARK_IMAGE_MISSING; only a non-empty
                // path is passed to CheckValidImageFile here.
                base.IsAllowNext = this.txtImageWatermarkFile.Text.Length > 0;
                base.ErrorString = FrmTaldeLin.ERROR_WATERMARK_IMAGE_MISSING;
                if (base.IsAllowNext)
                {
                    base.CheckValidImageFile(this.txtImageWatermarkFile.Text);
                }
            }
        }

        private void rdoTextWatermark_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoTextWatermark.Checked)
            {
                this.txtTextWatermark.Enabled = true;
                this.txtImageWatermarkFile.Enabled = false;
                this.btnBrowse.Enabled = false;
                this._session.IsImageWatermark = false;
                this._session.ImageWatermarkString = this.txtTextWatermark.Text;
                // The text type needs only non-empty text; no file check applies.
                base.IsAllowNext = this.txtTextWatermark.Text.Length > 0;
                base.ErrorString = FrmTaldeLin.ERROR_WATERMARK_TEXT_MISSING;
            }
        }

        private void txtImageWatermarkFile_Enter(object sender, EventArgs e)
        {
            // Focusing a box selects its type, so typing in it is enough; nothing is selected
            // while the watermark is off.
            if (this.chkAddWatermark.Checked)
            {
                this.rdoImageWatermark.Checked = true;
            }
        }

        private void txtTextWatermark_Enter(object sender, EventArgs e)
        {
            if (this.chkAddWatermark.Checked)
            {
                this.rdoTextWatermark.Checked = true;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Browsing implies an image watermark, so the type is chosen before the dialog opens.
            if (this.chkAddWatermark.Checked)
            {
                this.rdoImageWatermark.Checked = true;
            }
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Setting the text raises txtImageWatermarkFile_TextChanged, which stores the path
                // and rechecks it.
                this.txtImageWatermarkFile.Text = this.openFileDialog1.FileName;
            }
        }

        private void txtImageWatermarkFile_TextChanged(object sender, EventArgs e)
        {
            if (this.rdoImageWatermark.Checked)
            {
                // Only the text box of the selected type writes the shared string.
                this._session.ImageWatermarkString = this.txtImageWatermarkFile.Text;
                // Each edit of the path passes it to CheckValidImageFile, empty or not.
                base.IsAllowNext = this.txtImageWatermarkFile.Text.Length > 0;
                base.ErrorString = FrmTaldeLin.ERROR_WATERMARK_IMAGE_MISSING;
                base.CheckValidImageFile(this.txtImageWatermarkFile.Text);
            }
        }

        private void txtTextWatermark_TextChanged(object sender, EventArgs e)
        {
            if (this.rdoTextWatermark.Checked)
            {
                this._session.ImageWatermarkString = this.txtTextWatermark.Text;
                base.IsAllowNext = this.txtTextWatermark.Text.Length > 0;
                base.ErrorString = FrmTaldeLin.ERROR_WATERMARK_TEXT_MISSING;
            }
        }

        private void Step3_Watermark_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
            {
                return;
            }
            // Setting Checked raises the handlers, which rewrite IsAllowNext, ErrorString and
            // session fields, so the remaining state is restored after them.
            this.chkAddWatermark.Checked = this._session.IsAddWatermark;
            // A radio is checked only when the watermark is on, matching the state
            // chkAddWatermark_CheckedChanged leaves when it is off.
            this.rdoImageWatermark.Checked = (this._session.IsAddWatermark && this._session.IsImageWatermark);
            this.rdoTextWatermark.Checked = (this._session.IsAddWatermark && !(this._session.IsImageWatermark));
            // Each box gets the string only for the stored type: a text watermark "Sample" fills
            // txtTextWatermark and leaves the file box empty.
            this.txtImageWatermarkFile.Text = this._session.IsImageWatermark ? this._session.ImageWatermarkString : "";
            this.txtTextWatermark.Text = this._session.IsImageWatermark ? "" : this._session.ImageWatermarkString;
            // Restores the mode whether or not the watermark is on.
            this.cmbWatermarkMode.SelectedIndex = this._session.WatermarkMode;
            if (this._session.IsAddWatermark && this._session.IsImageWatermark)
            {
                // Runs the image check again once the path is back in its box.
                base.CheckValidImageFile(this.txtImageWatermarkFile.Text);
            }
        }
    }
}

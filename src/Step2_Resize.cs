/*
 * Edits the resize and rotation settings. Each control handler writes straight into the session,
 * and ParentChanged pushes the session back into the controls when the page is shown. Width and
 * height are pixels or, in percentage mode, percents of each image. Rotation is stored as degrees,
 * taken from RotValues by the drop-down's index.
 */
namespace TaldeLin
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class Step2_Resize : WizardPage
    {
        /// <summary>
        /// The RotValue of each rotation item, in the drop-down's order.
        /// </summary>
        private static readonly int[] RotValues = { 90, -90, 180 };

        private IContainer components;
        private Label lblDesc;
        private Label lblTitle;
        private RadioButton rdoPixels;
        private RadioButton rdoPercentage;
        private Label label1;
        private NumericUpDown numWidth;
        private Label label2;
        private NumericUpDown numHeight;
        private CheckBox chkRotate;
        private Label label3;
        private ComboBox cmbRotation;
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
            this.rdoPixels = new RadioButton();
            this.rdoPercentage = new RadioButton();
            this.label1 = new Label();
            this.numWidth = new NumericUpDown();
            this.label2 = new Label();
            this.numHeight = new NumericUpDown();
            this.chkRotate = new CheckBox();
            this.label3 = new Label();
            this.cmbRotation = new ComboBox();
            ((ISupportInitialize)this.numWidth).BeginInit();
            ((ISupportInitialize)this.numHeight).BeginInit();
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
            this.rdoPixels.AutoSize = true;
            this.rdoPixels.Location = new Point(7, 0x39);
            this.rdoPixels.Name = "rdoPixels";
            this.rdoPixels.TabIndex = 0;
            this.rdoPixels.TabStop = true;
            this.rdoPixels.Text = "Size in pixels";
            this.rdoPixels.UseVisualStyleBackColor = true;
            this.rdoPercentage.AutoSize = true;
            this.rdoPercentage.Location = new Point(7, 80);
            this.rdoPercentage.Name = "rdoPercentage";
            this.rdoPercentage.TabIndex = 1;
            this.rdoPercentage.TabStop = true;
            this.rdoPercentage.Text = "Percentage of each image's size";
            this.rdoPercentage.UseVisualStyleBackColor = true;
            this.rdoPercentage.CheckedChanged += new EventHandler(this.rdoPercentage_CheckedChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x2e, 0x71);
            this.label1.Name = "label1";
            this.label1.Text = "Width";
            this.numWidth.Location = new Point(0x72, 0x6e);
            this.numWidth.Maximum = 10000;
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new Size(80, 20);
            this.numWidth.TabIndex = 2;
            this.numWidth.ValueChanged += new EventHandler(this.numSize_ValueChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x2e, 0x8b);
            this.label2.Name = "label2";
            this.label2.Text = "Height";
            this.numHeight.Location = new Point(0x72, 0x88);
            this.numHeight.Maximum = 10000;
            this.numHeight.Name = "numHeight";
            this.numHeight.Size = new Size(80, 20);
            this.numHeight.TabIndex = 3;
            this.numHeight.ValueChanged += new EventHandler(this.numSize_ValueChanged);
            this.chkRotate.AutoSize = true;
            this.chkRotate.Location = new Point(7, 0xb0);
            this.chkRotate.Name = "chkRotate";
            this.chkRotate.TabIndex = 4;
            this.chkRotate.Text = "Rotate image?";
            this.chkRotate.UseVisualStyleBackColor = true;
            this.chkRotate.CheckedChanged += new EventHandler(this.chkRotate_CheckedChanged);
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new Point(0x2e, 0xcf);
            this.label3.Name = "label3";
            this.label3.Text = "Rotation";
            this.cmbRotation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRotation.Enabled = false;
            this.cmbRotation.FormattingEnabled = true;
            this.cmbRotation.Items.AddRange(new object[] { "90 degrees clockwise", "90 degrees counter-clockwise", "180 degrees" });
            this.cmbRotation.Location = new Point(0x72, 0xcc);
            this.cmbRotation.Name = "cmbRotation";
            this.cmbRotation.Size = new Size(0xdd, 0x15);
            this.cmbRotation.TabIndex = 5;
            this.cmbRotation.SelectedIndexChanged += new EventHandler(this.cmbRotation_SelectedIndexChanged);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cmbRotation);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.chkRotate);
            base.Controls.Add(this.numHeight);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.numWidth);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.rdoPercentage);
            base.Controls.Add(this.rdoPixels);
            base.Controls.Add(this.lblDesc);
            base.Controls.Add(this.lblTitle);
            base.Name = "Step2_Resize";
            base.Size = new Size(440, 0x128);
            base.ParentChanged += new EventHandler(this.Step2_Resize_ParentChanged);
            ((ISupportInitialize)this.numWidth).EndInit();
            ((ISupportInitialize)this.numHeight).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public Step2_Resize(WorkSession session) : base()
        {
            this.InitializeComponent();
            this.lblTitle.Text = FrmTaldeLin.STEP2_TITLE;
            this.lblDesc.Text = FrmTaldeLin.STEP2_DESC;
            this._session = session;
            base.ErrorString = FrmTaldeLin.ERROR_RESIZE_SIZE_MISSING;
            this.rdoPixels.Checked = true;
            // Index 0 is a quarter turn clockwise, the default turn; this also stores it in the
            // session.
            this.cmbRotation.SelectedIndex = 0;
        }

        private void rdoPercentage_CheckedChanged(object sender, EventArgs e)
        {
            // In percentage mode the width and height are percents of each source image.
            this._session.PercentageMode = this.rdoPercentage.Checked;
        }

        private void numSize_ValueChanged(object sender, EventArgs e)
        {
            // Both values are read on either change, so the session gets the pair together; each
            // up-down value, from 0 to 10000, is cast to int.
            this._session.TargetWidth = (int)this.numWidth.Value;
            this._session.TargetHeight = (int)this.numHeight.Value;
            // Next stays blocked until both are above 0; for example, 800 by 0 shows
            // ERROR_RESIZE_SIZE_MISSING.
            base.IsAllowNext = this._session.TargetWidth > 0 && this._session.TargetHeight > 0;
        }

        private void chkRotate_CheckedChanged(object sender, EventArgs e)
        {
            // The rotation drop-down and its label are usable only while rotation is on; the
            // chosen RotValue stays in the session either way.
            this.label3.Enabled = this.cmbRotation.Enabled = this.chkRotate.Checked;
            this._session.IsRotate = this.chkRotate.Checked;
        }

        private void cmbRotation_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._session.RotValue = RotValues[this.cmbRotation.SelectedIndex];
        }

        private void Step2_Resize_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
            {
                return;
            }
            // Setting these raises the same handlers, which write the restored values back into
            // the session.
            this.rdoPercentage.Checked = this._session.PercentageMode;
            this.rdoPixels.Checked = !this._session.PercentageMode;
            this.numWidth.Value = this._session.TargetWidth;
            this.numHeight.Value = this._session.TargetHeight;
            this.chkRotate.Checked = this._session.IsRotate;
            // Maps the stored degrees back to the drop-down index; for example, -90 gives index 1.
            this.cmbRotation.SelectedIndex = Array.IndexOf(RotValues, this._session.RotValue);
        }
    }
}

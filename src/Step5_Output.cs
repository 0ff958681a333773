/*
 * Last wizard page: it stores the output folder, JPEG quality and name suffix in the shared
 * WorkSession, then runs a one-image preview or the whole batch through CoreResizer. Each control
 * writes its value into the session as soon as it changes. Each time the page gets a parent, the
 * controls are refilled from the session, so values survive moving between pages. Start checks
 * that the folder exists before it hands the progress bar, current-file label and log box to the
 * resizer.
 */
namespace TaldeLin
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class Step5_Output : WizardPage
    {
        private IContainer components;
        private Label lblDesc;
        private Label lblTitle;
        private Label label1;
        private TextBox txtOutputFolder;
        private Button btnBrowse;
        private Label label2;
        private NumericUpDown numQuality;
        private Label label3;
        private TextBox txtNameAppend;
        private Button btnPreview;
        private Button btnStart;
        private ProgressBar progressBar1;
        private Label lblCurrentFile;
        private TextBox txtLog;
        private FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// Shared with the other wizard pages; assigned once, in the constructor.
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

        private void InitializeComponent()
        {
            this.lblDesc = new Label();
            this.lblTitle = new Label();
            this.label1 = new Label();
            this.txtOutputFolder = new TextBox();
            this.btnBrowse = new Button();
            this.label2 = new Label();
            this.numQuality = new NumericUpDown();
            this.label3 = new Label();
            this.txtNameAppend = new TextBox();
            this.btnPreview = new Button();
            this.btnStart = new Button();
            this.progressBar1 = new ProgressBar();
            this.lblCurrentFile = new Label();
            this.txtLog = new TextBox();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            ((ISupportInitialize)this.numQuality).BeginInit();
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
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 60);
            this.label1.Name = "label1";
            this.label1.Text = "Output folder";
            this.txtOutputFolder.Location = new Point(0x72, 0x39);
            this.txtOutputFolder.Name = "txtOutputFolder";
            this.txtOutputFolder.Size = new Size(0xdd, 20);
            this.txtOutputFolder.TabIndex = 0;
            this.txtOutputFolder.TextChanged += new EventHandler(this.txtOutputFolder_TextChanged);
            this.btnBrowse.Location = new Point(0x155, 0x37);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(0x4b, 0x17);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 88);
            this.label2.Name = "label2";
            this.label2.Text = "JPEG quality";
            this.numQuality.Location = new Point(0x72, 0x55);
            this.numQuality.Name = "numQuality";
            this.numQuality.Size = new Size(80, 20);
            this.numQuality.TabIndex = 2;
            this.numQuality.ValueChanged += new EventHandler(this.numQuality_ValueChanged);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(4, 116);
            this.label3.Name = "label3";
            this.label3.Text = "Name suffix";
            this.txtNameAppend.Location = new Point(0x72, 0x71);
            this.txtNameAppend.Name = "txtNameAppend";
            this.txtNameAppend.Size = new Size(80, 20);
            this.txtNameAppend.TabIndex = 3;
            this.txtNameAppend.TextChanged += new EventHandler(this.txtNameAppend_TextChanged);
            this.btnPreview.Location = new Point(277, 140);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new Size(0x4b, 0x17);
            this.btnPreview.TabIndex = 4;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            this.btnStart.Location = new Point(358, 140);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(0x4b, 0x17);
            this.btnStart.TabIndex = 5;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            this.progressBar1.Location = new Point(7, 170);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(426, 20);
            this.lblCurrentFile.Location = new Point(4, 195);
            this.lblCurrentFile.Name = "lblCurrentFile";
            this.lblCurrentFile.Size = new Size(426, 13);
            this.txtLog.Location = new Point(7, 212);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = ScrollBars.Vertical;
            this.txtLog.Size = new Size(426, 80);
            this.txtLog.TabIndex = 6;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.txtLog);
            base.Controls.Add(this.lblCurrentFile);
            base.Controls.Add(this.progressBar1);
            base.Controls.Add(this.btnStart);
            base.Controls.Add(this.btnPreview);
            base.Controls.Add(this.txtNameAppend);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.numQuality);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.txtOutputFolder);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.lblDesc);
            base.Controls.Add(this.lblTitle);
            base.Name = "Step5_Output";
            base.Size = new Size(440, 0x128);
            base.ParentChanged += new EventHandler(this.Step5_Output_ParentChanged);
            ((ISupportInitialize)this.numQuality).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public Step5_Output(WorkSession session) : base()
        {
            // InitializeComponent creates the title and description labels, so it must run before
            // their text is set.
            this.InitializeComponent();
            this.lblTitle.Text = FrmTaldeLin.STEP5_TITLE;
            this.lblDesc.Text = FrmTaldeLin.STEP5_DESC;
            this._session = session;
        }

        private void txtOutputFolder_TextChanged(object sender, EventArgs e)
        {
            this._session.outputPath = this.txtOutputFolder.Text;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // Setting Text raises txtOutputFolder_TextChanged, which copies the path into the
                // session.
                this.txtOutputFolder.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void numQuality_ValueChanged(object sender, EventArgs e)
        {
            // InitializeComponent leaves the default range and decimal places, so the value is a
            // whole number from 0 to 100.
            this._session.outputQuality = (int)this.numQuality.Value;
        }

        private void txtNameAppend_TextChanged(object sender, EventArgs e)
        {
            this._session.nameAppend = this.txtNameAppend.Text;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // An empty folder name does not exist either.
            if (!Directory.Exists(this._session.outputPath))
            {
                // The parent form's caption is used as the message box title.
                MessageBox.Show(FrmTaldeLin.ERROR_OUTPUT_FOLDER_MISSING, this.ParentForm.Text);
                return;
            }
            // A new resizer is built for each run from the session as it stands at that moment.
            new CoreResizer(this._session).ProcessAllAndSave(this.progressBar1, this.lblCurrentFile, this.txtLog);
        }

        /// <summary>
        /// Shows the first image as it will be saved, with its output size in the caption.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            CoreResizer resizer = new CoreResizer(this._session);
            // Index 0 is the first image in the session's list; the size is asked for separately
            // from the bitmap to build the caption.
            Size size = resizer.GetTargetSize(0);
            using (Bitmap bitmap = resizer.ProcessSingle(0))
            {
                ((FrmTaldeLin)this.ParentForm).ShowPreview(FrmTaldeLin.PREVIEW_CAPTION + size.Width + " x " + size.Height).ShowPreview(bitmap);
            }
        }

        private void Step5_Output_ParentChanged(object sender, EventArgs e)
        {
            // ParentChanged also fires when the page is removed, and then there is nothing to
            // refill.
            if (this.Parent == null)
            {
                return;
            }
            this.txtOutputFolder.Text = this._session.outputPath;
            // NumericUpDown accepts only values between Minimum and Maximum and throws
            // ArgumentOutOfRangeException otherwise; setting it raises ValueChanged, which writes
            // the same value back.
            this.numQuality.Value = this._session.outputQuality;
            this.txtNameAppend.Text = this._session.nameAppend;
        }
    }
}

/*
 * Runs a five-step wizard over one shared WorkSession. Every page gets the same session object,
 * and the form shows one page at a time in a panel. Next first asks the shown page whether it may
 * leave. Pages write their settings into the session as their controls change and read them back
 * each time they are put into the panel. The form also keeps a single preview window that pages
 * open through ShowPreview.
 */
namespace TaldeLin
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The wizard window: it owns the session and the pages, shows one page at a time and moves
    /// between them with Back and Next.
    /// </summary>
    public class FrmTaldeLin : Form
    {
        public const string STEP1_TITLE = "Step 1: Image Files";
        public const string STEP1_DESC = "Choose the images to process";
        public const string ERROR_NO_IMAGE_FILES = "Please add at least one image.";
        public const string ERROR_NOT_IMAGE_FILES = "These files are not valid images and were not added:\r\n";
        /// <summary>
        /// A doubled &amp;&amp; shows as one ampersand in a WinForms label, since a single &amp;
        /// would mark a mnemonic key.
        /// </summary>
        public const string STEP2_TITLE = "Step 2: Resize && Rotate";
        public const string STEP2_DESC = "Choose the size of the output images and their rotation";
        public const string ERROR_RESIZE_SIZE_MISSING = "Please enter a width and a height above 0.";
        public const string STEP3_TITLE = "Step 3: Watermark";
        public const string STEP3_DESC = "Insert watermark";
        public const string ERROR_WATERMARK_TYPE_SELECTED = "Please select Image Watermark or Text Watermark.";
        public const string ERROR_WATERMARK_IMAGE_MISSING = "Please choose the image file of the watermark.";
        public const string ERROR_WATERMARK_TEXT_MISSING = "Please enter the text of the watermark.";
        public const string STEP4_TITLE = "Step 4: Overlay Logo && Text";
        public const string STEP4_DESC = "Insert overlay logo";
        public const string ERROR_OVERLAY_LOGO_TYPE_SELECTED = "Please select Image Logo or Text Logo.";
        public const string ERROR_OVERLAY_LOGO_IMAGE_MISSING = "Please choose the image file of the logo.";
        public const string ERROR_OVERLAY_LOGO_TEXT_MISSING = "Please enter the text of the logo.";
        public const string STEP5_TITLE = "Step 5: Output";
        public const string STEP5_DESC = "Choose where and how the images are saved, then press Start";
        public const string ERROR_OUTPUT_FOLDER_MISSING = "Please choose an existing output folder.";
        public const string PREVIEW_CAPTION = "Preview: ";

        private Panel pnlPage;
        private Button btnBack;
        private Button btnNext;
        /// <summary>
        /// Created once and handed to every page, so all pages edit the same settings.
        /// </summary>
        internal readonly WorkSession Session = new WorkSession();
        private WizardPage[] _pages;
        private int _current;
        private FrmPreview _preview;

        private void InitializeComponent()
        {
            this.pnlPage = new Panel();
            this.btnBack = new Button();
            this.btnNext = new Button();
            base.SuspendLayout();
            this.pnlPage.Location = new Point(12, 12);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.Size = new Size(440, 0x128);
            this.btnBack.Location = new Point(296, 320);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(0x4b, 0x17);
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            this.btnNext.Location = new Point(377, 320);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(0x4b, 0x17);
            this.btnNext.Text = "Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 355);
            base.Controls.Add(this.pnlPage);
            base.Controls.Add(this.btnBack);
            base.Controls.Add(this.btnNext);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            base.Name = "FrmTaldeLin";
            this.Text = "TaldeLin";
            base.ResumeLayout(false);
        }

        public FrmTaldeLin(string[] args)
        {
            this.InitializeComponent();
            Step1_ImageFiles step1 = new Step1_ImageFiles(this.Session);
            this._pages = new WizardPage[] { step1, new Step2_Resize(this.Session), new Step3_Watermark(this.Session), new Step4_OverlayLogo(this.Session), new Step5_Output(this.Session) };
            // Command-line files are added before the first page is shown, so Step 1's IsAllowNext
            // is already set. The later ShowPage(0) rebuilds the list from the session.
            step1.AddFiles(args);
            this.ShowPage(0);
        }

        /// <summary>
        /// Removes the shown page from the panel and adds page idx, so that page's ParentChanged
        /// handler reloads it from the session.
        /// </summary>
        private void ShowPage(int idx)
        {
            // Clearing detaches the old page, whose ParentChanged handler then sees a null Parent
            // and returns without touching the session.
            this.pnlPage.Controls.Clear();
            this._current = idx;
            this.pnlPage.Controls.Add(this._pages[idx]);
            // Back is off on the first page and Next on the last, so _current stays within 0 to
            // Length - 1; with five pages, Next is off at index 4.
            this.btnBack.Enabled = idx > 0;
            this.btnNext.Enabled = idx < this._pages.Length - 1;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.ShowPage(this._current - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Only forward moves are checked; Back always leaves, even with invalid input.
            if (!this._pages[this._current].IsAllowNext)
            {
                MessageBox.Show(this._pages[this._current].ErrorString, this.Text);
                return;
            }
            this.ShowPage(this._current + 1);
        }

        /// <summary>
        /// Shows the program's one preview window with the caption given, making it anew when
        /// the user has closed it.
        /// </summary>
        internal FrmPreview ShowPreview(string caption)
        {
            // A modeless form closed by the user is disposed, so a disposed window is replaced
            // rather than shown again.
            if (this._preview == null || this._preview.IsDisposed)
            {
                this._preview = new FrmPreview();
                this._preview.Owner = this;
                this._preview.StartPosition = FormStartPosition.Manual;
                // The window is placed at the main window's right edge only when it is made, so a
                // window the user moved stays where it is.
                this._preview.Location = new Point(this.Right, this.Top);
            }
            this._preview.Text = caption;
            this._preview.Show();
            return this._preview;
        }
    }
}

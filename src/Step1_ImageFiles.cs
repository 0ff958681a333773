/*
 * Keeps the list of input images. Each file is opened as a bitmap to read its size, then stored as
 * an ImageFileInfo in the session's ImageFiles and shown as a ListView row whose Tag is that same
 * object. Files come from the Add dialog or the command line through AddFiles, and Remove deletes
 * the selected rows from both lists. Selecting a row previews it, and the list is rebuilt from the
 * session each time the page is shown again. Next is allowed only while the session holds at least
 * one image.
 */
namespace TaldeLin
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class Step1_ImageFiles : WizardPage
    {
        private IContainer components;
        private Label lblDesc;
        private Label lblTitle;
        private ListView lstImageFiles;
        private ColumnHeader colFilename;
        private ColumnHeader colSize;
        private ColumnHeader colFilesize;
        private Button btnAdd;
        private Button btnRemove;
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
            this.lstImageFiles = new ListView();
            this.colFilename = new ColumnHeader();
            this.colSize = new ColumnHeader();
            this.colFilesize = new ColumnHeader();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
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
            this.colFilename.Text = "File name";
            this.colFilename.Width = 220;
            this.colSize.Text = "Size";
            this.colSize.Width = 100;
            this.colFilesize.Text = "File size";
            this.colFilesize.Width = 90;
            this.lstImageFiles.Columns.AddRange(new ColumnHeader[] { this.colFilename, this.colSize, this.colFilesize });
            this.lstImageFiles.FullRowSelect = true;
            this.lstImageFiles.HideSelection = false;
            this.lstImageFiles.Location = new Point(7, 0x39);
            this.lstImageFiles.Name = "lstImageFiles";
            this.lstImageFiles.Size = new Size(426, 200);
            this.lstImageFiles.TabIndex = 0;
            this.lstImageFiles.View = View.Details;
            this.lstImageFiles.SelectedIndexChanged += new EventHandler(this.lstImageFiles_SelectedIndexChanged);
            this.btnAdd.Location = new Point(277, 265);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(0x4b, 0x17);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add...";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Location = new Point(358, 265);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(0x4b, 0x17);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Filter = "Image files (jpg, jpeg, png, gif)|*.jpg;*.jpeg;*.png;*.gif|All files|*.*";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.btnRemove);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.lstImageFiles);
            base.Controls.Add(this.lblDesc);
            base.Controls.Add(this.lblTitle);
            base.Name = "Step1_ImageFiles";
            base.Size = new Size(440, 0x128);
            base.ParentChanged += new EventHandler(this.Step1_ImageFiles_ParentChanged);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public Step1_ImageFiles(WorkSession session) : base()
        {
            this.InitializeComponent();
            this.lblTitle.Text = FrmTaldeLin.STEP1_TITLE;
            this.lblDesc.Text = FrmTaldeLin.STEP1_DESC;
            this._session = session;
            // This page has only one error, so it is set once here.
            base.ErrorString = FrmTaldeLin.ERROR_NO_IMAGE_FILES;
        }

        /// <summary>
        /// Adds the files from the Add button or the command line, and tells the user which ones
        /// are not images.
        /// </summary>
        public void AddFiles(string[] filenames)
        {
            string refused = this.AddImageFiles(filenames);
            if (refused.Length > 0)
            {
                MessageBox.Show(FrmTaldeLin.ERROR_NOT_IMAGE_FILES + refused);
            }
        }

        /// <summary>
        /// Adds each file that opens as an image and is not listed yet, and returns the names of
        /// those that do not open, one a line.
        /// </summary>
        internal string AddImageFiles(string[] filenames)
        {
            string refused = "";
            foreach (string filename in filenames)
            {
                ImageFileInfo info = new ImageFileInfo();
                // The full path makes relative command-line names and dialog names comparable in
                // the duplicate check that follows.
                info.filename = Path.GetFullPath(filename);
                if (this._session.ImageFiles.Contains(info))
                {
                    continue;
                }
                try
                {
                    // The bitmap is disposed right after its size is read, since GDI+ keeps the
                    // file locked while the bitmap lives.
                    using (Bitmap bitmap = new Bitmap(info.filename))
                    {
                        info.width = bitmap.Width;
                        info.height = bitmap.Height;
                    }
                }
                catch (Exception)
                {
                    // Any load failure refuses the file under the name as given, not its full
                    // path.
                    refused += filename + "\r\n";
                    continue;
                }
                info.filesize = new FileInfo(info.filename).Length;
                this._session.ImageFiles.Add(info);
                this.lstImageFiles.Items.Add(ListItem(info));
            }
            // Recomputed even when nothing was added, so an empty args array leaves Next blocked.
            base.IsAllowNext = this._session.ImageFiles.Count > 0;
            return refused;
        }

        private static ListViewItem ListItem(ImageFileInfo info)
        {
            // File size is rounded up to whole KB: 1500 bytes gives (1500 + 1023) / 1024 = 2 KB,
            // and an empty file gives 0 KB.
            ListViewItem item = new ListViewItem(new string[] { Path.GetFileName(info.filename), info.width + " x " + info.height, (info.filesize + 1023) / 1024 + " KB" });
            item.Tag = info;
            return item;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.AddFiles(this.openFileDialog1.FileNames);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lstImageFiles.SelectedItems)
            {
                // The Tag holds the session's own ImageFileInfo, which ties the row to its entry.
                this._session.ImageFiles.Remove(item.Tag);
                this.lstImageFiles.Items.Remove(item);
            }
            base.IsAllowNext = this._session.ImageFiles.Count > 0;
        }

        private void lstImageFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstImageFiles.SelectedItems.Count > 0)
            {
                // Only the first selected row is previewed; the caption gets the bare file name
                // and the preview gets the full path.
                string filename = ((ImageFileInfo)this.lstImageFiles.SelectedItems[0].Tag).filename;
                ((FrmTaldeLin)this.ParentForm).ShowPreview(Path.GetFileName(filename)).ShowPreview(filename);
            }
        }

        private void Step1_ImageFiles_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
            {
                return;
            }
            this.lstImageFiles.Items.Clear();
            foreach (ImageFileInfo info in this._session.ImageFiles)
            {
                this.lstImageFiles.Items.Add(ListItem(info));
            }
        }
    }
}

namespace TaldeLin
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// One step of the wizard. The page sets whether Next may leave it, and the message shown
    /// when it may not; FrmTaldeLin reads both.
    /// </summary>
    public class WizardPage : UserControl
    {
        public bool IsAllowNext { get; set; }

        public string ErrorString { get; set; }

        /// <summary>
        /// Can only clear IsAllowNext, never set it, so it must run after the length check that may
        /// have set it to true.
        /// </summary>
        protected void CheckValidImageFile(string filename)
        {
            try
            {
                if (!System.IO.File.Exists(filename))
                {
                    this.IsAllowNext = false;
                    this.ErrorString = "Image not found.";
                }
                else
                {
                    // The bitmap is opened only to prove the file decodes, then released at once
                    // so the file stays unlocked.
                    new Bitmap(filename).Dispose();
                }
            }
            catch (Exception)
            {
                this.IsAllowNext = false;
                this.ErrorString = "Not valid image file.";
            }
        }
    }
}

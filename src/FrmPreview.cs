/*
 * Shows an image scaled into a fixed 200x200 black tool window. The string overload loads a file
 * and passes the bitmap to the Bitmap overload. That overload draws into a buffer bitmap held as
 * the picture box's Image, created on the first call and reused after that. Larger images are
 * shrunk to fit, and smaller ones are centred at their native size.
 */
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace TaldeLin
{
    public partial class FrmPreview : Form
    {
        public FrmPreview()
        {
            InitializeComponent();
        }
        /// <summary>
        /// This method will load the image from some file and show it on the picturebox
        /// </summary>
        public void ShowPreview(string filename)
        {
            // The loaded bitmap can be disposed right after drawing, because its pixels are copied
            // into the picture box's own buffer.
            using (Bitmap bitmap = new Bitmap(filename))
            {
                this.ShowPreview(bitmap);
            }
        }
        /// <summary>
        /// This method will use a bitmap and show it on the picture box.
        /// </summary>
        public void ShowPreview(Bitmap bitmap)
        {
            if (this.picPreview.Image == null)
            {
                // The buffer is created at the box's size once, and each later call paints over
                // it.
                this.picPreview.Image = new Bitmap(this.picPreview.Width, this.picPreview.Height);
            }
            Graphics g = Graphics.FromImage(this.picPreview.Image);
            // clear the background

            g.FillRectangle(Brushes.Black, this.picPreview.Bounds);

            // The box is square, so scaling only the shorter side keeps the aspect ratio. A
            // 400x300 image gives ratio_h = 0.75 and is drawn 200x150 at (0, 25) after the shift
            // to the centre (100, 100).
            float ratio_w = 1.0f, ratio_h = 1.0f;
            if(bitmap.Width > this.picPreview.Width || bitmap.Height > this.picPreview.Height)
            {
                if (bitmap.Height > bitmap.Width)
                {
                    // zoom length
                    ratio_w = bitmap.Width * 1.0f / bitmap.Height;
                }
                else
                {
                    // zoom height
                    ratio_h = bitmap.Height * 1.0f / bitmap.Width;
                }
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g.TranslateTransform(this.picPreview.Width / 2.0f,
                                    this.picPreview.Height / 2.0f,
                                        System.Drawing.Drawing2D.MatrixOrder.Append);
                g.DrawImage(bitmap,
                            -this.picPreview.Width / 2.0f * ratio_w,
                            -this.picPreview.Height / 2.0f * ratio_h,
                            this.picPreview.Width * ratio_w,
                            this.picPreview.Height * ratio_h);
            }
            else
            {
                // A smaller image keeps its size and is centred: 100x50 lands at (50, 75).
                g.DrawImage(bitmap, (this.picPreview.Width >> 1) - (bitmap.Width >> 1), (this.picPreview.Height >> 1) - (bitmap.Height >> 1), bitmap.Width, bitmap.Height);
            }
            g.Dispose();
            // The Image object is changed in place rather than replaced, so an explicit repaint is
            // needed to show it.
            this.picPreview.Refresh();
        }
    }
}

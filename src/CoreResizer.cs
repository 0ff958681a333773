/*
 * Resizes a batch of image files listed in a WorkSession, optionally rotating each one, stamps a
 * watermark and a logo on it, and writes it out as a JPEG. ProcessAllAndSave walks the session's
 * ImageFiles by index, calls ProcessSingle for each one, saves the returned bitmap, and updates
 * the progress bar, label and log box it is given. ProcessSingle loads the source, rotates it,
 * scales it to cover the target size, then draws an image or text watermark in mode 0, 1 or 2 and
 * an image or text logo at one of nine anchor points. GetTargetSize works out the same output size
 * from the stored width and height, without loading pixels. The font and brush fields are shared
 * across calls, and ProcessSingle replaces both fonts on every image that uses them.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace TaldeLin
{
    class CoreResizer
    {
        #region Private Fields
        /// <summary>
        /// Supplies the file list and every setting read below; it is set only by the constructor.
        /// </summary>
        private WorkSession _session = null;
        /// <summary>
        /// The 80-point font set in the constructor is disposed the first time a text watermark is
        /// sized, and is replaced on every later one.
        /// </summary>
        private Font _watermarkFont = null;
        /// <summary>
        /// White at alpha 20 of 255, so each text watermark mode draws faint text.
        /// </summary>
        private Brush _watermarkBrush = null;
        /// <summary>
        /// Rebuilt at 14 points for each text logo before it is shrunk to fit.
        /// </summary>
        private Font _logoFont = null;
        #endregion
        
        #region Constructor
        public CoreResizer(WorkSession session)
        {
            _session = session;
            _watermarkFont = new Font(FontFamily.GenericSerif, 80.0f);
            _logoFont = new Font(FontFamily.GenericSerif, 14.0f);
            _watermarkBrush = new SolidBrush(Color.FromArgb(20, Color.White));
        }
        #endregion
        
        #region Private Methods
        /// <summary>
        /// Searches the installed GDI+ encoders in order for an exact MimeType string match and
        /// returns null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;	 
        }
        #endregion
        
        #region Public Methods
        /// <summary>
        /// Output names are the source's base name plus nameAppend plus ".jpg", joined to
        /// outputPath with "/". Two sources that differ only in extension therefore map to the same
        /// output file, and the later one replaces the earlier.
        /// </summary>
        public void ProcessAllAndSave(ProgressBar progressBar, Label lblCurrentFile, TextBox txtLog)
        {
            progressBar.Minimum = 0;
            progressBar.Maximum = this._session.ImageFiles.Count;
            txtLog.Text = "";
            
            // One encoder parameter carries the session's outputQuality as the JPEG quality value.
            EncoderParameters eps = new EncoderParameters(1);
            eps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)this._session.outputQuality);

            // The JPEG encoder is looked up once and reused for every file.
            ImageCodecInfo ici = GetEncoderInfo("image/jpeg");
            
            for(int i = 0; i < this._session.ImageFiles.Count; i++)
            {
                // ProcessSingle returns a new bitmap that belongs to the caller, which disposes it
                // after the save below.
                Bitmap bmp = ProcessSingle(i);
                string filename = ((ImageFileInfo)(this._session.ImageFiles[i])).filename;
                FileInfo fi = new FileInfo(filename);
                lblCurrentFile.Text = filename;
                txtLog.Text += "Processing... " + filename + "\r\n";
                // The extension is cut off; a file name with no dot is kept whole.
                string baseName = Path.GetFileNameWithoutExtension(fi.Name) + this._session.nameAppend + ".jpg";
                bmp.Save(this._session.outputPath + "/" + baseName, ici, eps);
                bmp.Dispose();

                // Setting i + 1 makes the bar reach Maximum, which is the file count, exactly
                // after the last file.
                progressBar.Value = i + 1;
                // Processes pending window messages so the label, log and progress bar repaint
                // while this loop still holds the thread.
                Application.DoEvents();
            }
            txtLog.Text += "Images have been save in " + this._session.outputPath + "\r\n";
        }
        
        /// <summary>
        /// Get the target image size.
        /// This is an universal method for both percentage mode and
        /// the specific size mode.
        /// </summary>
        public Size GetTargetSize(int idx)
        {
            // Percentage mode reads the width and height stored in ImageFileInfo instead of
            // opening the file. Only a rotation of plus or minus 90 swaps the axes, and 180 keeps
            // them.
            if (this._session.PercentageMode)
            {
                ImageFileInfo fi = (ImageFileInfo) this._session.ImageFiles[idx];
                if (this._session.IsRotate && Math.Abs(this._session.RotValue) == 90)
                {
                    // A 3000x2000 source at 50% width and 25% height, turned 90 degrees, gives
                    // 2000*0.25 by 3000*0.5 = 500x1500.
                    return new Size((int) (fi.height * this._session.TargetHeight / 100.0f), (int) (fi.width * this._session.TargetWidth / 100.0f));
                }
                else
                {
                    // Casts truncate toward zero, so a width of 1001 at 50% gives 500.5, which
                    // becomes 500.
                    return new Size((int) (fi.width * this._session.TargetWidth / 100.0f), (int) (fi.height * this._session.TargetHeight /100.0f));
                }
                
            }
            else
            {
                // Fixed sizes are pixels: 800x600 with a 90-degree turn gives 600x800.
                if (this._session.IsRotate && Math.Abs(this._session.RotValue) == 90)
                {
                    return new Size(this._session.TargetHeight, this._session.TargetWidth);
                }
                else
                {
                    return new Size(this._session.TargetWidth, this._session.TargetHeight);
                }
            }         
        }
        /// <summary>
        /// This method will create a new bitmap, do all modifications and return
        /// the new image file.
        /// </summary>
        public Bitmap ProcessSingle(int idx)
        {
            // The whole source file is decoded here for each image.
            ImageFileInfo fi = (ImageFileInfo)this._session.ImageFiles[idx];
            Bitmap bmp = new Bitmap(fi.filename);
            // The targets are swapped only for plus or minus 90, so they keep applying to the same
            // visual axis after the turn.
            int target_width = this._session.TargetWidth, target_height = this._session.TargetHeight;
            if (this._session.IsRotate)
            {
                // A RotValue other than 90, -90 or 180 leaves the image unturned and the sizes
                // unswapped, even when IsRotate is set.
                if (this._session.RotValue == 90)
                {
                    bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    target_width = this._session.TargetHeight;
                    target_height = this._session.TargetWidth;
                }
                if (this._session.RotValue == -90)
                {
                    // Rotate270FlipNone turns 270 degrees clockwise, which is the same as -90.
                    bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    target_width = this._session.TargetHeight;
                    target_height = this._session.TargetWidth;
                }
                if (this._session.RotValue == 180)
                {
                    bmp.RotateFlip(RotateFlipType.Rotate180FlipNone);   
                }
            }
            Bitmap tar;
            // Percentages apply to the already rotated bitmap: a 4000x3000 source at 25% by 25%
            // gives 1000x750. A result that truncates to 0 makes the Bitmap constructor throw.
            if (this._session.PercentageMode)
            {
                //percentage resizing
                tar = new Bitmap((int)(bmp.Width * (target_width / 100.0f)),
                                 (int)(bmp.Height * (target_height / 100.0f)));
            }
            else
            {
                // The exact pixel size is used whatever the source's aspect ratio; any difference
                // is cropped below.
                tar = new Bitmap(target_width, target_height);
            }
            Graphics g = Graphics.FromImage(tar);

            #region Adjust the image size to fit
            // The larger of the two ratios makes the scaled source cover both target sides, and
            // the overflow is split evenly on both sides and clipped. For a 4000x3000 source into
            // 800x800, the ratios are 0.2 and 0.2667, so the image is drawn as 1066x800 at x =
            // -266 >> 1 = -133.
            float mWidthRatio = (float)tar.Width / bmp.Width;
            float mHeightRatio = (float)tar.Height / bmp.Height;
            float maxRatio = Math.Max(mWidthRatio, mHeightRatio);
            float adjustedWidth = bmp.Width * maxRatio;
            float adjustedHeight = bmp.Height * maxRatio;
            
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;	// very important
            g.DrawImage(
                            bmp,	// original bitmap
                            new Rectangle(((int)(tar.Width - adjustedWidth)) >> 1, ((int)(tar.Height - adjustedHeight)) >> 1, (int)adjustedWidth, (int)adjustedHeight),	// fix bound
                            0, 0, bmp.Width, bmp.Height, // region of target bitmap will be resized(whole bitmap in this function)
                            GraphicsUnit.Pixel);
            #endregion
            g.ResetTransform();
            
            // The source is no longer needed once it has been drawn, and from here on only tar is
            // drawn on.
            bmp.Dispose();

            #region Watermark
            if (this._session.IsAddWatermark)
            {
                // The watermark bitmap is reloaded from the ImageWatermarkString path for each
                // image.
                if (this._session.IsImageWatermark)
                {
                    Bitmap water = new Bitmap(this._session.ImageWatermarkString);
                    ImageAttributes imageAttributes = new ImageAttributes();

                    // Red, green and blue pass through unchanged, and alpha is multiplied by
                    // 0.156, so the watermark is drawn at about 16% of its own opacity.
                    ColorMatrix colorMatrix = new ColorMatrix(new float[][]{
                                                                new float[] {1,  0,  0,  0, 0},        // red line; it is same
                                                                new float[] {0,  1,  0,  0, 0},        // green line; it is same
                                                                new float[] {0,  0,  1,  0, 0},        // blue line; it is same
                                                                new float[] {0,  0,  0,  0.156f, 0},        // this is transparency and you want to change this value
                                                                new float[] {0, 0, 0, 0, 1}});

                    imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                    // Mode 0 scales the watermark so that its longer side spans 40% of the
                    // matching target side, then centres it. With a 1000-wide target and a 500x200
                    // watermark, the scale is 0.8, giving 400x160 at x = 500 - 200 = 300. A square
                    // watermark goes through the height branch.
                    if (this._session.WatermarkMode == 0)
                    {
                        float scale = 1.0f;
                        if (water.Width > water.Height)
                        {
                            scale = tar.Width * 1.0f / water.Width * 0.4f;
                        }
                        else
                        {
                            scale = tar.Height * 1.0f / water.Height * 0.4f;
                        }
                        g.DrawImage(water,
                                    new Rectangle((tar.Width >> 1) - (int)(water.Width * scale / 2),
                                                  (tar.Height >> 1) - (int)(water.Height * scale / 2),
                                                  (int)(water.Width * scale),
                                                  (int)(water.Height * scale)),
                                    0, 0,
                                    water.Width,
                                    water.Height,
                                    GraphicsUnit.Pixel,
                                    imageAttributes);
                    }
                    else if (this._session.WatermarkMode == 1)
                    {
                        // Mode 1 tiles the watermark at 25% of the matching target side.
                        float scale = 1.0f;
                        if (water.Width > water.Height)
                        {
                            scale = tar.Width * 1.0f / water.Width * 0.25f;
                        }
                        else
                        {
                            scale = tar.Height * 1.0f / water.Height * 0.25f;
                        }
                        // Tiled watermark

                        g.RotateTransform(-30);
                        // Under the default prepend order, this shift is applied to tile
                        // coordinates before the -30-degree rotation about the canvas origin. It
                        // starts the grid a quarter-width to the left and about half-height down.
                        g.TranslateTransform(-(tar.Width >> 2),  // move the drawing point
                                            (tar.Height >> 1) - (int)(water.Height * scale / 2));
                        int r = 0, t;
                        // The step is 1.3 times the scaled width, leaving a 30% gap, and at least
                        // one pixel.
                        for(int i = 0; i < tar.Width; i += Math.Max(1, (int)(water.Width * scale * 1.3f)))
                        {
                            // Resetting r for each column makes every column begin with a shifted
                            // row. Even rows move left by half a tile width, which staggers
                            // alternate rows.
                            r = 0;
                            // Rows start one tile height above the top, so a row partly above the
                            // edge is still drawn.
                            for (t = -(int)(water.Height * scale); t < tar.Height; t += Math.Max(1, (int)(water.Height * scale * 1.3f)))
                            {
                                g.DrawImage(water,
                                            new Rectangle( i - (int)(r % 2 == 0 ? water.Width * scale / 2 : 0),
                                                   t,
                                                   (int)(water.Width * scale),
                                                   (int)(water.Height * scale)),
                                   0,
                                   0,
                                   water.Width,
                                   water.Height,
                                   GraphicsUnit.Pixel,
                                   imageAttributes);
                                r++;
                            }
                        }
                    }
                    else if (this._session.WatermarkMode == 2)
                    {
                        // Mode 2 is the same as mode 0 but at 80%, giving one large centred
                        // watermark.
                        float scale = 1.0f;
                        if (water.Width > water.Height)
                        {
                            scale = tar.Width * 1.0f / water.Width * 0.8f;
                        }
                        else
                        {
                            scale = tar.Height * 1.0f / water.Height * 0.8f;
                        }
                        g.DrawImage(water, 
                                        new Rectangle((tar.Width >> 1) - (int)(water.Width * scale / 2),
                                                       (tar.Height >> 1) - (int)(water.Height * scale / 2), 
                                                       (int)(water.Width * scale),
                                                       (int)(water.Height * scale)), 
                                        0, 
                                        0, 
                                        water.Width, 
                                        water.Height, 
                                        GraphicsUnit.Pixel,
                                        imageAttributes);
                    }
                    // These are disposed for every mode. Any WatermarkMode other than 0, 1 or 2
                    // loads the file but draws nothing.
                    water.Dispose();
                    imageAttributes.Dispose();
                }
                else
                {
                    // The font size grows one point at a time from 24 until the text is wider than
                    // the image, or until 299 is reached. big ends as the first size that
                    // overflows, fit as the largest that fits (24 where even 24 is too wide).
                    int big = 24, fit = 24;
                    // font
                    for (int i = 24; i < 300; i++)
                    {
                        // Each trial size replaces the previous font, so only the last one is left
                        // alive when the loop ends.
                        this._watermarkFont.Dispose();
                        this._watermarkFont = new Font(FontFamily.GenericSerif, i);
                        big = i;
                        if (g.MeasureString(this._session.ImageWatermarkString, this._watermarkFont).Width > tar.Width)
                        {
                            break;
                        }
                        fit = i;
                    }

                    // Modes 0 and 1 use half the first overflowing size. If 62 points is the first
                    // to overflow, the text is drawn at 31. If nothing overflows, big is 299 and
                    // the text is drawn at 149.
                    if (this._session.WatermarkMode == 0)
                    {
                        this._watermarkFont.Dispose();
                        this._watermarkFont = new Font(FontFamily.GenericSerif, big >> 1);

                        SizeF siz = g.MeasureString(this._session.ImageWatermarkString, this._watermarkFont);
                        // The transform moves the origin to the centred top-left of the measured
                        // text, so DrawString can draw at (0, 0).
                        g.TranslateTransform((tar.Width >> 1) - (int)(siz.Width / 2),
                                (tar.Height >> 1) - (int)(siz.Height / 2));
                        g.DrawString(this._session.ImageWatermarkString,
                                    this._watermarkFont,
                                    this._watermarkBrush,
                                    0,
                                    0);
                    }
                    else if (this._session.WatermarkMode == 2)
                    {
                        // Mode 2 uses fit, the largest size that was measured to fit the width.
                        this._watermarkFont.Dispose();
                        this._watermarkFont = new Font(FontFamily.GenericSerif, fit);
                        SizeF siz = g.MeasureString(this._session.ImageWatermarkString, this._watermarkFont);
                        g.TranslateTransform((tar.Width >> 1) - (int)(siz.Width / 2),
                                (tar.Height >> 1) - (int)(siz.Height / 2));
                        g.DrawString(this._session.ImageWatermarkString,
                                    this._watermarkFont,
                                    this._watermarkBrush,
                                    0,
                                    0);
                    }
                    else if (this._session.WatermarkMode == 1)
                    {
                        this._watermarkFont.Dispose();
                        this._watermarkFont = new Font(FontFamily.GenericSerif, (big>>1));

                        SizeF siz = g.MeasureString(this._session.ImageWatermarkString, this._watermarkFont);
                        // The same rotate-then-shift layout as the image tiling, but it is
                        // measured from the text box.
                        g.RotateTransform(-30);
                        g.TranslateTransform(-(tar.Width >> 2),  // move the drawing point
                                            (tar.Height >> 1) - (int)(siz.Height / 2));
                        int r = 0, t;
                        // The column step is 1.5 times the text width and the row step 1.3 times
                        // its height, each at least one pixel.
                        for(int i = 0; i < tar.Width; i += Math.Max(1, (int)(siz.Width * 1.5f)))
                        {
                            r = 0;
                            for (t = -(int)siz.Height; t < tar.Height; t += Math.Max(1, (int)(siz.Height * 1.3f)))
                            {
                                g.DrawString(this._session.ImageWatermarkString,
                                    this._watermarkFont,
                                    this._watermarkBrush,
                                    i - (r % 2 == 0 ? siz.Width / 2 : 0),
                                    t);
                                r++;
                            }
                        }
                    }

                }
            }
            // Clears the watermark's rotation and shift so the logo positions below are plain
            // pixel coordinates in tar.
            g.ResetTransform();
        #endregion // Watermark

            #region Logo
        if (this._session.IsAddOverlayLogo)
            {
                if (this._session.IsImageOverlayLogo)
                {
                    // The logo is drawn at its native pixel size with no scaling. For anchors on
                    // the right or bottom, a logo larger than the target gets negative coordinates
                    // and is clipped.
                    Bitmap logo = new Bitmap(this._session.ImageOverlayLogoString);
                    ImageAttributes imageAttributes = new ImageAttributes();
                    // An identity matrix leaves alpha unchanged, so the logo keeps its own
                    // opacity.
                    ColorMatrix colorMatrix = new ColorMatrix(new float[][]{
                                                                new float[] {1,  0,  0,  0, 0},        // red line; it is same
                                                                new float[] {0,  1,  0,  0, 0},        // green line; it is same
                                                                new float[] {0,  0,  1,  0, 0},        // blue line; it is same
                                                                new float[] {0,  0,  0,  1, 0},        // this is transparency and you want to change this value
                                                                new float[] {0, 0, 0, 0, 1}});

                    imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                    // Modes 0 to 8 form a 3x3 grid read row by row: top-left, top-centre,
                    // top-right, middle row, then bottom row. Any other value stays at the
                    // top-left. For an 800x600 target and a 200x100 logo, mode 8 gives (600, 500).
                    int logoDrawingPointX = 0, logoDrawingPointY = 0;
                    if (this._session.ImageOverlayLogoMode == 0)
                    {
                        logoDrawingPointX = 0; logoDrawingPointY = 0;
                    }
                    else if (this._session.ImageOverlayLogoMode == 1)
                    {
                        logoDrawingPointX = (tar.Width >> 1) - (logo.Width >> 1); logoDrawingPointY = 0;
                    }
                    else if (this._session.ImageOverlayLogoMode == 2)
                    {
                        logoDrawingPointX = tar.Width - logo.Width; logoDrawingPointY = 0;
                    }
                    else if (this._session.ImageOverlayLogoMode == 3)
                    {
                        logoDrawingPointX = 0; logoDrawingPointY = (tar.Height >> 1) - (logo.Height >> 1);
                    }
                    else if (this._session.ImageOverlayLogoMode == 4)
                    {
                        logoDrawingPointX = (tar.Width >> 1) - (logo.Width >> 1); logoDrawingPointY = (tar.Height >> 1) - (logo.Height >> 1);
                    }
                    else if (this._session.ImageOverlayLogoMode == 5)
                    {
                        logoDrawingPointX = tar.Width - logo.Width; logoDrawingPointY = (tar.Height >> 1) - (logo.Height >> 1);
                    }
                    else if (this._session.ImageOverlayLogoMode == 6)
                    {
                        logoDrawingPointX = 0; logoDrawingPointY = tar.Height - logo.Height;
                    }
                    else if (this._session.ImageOverlayLogoMode == 7)
                    {
                        logoDrawingPointX = (tar.Width >> 1) - (logo.Width >> 1); logoDrawingPointY = tar.Height - logo.Height;
                    }
                    else if (this._session.ImageOverlayLogoMode == 8)
                    {
                        logoDrawingPointX = tar.Width - logo.Width; logoDrawingPointY = tar.Height - logo.Height;
                    }
                    

                    g.DrawImage(logo,
                            new Rectangle(logoDrawingPointX, logoDrawingPointY, logo.Width, logo.Height),
                            0,
                            0,
                            logo.Width,
                            logo.Height,
                            GraphicsUnit.Pixel,
                            imageAttributes);
                    logo.Dispose();
                    imageAttributes.Dispose();
                }
                else
                {
                    // Each image's text logo starts from the constructor's size and shrinks by 20%
                    // per pass until the text fits the width.
                    this._logoFont.Dispose();
                    // Starting again at 14 points keeps one narrow image from making the logo
                    // smaller on every later image.
                    this._logoFont = new Font(FontFamily.GenericSerif, 14.0f);
                    SizeF logoStringSize = g.MeasureString(this._session.ImageOverlayLogoString, this._logoFont);
                    // Each pass multiplies the size by 0.8, so 14 becomes 11.2, then 8.96, and so
                    // on. Only the width is tested; the height is never checked.
                    while (logoStringSize.Width > tar.Width)
                    {
                        float orisiz = this._logoFont.Size;
                        this._logoFont.Dispose();
                        this._logoFont = new Font(FontFamily.GenericSerif, orisiz * 0.8f);
                        logoStringSize = g.MeasureString(this._session.ImageOverlayLogoString, this._logoFont);
                    }
                    
#region Draw the Logo
                    // The same nine-position grid as the image logo, but using the measured float
                    // size of the text.
                    float logoDrawingPointX = 0.0f, logoDrawingPointY = 0.0f;
                    if (this._session.ImageOverlayLogoMode == 0)
                    {
                        logoDrawingPointX = 0; logoDrawingPointY = 0;
                    }
                    else if (this._session.ImageOverlayLogoMode == 1)
                    {
                        logoDrawingPointX = (tar.Width >> 1) - logoStringSize.Width / 2; logoDrawingPointY = 0;
                    }
                    else if (this._session.ImageOverlayLogoMode == 2)
                    {
                        logoDrawingPointX = tar.Width - logoStringSize.Width; logoDrawingPointY = 0;
                    }
                    else if (this._session.ImageOverlayLogoMode == 3)
                    {
                        logoDrawingPointX = 0; logoDrawingPointY = (tar.Height >> 1) - logoStringSize.Height / 2;
                    }
                    else if (this._session.ImageOverlayLogoMode == 4)
                    {
                        logoDrawingPointX = (tar.Width >> 1) - logoStringSize.Width / 2; 
                        logoDrawingPointY = (tar.Height >> 1) - logoStringSize.Height / 2;
                    }
                    else if (this._session.ImageOverlayLogoMode == 5)
                    {
                        logoDrawingPointX = tar.Width - logoStringSize.Width;
                        logoDrawingPointY = (tar.Height >> 1) - logoStringSize.Height / 2;
                    }
                    else if (this._session.ImageOverlayLogoMode == 6)
                    {
                        logoDrawingPointX = 0; 
                        logoDrawingPointY = tar.Height - logoStringSize.Height;
                    }
                    else if (this._session.ImageOverlayLogoMode == 7)
                    {
                        logoDrawingPointX = (tar.Width >> 1) - logoStringSize.Width / 2; 
                        logoDrawingPointY = tar.Height - logoStringSize.Height;
                    }
                    else if (this._session.ImageOverlayLogoMode == 8)
                    {
                        logoDrawingPointX = tar.Width - logoStringSize.Width;
                        logoDrawingPointY = tar.Height - logoStringSize.Height;
                    }

                    // The brush is made from LogoFontColor for each image and disposed right after
                    // drawing.
                    Brush brush = new SolidBrush(this._session.LogoFontColor);
                    g.DrawString(this._session.ImageOverlayLogoString, 
                         this._logoFont, 
                         brush, 
                         logoDrawingPointX, 
                         logoDrawingPointY);

                    brush.Dispose();
#endregion
                }
            }
            #endregion
            // The Graphics object is released here, while tar passes to the caller, which must
            // dispose it.
            g.Dispose();
            return tar;
        }
        #endregion
    }
}

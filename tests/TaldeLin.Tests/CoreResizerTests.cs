/*
 * xUnit tests that run CoreResizer end to end on generated PNGs. Each test writes pictures with
 * TestImages, builds a WorkSession through Step1_ImageFiles as the wizard does, sets session
 * fields, and checks the bitmaps or files produced. Watermarks and logos are checked against an
 * unmarked bitmap from the same session: Changed returns the bounding box of the pixels that
 * differ. Sessions are changed between calls, so the order of assignments inside a test decides
 * what each call sees.
 */
namespace TaldeLin.Tests
{
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;

    public class CoreResizerTests
    {
        /// <summary>
        /// A session as page 1 fills it, with a fixed output size as page 2 sets it.
        /// </summary>
        private static WorkSession Session(int width, int height, params string[] filenames)
        {
            WorkSession session = new WorkSession();
            // The files go through the page's AddImageFiles, the same way the wizard fills the
            // list.
            new Step1_ImageFiles(session).AddImageFiles(filenames);
            session.TargetWidth = width;
            session.TargetHeight = height;
            return session;
        }

        private static Bitmap Process(WorkSession session)
        {
            // Processes the first image only; the caller owns and disposes the bitmap.
            return new CoreResizer(session).ProcessSingle(0);
        }

        /// <summary>
        /// The smallest rectangle holding every pixel in which the two bitmaps differ.
        /// </summary>
        private static Rectangle Changed(Bitmap a, Bitmap b)
        {
            // Rectangle.Empty is returned when the bitmaps match; b must be at least as large as
            // a, or GetPixel throws.
            Rectangle box = Rectangle.Empty;
            for (int y = 0; y < a.Height; y++)
            {
                for (int x = 0; x < a.Width; x++)
                {
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                    {
                        // The first hit seeds the box, because a union with Empty (0,0,0,0) would
                        // stretch it to the origin; for example, hits at (2,3) then (5,1) give
                        // (2,3,1,1), then (2,1,4,3).
                        box = box.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(box, new Rectangle(x, y, 1, 1));
                    }
                }
            }
            return box;
        }

        /// <summary>
        /// The image has the size asked for and reported, is covered to its corners, and shows
        /// the source's blue left quarter at one point and its red at another.
        /// </summary>
        private static void AssertResized(WorkSession session, Size size, Point blue, Point red)
        {
            // One resizer serves both the bitmap and the size query, so both reflect the same
            // session state.
            CoreResizer resizer = new CoreResizer(session);
            using (Bitmap bmp = resizer.ProcessSingle(0))
            {
                Assert.Equal(size, bmp.Size);
                Assert.Equal(size, resizer.GetTargetSize(0));
                // Colours are compared as ARGB integers, because Color.Blue is a named colour and
                // would not equal the unnamed colour GetPixel returns.
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(blue.X, blue.Y).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(red.X, red.Y).ToArgb());
                Assert.InRange(bmp.GetPixel(0, 0).A, 200, 255);
                Assert.InRange(bmp.GetPixel(size.Width - 1, size.Height - 1).A, 200, 255);
            }
        }

        [Fact]
        public void ResizeCoversTheFrameKeepsTheCentreAndTurns()
        {
            string folder = TestImages.NewFolder();
            // The source is 400 x 300 and red, with its blue quarter in columns 0 to 99.
            WorkSession session = Session(100, 100, TestImages.Write(folder, "photo.png", 400, 300, Color.Red, Color.Blue));
            // Drawn 133 x 100 at x = -16, so the blue quarter ends at x = 17.
            AssertResized(session, new Size(100, 100), new Point(5, 50), new Point(25, 50));
            session.PercentageMode = true;
            session.TargetWidth = 50;
            session.TargetHeight = 25;
            // In percentage mode, 50% of 400 gives 200 and 25% of 300 gives 75; the image is
            // stretched, so blue covers about columns 0 to 49.
            AssertResized(session, new Size(200, 75), new Point(20, 40), new Point(60, 40));
            // A turn swaps the frame; the blue quarter goes to the top, the bottom or the right.
            session.PercentageMode = false;
            // The fixed frame is 100 x 50; the ±90 turns expect 50 x 100, and 180 keeps 100 x 50.
            session.TargetWidth = 100;
            session.TargetHeight = 50;
            session.IsRotate = true;
            session.RotValue = 90;
            AssertResized(session, new Size(50, 100), new Point(25, 5), new Point(25, 60));
            session.RotValue = -90;
            AssertResized(session, new Size(50, 100), new Point(25, 95), new Point(25, 40));
            session.RotValue = 180;
            AssertResized(session, new Size(100, 50), new Point(95, 25), new Point(50, 25));
        }

        [Fact]
        public void TextAndImageWatermarksMarkTheImageInEachMode()
        {
            string folder = TestImages.NewFolder();
            string mark = TestImages.Write(folder, "mark.png", 60, 30, Color.White);
            WorkSession session = Session(300, 200, TestImages.Write(folder, "photo.png", 300, 200, Color.Black));
            // The baseline is made before any watermark flag is set.
            using (Bitmap plain = Process(session))
            {
                session.IsAddWatermark = true;
                foreach (string watermark in new string[] { "TaldeLin", mark })
                {
                    // ImageWatermarkString holds either the text or the mark's file path, and
                    // IsImageWatermark says which one.
                    session.IsImageWatermark = watermark == mark;
                    session.ImageWatermarkString = watermark;
                    // The loop variable is the session field itself, so each of modes 0, 1 and 2
                    // is processed for both marks, giving six bitmaps that must each differ from
                    // the plain one.
                    for (session.WatermarkMode = 0; session.WatermarkMode < 3; session.WatermarkMode++)
                    {
                        using (Bitmap bmp = Process(session))
                        {
                            Assert.False(Changed(plain, bmp).IsEmpty, watermark + " in mode " + session.WatermarkMode);
                        }
                    }
                }
            }
        }

        [Fact]
        public void OverlayLogoIsDrawnWhereItsPositionPutsIt()
        {
            string folder = TestImages.NewFolder();
            WorkSession session = Session(200, 100, TestImages.Write(folder, "photo.png", 200, 100, Color.Black));
            using (Bitmap plain = Process(session))
            {
                session.IsAddOverlayLogo = true;
                session.ImageOverlayLogoString = "Logo";
                session.LogoFontColor = Color.Red;
                session.ImageOverlayLogoMode = 0;
                using (Bitmap bmp = Process(session))
                {
                    Rectangle box = Changed(plain, bmp);
                    Assert.False(box.IsEmpty);
                    // With mode 0, the test expects the red text to stay within the top-left
                    // quarter of the 200 x 100 image.
                    Assert.True(new Rectangle(0, 0, 100, 50).Contains(box), box.ToString());
                }
                session.IsImageOverlayLogo = true;
                session.ImageOverlayLogoString = TestImages.Write(folder, "logo.png", 20, 10, Color.Blue);
                // Mode 8 is expected to put the 20 x 10 logo flush in the bottom-right corner: 200
                // − 20 = 180 and 100 − 10 = 90; (190, 95) is its centre.
                session.ImageOverlayLogoMode = 8;
                using (Bitmap bmp = Process(session))
                {
                    Assert.Equal(new Rectangle(180, 90, 20, 10), Changed(plain, bmp));
                    Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(190, 95).ToArgb());
                }
            }

            // Switching modes on page 4 hands on the chosen mode's box, and checks the file again.
            using (Step4_OverlayLogo page = new Step4_OverlayLogo(session))
            {
                // Find searches nested controls; indexing [0] throws if no control has that name.
                RadioButton image = (RadioButton)page.Controls.Find("rdoImageLogo", true)[0];
                RadioButton text = (RadioButton)page.Controls.Find("rdoTextLogo", true)[0];
                string missing = Path.Combine(folder, "missing.png");
                ((CheckBox)page.Controls.Find("chkAddOverlayLogo", true)[0]).Checked = true;
                text.Checked = true;
                page.Controls.Find("txtTextLogo", true)[0].Text = "Logo";
                image.Checked = true;
                page.Controls.Find("txtImageLogoFile", true)[0].Text = missing;
                // Trace: text mode gets "Logo", image mode gets the missing path, and each switch
                // must restore that mode's own value into the session.
                text.Checked = true;
                Assert.Equal("Logo", session.ImageOverlayLogoString);
                image.Checked = true;
                Assert.Equal(missing, session.ImageOverlayLogoString);
                // The switch back to image mode checks the file again, and the missing file blocks
                // Next.
                Assert.False(page.IsAllowNext);
                // Once the logo is off, showing the page again leaves Next allowed.
                ((CheckBox)page.Controls.Find("chkAddOverlayLogo", true)[0]).Checked = false;
                // The panel is never shown; adding the page only sets its Parent, which raises
                // ParentChanged.
                new Panel().Controls.Add(page);
                Assert.True(page.IsAllowNext);
            }
        }

        [Fact]
        public void StartWritesEveryImageWithProgressAndLog()
        {
            string folder = TestImages.NewFolder();
            string output = TestImages.NewFolder();
            // A landscape 300 x 200 and a portrait 200 x 300, both sent to a fixed 120 x 80.
            WorkSession session = Session(120, 80, TestImages.Write(folder, "one.png", 300, 200, Color.Red), TestImages.Write(folder, "two.png", 200, 300, Color.Blue));
            session.IsAddWatermark = true;
            session.ImageWatermarkString = "Mark";
            session.IsAddOverlayLogo = true;
            session.ImageOverlayLogoString = "Logo";
            session.outputPath = output;
            session.nameAppend = "_web";
            ProgressBar progressBar = new ProgressBar();
            TextBox log = new TextBox();
            CoreResizer resizer = new CoreResizer(session);
            resizer.ProcessAllAndSave(progressBar, new Label(), log);

            // The bar ends at 2, one step per image, which must also be its Maximum.
            Assert.Equal(2, progressBar.Value);
            Assert.Equal(progressBar.Maximum, progressBar.Value);
            for (int i = 0; i < 2; i++)
            {
                string name = i == 0 ? "one" : "two";
                Assert.Contains(Path.Combine(folder, name + ".png"), log.Text);
                // The output name is the source name without its extension, plus nameAppend and
                // ".jpg", in outputPath; for example, one.png becomes one_web.jpg.
                using (Bitmap saved = new Bitmap(Path.Combine(output, name + "_web.jpg")))
                {
                    // The saved size is compared with GetTargetSize rather than a literal, so the
                    // check holds for whatever size the resizer gives the portrait image.
                    Assert.Equal(resizer.GetTargetSize(i), saved.Size);
                }
            }
        }

        [Fact]
        public void UnusualInputsSaveAndDrawCorrectly()
        {
            string folder = TestImages.NewFolder();
            string small = TestImages.Write(folder, "small.png", 60, 60, Color.Black);
            string wide = TestImages.Write(folder, "wide.png", 600, 300, Color.Black);
            // A copy of the PNG data under a name with no extension.
            File.Copy(wide, Path.Combine(folder, "photo"));

            // A file name with no dot is saved under its whole name.
            WorkSession session = Session(40, 20, Path.Combine(folder, "photo"));
            session.outputPath = folder;
            new CoreResizer(session).ProcessAllAndSave(new ProgressBar(), new Label(), new TextBox());
            // nameAppend is not set here, so this expects the session's default suffix to be
            // "_sm".
            Assert.True(File.Exists(Path.Combine(folder, "photo_sm.jpg")));

            // The size reported is the bitmap's size when RotValue is set but IsRotate is not.
            session.RotValue = 90;
            using (Bitmap bmp = Process(session))
            {
                Assert.Equal(new CoreResizer(session).GetTargetSize(0), bmp.Size);
            }

            // Each image's text logo has the same size whatever image came before it.
            session = Session(100, 100, small, wide);
            session.PercentageMode = true;
            session.IsAddOverlayLogo = true;
            session.ImageOverlayLogoString = "A logo wider than sixty pixels";
            CoreResizer batch = new CoreResizer(session);
            // The small image goes through the same resizer first and is thrown away.
            batch.ProcessSingle(0).Dispose();
            using (Bitmap afterSmall = batch.ProcessSingle(1))
            using (Bitmap alone = new CoreResizer(session).ProcessSingle(1))
            {
                // A fresh resizer gives the reference; any state carried over from the earlier
                // image would show up as changed pixels.
                Assert.True(Changed(afterSmall, alone).IsEmpty);
            }

            // A tiled image mark on a tiny output ends, and so does a tiled empty text mark.
            session = Session(3, 3, wide);
            session.IsAddWatermark = session.IsImageWatermark = true;
            session.ImageWatermarkString = wide;
            session.WatermarkMode = 1;
            // Running on a thread turns a hang into a failed Join after 20 seconds instead of a
            // stalled run; IsBackground lets the process exit if the thread never ends.
            Thread tiled = new Thread(() =>
            {
                Process(session).Dispose();
                session.IsImageWatermark = false;
                session.ImageWatermarkString = "";
                Process(session).Dispose();
            });
            tiled.IsBackground = true;
            tiled.Start();
            Assert.True(tiled.Join(20000));

            // The large centred text mark fits inside the image.
            session = Session(600, 300, wide);
            using (Bitmap plain = Process(session))
            {
                session.IsAddWatermark = true;
                session.ImageWatermarkString = "WWWWWWWW";
                session.WatermarkMode = 2;
                using (Bitmap bmp = Process(session))
                {
                    Rectangle box = Changed(plain, bmp);
                    // Left > 0 and Right < 600 mean the first and last columns are untouched, so
                    // the text is not clipped at either side.
                    Assert.True(box.Left > 0 && box.Right < 600, box.ToString());
                }
            }

            ImageFileInfo a = new ImageFileInfo(), b = new ImageFileInfo();
            // Only filename is set on the two separate instances; equal names must give equal hash
            // codes.
            a.filename = b.filename = wide;
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
        }
    }
}

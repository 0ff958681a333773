namespace TaldeLin.Tests
{
    using System.Drawing;
    using Xunit;

    public class CoreResizerTests
    {
        /// <summary>
        /// A session as page 1 fills it, with a fixed output size as page 2 sets it.
        /// </summary>
        private static WorkSession Session(int width, int height, params string[] filenames)
        {
            WorkSession session = new WorkSession();
            new Step1_ImageFiles(session).AddImageFiles(filenames);
            session.TargetWidth = width;
            session.TargetHeight = height;
            return session;
        }

        private static Bitmap Process(WorkSession session)
        {
            return new CoreResizer(session).ProcessSingle(0);
        }

        /// <summary>
        /// The smallest rectangle holding every pixel in which the two bitmaps differ.
        /// </summary>
        private static Rectangle Changed(Bitmap a, Bitmap b)
        {
            Rectangle box = Rectangle.Empty;
            for (int y = 0; y < a.Height; y++)
            {
                for (int x = 0; x < a.Width; x++)
                {
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                    {
                        box = box.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(box, new Rectangle(x, y, 1, 1));
                    }
                }
            }
            return box;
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
                    Assert.True(new Rectangle(0, 0, 100, 50).Contains(box), box.ToString());
                }
                session.IsImageOverlayLogo = true;
                session.ImageOverlayLogoString = TestImages.Write(folder, "logo.png", 20, 10, Color.Blue);
                session.ImageOverlayLogoMode = 8;
                using (Bitmap bmp = Process(session))
                {
                    Assert.Equal(new Rectangle(180, 90, 20, 10), Changed(plain, bmp));
                    Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(190, 95).ToArgb());
                }
            }
        }
    }
}

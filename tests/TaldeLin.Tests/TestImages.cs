namespace TaldeLin.Tests
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// Writes small pictures into a folder of the test's own.
    /// </summary>
    static class TestImages
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TaldeLin.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A picture of one colour, with a band of another colour over its left quarter.
        /// </summary>
        public static string Write(string folder, string name, int width, int height, Color color, Color left)
        {
            string filename = Path.Combine(folder, name);
            using (Bitmap bmp = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
                using (Brush brush = new SolidBrush(left))
                {
                    g.FillRectangle(brush, 0, 0, width / 4, height);
                }
                bmp.Save(filename, ImageFormat.Png);
            }
            return filename;
        }

        public static string Write(string folder, string name, int width, int height, Color color)
        {
            return Write(folder, name, width, height, color, color);
        }
    }
}

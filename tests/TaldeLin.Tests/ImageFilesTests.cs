/*
 * Tests the two ways image files enter the session: command-line arguments to the form, and page
 * 1's AddImageFiles. Both must keep a repeated file once, and AddImageFiles must refuse a file
 * that does not decode as an image and report its name. The assembly attribute turns off parallel
 * runs across the whole test assembly.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaldeLin.Tests
{
    using System.Drawing;
    using System.IO;

    public class ImageFilesTests
    {
        [Fact]
        public void CommandLineAndAddListEachImageOnceAndRefuseNonImages()
        {
            string folder = TestImages.NewFolder();
            string a = TestImages.Write(folder, "a.png", 40, 30, Color.Red);
            string b = TestImages.Write(folder, "b.png", 20, 50, Color.Blue);
            // It has a .jpg name but text contents, so only decoding the file can reject it.
            string text = Path.Combine(folder, "notes.jpg");
            File.WriteAllText(text, "not an image");

            using (FrmTaldeLin form = new FrmTaldeLin(new string[] { a, b, a }))
            {
                Assert.Equal(2, form.Session.ImageFiles.Count);
                ImageFileInfo first = (ImageFileInfo)form.Session.ImageFiles[0];
                // Width, height and byte length are read from the file itself: 40 x 30 and its
                // length on disk.
                Assert.Equal(new object[] { a, 40, 30, new FileInfo(a).Length }, new object[] { first.filename, first.width, first.height, first.filesize });
            }

            WorkSession session = new WorkSession();
            using (Step1_ImageFiles page = new Step1_ImageFiles(session))
            {
                Assert.False(page.IsAllowNext);
                // Each refused name comes back followed by CRLF; b is added once, and Next becomes
                // allowed once the list is not empty.
                Assert.Equal(text + "\r\n", page.AddImageFiles(new string[] { text, b, b }));
                Assert.Single(session.ImageFiles);
                Assert.True(page.IsAllowNext);
            }
        }
    }
}

/*
 * Holds one image file's name, pixel size and byte length; two entries are equal only when their
 * file names match, whatever their sizes.
 */
namespace TaldeLin
{
    using System;

    internal class ImageFileInfo
    {
        public string filename;
        public int height;
        public long filesize;
        public int width;

        public override bool Equals(object obj)
        {
            if (!(obj is ImageFileInfo)) return false;
            var info = (ImageFileInfo) obj;
            // Ordinal, case-sensitive comparison; this entry's filename must not be null.
            return info.filename.Equals(this.filename);
        }

        public override int GetHashCode()
        {
            // Follows Equals: entries with the same file name hash alike.
            return this.filename.GetHashCode();
        }
    }
}

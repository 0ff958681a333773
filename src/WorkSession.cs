/*
 * Carries the wizard's choices in public fields; a new session starts with an empty file list, a
 * white logo colour, the name suffix "_sm" and quality 90.
 */
namespace TaldeLin
{
    using System.Collections;
    using System.Drawing;

    public class WorkSession
    {
        public ArrayList ImageFiles;
        /// <summary>
        /// An image path or the logo text, depending on IsImageOverlayLogo.
        /// </summary>
        public string ImageOverlayLogoString = "";
        public string ImageWatermarkString = "";
        public bool IsAddOverlayLogo;
        public bool IsAddWatermark;
        public bool IsImageOverlayLogo;
        public bool IsImageWatermark;
        public bool IsRotate;
        public Color LogoFontColor = Color.White;
        public string nameAppend = "_sm";
        public int ImageOverlayLogoMode;
        public int WatermarkMode;
        public string outputPath = "";
        public int outputQuality = 90;
        public bool PercentageMode;
        public int RotValue;
        public int TargetHeight;
        public int TargetWidth;

        public WorkSession()
        {
            this.ImageFiles = new ArrayList();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Editors.ZenvaLiaControls
{
    /// <summary>
    /// A picture of the knee device: PictureType (a value of one of the picture-type enums) chooses
    /// CBraceImage, CompactImage, FaceliftImage or else CLegImage by the kind it names.
    /// </summary>
    public class CLegPictureBox : PictureBox
    {
        /// <summary>Picture by device kind.</summary>
        public enum Image_type
        {
            Standard,
            Compact,
            Facelift,
            CBrace
        }

        /// <summary>Picture by operating mode.</summary>
        public enum PicType
        {
            CBrace,
            CLeg2ndMode,
            CLeg3rdMode
        }

        /// <summary>Picture by device type.</summary>
        public enum CPictureType
        {
            CBrace,
            CLegBasic,
            CLegCompact,
            CLegFacelift
        }

        private Enum pictureType = Image_type.Standard;
        private Image cLegImage, compactImage, faceliftImage, cBraceImage;

        public Enum PictureType
        {
            get { return pictureType; }
            set { pictureType = value; ShowPicture(); }
        }

        public AutoSizeMode AutoSizeMode { get; set; }

        public Image CLegImage
        {
            get { return cLegImage; }
            set { cLegImage = value; ShowPicture(); }
        }

        public Image CompactImage
        {
            get { return compactImage; }
            set { compactImage = value; ShowPicture(); }
        }

        public Image FaceliftImage
        {
            get { return faceliftImage; }
            set { faceliftImage = value; ShowPicture(); }
        }

        public Image CBraceImage
        {
            get { return cBraceImage; }
            set { cBraceImage = value; ShowPicture(); }
        }

        private void ShowPicture()
        {
            string kind = pictureType == null ? "" : pictureType.ToString();
            Image image = kind.Contains("CBrace") ? cBraceImage : kind.Contains("Compact") ? compactImage : kind.Contains("Facelift") ? faceliftImage : cLegImage;
            this.Image = image ?? cLegImage;
        }
    }
}

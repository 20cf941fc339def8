using System;
using System.Windows.Forms;

namespace IxmeVik
{
    #region Enums / Delegates

    // Enum used to confirgure sub types display order
    public enum RowItemDisplayOrderSortType
    {
        /// <summary>
        /// None is the default value of this enum, so an unset field means no sorting.
        /// </summary>
        None,
        WithinGroups,
        Groups
    }

    // Enum used to indicate the how much of the item should be clickable.
    // The better usablity is to have the button take it's whole region to
    // show that the whole field is editable but is sometimes not useful
    // because it makes it difficult to see all the components.
    public enum RowItemDropDownButtonPosition
    {
        FullHeight,
        PictureOnly,
        PictureAndLabel,
        MiscTextOnly
    }

    // Indication of which context menu item was clicked
    public enum eRSICtxMnu
    {
        eCtxMnuSave,
        eCtxMnuSaveAs,
        eCtxMnuDelete
    }

    public delegate void ItemSelectedEventHandler(object sender, ItemSelectedEventArgs e);
    public delegate void ItemAdded(object sender, ItemAddedEventArgs e);

    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public delegate void RowItemClickHandler(object sender, RowItemClickEventArgs e);

    /// <summary>
    /// The handler sets bValue through the ref parameter, so the raiser reads the decision back
    /// after the call returns.
    /// </summary>
    public delegate void RowItemCtxOpen(ZenleViaItem oItem, ref bool bValue);
    public delegate void RowItemCtxClicked(ZenleViaItem oItem, eRSICtxMnu eCtxClicked);

    #endregion

    /// <summary>
    /// Values are the numeric tag IDs stored in image metadata, so each member can be cast to or
    /// from the int property ID read from an image; changing a value breaks that match.
    /// </summary>
    public enum ExifCodes
    {
        /// <summary>
        /// Zero is kept as the fallback for a tag ID that has no named member here.
        /// </summary>
        Unknown = 0x0000,
        ImageWidth = 0x0100,
        ImageHeight = 0x0101,
        BitsPerSample = 0x0102,
        Compression = 0x0103,
        ImageDescription = 0x010E,
        Manufacturer = 0x010F,
        Model = 0x0110,
        Orientation = 0x0112,
        SamplesPerPixel = 0x0115,
        XResolution = 0x011A,
        YResolution = 0x011B,
        ResolutionUnit = 0x0128,
        Software = 0x0131,
        DateTime = 0x0132,
        WhitePoint = 0x013E,
        ExtraSamples = 0x0152,

        /// <summary>
        /// The 0x03xx and 0x5xxx entries sit outside the EXIF and TIFF ranges listed above and
        /// below them; keep them with their current numbers.
        /// </summary>
        ImageTitle = 0x0320,
        ResolutionXUnit = 0x5001,
        ResolutionYUnit = 0x5002,
        ResolutionXLengthUnit = 0x5003,
        ResolutionYLengthUnit = 0x5004,
        FrameDelay = 0x5100,
        LoopCount = 0x5101,
        PixelUnit = 0x5110,
        PixelPerUnitX = 0x5111,
        PixelPerUnitY = 0x5112,

        ExposureTime = 0x829A,
        FNumber = 0x829D,
        ExifVersion = 0x9000,
        ShutterSpeed = 0x9201,
        Aperture = 0x9202,
        Brightness = 0x9203,
        ExposureBias = 0x9204,
        MaxAperture = 0x9205,
        SubjectDist = 0x9206,
        MeteringMode = 0x9207,
        LightSource = 0x9208,
        Flash = 0x9209,
        FocalLength = 0x920A,
        MakerNote = 0x927C,
        UserComment = 0x9286,
        PixXDim = 0xA002,
        PixYDim = 0xA003,
        FocalXRes = 0xA20E,
        FocalYRes = 0xA20F,
        FocalResUnit = 0xA210,
        SubjectLoc = 0xA214,
    }
}

using System;

namespace MELTAZA.ELNOREN.Tools
{
    #region enums

    /// <summary>
    /// Represent Exif value types.
    /// </summary>
    public enum ExifTypes
    {
        /// <summary>
        /// These numbers are the Exif field type codes, so they must not be renumbered.
        /// </summary>
        Unknown = 0,
        UnsignedByte = 1,     // Byte
        String = 2,           // Null terminated string
        UnsignedShort = 3,    // 16 bit integer
        UnsignedLong = 4,     // 32 bit integer
        /// <summary>
        /// Rationals are two 32-bit integers, for example 1/250 for an exposure time, giving 8
        /// bytes per value.
        /// </summary>
        UnsignedRational = 5, // 2 32 bit integers (numerator / denominator)
        SignedByte = 6,       // Byte
        Undefined = 7,        // Can be used for bytearrays and other things
        SignedShort = 8,      // 16 bit integer
        SignedLong = 9,       // 32 bit integer
        SignedRational = 10,  // 2 32 bit integers (numerator / denominator)
        Float = 11,    // 4 byte floating point
        Double = 12    // 8 byte floating point
    };

    /// <summary>
    /// Represents Exif tag codes.
    /// </summary>
    public enum ExifCodes
    {
        /// <summary>
        /// These values are the tag numbers that appear in image metadata, so changing one stops it
        /// matching that tag.
        /// </summary>
        Unknown = 0,
        ImageWidth = 256,
        ImageHeight = 257,
        BitsPerSample = 258,
        Compression = 259,
        ImageDescription = 270,
        Manufacturer = 271,
        Model = 272,
        Orientation = 274,
        SamplesPerPixel = 277,
        XResolution = 282,
        YResolution = 283,
        ResolutionUnit = 296,
        Software = 305,
        DateTime = 306,
        WhitePoint = 318,
        ExtraSamples = 338,
        ImageTitle = 800,
        /// <summary>
        /// The tags from 0x5001 to 0x5112 are above the standard TIFF tags and cover resolution
        /// units, animation frame delay and loop count, and pixel units.
        /// </summary>
        ResolutionXUnit = 0x5001,
        ResolutionYUnit = 0x5002,
        ResolutionXLengthUnit = 0x5003,
        ResolutionYLengthUnit = 0x5004,
        FrameDelay = 0x5100,
        LoopCount = 0x5101,
        PixelUnit = 0x5110,
        PixelPerUnitX = 0x5111,
        PixelPerUnitY = 0x5112,
        /// <summary>
        /// The tags from 0x829A onward are the Exif camera tags; hex literals keep them in the
        /// usual notation.
        /// </summary>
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
        SubjectLoc = 0xA214
    }
    #endregion
}

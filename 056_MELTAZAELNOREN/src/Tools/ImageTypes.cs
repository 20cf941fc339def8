using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Tools
{
	/// <summary>
	/// ExifTypes: Mögliche Typen eines Feldes.
	/// </summary>
	public enum ExifTypes
	{
		/// <summary>
		/// Numbers match the EXIF field type codes that PropertyItem.Type holds.
		/// </summary>
		Unknown					= 0,
		UnsignedByte			= 1,	// unsigned 8-Bit-Zahl
		String					= 2,   // 8-Bit-Bytes und mit 0 terminiert
		UnsignedShort			= 3,   // Wort, 16 Bit 0...65.536
		UnsignedLong			= 4, 
		/// <summary>
		/// Each value is two unsigned 32-bit integers, numerator then denominator, so 1 and 250
		/// mean 1/250.
		/// </summary>
		UnsignedRational		= 5,	// Doppelwort, 32-Bit, 2er Potenzwert
		SignedByte				= 6,
		Undefined				= 7,
		SignedShort				= 8,
		SignedLong				= 9,
		SignedRational			= 10,	// Gebrochene Zahl, 32-Bit
		Float					= 11,
		Double					= 12
	}


	/// <summary>
	/// ExifCodes: Assoziierung der Datenfelder zu Exif-Codes.
	/// </summary>
	public enum ExifCodes
	{
		/// <summary>
		/// Numbers are the tag ids that PropertyItem.Id holds.
		/// </summary>
		Unknown					= 0,
		ImageWidth				= 256,
		ImageHeight				= 257,
		BitsPerSample			= 258,
		Compression				= 259,
		ImageDescription		= 270,
		Manufacturer			= 271,
		Model					= 272,
		Orientation				= 274,
		SamplesPerPixel			= 277,
		XResolution				= 282,
		YResolution				= 283,
		ResolutionUnit			= 296,
		Software				= 305,
		DateTime				= 306,
		WhitePoint				= 318,
		ExtraSamples			= 338,
		ImageTitle				= 800,
		ResolutionXUnit			= 0x5001, 
		ResolutionYUnit			= 0x5002,
		ResolutionXLengthUnit	= 0x5003,
		ResolutionYLengthUnit	= 0x5004,
		FrameDelay				= 0x5100,
		LoopCount				= 0x5101, 
		PixelUnit				= 0x5110,
		PixelPerUnitX			= 0x5111,
		PixelPerUnitY			= 0x5112,
		ExposureTime			= 0x829a,
		FNumber					= 0x829d,
		ExifVersion				= 0x9000,
		/// <summary>
		/// Stored as an APEX value: exposure time is 2 to the minus value, so 8 means 1/256 second.
		/// </summary>
		ShutterSpeed			= 0x9201,
		/// <summary>
		/// APEX value: the f-number is 2 to the power of half the value, so 4 means f/4.
		/// </summary>
		Aperture				= 0x9202,
		Brightness				= 0x9203,
		ExposureBias			= 0x9204,
		MaxAperture				= 0x9205,
		SubjectDist				= 0x9206,
		MeteringMode			= 0x9207,
		LightSource				= 0x9208,
		Flash					= 0x9209,
		FocalLength				= 0x920a, 
		MakerNote				= 0x927c ,
		UserComment				= 0x9286, 
		PixXDim					= 0xa002,
		PixYDim					= 0xa003,
		FocalXRes				= 0xa20e,	// wieviel Pixel pro Längeneinheit (FOKAL-Ebene)
		FocalYRes				= 0xa20f,	// wieviel Pixel pro Längeneinheit
		FocalResUnit			= 0xa210,	// 1=n/a angenommenes Spezifikation 2=inch, 3=cm
		SubjectLoc				= 0xa214 
	}

}

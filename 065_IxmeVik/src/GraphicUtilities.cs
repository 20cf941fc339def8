/*
 * Static helpers for GDI+ images: byte arrays to images, images to JPEG bytes, resizing into a new
 * bitmap with its property items and a rescaled FocalXRes EXIF value, turning a paletted image's
 * colours into lightened greys, and drawing one image onto a copy of another. The methods share no
 * state, and the shorter overloads pass fixed defaults to the fullest one.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace IxmeVik
{
	public class GraphicUtilities
	{
	
		public GraphicUtilities()
		{

		}

		/// <summary>
		/// A null array gives null; otherwise the bytes are copied into a new stream and handed to
		/// the Bitmap constructor to decode.
		/// </summary>
		public static Image ConvertByteArrayToImage(byte[] whichByteArray)
		{
			if (whichByteArray != null)
			{
				MemoryStream imageReadStream = new MemoryStream();
				imageReadStream.Write(whichByteArray, 0, whichByteArray.Length);

				Image fromStreamImage = new Bitmap(imageReadStream);
				return fromStreamImage;
			}

			return null;
		}

		/// <summary>
		/// Linear search of the installed encoders for an exact MIME type match; null when none
		/// matches.
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (j = 0; j < encoders.Length; ++j)
			{
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;
		}

		public static byte[] ConvertImageToByteArray(Image img)
		{
			return ConvertImageToByteArray(img, 100);
		}

		/// <summary>
		/// Always encodes as JPEG whatever the source format, with quality passed to the encoder as
		/// a long (100 from the shorter overload). A null image gives null.
		/// </summary>
		public static byte[] ConvertImageToByteArray(Image img, int quality)
		{
			if (img != null)
			{
				//if we remove this line then Save will throw an Exception "Value does not fall within the expected range".
				img.PropertyIdList.GetEnumerator().Reset();
				MemoryStream imageSaveStream = new MemoryStream();

				ImageCodecInfo myImageCodecInfo;
				EncoderParameter myEncoderParameter;
				EncoderParameters myEncoderParameters;

				myImageCodecInfo = GetEncoderInfo("image/jpeg");

				myEncoderParameters = new EncoderParameters(1);
				myEncoderParameter = new EncoderParameter(Encoder.Quality, (long)quality);
				myEncoderParameters.Param[0] = myEncoderParameter;
				img.Save(imageSaveStream,myImageCodecInfo, myEncoderParameters);

				byte[] outArray = imageSaveStream.ToArray();
				return outArray;
			}

			return null;
		}

		public static Image ResampleImage(Image inImage, int newWidth, int newHeight, bool copyProps)
		{
			return ResampleImage(inImage, newWidth, newHeight, copyProps, Color.Black);
		}

		public static Image ResampleImage(Image inImage, int newWidth, int newHeight)
		{
			return ResampleImage(inImage, newWidth, newHeight, true, Color.Black);
		}

		/// <summary>
		/// The output keeps the source pixel format (32bpp ARGB for an indexed source, on which no
		/// Graphics can be created) and DPI. The aspect ratio is not kept, so the caller picks both
		/// dimensions.
		/// </summary>
		public static Image ResampleImage(Image inImage, int newWidth, int newHeight, bool copyProps, Color clearColor)
		{
			Bitmap outBitmap = new Bitmap(newWidth, newHeight, (inImage.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : inImage.PixelFormat);
			outBitmap.SetResolution(inImage.HorizontalResolution, inImage.VerticalResolution);

			Graphics g = Graphics.FromImage(outBitmap);
			// Cleared first so any area the draw leaves uncovered shows clearColor, which is Black
			// from both shorter overloads.
			g.Clear(clearColor);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.CompositingQuality = CompositingQuality.HighQuality;
			// The whole source is stretched onto the whole target, so a 400x300 source drawn to
			// 200x200 is halved in width but scaled by two thirds in height.
			g.DrawImage(inImage, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, inImage.Width, inImage.Height), GraphicsUnit.Pixel);

			g.Dispose();

			//copy any properties over
			if (copyProps)
			{
				inImage.PropertyIdList.GetEnumerator().Reset();
				foreach (int num in inImage.PropertyIdList)
				{
					// Each source property item is copied as is, so EXIF values that describe the
					// old size are kept unchanged; only FocalXRes is adjusted below.
					outBitmap.SetPropertyItem(inImage.GetPropertyItem(num));
				}
			}

			ExifProperty exifProp = null;
			exifProp = ExifUtilities.GetExifProperty(outBitmap, ExifCodes.FocalXRes);
			if (exifProp != null)
			{
				byte[] bytesToSet = new byte[exifProp.Length];
				uint newNumerator;
				uint newDeNominator;

				// Only the numerator is scaled, by the width ratio: 3000/1 with a width of 4000
				// resized to 1000 becomes 750/1. The numerator fills the first four bytes and the
				// denominator the next four, in the machine's byte order from BitConverter.
				newNumerator = (uint)Math.Round(exifProp.ToURational().Numerator * ((double)newWidth / (double)inImage.Width));
				newDeNominator = exifProp.ToURational().Denominator;

				byte[] numb;

				numb = BitConverter.GetBytes(newNumerator);
				numb.CopyTo(bytesToSet, 0);

				numb = BitConverter.GetBytes(newDeNominator);
				numb.CopyTo(bytesToSet, numb.Length);

				exifProp.Value = bytesToSet;
			}
			ExifUtilities.SetExifProperty(outBitmap, exifProp);

			return outBitmap;

		}

		public static Image GreyIndexedImage(Bitmap originalImage)
		{
			// Works on a clone, so the caller's bitmap is untouched; the 8bpp bitmap exists only
			// to supply a ColorPalette and is disposed once that palette is filled.
			Bitmap greyBitmap = (Bitmap)originalImage.Clone();
			Bitmap palettedBitmap = new Bitmap(greyBitmap.Width, greyBitmap.Height, PixelFormat.Format8bppIndexed);
			ColorPalette pal = palettedBitmap.Palette;
			for (int i = 0; i < greyBitmap.Palette.Entries.Length; i++)
			{
				Color orig = greyBitmap.Palette.Entries[i];
				// Each channel is raised by 50 and capped at 255, then weighted and truncated:
				// entry (100,200,230) becomes (150,250,255) and grey 220, with alpha kept.
				int nBlue = orig.B + 50;
				int nGreen = orig.G + 50;
				int nRed = orig.R + 50;

				nRed = (nRed <= 255) ? nRed : 255;
				nGreen = (nGreen <= 255) ? nGreen : 255;
				nBlue = (nBlue <= 255) ? nBlue : 255;

				int tempGrey = (int)((nRed * 0.299) + (nGreen * 0.587) + (nBlue * 0.114));
				Color newCol = Color.FromArgb(orig.A, tempGrey, tempGrey, tempGrey);
				pal.Entries[i] = newCol;
			}
			palettedBitmap.Dispose();
			// The Palette getter returns a copy, so the filled palette only takes effect when
			// assigned back.
			greyBitmap.Palette = pal;
			return greyBitmap;

		}

		public static Image OverlayImage(Image myCanvas, Image myImage)
		{
			return OverlayImage(myCanvas, myImage, 0, 0);
		}

		/// <summary>
		/// Draws myImage at (x, y) onto a clone of myCanvas and returns that clone; neither
		/// original is drawn on.
		/// </summary>
		public static Image OverlayImage(Image myCanvas, Image myImage, int x, int y)
		{
			//make copies of the images we are going to use so we don't effect the originals.
			Image canvasCopy = (Image)myCanvas.Clone();
			Graphics canvasGraphics = Graphics.FromImage(canvasCopy);

			Image imageCopy = (Image)myImage.Clone();

			//overlay the image on the canvas
			canvasGraphics.DrawImage(imageCopy, x, y);

			return canvasCopy;
		}

	}
}

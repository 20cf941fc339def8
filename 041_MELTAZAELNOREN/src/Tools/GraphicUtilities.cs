/*
 * Static image helpers built on System.Drawing. They capture a control into a bitmap, convert
 * between images and JPEG, PNG or GIF bytes, resize with property carry-over, make faded or grey
 * variants, and overlay images. The methods that return an image build a new bitmap or a clone
 * instead of drawing on their input.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Tools {
	
	internal class GraphicUtilities
	{
		#region PlatformInvoke
		[DllImport("user32.dll")]
		private static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, uint nFlags);
		#endregion
		
		private GraphicUtilities() {}
		
		/// <summary>
		/// Sizes the bitmap to the control and lends its device context to PrintWindow (flags 0) so
		/// the window renders into it. The context is released before the Graphics is disposed.
		/// Reading Control.Handle creates the handle if it does not exist yet.
		/// </summary>
		public static Bitmap DrawControlToBitmap(Control control) {
			
			Bitmap outputBitmap = new Bitmap(control.Width, control.Height);         
			
			Graphics graphics = Graphics.FromImage(outputBitmap);
			IntPtr hdc = graphics.GetHdc();
			PrintWindow(control.Handle, hdc, 0);
			graphics.ReleaseHdc(hdc);
			graphics.Flush();             
			graphics.Dispose();
			
			return outputBitmap;
		}
		
		/// <summary>
		/// Copies the bytes into a memory stream and decodes a Bitmap from it; a null array returns
		/// null.
		/// </summary>
		public static Image ConvertByteArrayToImage(byte[] whichByteArray) {
			
			if (whichByteArray != null)  {
				
				MemoryStream ms = new MemoryStream();
				ms.Write(whichByteArray,0,whichByteArray.Length);
				
				System.Drawing.Image img = new System.Drawing.Bitmap(ms);
				
				return img;
			}
			else return null;
			
		}
		
		/// <summary>
		/// Searches the installed GDI+ encoders in order for an exact MIME type match and returns
		/// null if none matches.
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(String mimeType){
			
			int i = 0;
			
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			for (i = 0;i<encoders.Length;i++){
				if (encoders[i].MimeType == mimeType){
					return encoders[i];
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Defaults to the highest JPEG quality, 100.
		/// </summary>
		public static byte[] ConvertImageToByteArray(Image img){
			
			return ConvertImageToByteArray(img, 100);
		}
		
		/// <summary>
		/// Always encodes as JPEG at the given quality, normally 0 to 100; a null image returns
		/// null.
		/// </summary>
		public static byte[] ConvertImageToByteArray(Image img, int quality){
			
			if (img != null) {
				
				img.PropertyIdList.GetEnumerator().Reset();
				
				MemoryStream ms = new MemoryStream();
				
				ImageCodecInfo ici = GetEncoderInfo("image/jpeg");
				
				EncoderParameters ep = new EncoderParameters(1);
				
				ep.Param[0] = new	EncoderParameter( System.Drawing.Imaging.Encoder.Quality, (long)quality );
				
				img.Save(ms, ici, ep);
				
				byte[] arr = ms.ToArray();
				
				return arr;
			}
			else return null;
		}
		
		/// <summary>
		/// Chooses the format from the pixel format: 32bpp ARGB, premultiplied ARGB and 24bpp RGB
		/// are saved as PNG, and every other format as GIF. The stream is then rewound and read
		/// into an array of its full length.
		/// </summary>
		public static byte[] ConvertGifPngToByteArray(System.Drawing.Image whichImage) {
			
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			
			if (whichImage.PixelFormat == PixelFormat.Format32bppArgb ||
			    whichImage.PixelFormat == PixelFormat.Format32bppPArgb ||
			    whichImage.PixelFormat == PixelFormat.Format24bppRgb)
				whichImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
			else whichImage.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
			
			byte[] returnByteArray = new byte[ms.Length];
			ms.Seek(0,System.IO.SeekOrigin.Begin);
			ms.Read(returnByteArray,0, (int) ms.Length);
			return returnByteArray;
			
		}
		
		public static System.Drawing.Image ResampleImage(System.Drawing.Image inImage, int newWidth, int newHeight, bool copyProps) {
			return ResampleImage(inImage, newWidth, newHeight, copyProps, Color.Black);
		}
		
		/// <summary>
		/// Defaults to copying property items and to a black clear colour.
		/// </summary>
		public static System.Drawing.Image ResampleImage(System.Drawing.Image inImage, int newWidth, int newHeight)
  	{
		  return ResampleImage(inImage, newWidth, newHeight, true, Color.Black);
		}
		
		public static System.Drawing.Image ResampleImage(System.Drawing.Image inImage,
		                                                 int newWidth, int newHeight, bool copyProps, Color clearColor)
 		{
			// Output keeps the source pixel format, or 32bpp ARGB for an indexed source:
			// Graphics.FromImage throws for indexed formats.
			System.Drawing.Bitmap outBitmap =
			   new System.Drawing.Bitmap(newWidth, newHeight, (inImage.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : inImage.PixelFormat);
			
			outBitmap.SetResolution(inImage.HorizontalResolution, inImage.VerticalResolution);
			
			System.Drawing.Graphics g =
			   System.Drawing.Graphics.FromImage(outBitmap);
			
			// The clear colour shows wherever the drawn source is transparent.
			g.Clear(clearColor);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			
			// Stretches the whole source onto the whole target, so the aspect ratio changes unless
			// the new size keeps it.
			g.DrawImage(inImage, new System.Drawing.Rectangle(0, 0, newWidth, newHeight),
			            new System.Drawing.Rectangle(0, 0, inImage.Width, inImage.Height),
			            System.Drawing.GraphicsUnit.Pixel);
			
			
			
			g.Dispose();
			// Copies every property item, including EXIF data, from the source to the result.
			if (copyProps) {
				inImage.PropertyIdList.GetEnumerator().Reset();
				
				foreach (int prop in inImage.PropertyIdList)
					outBitmap.SetPropertyItem(inImage.GetPropertyItem(prop));
			}
			
			
			ExifProperty ep = null;
			byte[] numBytes = null;
			byte[] stuff = null;
			uint bytesInUInt = 0;
			uint bytesInURat = 0;
			
			// Scales the focal-plane X resolution numerator by the width ratio and keeps the
			// denominator. For example, 300 becomes 150 when a width of 1000 is resized to 500.
			// The value is repacked with the numerator bytes first and the denominator bytes after
			// them.
			ep = ExifUtilities.GetExifProperty(outBitmap, ExifCodes.FocalXRes);
			if (ep != null) {
				numBytes = new byte[ep.Length];
				bytesInUInt = (uint)Math.Round(ep.ToURational().Numerator * ((double)newWidth / (double)inImage.Width));
				bytesInURat = ep.ToURational().Denominator;
				stuff = BitConverter.GetBytes(bytesInUInt);
				stuff.CopyTo(numBytes,0);
				stuff = BitConverter.GetBytes(bytesInURat);
				stuff.CopyTo(numBytes, stuff.Length);
				ep.Value = numBytes;
				
			}

			ExifUtilities.SetExifProperty(outBitmap, ep);
			
			
			return (outBitmap);
		}

		#region Gray Image Processing
		
		private static ImageAttributes greyOutImageAttributes;
		
		/// <summary>
		/// Built once on first access and then shared by all callers. The matrix leaves red, green
		/// and blue unchanged and multiplies alpha by 0.5, so an opaque pixel (alpha 255) draws at
		/// about half opacity.
		/// </summary>
		public static ImageAttributes GreyOutImageAttributes {
			get {
				if (greyOutImageAttributes == null) {
					
					ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
					
					float[][] ptsArray ={
						new float[] {1,  0,  0,  0, 0},
						new float[] {0,  1,  0,  0, 0},
						new float[] {0,  0,  1,  0, 0},
						new float[] {0,  0,  0,  0.5f, 0},
						new float[] {0,  0,  0,  0, 1}
					};
					ia.SetColorMatrix(new ColorMatrix(ptsArray));
					
					greyOutImageAttributes = ia;
				}
				
				return greyOutImageAttributes;
			}
		}
		
		/// <summary>
		/// Works on the palette only: each source entry is brightened and turned grey, and the
		/// pixel indices are left as they are.
		/// </summary>
		public static Image GreyIndexedImage(Bitmap originalImage) {	
			Bitmap retimg = (Bitmap)originalImage.Clone();
			
			// A throwaway 8bpp indexed bitmap supplies a ColorPalette object to fill, because
			// ColorPalette has no public constructor.
			Bitmap bmp = new Bitmap(retimg.Width,retimg.Height,PixelFormat.Format8bppIndexed);
			ColorPalette bitmapPalette=bmp.Palette;
			
			// Each channel gets +50, capped at 255, and is then weighted 0.299/0.587/0.114 into
			// one grey level. For example, (100, 200, 250) becomes (150, 250, 255) and then grey
			// 220; alpha is kept.
			for (int i=0;i < retimg.Palette.Entries.Length;i++) {
				Color c = retimg.Palette.Entries[i];
				int blu = c.B;
				blu += 50;
				int gre = c.G;
				gre += 50;
				int red = c.R;
				red += 50;
				red=(red<=255)?red:255;
				gre=(gre<=255)?gre:255;
				blu=(blu<=255)?blu:255;
				
				int iColor = (int)((red * 0.299) + (gre * 0.587) + (blu * 0.114));
				Color eColor = Color.FromArgb(c.A, iColor, iColor, iColor);
				bitmapPalette.Entries[i] = eColor;
			}
			
			bmp.Dispose();
			// The edited entries take effect only when the palette is assigned back to the clone.
			retimg.Palette = bitmapPalette;
			
			return retimg;
		}

		#endregion
		
		public static Image OverlayImage(Image myCanvas, Image myImage) {
			return OverlayImage(myCanvas, myImage, 0, 0);
		}
		/// <summary>
		/// Draws a copy of myImage, at its own size, onto a clone of myCanvas at (x, y). If drawing
		/// throws, the message goes to the console and the clone is returned as it is.
		/// </summary>
		public static Image OverlayImage(Image myCanvas, Image myImage, int x, int y) {
			
			Image tempImage = (Image) myCanvas.Clone();
			
			try {
				Graphics graphics = Graphics.FromImage(tempImage);
				Image spliceImage = (Image)myImage.Clone();
				graphics.DrawImage(spliceImage, x, y);
			}
			catch(Exception e) {
				Console.WriteLine(e.Message);
			}
			
			return tempImage;
			
			
		}
		
		
	}
}

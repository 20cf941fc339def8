using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace MELTAZA.ELNOREN.Tools
{
   /// <summary>
   /// Stateless helpers for capturing controls to bitmaps, converting images to and from byte
   /// arrays, resampling with EXIF resolution adjustment, greying out and overlaying.
   /// </summary>
   internal class GraphicUtilities
   {
      #region Class Variables

      /// <summary>
      /// Built lazily on first read of GreyOutImageAttributes and then shared by every caller.
      /// </summary>
      private static ImageAttributes greyOutImageAttributes;

      #endregion

      #region Constructors

      [DllImport("user32.dll")]
      static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, uint nFlags);

      private GraphicUtilities()
      {
         // this is a class of static methods
      }

      #endregion

      #region Static Methods

      public static Bitmap DrawControlToBitmap(Control control)
      {
         // The bitmap takes the control's current size; PrintWindow renders into it through the
         // device context below.
         Bitmap returnValue = new Bitmap(control.Width, control.Height);
         Graphics objGraphics = Graphics.FromImage(returnValue);
         System.IntPtr intPtr = objGraphics.GetHdc();
         // Flags of 0 ask for the whole window. The handle is read from the control, so the
         // control's handle gets created if it has none yet.
         PrintWindow(control.Handle, intPtr, 0);
         // The HDC must be released before the Graphics is flushed or disposed, or the bitmap
         // stays locked.
         objGraphics.ReleaseHdc(intPtr);
         objGraphics.Flush();
         objGraphics.Dispose();
         return returnValue;
      }

      /// Convert a byte[] to an Image
      /// The array of bytes 
      /// Image object
      public static Image ConvertByteArrayToImage(byte[] whichByteArray)
      {
         // A null array gives null rather than an exception.
         if (whichByteArray != null)
         {
            // The stream is not disposed because GDI+ needs the stream to stay open for the whole
            // life of a Bitmap built from it.
            MemoryStream inStream = new MemoryStream();
            inStream.Write(whichByteArray, 0, whichByteArray.Length);

            // Decoding starts at the stream's current position, which is at the end after Write,
            // yet the Bitmap constructor still reads the stream's contents.
            Image ImgReturn = new Bitmap(inStream);
            return ImgReturn;
         }
         return null;
      }

      /// <summary>
      /// Returns the first installed encoder whose MIME type matches exactly, or null if none does.
      /// </summary>
      private static ImageCodecInfo GetEncoderInfo(String mimeType)
      {
         int j;
         ImageCodecInfo[] encoders;
         encoders = ImageCodecInfo.GetImageEncoders();
         for (j = 0; j < encoders.Length; ++j)
         {
            if (encoders[j].MimeType == mimeType)
            {
               return encoders[j];
            }
         }
         return null;
      }

      /// Convert an Image to a byte array with compression
      /// An image object
      /// A byte array with the compressed image
      public static byte[] ConvertImageToByteArray(Image img)
      {
         // Quality 100 is the least lossy JPEG setting, but the output is still JPEG-compressed.
         return ConvertImageToByteArray(img, 100);
      }

      public static byte[] ConvertImageToByteArray(Image img, int quality)
      {
         if (img != null)
         {
            // Always encodes as JPEG whatever the source format, so any transparency is lost. The
            // quality value is passed straight to the encoder, whose range is 0 to 100.
            img.PropertyIdList.GetEnumerator().Reset();

            MemoryStream inStream = new MemoryStream();

            // If no JPEG encoder is installed this is null and the Save below fails.
            ImageCodecInfo jpgCodec = GetEncoderInfo("image/jpeg");

            EncoderParameters encParams = new EncoderParameters(1);
            // set the quality for the encoding
            encParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality,
                                                        (long)quality);

            img.Save(inStream, jpgCodec, encParams);

            byte[] ImgReturn = inStream.ToArray();
            return ImgReturn;
         }
         return null;
      }

      
      /// Converts the image to a Gif or a Png image and returns a byte array of it
      public static byte[] ConvertGifPngToByteArray(Image whichImage)
      {
         MemoryStream inStream = new MemoryStream();
         // 24 and 32 bits per pixel are saved as PNG so colour depth and alpha survive. Every
         // other format, indexed ones included, is saved as GIF.
         if (whichImage.PixelFormat == PixelFormat.Format32bppArgb ||
            whichImage.PixelFormat == PixelFormat.Format32bppPArgb ||
            whichImage.PixelFormat == PixelFormat.Format24bppRgb)
         {
            whichImage.Save(inStream, ImageFormat.Png);
         }
         else
         {
            whichImage.Save(inStream, ImageFormat.Gif);
         }

         // The buffer is sized to the whole stream, and the stream is rewound because Save leaves
         // the position at the end.
         byte[] imageData = new byte[inStream.Length];

         // Convert the memory stream in to a byte array
         inStream.Seek(0, SeekOrigin.Begin);

         inStream.Read(imageData, 0, (int)inStream.Length);

         return imageData;

      }

      /// Resamples the input image using high quality cached methods to
      /// better interpolate the image and returns the new resampled image.
      /// The resampled image retains the properties of its parent.
      /// An image to be resampled
      /// The new image width
      /// The new image height
      /// Copy the input image propeties over to the resized one
      /// A resampled image
      public static Image ResampleImage(Image inImage, int newWidth, int newHeight, bool copyProps)
      {
         // Uses a black background, which shows only where the source has transparent pixels.
         return ResampleImage(inImage, newWidth, newHeight, copyProps, Color.Black);
      }

      public static Image ResampleImage(Image inImage, int newWidth, int newHeight)
      {
         // Copies the source metadata by default.
         return ResampleImage(inImage, newWidth, newHeight, true, Color.Black);
      }

      /// Resamples the input image using high quality cached methods to
      /// better interpolate the image and returns the new resampled image.
      /// The resampled image retains the properties of its parent.
      /// An image to be resampled
      /// The new image width
      /// The new image height
      /// Copy the input image propeties over to the resized one
      /// A resampled image
      public static Image ResampleImage(Image inImage, int newWidth, int newHeight, bool copyProps, Color clearColor)
      {
         // Create a new Bitmap with same dimensions as input image
         // and with the same pixel format, or 32bpp ARGB when the input is indexed
         PixelFormat newFormat = (inImage.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : inImage.PixelFormat;
         Bitmap newBitmap = new Bitmap(newWidth, newHeight, newFormat);

         // Set the new Bitmap resolution to the same as the input image
         newBitmap.SetResolution(inImage.HorizontalResolution, inImage.VerticalResolution);

         // Sets the background of the output image to be consistent
         // with the Graphics constructor (i.e. the same colour it was allocated)
         Graphics g = Graphics.FromImage(newBitmap);
         // Clears first so transparent areas in the source take clearColor instead of leaving the
         // buffer's uninitialised content.
         g.Clear(clearColor);

         // Set the interpolation mode to resample the image in the highest quality
         g.InterpolationMode = InterpolationMode.HighQualityBicubic;
         // Smoothing, pixel offset and compositing quality all raise output quality alongside
         // bicubic interpolation, which matters most when scaling down.
         g.SmoothingMode = SmoothingMode.HighQuality;
         g.PixelOffsetMode = PixelOffsetMode.HighQuality;
         g.CompositingQuality = CompositingQuality.HighQuality;

         // Draw the input image to the new Bitmap at the new dimensions
         g.DrawImage(inImage, new Rectangle(0, 0, newWidth, newHeight),
            new Rectangle(0, 0, inImage.Width, inImage.Height), GraphicsUnit.Pixel);

         g.Dispose();

         // if supposed to, copy the image properties over to the resized image
         if (copyProps)
         {
            inImage.PropertyIdList.GetEnumerator().Reset();
            // Each property item is copied unchanged, so EXIF pixel dimensions still give the
            // source size until the resolution tag is adjusted below.
            foreach (int pId in inImage.PropertyIdList)
            {
               newBitmap.SetPropertyItem(inImage.GetPropertyItem(pId));
            }
         }

         //When we have resampled an image the horizontal resolution in pixels changes,
         // i.e the image doesn't have the correct actual size according to the EXIF tags stored in the image.
         // THis means that presenting the image on a customer's screen in actual size will not appear
         // as it did when the photo was taken - i.e. you will see less of the header than there actually was.
         // To allay this the FocalXRes has to be adjusted so the image appears to have the correct resolution.
         ExifProperty xProp = null;
         byte[] newFD205 = null;
         byte[] scratchByteArr = null;
         uint newNumerator = 0;
         uint denominator = 0;

         // The FocalXRes tag is read back from the new bitmap, so it exists only if copyProps
         // copied it over.
         xProp = ExifUtilities.GetExifProperty(newBitmap, ExifCodes.FocalXRes);
         if (xProp != null)
         {
            // We will need the byte structure of FD205 so we have somewhere to put the resized x data
            newFD205 = new byte[xProp.Length];

            // Create the new Numerator for the FD205 tag using the ratio of the
            // old image width to the re-sampled image width
            newNumerator = (uint)System.Math.Round(xProp.ToURational().Numerator * ((double)newWidth / (double)inImage.Width));
            // The denominator is kept as it is. The rational is stored as two 4-byte unsigned
            // values, numerator first, in the machine's byte order from BitConverter.
            denominator = xProp.ToURational().Denominator;

            // Now copy both numerator and denominator into the new byte array
            scratchByteArr = BitConverter.GetBytes(newNumerator);
            scratchByteArr.CopyTo(newFD205, 0);
            scratchByteArr = BitConverter.GetBytes(denominator);
            // The offset is 4, the length of one uint, so the denominator goes right after the
            // numerator.
            scratchByteArr.CopyTo(newFD205, scratchByteArr.Length);

            // Now save the new data back into the image
            xProp.Value = newFD205;
         }

         // This call runs even when the tag was missing and xProp is null.
         ExifUtilities.SetExifProperty(newBitmap, xProp);
         return newBitmap;
      }

      /// <summary>
      /// Colour matrix that keeps RGB and halves alpha, for drawing images at half opacity as a
      /// disabled look.
      /// </summary>
      public static ImageAttributes GreyOutImageAttributes
      {
         get
         {
            if (greyOutImageAttributes == null)
            {
               //Specify a matrix to change alpha, red, green and blue for all pixels
               float[][] colorMatrixElements = { new float[]{1, 0, 0, 0, 0},
                                              new float[]{0, 1, 0, 0, 0},
                                              new float[]{0, 0, 1, 0, 0},
                                              new float[]{0, 0, 0, .5f, 0},
                                              new float[]{0, 0, 0, 0, 1}
                                         };

               ImageAttributes imgAttr = new ImageAttributes();

               //first set the color matrix to the value specified in colorMatrixElements logic: newColor = (oldColor * colorMatrix)
               imgAttr.SetColorMatrix(new ColorMatrix(colorMatrixElements));
               greyOutImageAttributes = imgAttr;
            }

            return greyOutImageAttributes;
         }
      }

      /// <summary>
      /// Greys an indexed image by rewriting its palette only, so pixel data is never touched. For
      /// images with no palette the loop does nothing and an unchanged clone is returned.
      /// </summary>
      public static Image GreyIndexedImage(System.Drawing.Bitmap originalImage)
      {
         System.Drawing.Color[] greyScale = new System.Drawing.Color[256];
         //you could use any grayscaling routine, that one is simpler
         System.Drawing.Bitmap img = (System.Drawing.Bitmap)originalImage.Clone() as System.Drawing.Bitmap;
         int width = img.Width, height = img.Height;
         // Used only to get a writable ColorPalette object, since Palette returns a copy that must
         // be assigned back.
         Bitmap img8bpp = new Bitmap(img.Width, img.Height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
         System.Drawing.Imaging.ColorPalette p = img8bpp.Palette;
         for (int i = 0; i < img.Palette.Entries.Length; i++)
         {
            Color c = (Color)img.Palette.Entries[i];
            //lets make it little greyer then it usualy returns it, depends which grey is prefer, but it will never end up being white
            System.Int16 blue = (System.Int16)c.B;
            // Int16 lets each channel go past 255 before it is clamped. Adding 50 lightens the
            // image, for example 230 becomes 280, which clamps to 255.
            blue += 50;
            System.Int16 green = (System.Int16)c.G;
            green += 50;
            System.Int16 red = (System.Int16)c.R;
            red += 50;

            red = (System.Int16)(red <= 255 ? red : 255);
            green = (System.Int16)(green <= 255 ? green : 255);
            blue = (System.Int16)(blue <= 255 ? blue : 255);
            // Luma weights for R, G and B. The result is never above 255 because the weights add
            // up to 1.
            int Avg = (int)(red * .299 + green * .587 + blue * .114);
            Color c1 = Color.FromArgb((int)(c.A), Avg, Avg, Avg);
            p.Entries[i] = c1;
         }
         // The 8bpp bitmap can be disposed because only its palette copy p is still used.
         img8bpp.Dispose();

         // The palette has to be assigned back for the changed entries to take effect on img.
         img.Palette = p;
         return img;
      }

      /// Overlay one image with another and return the new one
      /// The image to be used for the canvas
      /// The image to be used for overlay
      /// The image object created
      public static System.Drawing.Image OverlayImage(System.Drawing.Image myCanvas, System.Drawing.Image myImage)
      {
         return OverlayImage(myCanvas, myImage, 0, 0);
      }

      public static System.Drawing.Image OverlayImage(System.Drawing.Image myCanvas, System.Drawing.Image myImage, int x, int y)
      {
         // Draws on a clone, so the caller's canvas is never changed. On failure the message goes
         // to the console and the unchanged clone is returned.
         System.Drawing.Image infoCanvas = (System.Drawing.Image)myCanvas.Clone();
         try
         {
            System.Drawing.Graphics picCanvas = System.Drawing.Graphics.FromImage(infoCanvas);

            System.Drawing.Image Greyinfo = (System.Drawing.Image)myImage.Clone();

            // Draws at the image's own size and resolution, with its top-left corner at (x, y).
            picCanvas.DrawImage(Greyinfo, x, y);
         }
         catch (System.Exception e)
         {
            System.Console.WriteLine(e.Message);
         }
         return infoCanvas;
      }

      #endregion
   }
}

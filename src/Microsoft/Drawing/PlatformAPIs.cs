using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace Microsoft.Drawing
{
	/// <summary>
	/// Platform APIs that are supported by the OS 
	/// </summary>
	public class PlatformAPIs
	{
		/// <summary>
		/// Native AlphaBlend from coredll. It returns nonzero on success, and the result is ignored
		/// here.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "AlphaBlend")]
		public static extern int 
    		AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, 
                       int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, 
                       int cySrc, BlendFunction blendFunction);

		[DllImport("coredll.dll", EntryPoint = "BitBlt")]
		public static extern bool 
			BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, 
                   IntPtr hObjSource, int nXSrc, int nYSrc, TernaryRasterOperations dwRop);

		/// <summary>
		/// Wrapper around AlphaBlend API. It draws the image with the specified
		/// transparency
		/// </summary>
		/// <param name="gx">Graphics object to draw to</param>
		/// <param name="image">Image to draw</param>
		/// <param name="transp">Transparency between 0 and 255</param>
		/// <param name="x">X-Coordinate of destination point</param>
		/// <param name="y">Y-Coordinate of destination point</param>
		public static void DrawAlpha(Graphics gx, Bitmap image, byte transp, int x, int y)
		{
            // A Graphics over the source image is needed to get a source HDC for the blend.
            using (var graphics = Graphics.FromImage(image))
            {
                // Get the hdc of the destination
                IntPtr dest = gx.GetHdc();
                // Get the hdc of the source
                var src = graphics.GetHdc();
                // Create and initialize the BlendFunction structure
                var bf = new BlendFunction
                {
                    BlendOp = BlendFunction.AC_SRC_OVER,
                    BlendFlags = 0,
                    SourceConstantAlpha = transp,
                    AlphaFormat = 0
                };
                // Draw the Image
                PlatformAPIs.AlphaBlend(dest, x, y, image.Width, image.Height, src, 0, 0, image.Width, image.Height, bf);
                // Cleanup
                gx.ReleaseHdc(dest);
                // Both HDCs must be released before the Graphics objects are used or disposed
                // again.
                graphics.ReleaseHdc(src);
            }
		}
	}
}

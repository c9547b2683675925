using System.Drawing;
using System.Drawing.Imaging;

namespace Microsoft.Drawing
{
    /// <summary>
    /// Drawing helpers on Graphics for gradients, constant alpha and colour-keyed images.
    /// </summary>
    public static class GraphicsExtension
    {
        public static bool FillGradientRectangle(this Graphics gx, Rectangle rc, Color startColor, Color endColor, FillDirection fillDir)
        {
            return GradientFill.Fill(gx, rc, startColor, endColor, fillDir);
        }

        public static void DrawAlpha(this Graphics gx, Bitmap image, byte transp, int x, int y)
        {
            PlatformAPIs.DrawAlpha(gx, image, transp, x, y);
        }

        /// <summary>
        /// Draws the image stretched into the rectangle with the colour of its top-left pixel
        /// keyed out.
        /// </summary>
        public static void DrawImageTransparent(this Graphics gx, Image image, Rectangle destRect)
        {
            using (var bitmap = new Bitmap(image))
            using (var attributes = new ImageAttributes())
            {
                Color key = bitmap.GetPixel(0, 0);
                attributes.SetColorKey(key, key);
                gx.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// Returns a new bitmap of the rectangle's size filled with the gradient.
        /// </summary>
        public static Bitmap GetGradientRectangle(Rectangle rc, Color startColor, Color endColor, FillDirection fillDir)
        {
            var bitmap = new Bitmap(rc.Width, rc.Height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.FillGradientRectangle(new Rectangle(0, 0, rc.Width, rc.Height), startColor, endColor, fillDir);
            }
            return bitmap;
        }
    }
}

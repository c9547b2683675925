/*
 * Rectangle element that draws an Image into its on-screen bounds. It has no background by default
 * and reports that it does not support rotation.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    /// <summary>
    /// Draw an image to the drawing host
    /// </summary>
    public class ImageElement : RectangleElement
    {
        public ImageElement()
        {
            this.Background = null;
        }

        public Image Source { get; set; }

        /// <summary>
        /// Render the image element
        /// </summary>
        /// <param name="context"></param>
        protected override void OnRender(GraphicsContext context)
        {
            base.OnRender(context);

            if (this.Source != null)
            {
                Point[] points = this.GeneratePoints();
                points = context.TransformedPoints(points);

                // Min and Abs give a valid rectangle even when the transformed point 2 lies left
                // of or above point 0.
                Rectangle rectangle = new Rectangle(points.Min(p => p.X), points.Min(p => p.Y), Math.Abs(points[2].X - points[0].X), Math.Abs(points[2].Y - points[0].Y));

                // The source rectangle matches the destination size from the image's top-left
                // corner, so the image is cropped, not scaled. A 100x50 area shows only the
                // top-left 100x50 pixels of the image.
                context.Graphics.DrawImage(this.Source, rectangle, new Rectangle(0, 0, rectangle.Width, rectangle.Height), GraphicsUnit.Pixel);
            }
        }

        public override bool SupportsRotation
        {
            get
            {
                return false;
            }
        }
    }
}

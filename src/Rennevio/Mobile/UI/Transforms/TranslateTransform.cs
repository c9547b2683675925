/*
 * Transform that shifts every point by a fixed offset. The reverse applies the negated offset to
 * undo it.
 */
using System.Drawing;

namespace Rennevio.Mobile.UI.Transforms
{
    /// <summary>
    /// Translate (offset) transform, can be applied to a drawing element to change position by offset
    /// </summary>
    public class TranslateTransform : Transform
    {
        public TranslateTransform(Point offset)
        {
            this.Offset = offset;
        }

        public Point Offset { get; set; }

        public override Point[] TransformedPoints(Point[] points, Point center)
        {
            return TransformedPoints(points, center, this.Offset);
        }

        public override Point[] TransformedPointsReverse(Point[] transformedPoints, Point center)
        {
            // Negating the offset gives the exact inverse: an offset of (5,-3) moves (10,10) to
            // (15,7), and the reverse moves it back to (10,10).
            return TransformedPoints(transformedPoints, center, new Point(-this.Offset.X, -this.Offset.Y));
        }

        /// <summary>
        /// The center is ignored because a translation does not depend on it. A new array is
        /// returned and the input array is left unchanged.
        /// </summary>
        private static Point[] TransformedPoints(Point[] points, Point center, Point offset)
        {
            Point[] translatedPoints = new Point[points.Length];

            for (int i = 0; i < points.Length; i++)
            {
                Point point = points[i];
                translatedPoints[i].X = point.X + offset.X;
                translatedPoints[i].Y = point.Y + offset.Y;
            }

            return translatedPoints;
        }
    }
}

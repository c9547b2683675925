/*
 * Scales points about a center point by separate X and Y factors, and reverses the scaling by
 * applying the reciprocal factors.
 */
using System.Drawing;

namespace Rennevio.Mobile.UI.Transforms
{
    public class ScaleTransform : Transform
    {
        private float scalex;
        private float scaley;

        /// <summary>
        /// Defaults to factors of 1, which leave points unchanged.
        /// </summary>
        public ScaleTransform()
            : this(1, 1)
        {
        }

        public ScaleTransform(float scaleX, float scaleY)
        {
            ScaleX = scaleX;
            ScaleY = scaleY;
        }

        public float ScaleX
        {
            get { return scalex; }
            set { scalex = value; }
        }

        public float ScaleY
        {
            get { return scaley; }
            set { scaley = value; }
        }
        public override Point[] TransformedPoints(Point[] points, Point center)
        {
            return TransformedPoints(points, center, ScaleX, ScaleY);
        }

        public override Point[] TransformedPointsReverse(Point[] transformedPoints, Point center)
        {
            // The reverse applies 1/ScaleX and 1/ScaleY; because each result is truncated to int,
            // a forward-then-reverse round trip can land a pixel away from the start.
            return TransformedPoints(transformedPoints, center, 1 / ScaleX, 1 / ScaleY);
        }

        static Point[] TransformedPoints(Point[] points, Point center, float scaleX, float scaleY)
        {
            Point[] result = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                var point = points[i];
                // Example: point (30,10), center (10,10) and scaleX 2 give an X offset of 20, and
                // then 20*2+10 = 50; the (int) cast truncates toward zero.
                var offset = new Point(point.X - center.X, point.Y - center.Y);
                result[i].X = (int)(offset.X * scaleX + center.X);
                result[i].Y = (int)(offset.Y * scaleY + center.Y);
            }
            return result;
        }
    }
}

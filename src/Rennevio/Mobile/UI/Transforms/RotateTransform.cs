using System;
using System.Drawing;

namespace Rennevio.Mobile.UI.Transforms
{
    /// <summary>
    /// Rotate transformation, add to an element and it will rotate the element around it's center
    /// </summary>
    public class RotateTransform : Transform
    {
        public RotateTransform() : this(0f)
        {
        }

        public RotateTransform(float angle)
        {
            this.Angle = angle;
        }

        public float Angle
        {
            get;
            set;
        }

        /// <summary>
        /// Calculate the rotated points
        /// </summary>
        /// <param name="points"></param>
        /// <param name="center"></param>
        /// <returns></returns>
        public override Point[] TransformedPoints(Point[] points, Point center)
        {
            return TransformedPoints(points, center, this.Angle);
        }

        /// <summary>
        /// Calculate the unrotated points
        /// </summary>
        /// <param name="transformedPoints"></param>
        /// <param name="center"></param>
        /// <returns></returns>
        public override Point[] TransformedPointsReverse(Point[] transformedPoints, Point center)
        {
            // The reverse rotation is the same rotation with the angle negated.
            return TransformedPoints(transformedPoints, center, -this.Angle);
        }

        /// <summary>
        /// Rotates each point about center by angle degrees, returning a new array and leaving the
        /// input untouched. An empty input gives an empty result.
        /// </summary>
        private static Point[] TransformedPoints(Point[] points, Point center, float angle)
        {
            Point[] rotatedPoints = new Point[points.Length];
            // Converts degrees to radians; 90 degrees gives about 1.5708.
            double angleInRad = angle / 180f * Math.PI;

            for (int i = 0; i < points.Length; i++)
            {
                Point point = points[i];
                // Results are truncated to int, so repeated rotate and reverse round trips can
                // drift by a pixel.
                rotatedPoints[i].X = (int)((point.X - center.X) * (float)Math.Cos(angleInRad) - (point.Y - center.Y) * (float)Math.Sin(angleInRad)) + center.X;
                rotatedPoints[i].Y = (int)((point.X - center.X) * (float)Math.Sin(angleInRad) + (point.Y - center.Y) * (float)Math.Cos(angleInRad)) + center.Y;
            }

            return rotatedPoints;
        }
    }
}

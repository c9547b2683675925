/*
 * Draws and hit-tests an ellipse that fills the element's Size. Rendering transforms the element's
 * corner box through the graphics context, then fills and strokes the ellipse inscribed in it. Hit
 * testing measures the distance and angle from RelativeCenter. It compares the distance with a
 * radius that blends the half-height and the half-width according to the angle.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    public class EllipseElement : DrawingElement
    {
        public override bool HitTest(Point hitPoint, GraphicsContext context)
        {
            // A point farther away than both half-axes is outside at any angle, so the angle
            // calculation is skipped. Half-sizes use integer division, so a width of 101 gives 50.
            var relativeDistance = DrawingSupport.DistanceBetweenPoints(RelativeCenter, hitPoint);
            
            if (relativeDistance > (Size.Width/2) && relativeDistance > (Size.Height/2)) return false;

            var angle = DrawingSupport.AngleBetweenPoints(RelativeCenter, hitPoint);

            // The radius moves from half the height at 90 degrees to half the width at 0 degrees,
            // weighted by |cos|. Example: width 100 and height 50 at 60 degrees give 25 + 25 × 0.5
            // = 37.5.
            var calculatedRadius = Size.Height/2 + ((Size.Width/2) - (Size.Height/2))*(float)Math.Abs(Math.Cos(DrawingSupport.DegToRad(angle)));

            // At the centre itself the angle, and so the radius, is NaN; the centre is inside.
            return relativeDistance == 0 || relativeDistance < calculatedRadius;
        }

        private Point[] GeneratePoints()
        {
            var points = new Point[]
            {
                new Point(0, 0),
                new Point(Size.Width, 0),
                new Point(Size.Width, Size.Height),
                new Point(0, Size.Height)
            };
            return points;
        }

        protected override void OnRender(GraphicsContext context)
        {
            // Corners 0 and 2 are opposite, so after transformation Min and Abs give a box with
            // positive size even if the transform flips an axis.
            var points = GeneratePoints();
            var transformedPoints = context.TransformedPoints(points);

            if (Background != null)
            {
                context.Graphics.FillEllipse(
                    Background,
                    Math.Min(transformedPoints[0].X, transformedPoints[2].X),
                    Math.Min(transformedPoints[0].Y, transformedPoints[2].Y),
                    Math.Abs(transformedPoints[2].X - transformedPoints[0].X),
                    Math.Abs(transformedPoints[2].Y - transformedPoints[0].Y)
                );
            }

            if (Stroke != null)
            {
                context.Graphics.DrawEllipse(
                    Stroke,
                    Math.Min(transformedPoints[0].X, transformedPoints[2].X),
                    Math.Min(transformedPoints[0].Y, transformedPoints[2].Y),
                    Math.Abs(transformedPoints[2].X - transformedPoints[0].X),
                    Math.Abs(transformedPoints[2].Y - transformedPoints[0].Y)
                );
            }
        }
    }
}

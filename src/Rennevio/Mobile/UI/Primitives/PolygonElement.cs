/*
 * Base for elements whose outline is a polygon generated by the subclass in the element's own
 * coordinates. Rendering transforms those points through the graphics context before filling and
 * stroking them. Bounds are the box around the transformed points, while hit testing uses the
 * untransformed points. RectangleElement supplies the four corners of its Size.
 */
using System.Linq;
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    public abstract class PolygonElement : DrawingElement
    {
        protected abstract Point[] GeneratePoints();

        public override bool HitTest(Point hitPoint, GraphicsContext context)
        {
            var points = GeneratePoints();

            // hitPoint is compared with untransformed points, so it must already be in the
            // element's own coordinates.
            return DrawingSupport.PolygonContains(points, hitPoint);
        }

        protected override void OnRender(GraphicsContext context)
        {
            var points = GeneratePoints();

            var transformedPoints = context.TransformedPoints(points);
            
            if (Background != null) context.Graphics.FillPolygon(Background, transformedPoints);
            if (Stroke != null) context.Graphics.DrawPolygon(Stroke, transformedPoints);
        }

        public override Rectangle TransformedBounds(GraphicsContext context)
        {
            var points = context.TransformedPoints(GeneratePoints());
            // Min and Max throw on an empty array, so GeneratePoints must return at least one
            // point.
            var minX = points.Min(p => p.X);
            var minY = points.Min(p => p.Y);
            var maxX = points.Max(p => p.X);
            var maxY = points.Max(p => p.Y);
            
            var bounds = new Rectangle(minX, minY, maxX - minX, maxY - minY);

            return bounds;
        }
    }

    public class RectangleElement : PolygonElement
    {
        protected override Point[] GeneratePoints()
        {
            // The corners are listed in order around the box, so the polygon does not cross
            // itself.
            var points = new Point[]
            {
                new Point(0, 0),
                new Point(Size.Width, 0),
                new Point(Size.Width, Size.Height),
                new Point(0, Size.Height)
            };
            return points;
        }
    }
}

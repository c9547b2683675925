/*
 * Base for a transform that maps points around a center and back again.
 */
using System.Drawing;

namespace Rennevio.Mobile.UI.Transforms
{
    public abstract class Transform
    {
        public abstract Point[] TransformedPoints(Point[] points, Point center);
        public abstract Point[] TransformedPointsReverse(Point[] transformedPoints, Point center);
        
        public Point RenderCenter { get; set; }
    }
}

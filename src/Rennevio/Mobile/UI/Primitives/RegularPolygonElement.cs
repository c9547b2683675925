/*
 * Polygon whose corners are spaced evenly around an ellipse that fits the element's size, a
 * hexagon by default.
 */
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    /// <summary>
    /// Draw a regular polygon on screen
    /// </summary>
    public class RegularPolygonElement : PolygonElement
    {
        public RegularPolygonElement()
        {
            this.NumberOfSides = 6;
        }

        public int NumberOfSides { get; set; }

        protected override Point[] GeneratePoints()
        {
            Point[] points = new Point[this.NumberOfSides];
            float angle = 0.0F;
            // With six sides the step is 60 degrees, starting at angle 0, to the right of the
            // center. Because screen Y grows downward, the corners run clockwise.
            float angleAdvance = 2 * (float)System.Math.PI / this.NumberOfSides;

            int widthRadius = this.Size.Width / 2;
            int heightRadius = this.Size.Height / 2;

            // With zero sides the loop never runs and an empty array is returned. A negative count
            // throws when the array is allocated.
            for (int i = 0; i < this.NumberOfSides; i++)
            {
                points[i] = new Point(this.RelativeCenter.X + (int)(widthRadius * System.Math.Cos(angle)), this.RelativeCenter.Y + (int)(heightRadius * System.Math.Sin(angle)));
                angle += angleAdvance;
            }

            return points;
        }
    }
}

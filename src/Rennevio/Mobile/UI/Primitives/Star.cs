using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Rennevio.Mobile.UI.Primitives
{
    /// <summary>
    /// Represents a star drawing element
    /// </summary>
    public class Star : PolygonElement
    {
        int numberOfPoints;
        float innerRadius;

        public Star()
        {
            NumberOfPoints = 5;
            InnerRadius = 0.4f;
        }

        /// <summary>
        /// Gets or sets the number of points on the star
        /// </summary>
        public int NumberOfPoints
        {
            get { return numberOfPoints; }
            set { numberOfPoints = value; }
        }

        /// <summary>
        /// Gets or sets the size as a percentage of the star radius
        /// </summary>
        public float InnerRadius
        {
            get { return innerRadius; }
            set { innerRadius = value; }
        }

        /// <summary>
        /// Emits outer and inner vertices in turn, clockwise from the top. The outer radius is half
        /// the smaller side.
        /// </summary>
        protected override Point[] GeneratePoints()
        {
            List<Point> points = new List<Point>();
            float maxRadius = Math.Min(Size.Width, Size.Height) / 2f;
            // NumberOfPoints must be positive. A negative count gives a negative step, so the loop
            // never reaches 2π.
            double radian = Math.PI * 2 / NumberOfPoints;
            for (double r = 0; r < Math.PI * 2; r += radian)
            {
                // Inner vertices lie halfway between outer ones. Example: 5 points at 100x100 put
                // the first outer vertex at (50,0) and the first inner vertex at 36° and radius
                // 20, which is (61,34).
                double r2 = r + radian / 2;
                Point p = new Point((int)(Math.Sin(r) * maxRadius) + Size.Width / 2, (int)(Math.Cos(r) * -maxRadius) + Size.Height / 2);
                Point p2 = new Point((int)(Math.Sin(r2) * InnerRadius * maxRadius) + Size.Width / 2, (int)(Math.Cos(r2) * -InnerRadius * maxRadius) + Size.Height / 2);
                points.Add(p);
                points.Add(p2);
            }
            return points.ToArray();
        }
    }
}

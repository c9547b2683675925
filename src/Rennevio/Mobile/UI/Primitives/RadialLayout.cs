/*
 * Places children evenly around an ellipse inside the available area, using its full size as the
 * measured size. Each child is centred on its point of the ellipse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Rennevio.Mobile.UI.Primitives
{
    public class RadialLayout : LayoutEngine
    {
        public override Size MeasureChildren(IList<DrawingElement> children, Size availableSize)
        {
            return availableSize;
        }

        public override Size LayoutChildren(IList<DrawingElement> children, Size availableSize)
        {
            if (children.Count == 0)
                return availableSize;

            float currentDegrees = 0;
            float maxDegrees = 360;
            float degreesPerElement = maxDegrees / children.Count;
            // The radii leave room for the widest and tallest child. With a 200×200 area and
            // 40-pixel children, both radii are 80.
            int radiusX = (availableSize.Width - children.Max(d => d.Size.Width)) / 2;
            int radiusY = (availableSize.Height - children.Max(d => d.Size.Height)) / 2;

            foreach (DrawingElement e in children)
            {
                // Angle 0 is on the right and, because screen Y grows downward, the angle advances
                // clockwise. Four children land at (180,100), (100,180), (20,100) and (100,20).
                Point position = new Point(
                    (int)((availableSize.Width / 2) + (radiusX * Math.Cos(DrawingSupport.DegToRad(currentDegrees)))),
                    (int)((availableSize.Height / 2) + (radiusY * Math.Sin(DrawingSupport.DegToRad(currentDegrees)))));

                currentDegrees += degreesPerElement;

                PositionChildByCenter(e, position, e.Size);
            }

            return availableSize;
        }
    }
}

/*
 * Animates a Point property by interpolating X and Y separately between the original and the final
 * point.
 */
using System;
using System.Drawing;

namespace Rennevio.Mobile.UI.Animations
{
    public class PointAnimation : Animation<Point>
    {
        public PointAnimation(object target, string propertyName, TimeSpan duration) : base(target, propertyName, duration)
        {
        }
        public override Point CurrentValue
        {
            get
            {
                // Each axis offset is truncated toward zero: going from X 0 to 10 at 0.25 gives 2.
                return new Point(
                    this.OriginalValue.X + (int)((FinalValue.X - OriginalValue.X) * AdjustedPercentageComplete),
                    this.OriginalValue.Y + (int)((FinalValue.Y - OriginalValue.Y) * AdjustedPercentageComplete)
                );
            }
        }
    }
}

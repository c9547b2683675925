/*
 * Interpolates a colour between the animation's original and final values, one channel at a time,
 * as the animation's progress changes. Alpha is not interpolated: the three-argument FromArgb
 * always yields a fully opaque colour.
 */
using System;
using System.Drawing;

namespace Rennevio.Mobile.UI.Animations
{
    public class ColorAnimation : Animation<Color>
    {
        public ColorAnimation(object target, string propertyName, TimeSpan duration) : base(target, propertyName, duration)
        {

        }

        public override Color CurrentValue
        {
            get
            {
                // Each channel is original plus (final minus original) times progress, truncated
                // and clamped to 0..255. For example, R from 100 to 200 at 0.25 gives 100 + 25 =
                // 125.
                return Color.FromArgb(Math.Min(255, Math.Max(0, OriginalValue.R + (int)((FinalValue.R - OriginalValue.R) * AdjustedPercentageComplete))),
                                      Math.Min(255, Math.Max(0, OriginalValue.G + (int)((FinalValue.G - OriginalValue.G) * AdjustedPercentageComplete))),
                                      Math.Min(255, Math.Max(0, OriginalValue.B + (int)((FinalValue.B - OriginalValue.B) * AdjustedPercentageComplete))));
            }
        }
    }
}

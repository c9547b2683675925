/*
 * Animates a SolidBrush property by blending the start and end brush colors channel by channel,
 * using the animation's adjusted progress. A new brush is built on each read of CurrentValue.
 */
using System;
using System.Linq;
using System.Drawing;

namespace Rennevio.Mobile.UI.Animations
{
    public class BrushAnimation : Animation<SolidBrush>
    {
        private SolidBrush _currentBrush;

        public BrushAnimation(object target, string propertyName, TimeSpan duration) : base(target, propertyName, duration)
        {

        }

        /// <summary>
        /// Gets the interpolated solid brush value for a gradient transition
        /// </summary>
        public override SolidBrush CurrentValue
        {
            get
            {
                // Each read disposes the brush returned by the previous read, so a caller must not
                // keep using a brush after reading again.
                if (_currentBrush != null)
                    _currentBrush.Dispose();

                Color originalColor = this.OriginalValue.Color;
                Color finalColor = this.FinalValue.Color;
                
                // Each channel moves linearly: red going from 0 to 200 at progress 0.25 gives 0 +
                // (int)(200 * 0.25) = 50. Clamping keeps eased progress outside 0..1 within
                // 0..255. Alpha is not carried over, so the result is always opaque.
                Color gradientColor = Color.FromArgb(
                    Math.Min(255, Math.Max(0, originalColor.R + (int)((finalColor.R - originalColor.R) * this.AdjustedPercentageComplete))),
                    Math.Min(255, Math.Max(0, originalColor.G + (int)((finalColor.G - originalColor.G) * this.AdjustedPercentageComplete))),
                    Math.Min(255, Math.Max(0, originalColor.B + (int)((finalColor.B - originalColor.B) * this.AdjustedPercentageComplete))));

                _currentBrush = new SolidBrush(gradientColor);
                return _currentBrush;
            }
        }
    }
}

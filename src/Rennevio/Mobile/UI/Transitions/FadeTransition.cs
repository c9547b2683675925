using System;
using System.Drawing;
using Microsoft.Drawing;

namespace Rennevio.Mobile.UI.Transitions
{
    /// <summary>
    /// Fade transition effect continuation
    /// </summary>
    public class FadeTransition : Transition
    {
        /// <summary>
        /// Render a single frame of the fade transition effect
        /// </summary>
        /// <param name="compositeGraphics"></param>
        /// <param name="compositeBitmap"></param>
        /// <param name="newViewBitmap"></param>
        /// <param name="oldViewBitmap"></param>
        /// <param name="startOffset"></param>
        /// <param name="backBrush"></param>
        /// <param name="adjustedValue"></param>
        protected override void RenderFrame(Graphics compositeGraphics, Bitmap compositeBitmap, Bitmap newViewBitmap, Bitmap oldViewBitmap, Point startOffset, Brush backBrush, float adjustedValue)
        {
            // The transition progress is mapped to a byte alpha and clamped to 0..255; 0.5 gives
            // 127.
            byte opacity = (byte)(Math.Min(Math.Max((int)(adjustedValue * 255), 0), 255));

            // The fade transition is basically created by alpha blending the new view bitmap
            // over the old view bitmap on a per frame basis
            compositeGraphics.DrawImage(oldViewBitmap, 0, 0);
            // The old view is drawn first and the new view is blended on top of it each frame.
            compositeGraphics.DrawAlpha(newViewBitmap, opacity, 0, 0);
        }
    }
}

/*
 * Draws one frame of a transition: the new view fills the frame while the old view shrinks towards
 * the centre as the transition progresses.
 */
using System.Drawing;

namespace Rennevio.Mobile.UI.Transitions
{
    public class AnimateTransition : Transition
    {
        protected override void RenderFrame(Graphics compositeGraphics, Bitmap compositeBitmap, Bitmap newViewBitmap, Bitmap oldViewBitmap, Point startOffset, Brush backBrush, float adjustedValue)
        {
            // When adjustedValue is 0.25, scale is 0.75, and the old view is inset by 12.5% on
            // each side at 75% of its size.
            float scale = 1.0f - adjustedValue;

            compositeGraphics.DrawImage(newViewBitmap, 0, 0);
            compositeGraphics.DrawImage(oldViewBitmap, 
                new Rectangle((int)(oldViewBitmap.Width * ((1.0f - scale) / 2.0f)), 
                              (int)(oldViewBitmap.Height * ((1.0f - scale) / 2.0f)), 
                              (int)(oldViewBitmap.Width * scale), 
                              (int)(oldViewBitmap.Height * scale)), 
                new Rectangle(0, 0, oldViewBitmap.Width, oldViewBitmap.Height), GraphicsUnit.Pixel);
        }
    }
}

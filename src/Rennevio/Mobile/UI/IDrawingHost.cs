/*
 * Contract for the surface that owns elements, supplying animations, DPI and per-element repaint
 * requests.
 */
using Rennevio.Mobile.UI;
using Rennevio.Mobile.UI.Animations;

namespace Rennevio.Mobile.UI
{
    public interface IDrawingHost
    {
        AnimationManager AnimationManager { get; }
        void Invalidate(DrawingElement element);
        Dpi Dpi { get; }
    }
}

/*
 * Contract for behaviors that are notified when attached to or detached from an element.
 */
namespace Rennevio.Mobile.UI.Behaviors
{
    public interface IBehavior
    {

        void OnAttached(DrawingElement target);

        void OnDettached(DrawingElement target);
    }
}

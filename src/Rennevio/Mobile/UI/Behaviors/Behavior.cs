using System.Linq;

namespace Rennevio.Mobile.UI.Behaviors
{
    /// <summary>
    /// Behaviour base class for individual animation effects
    /// </summary>
    public class Behavior<T> : IBehavior
        where T : DrawingElement
    {
        #region IBehavior Members

        /// <summary>
        /// Attach the behavior to the specified drawing target (element)
        /// </summary>
        /// <param name="target"></param>
        protected virtual void OnAttached(T target)
        {

        }

        /// <summary>
        /// Detach the behaviour from the specified drawing target (element
        /// </summary>
        /// <param name="target"></param>
        protected virtual void OnDettached(T target)
        {

        }

        /// <summary>
        /// The target is cast to T, so attaching to an element of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        void IBehavior.OnAttached(DrawingElement target)
        {
            OnAttached((T)target);
        }

        /// <summary>
        /// This has the same cast rule as attaching, and detach must receive the same element type.
        /// </summary>
        void IBehavior.OnDettached(DrawingElement target)
        {
            OnDettached((T)target);
        }

        #endregion
    }
}

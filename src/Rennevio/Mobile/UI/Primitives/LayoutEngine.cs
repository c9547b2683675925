using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Rennevio.Mobile.UI.Animations;
using Rennevio.Mobile.UI.Easings;

namespace Rennevio.Mobile.UI.Primitives
{
    /// <summary>
    /// Abstract base class for layout engines.
    /// </summary>
    public abstract class LayoutEngine
    {
        /// <summary>
        /// Gets or sets a value indicating whether animate movements.
        /// </summary>
        /// <value>True to animate movements.</value>
        public bool AnimateMovements { get; set; }

        /// <summary>
        /// Gets or sets the animation easing.
        /// </summary>
        /// <value>The animation easing.</value>
        public IEasingFunction AnimationEasing { get; set; }

        /// <summary>
        /// Measures the children.
        /// </summary>
        /// <param name="children">The children to measure.</param>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns>The preferred size.</returns>
        public abstract Size MeasureChildren(IList<DrawingElement> children, Size availableSize);
        /// <summary>
        /// Layout the children.
        /// </summary>
        /// <param name="children">The children to be laid out.</param>
        /// <param name="availableSize">Size of the available.</param>
        /// <returns>The preferred size.</returns>
        public abstract Size LayoutChildren(IList<DrawingElement> children, Size availableSize);

        /// <summary>
        /// Positions a child by its position property.
        /// </summary>
        /// <param name="child">The child to be positioned.</param>
        /// <param name="childPosition">The child position.</param>
        /// <param name="childSize">The child size.</param>
        public virtual void PositionChild(DrawingElement child, Point childPosition, Size childSize)
        {
            PositionChildByProperty(child, childPosition, childSize, "Position");
        }

        /// <summary>
        /// Positions the child by its center property.
        /// </summary>
        /// <param name="child">The child to be positioned.</param>
        /// <param name="childPosition">The child position.</param>
        /// <param name="childSize">The child size.</param>
        public virtual void PositionChildByCenter(DrawingElement child, Point childPosition, Size childSize)
        {
            PositionChildByProperty(child, childPosition, childSize, "Center");
        }

        /// <summary>
        /// Shared by both positioning methods; the property name is handed to PointAnimation, so it
        /// must match a real Point property on the element.
        /// </summary>
        private void PositionChildByProperty(DrawingElement child, Point childPosition, Size childSize, string propertyName)
        {
            if (AnimateMovements)
            {
                // Animated moves always last one second; only the easing can be configured. Needs
                // child.Host set, or the manager lookup fails.
                var animation = new PointAnimation(child, propertyName, new System.TimeSpan(0, 0, 0, 1))
                {
                    FinalValue = childPosition,
                    EasingFunction = AnimationEasing
                };
                // The animation sets the final position later, so Position still holds the old
                // value right after this call returns.
                child.Host.AnimationManager.AddAnimation(animation, true);
            }
            else
            {
                // The same property that the animation would move.
                TypeDescriptor.GetProperties(child)[propertyName].SetValue(child, childPosition);
            }
            // Size is only assigned when it changes, because each set runs OnResize, which
            // invalidates retained bits and makes containers lay out again.
            if (child.Size != childSize)
                child.Size = childSize;
        }
    }
}

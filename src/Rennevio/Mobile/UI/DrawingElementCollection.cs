/*
 * Holds the child elements of one parent. It links each inserted child to that parent and the
 * parent's host, and raises CollectionChanged on every insert or removal. HitTest searches the
 * children from last to first, mapping the point into each child's coordinates and descending into
 * containers, to find the element under a point.
 */
using System;
using System.Linq;
using Rennevio.Mobile.UI;
using System.Collections.ObjectModel;
using System.Drawing;
using Rennevio.Mobile.UI.Primitives;

namespace Rennevio.Mobile.UI
{
    public class DrawingElementCollection : Collection<DrawingElement>
    {
        private readonly DrawingElement _parent;

        internal DrawingElementCollection(DrawingElement parent)
        {
            _parent = parent;
        }

        public event EventHandler CollectionChanged;

        protected override void InsertItem(int index, DrawingElement item)
        {
            base.InsertItem(index, item);
            // Parent and Host are set after the item is already in the list; Host is copied from
            // the parent's Host as it stands at insert time.
            item.Parent = _parent;
            item.Host = _parent.Host;
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Parent is cleared here, and CollectionChanged is raised as on insertion.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            Items[index].Parent = null;
            base.RemoveItem(index);
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }
        
        public DrawingElement HitTest(Point hitPoint, GraphicsContext context)
        {
            // Iterating in reverse tests the last-added child first, and the first hit is returned
            // at once.
            foreach(var element in this.Reverse())
            {
                if (element.IsHitTestVisible)
                {
                    // The child context is built with no Graphics; it is used only to map hitPoint
                    // into the element's local coordinates.
                    var childContext = new GraphicsContext((Graphics)null, element);
                    var point = childContext.TransformedPointsReverse(new Point[] { hitPoint })[0];
                    if (element is DrawingContainer)
                    {
                        var container = (DrawingContainer)element;
                        
                        if (container.HitTestOnChildren)
                        {

                            // A hit on a child takes precedence over the container itself, and the
                            // search recurses with the already-mapped point.
                            var child = container.Children.HitTest(point,childContext);
                            if(child != null)
                                return child;
                        }
                    }

                    // If no child was hit, the element itself is tested against the mapped point.
                    if (element.HitTest(point,context))
                    {
                        return element;
                    }
                }
            }
            return null;
        }

    }
}

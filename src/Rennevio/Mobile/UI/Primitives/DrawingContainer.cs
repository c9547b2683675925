/*
 * An element holding children: it renders each child through a context made for that child, counts
 * as hit when any child is hit, and runs its layout engine again whenever its size or child list
 * changes.
 */
using System;
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    public abstract class DrawingContainer : DrawingElement
    {
        public DrawingContainer(IDrawingHost host)
        {
            Children = new DrawingElementCollection(this);
            Children.CollectionChanged += Children_CollectionChanged;
            Host = host;
            HitTestOnChildren = true;
        }
        
        protected override void OnRender(GraphicsContext context)
        {
            foreach(var child in Children)
            {
                // Each child renders through its own context made from this container's.
                var newContext = new GraphicsContext(context, child);
                child.Render(newContext);
            }
        }
        
        public DrawingElementCollection Children { get; private set; }

        public LayoutEngine LayoutEngine { get; set; }

        public bool HitTestOnChildren { get; protected set; }
        
        public override bool HitTest(Point hitPoint, GraphicsContext context)
        {
            // The incoming context is unused; children are tested against a context built from
            // this container with no Graphics.
            GraphicsContext newContext = new GraphicsContext((Graphics)null, this);
            var child = Children.HitTest(hitPoint, newContext);
            return child != null;
        }
        
        protected override void OnResize()
        {
            base.OnResize();
            LayoutChildren();
        }
        
        protected virtual void LayoutChildren()
        {
            // Without a layout engine, children keep the positions and sizes they were given.
            LayoutEngine?.LayoutChildren(Children, Size);
        }

        private void Children_CollectionChanged(object sender, EventArgs e)
        {
            LayoutChildren();
        }
    }
}

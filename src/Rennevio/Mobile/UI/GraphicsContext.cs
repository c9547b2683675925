/*
 * Collects the chain of transforms that map an element's local points to device coordinates, and
 * maps points forward or backward through that chain. Constructors either inherit a parent
 * context's transforms after the element's own, or build the whole chain by walking from the root
 * down. Each element adds its custom transforms, an optional rotation by Angle and a translation
 * by Position, all pivoting on the element's RenderOrigin point. The list order is the order in
 * which points are transformed, innermost element first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rennevio.Mobile.UI.Primitives;
using Rennevio.Mobile.UI.Transforms;

namespace Rennevio.Mobile.UI
{
    public class GraphicsContext
    {
        /// <summary>
        /// The chained constructor runs first and places this element's transforms, so the parent's
        /// transforms are appended after them. Points are then mapped through the child's
        /// transforms before the parent's.
        /// </summary>
        public GraphicsContext(GraphicsContext parentContext, DrawingElement drawingElement) : this(parentContext.Graphics, drawingElement)
        {
            foreach (Transforms.Transform t in parentContext.Transforms)
                this.Transforms.Add(t);
        }

        public GraphicsContext(Graphics graphics, DrawingElement drawingElement)
            : this(graphics)
        {
            this.RenderCenter = new Point((int)(drawingElement.Size.Width * RenderOrigin.X), (int)(drawingElement.Size.Height * RenderOrigin.Y));
            AddElementTransforms(drawingElement);
        }

        /// <summary>
        /// Because each step inserts at index 0, the final order is: the element's own transforms
        /// in their original order, then the Angle rotation, then the Position translation. Setting
        /// RenderCenter changes the element's own transform objects, not copies.
        /// </summary>
        private void AddElementTransforms(DrawingElement drawingElement)
        {
            // Each element's transforms pivot on that element's own centre.
            var center = new Point((int)(drawingElement.Size.Width * RenderOrigin.X), (int)(drawingElement.Size.Height * RenderOrigin.Y));
            if (drawingElement.Position != Point.Empty)
                this.Transforms.Insert(0, new TranslateTransform(drawingElement.Position));
            if (drawingElement.Angle != 0 && drawingElement.SupportsRotation)
                this.Transforms.Insert(0, new RotateTransform(drawingElement.Angle) { RenderCenter = center });

            foreach (Transforms.Transform t in drawingElement.Transforms.Reverse())
            {
                this.Transforms.Insert(0, t);
                t.RenderCenter = center;
            }
        }


        /// <summary>
        /// A context with no Graphics can map points but not draw, and its ClipBounds stays empty.
        /// </summary>
        public GraphicsContext(DrawingElement drawingElement) : this((Graphics)null)
        {
            this.RenderCenter = new Point((int)(drawingElement.Size.Width * RenderOrigin.X), (int)(drawingElement.Size.Height * RenderOrigin.Y));
            AddTransformsFromRoot(drawingElement);
        }

        /// <summary>
        /// Recursing to the parent first makes the root's transforms go in first. Each descendant
        /// then inserts its own at the front, so the list ends leaf-first and root-last.
        /// </summary>
        private void AddTransformsFromRoot(DrawingElement drawingElement)
        {
            if (drawingElement.Parent != null)
                AddTransformsFromRoot(drawingElement.Parent);

            AddElementTransforms(drawingElement);
        }

        public GraphicsContext(Graphics graphics)
        {
            this.Transforms = new List<Transforms.Transform>();
            Graphics = graphics;
            // The origin is set here before the other constructors read it, so their centres are
            // always computed at half the width and height. For example, a 100×40 element pivots
            // on (50, 20).
            RenderOrigin = new PointF(0.5f,0.5f);

            if (graphics != null)
                ClipBounds = new Rectangle((int) graphics.ClipBounds.X, (int) graphics.ClipBounds.Y, (int) graphics.ClipBounds.Width, (int) graphics.ClipBounds.Height);
        }

        #region Public Properties

        public Graphics Graphics { get; private set; }

        public Rectangle ClipBounds { get; private set; }

        private float _opacity;

        public float Opacity
        {
            get { return _opacity; }
            // Values are clamped into 0..1, so 1.4 becomes 1 and -0.2 becomes 0.
            set { _opacity = Math.Max(Math.Min(1, value), 0); }
        }

        public PointF RenderOrigin { get; set; }

        protected Point RenderCenter { get; private set; }

        protected IList<Transforms.Transform> Transforms { get; private set; }

        #endregion

        #region Public Methods

        public Point[] TransformedPoints(Point[] points)
        {
            foreach (Transforms.Transform t in this.Transforms)
            {
                points = t.TransformedPoints(points, t.RenderCenter);
            }

            return points;
        }

        public Point[] TransformedPointsReverse(Point[] transformedPoints)
        {
            // Undoing the mapping walks the chain backwards, root first, applying each transform's
            // reverse.
            foreach (Transforms.Transform t in this.Transforms.Reverse())
            {
                transformedPoints = t.TransformedPointsReverse(transformedPoints, t.RenderCenter);
            }

            return transformedPoints;
        }

        #endregion
    }
}

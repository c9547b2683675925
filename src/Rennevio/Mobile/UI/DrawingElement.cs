/*
 * Base for everything drawn in a canvas: an element with position, size, transforms and behaviors
 * that renders through the context its parent hands it. Render either draws a retained bitmap or
 * calls the subclass's OnRender when the transformed bounds meet the clip. For a retained,
 * unrotated element it builds a fresh bitmap after each size set. Mouse events are raised by the
 * host through the protected internal On methods.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Rennevio.Mobile.UI.Behaviors;
using Rennevio.Mobile.UI.Transforms;

namespace Rennevio.Mobile.UI
{
    public abstract class DrawingElement
    {

        /// <summary>
        /// Every element starts with this shared black stroke and red background; BoundsPen
        /// outlines the transformed bounds when bounds drawing is on.
        /// </summary>
        public static readonly Pen DefaultStroke = new Pen(Color.Black); 
        public static readonly Brush DefaultBackground = new SolidBrush(Color.Red);
        public static readonly Pen BoundsPen = new Pen(Color.Gray){DashStyle = DashStyle.Dot};
        
        private Size _size;
          
        /// <summary>
        /// The retained element's cached drawing; the flag below starts false, so only setting Size
        /// marks the cache to be built.
        /// </summary>
        private Bitmap _retainedBitmap = null;
        private bool _retainedInvalidated = false;

        private bool _drawBounds = false;

        // Mouse events
        private EventHandler<MouseEventArgs> _mouseDown;
        private EventHandler<MouseEventArgs> _mouseUp;
        private EventHandler<MouseEventArgs> _mouseMove;
        // End events

        protected abstract void OnRender(GraphicsContext context);

        /// <summary>
        /// Transforms and behaviors start empty, and hit testing is on by default.
        /// </summary>
        protected DrawingElement()
        {
            Transforms = new List<Transform>();
            Behaviors = new BehaviorCollection(this);

            Stroke = DefaultStroke;
            Background = DefaultBackground;
            IsHitTestVisible = true;
        }
        
        public DrawingElement Parent
        {
            get;
            protected internal set;
        }
        
        public float Angle { get; set; }

        public Point Position { get; set; }
        
        public Size Size
        {
            get { return _size; }
            // Any set, even to the same size, calls OnResize, which marks the retained bitmap
            // stale and, in containers, lays out the children again.
            set
            { 
                _size = value;
                OnResize();
            }
        }

        public Brush Background { get; set; }
        
        public Pen Stroke { get; set; }

        public bool IsHitTestVisible { get; set; }

        public bool IsRetained { get; set; }

        public IList<Transform> Transforms { get; private set; }

        public IList<IBehavior> Behaviors { get; private set; }

        public IDrawingHost Host { get; internal set; }

        public virtual bool SupportsRotation { get { return true;} }

        /// <summary>
        /// Position (10, 20) and size 31 by 40 give center (25, 40); the half width is rounded
        /// down, and setting that center gives back position (10, 20).
        /// </summary>
        public Point Center
        {
            get
            {
                return new Point(Position.X +Size.Width/2, Position.Y + Size.Height/2);
            }
            set
            {
                Position = new Point(value .X - Size.Width/2, value.Y - Size.Height/2);
            }
        }

        /// <summary>
        /// The center in the element's own coordinates, rounded the same way as Center.
        /// </summary>
        public Point RelativeCenter
        {
            get
            {
                return new Point(Size.Width/2, Size.Height/2);
            }
        }

        /// <summary>
        /// Plain elements are never hit unless a subclass overrides this.
        /// </summary>
        public virtual bool HitTest(Point hitPoint, GraphicsContext context)
        {
            return false;
        }

        /// <summary>
        /// Maps the four corners of the untransformed rectangle through the context and returns the
        /// box around them; a 100 by 50 element shifted by (10, 20) gives (10, 20, 100, 50). If no
        /// points come back, the nullable minimum and maximum fall back to an empty rectangle.
        /// </summary>
        public virtual Rectangle TransformedBounds(GraphicsContext context)
        {
            var corners = new Point[] { new Point(0,0),
                                        new Point(Size.Width,0),
                                        new Point(Size.Width, Size.Height),
                                        new Point(0, Size.Height)
            };

            var transformedCorners = context.TransformedPoints(corners);

            var minX = (from p in transformedCorners select (int?)p.X).Min();
            var minY = (from p in transformedCorners select (int?)p.Y).Min();
            var maxX = (from p in transformedCorners select (int?)p.X).Max();
            var maxY = (from p in transformedCorners select (int?)p.Y).Max();
            
            var bounds = new Rectangle(minX ?? 0, 
                                       minY ?? 0, 
                                       (maxX - minX) ?? 0, 
                                       (maxY - minY) ?? 0); 
           
            return bounds;
        }

        protected virtual void OnResize()
        {
            _retainedInvalidated = true;
        }
        
        public void Render(GraphicsContext context)
        {
            // Render retained graphics
            if (IsRetained &&
                !_retainedInvalidated && _retainedBitmap!= null)
            {
                // The retained bitmap is drawn at the element's origin as the context places it,
                // without rotation or scaling.
                var origin = context.TransformedPoints(new[] { Point.Empty })[0];
                context.Graphics.DrawImage(_retainedBitmap, origin.X, origin.Y);
            }
               
            // We don't have a retained bitmap, so render in real time.
            else
            {
                // Empty bounds count as visible and always render; otherwise the element is
                // skipped when its bounds miss the clip.
                var rct = TransformedBounds(context);
                if (rct == Rectangle.Empty ||
                    rct.IntersectsWith(context.ClipBounds))
                {
                    OnRender(context);
                    if (_drawBounds)
                        context.Graphics.DrawRectangle(BoundsPen, TransformedBounds(context)); 
                }
            }

            // If we are retained, save the bits.
            if (IsRetained &&
                Angle == 0 &&
                _retainedInvalidated)
            {
                // One pixel more each way keeps the stroke drawn along the far edges at Size.
                if (_retainedBitmap != null) _retainedBitmap.Dispose();
                _retainedBitmap = new Bitmap(Size.Width + 1, Size.Height + 1);
                using( Graphics g = Graphics.FromImage(_retainedBitmap))
                {
                    GraphicsContext newContext = new GraphicsContext(g);
                    // On the pass that builds the cache, OnRender runs twice: once live into the
                    // context and once into the new bitmap.
                    OnRender(newContext);
                }
                // Cleared only once a cache is made; a rotated element stays stale and renders
                // live until its angle is 0 again.
                _retainedInvalidated = false;
            }
        }

        public event EventHandler<MouseEventArgs> MouseDown {

            add { _mouseDown += value; }
            remove { _mouseDown -= value; }
        }

        public event EventHandler<MouseEventArgs> MouseUp
        {
            add { _mouseUp += value; }
            remove { _mouseUp -= value; }
        }

        public event EventHandler<MouseEventArgs> MouseMove
        {
            add { _mouseMove += value; }
            remove { _mouseMove -= value; }
        }

        /// <summary>
        /// Called by the host for a press that hit this element; the local copy keeps the handler
        /// list from changing after the null check.
        /// </summary>
        protected internal virtual void OnMouseDown(MouseEventArgs e)
        {
            var handler = _mouseDown;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void OnMouseUp(MouseEventArgs e)
        {
            var handler = _mouseUp;
            if (handler != null)
                handler(this, e);
        }

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
            var handler = _mouseMove;
            if (handler != null)
                handler(this, e);
        }
    }
}

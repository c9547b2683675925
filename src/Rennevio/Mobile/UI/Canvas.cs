/*
 * Hosts a tree of drawing elements rooted at View in a Windows Forms control. Each paint renders
 * the tree into an off-screen bitmap and copies only the damaged rectangle to the screen. A mouse
 * press is hit-tested against the view's children; the element hit receives the press and then
 * moves and the release, and ElementSelected is raised for it. Switching views either slides the
 * new view in beside the old one, after which the new view's bitmap becomes the paint buffer, or
 * hands both views to a fade transition; both paths end by making the new view current and
 * repainting.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Rennevio.Mobile.UI.Animations;
using Rennevio.Mobile.UI.Primitives;
using System;
using System.Drawing;
using Rennevio.Mobile.UI.Easings;
using Rennevio.Mobile.UI.Transitions;

namespace Rennevio.Mobile.UI
{
    public class Canvas : UserControl, IDrawingHost
    {
        /// <summary>
        /// The paint buffer that each paint renders the whole view into; the Graphics below draws
        /// on it and is replaced together with it.
        /// </summary>
        private Bitmap _offBitmap;
        private Graphics _offGraphics;

        /// <summary>
        /// When on, paints are clipped to the damaged rectangle and the background image is drawn;
        /// when off, the whole buffer is cleared to BackColor and the image is ignored.
        /// </summary>
        private bool useClipping = true;

        // Animation manager
        private AnimationManager _animationManager;

        // Track the element that is selected.
        private DrawingElement _selectedElement;
        private Dpi _dpi;

        // Event handlers
        private EventHandler<SelectedElementEventArgs> _elementSelected;
       
        /// <summary>
        /// Initializes a new instance of the Canvas class.
        /// </summary>
        public Canvas()
        {
            View = new DrawingPanel(this)
            {
                Size = new Size(ClientRectangle.Width, ClientRectangle.Height)
            };
        }

        // Event publisher
        public event EventHandler<SelectedElementEventArgs> ElementSelected
        {
            add { _elementSelected += value; }
            remove { _elementSelected -= value; }
        }
        
        public DrawingContainer View { get; set; }

        public Image BackgroundImage { get; set; }

        public Dpi Dpi
        {
            get
            {
                // The field starts at its default, so a zero X means the DPI hasn't been read yet;
                // once read, it is cached.
                if (_dpi.X == default(int) )
                    _dpi = DrawingSupport.GetDpi(this);
                
                return _dpi;
            }
        }
        /// <summary>
        /// Left empty so the control isn't erased before OnPaint, which covers the damaged area
        /// from the buffer; this keeps the screen from flickering.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            LogMessage(string.Format("Starting Canvas OnPaint... ( X={0}, Y={1}, Width={2}, Height={3})",
                                     e.ClipRectangle.X,
                                     e.ClipRectangle.Y,
                                     e.ClipRectangle.Width,
                                     e.ClipRectangle.Height
                           ));
            // The buffer is made at the control's size when it is first painted; OnResize makes it
            // again at each new size.
            if (_offBitmap == null)
            {
                _offBitmap = new Bitmap(Width, Height);
                _offGraphics = Graphics.FromImage(_offBitmap);
            }
            if(useClipping)
            {
                // Only the damaged rectangle of the buffer is cleared and redrawn; the rest keeps
                // what earlier paints left there.
                using (var clip = new Region(e.ClipRectangle))
                    _offGraphics.Clip = clip;

                if (BackgroundImage == null)
                    _offGraphics.Clear(this.BackColor);
                else
                {
                    // The whole image is stretched over the whole client area, whatever its own
                    // size.
                    _offGraphics.DrawImage(BackgroundImage, new Rectangle(0, 0,
                                                                ClientRectangle.Width,
                                                                ClientRectangle.Height),
                                                            new Rectangle(0, 0,
                                                                BackgroundImage.Width,
                                                                BackgroundImage.Height),
                                                            GraphicsUnit.Pixel);
                }
            }
            else
                _offGraphics.Clear(this.BackColor);
            
            // The full view tree is rendered on each paint; the clip set above limits what changes
            // in the buffer.
            GraphicsContext context = new GraphicsContext(_offGraphics, View);

            View.Render(context);

            // Only the damaged rectangle goes to the screen, taken from the same place in the
            // buffer.
            e.Graphics.DrawImage(_offBitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            LogMessage("Completed Canvas OnPaint...");
        }

        /// <summary>
        /// Keeps the view and the paint buffer at the client area's size. An empty client area (a
        /// minimized form) keeps the buffer it has.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            View.Size = ClientSize;
            // Before the first paint there is no buffer to replace; OnPaint makes one at the size
            // current then.
            if (_offBitmap != null && Width > 0 && Height > 0)
            {
                _offGraphics.Dispose();
                _offBitmap.Dispose();
                _offBitmap = new Bitmap(Width, Height);
                _offGraphics = Graphics.FromImage(_offBitmap);
                // The new buffer is blank, so the whole control is repainted into it.
                Invalidate();
            }
        }

        /// <summary>
        /// The offset is one client width to the right: the old view slides right off screen while
        /// the new one, drawn a width to its left, moves in from the left edge.
        /// </summary>
        public void SwitchFromLeft(DrawingContainer newView, TimeSpan duration, IEasingFunction function)
        {
            Switch(newView, duration, function, new Point(ClientRectangle.Width, 0));
        }
        
        /// <summary>
        /// The offset is one client width to the left: the old view slides left while the new one,
        /// drawn a width to its right, moves in from the right edge.
        /// </summary>
        public void SwitchFromRight(DrawingContainer newView, TimeSpan duration, IEasingFunction function)
        {
            Switch(newView, duration, function, new Point(-ClientRectangle.Width, 0));
        }

        /// <summary>
        /// The fade draws on a screen Graphics that is disposed once Start returns; the new view
        /// then becomes current and is repainted.
        /// </summary>
        public void Fade(DrawingContainer newView, TimeSpan duration, IEasingFunction function)
        {
            var transition = new FadeTransition
            {
                OldView = View,
                NewView = newView,
                Duration = duration,
                EasingFunction = function
            };
            using (Graphics g = CreateGraphics())
                transition.Start(new GraphicsContext(g));

            ShowView(newView);
        }

        /// <summary>
        /// Runs the slide on the calling thread, composing each frame into an off-screen bitmap and
        /// drawing it to the screen until the duration has passed.
        /// </summary>
        protected void Switch(DrawingContainer newView, TimeSpan duration, IEasingFunction function,Point offset)
        {
            Bitmap offScreen = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);

            Bitmap newViewBitmap = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            Graphics newViewGraphics = Graphics.FromImage(newViewBitmap);
            // The new view is rendered once here, so during the slide it moves as a still image.
            newViewGraphics.Clear(this.BackColor);
            GraphicsContext context = new GraphicsContext(newViewGraphics, newView);
            newView.Render(context);

            using (Graphics g = CreateGraphics())
            using (Graphics graphics = Graphics.FromImage(offScreen))
            {
                bool cancel = false;
                var start = Environment.TickCount;
                var brush = new SolidBrush(this.BackColor);

                while (!cancel)
                {
                    // Phase is elapsed milliseconds over the duration in milliseconds, capped at
                    // 1: with 300 ms and 150 ms elapsed it is 0.5, so with no easing and offset.X
                    // = 480 the frame is shifted 240 pixels.
                    var phase = Math.Min((float)(Environment.TickCount - start) 
                                   / (duration.Ticks / TimeSpan.TicksPerMillisecond), 1f);

                    var easedPhase = function != null ? function.EasedValue(phase) : phase;

                    var newOffView = new Point((int)(offset.X * easedPhase),
                                               (int)(offset.Y * easedPhase));

                    // The frame at phase 1 is still drawn before the loop ends, so the last frame
                    // shows the new view at its final place.
                    cancel = (phase == 1);
                    // These fills cover the strip left bare when an easing overshoots the full
                    // offset: with width 480 and eased value 1.1 on a left offset, the new view
                    // starts at -48, so the strip from 432 to 480 is filled.
                    if (offset.X < 0 && newOffView.X < offset.X)
                        graphics.FillRectangle(brush, newOffView.X + Width + Width, 0, -newOffView.X - Width,
                                                    Height);
                    else if (offset.X > 0 && newOffView.X > offset.X)
                        graphics.FillRectangle(brush, 0, 0, newOffView.X - Width, Height);

                    // Before the first paint there is no old buffer to slide out.
                    if (_offBitmap != null) graphics.DrawImage(_offBitmap, newOffView.X, newOffView.Y);
                    // The new view sits one width beside the old one, on the side it enters from.
                    graphics.DrawImage(newViewBitmap, offset.X < 0 
                                                      ? newOffView.X + Width : newOffView.X - Width, 
                                                      newOffView.Y);

                    // Each frame is composed off screen and reaches the screen in one draw.
                    g.DrawImage(offScreen, 0, 0);
                }
                brush.Dispose();
            }
            
            // The new view's bitmap and its Graphics become the paint buffer, so it already holds
            // the new view when the next paint comes.
            if (_offBitmap != null) _offBitmap.Dispose();
            _offBitmap = newViewBitmap;
            if (_offGraphics != null) _offGraphics.Dispose();
            _offGraphics = newViewGraphics;
            offScreen.Dispose();
            ShowView(newView);
        }

        private void ShowView(DrawingContainer newView)
        {
            // Only a different view has the old one's children cleared; switching to the current
            // view keeps its children, and Refresh repaints at once.
            if (View != newView)
            {
                View.Children.Clear();
                View = newView;
            }
            this.Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The result, even null, replaces the tracked element, so a press on empty space ends
            // tracking of any earlier element.
            var element = View.Children.HitTest(new Point(e.X, e.Y), new GraphicsContext((Graphics)null, View));
            _selectedElement = element;
            if (element != null)
            {
                element.OnMouseDown(e);
                // ElementSelected is raised after the element's own press handlers have run.
                OnSelectedElement(new SelectedElementEventArgs(element));
            }
        }
        
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The release goes to the element that got the press, wherever the finger is now.
            var element = _selectedElement;
            if (element != null)
            {
                _selectedElement = null;
                element.OnMouseUp(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Moves are forwarded only between a press that hit an element and its release.
            if (_selectedElement != null)
            {
                _selectedElement.OnMouseMove(e);
            }
        }
       
        protected virtual void OnSelectedElement(SelectedElementEventArgs e)
        {
            // The local copy keeps the handler list from changing between the null check and the
            // call.
            var handler = _elementSelected;
            if (handler != null)
                handler(this, e);
        }

        public AnimationManager AnimationManager
        {
            get
            {
                // Made on first use and kept for the control's life.
                if (_animationManager == null)
                    _animationManager = new AnimationManager(this);

                return _animationManager;
            }
        }

        /// <summary>
        /// Invalidates the area occupied by the specified DrawingElement.
        /// </summary>
        /// <param name="element">The DrawingElement to be invalidated.</param>
        public void Invalidate(DrawingElement element)
        {
            // The transformed bounds are grown one pixel on each side, so a stroke on the outline
            // repaints too: (10, 10, 50, 20) becomes (9, 9, 52, 22).
            var rcInvalidated = GetBounds(element);
            rcInvalidated.Inflate(1, 1);
            this.Invalidate(rcInvalidated);
        }

        private Rectangle GetBounds(DrawingElement element)
        {
            return element.TransformedBounds(new GraphicsContext(element));
        }

        /// <summary>
        /// Calls to it, including the string formatting in their arguments, are left out of builds
        /// without DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        private void LogMessage(string message)
        {
            Debug.WriteLine(message);
        }
    }
}

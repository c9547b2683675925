/*
 * Plays a blocking, frame-by-frame transition from one view to another. Start renders each view
 * once into its own bitmap cleared to white, then loops on the calling thread. On each pass it
 * turns the elapsed milliseconds into a fraction of Duration and eases it. The subclass then
 * composes a frame into a composite bitmap the size of OldView, and that bitmap is drawn at the
 * origin of the supplied graphics. The loop ends when the fraction reaches 1. SlideTransition
 * moves the old view by a scaled Offset and places the new view beside it.
 */
using System;
using System.Linq;
using Rennevio.Mobile.UI.Easings;
using System.Drawing;

namespace Rennevio.Mobile.UI.Transitions
{
    public abstract class Transition
    {
        private DrawingElement _oldView;
        private DrawingElement _newView;
        private TimeSpan _duration;

        private IEasingFunction _easingFunction;

        private Color _backColor;

        /// <summary>
        /// Subclasses draw one frame into compositeGraphics. adjustedValue is the eased fraction: 0
        /// at the start and 1 on the final frame, unless the easing overshoots.
        /// </summary>
        protected abstract void RenderFrame(Graphics compositeGraphics, Bitmap compositeBitmap, Bitmap newViewBitmap, Bitmap oldViewBitmap, Point startOffset, Brush backBrush, float adjustedValue);

        public DrawingElement OldView
        {
            get { return _oldView; }
            set { _oldView = value; }
        }

        public DrawingElement NewView
        {
            get { return _newView; }
            set { _newView = value; }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public IEasingFunction EasingFunction
        {
            get { return _easingFunction; }
            set { _easingFunction = value; }
        }

        private Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        public Transition()
        {
            this.BackColor = Color.White;
        }

        public void Start(GraphicsContext graphicsContext)
        {
            if (graphicsContext == null) throw new ArgumentNullException("graphicsContext");
            if (this.OldView == null || this.NewView == null) throw new InvalidOperationException(
                "Must set the OldView and NewView properties before starting the transition.");

            // The composite and old-view bitmaps take OldView's size, and the new view's bitmap
            // takes its own size.
            var compositeBitmap = new Bitmap(OldView.Size.Width, OldView.Size.Height);
            var newViewBitmap = new Bitmap(NewView.Size.Width, NewView.Size.Height);

            var newViewBitmapGraphics = Graphics.FromImage(newViewBitmap);
            newViewBitmapGraphics.Clear(this.BackColor);
            
            var newViewGraphicsContext = new GraphicsContext(newViewBitmapGraphics, NewView);
            // Each view is rendered once up front, so each frame only copies bitmaps.
            NewView.Render(newViewGraphicsContext);
            
            var oldViewBitmap = new Bitmap(OldView.Size.Width, OldView.Size.Height);
            var oldViewBitmapGraphics = Graphics.FromImage(oldViewBitmap);
            oldViewBitmapGraphics.Clear(this.BackColor);

            var oldViewGraphicsContext = new GraphicsContext(oldViewBitmapGraphics, OldView);
            OldView.Render(oldViewGraphicsContext);

            var screenGraphics = graphicsContext.Graphics;

            // create composite graphics target and use it to combine the two control states
            using (var compositeGraphics = Graphics.FromImage(compositeBitmap))
            {
                var loopComplete = false;

                var startTick = Environment.TickCount;
                var startOffset = Point.Empty;
                
                // This brush belongs to OldView, so it is left for the view to dispose.
                var backBrush = OldView.Background;

                while (!loopComplete)
                {
                    // Duration is converted to whole milliseconds: 500 ms with 250 ms elapsed
                    // gives 0.5.
                    var baseValue = (float)(Environment.TickCount - startTick)/(this.Duration.Ticks / TimeSpan.TicksPerMillisecond);
                    
                    // Clamping to 1 makes the final frame land exactly on 1, which ends the loop
                    // after that frame is drawn.
                    baseValue = Math.Min(baseValue, 1);

                    loopComplete = (baseValue == 1);

                    float adjustedValue;

                    if (this.EasingFunction == null) adjustedValue = baseValue;
                    else adjustedValue = this.EasingFunction.EasedValue(baseValue);

                    RenderFrame(compositeGraphics, compositeBitmap, newViewBitmap, oldViewBitmap, startOffset, backBrush, adjustedValue);

                    // copy the composite bitmap to the active graphics object
                    screenGraphics.DrawImage(compositeBitmap, 0, 0);
                }
            }
            
            // Each Graphics is disposed before the bitmap it draws on.
            oldViewBitmapGraphics.Dispose();
            oldViewBitmap.Dispose();
            
            newViewBitmapGraphics.Dispose();
            newViewBitmap.Dispose();
            
            compositeBitmap.Dispose();
        }
    }

    public class SlideTransition : Transition
    {
        private Point _offset;

        public Point Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        protected override void RenderFrame(Graphics compositeGraphics, Bitmap compositeBitmap, Bitmap newViewBitmap, Bitmap oldViewBitmap, Point startOffset, Brush backBrush, float adjustedValue)
        {
            // Offset is scaled by the eased value: an Offset of (-240, 0) at 0.5 moves the old
            // view to x = -120.
            var offset = new Point(
                startOffset.X + (int) (Offset.X*adjustedValue),
                startOffset.Y + (int) (Offset.Y*adjustedValue));

            var width = NewView.Size.Width;
            var height = NewView.Size.Height;
            
            // With an empty startOffset, the slide passes Offset only when the easing overshoots
            // 1. The strip this uncovers beyond the new view is painted with OldView's background.
            // Example: width 240, Offset.X -240 and a value of 1.1 give an offset.X of -264, so
            // the new view spans -24 to 216 and the 24 pixels from 216 are filled.
            if (Offset.X < 0 && offset.X < Offset.X)
                compositeGraphics.FillRectangle(backBrush, offset.X + width + width, 0, -offset.X - width, height);
            else if (Offset.X > 0 && offset.X > Offset.X)
                compositeGraphics.FillRectangle(backBrush, 0, 0, offset.X - width, height);

            compositeGraphics.DrawImage(oldViewBitmap, offset.X, offset.Y);

            // The new view sits one view width beyond the old one, on the side the slide comes
            // from. In the example above it starts at 120 and reaches 0 when the slide ends.
            compositeGraphics.DrawImage(newViewBitmap, Offset.X < 0 ? offset.X + width : offset.X - width, offset.Y);

        }
    }
}

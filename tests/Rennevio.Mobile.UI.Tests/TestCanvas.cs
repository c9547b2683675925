using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono is driven from one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rennevio.Mobile.UI.Tests
{
    /// <summary>
    /// A Canvas on a Form, driven through its own mouse handlers and painted into a bitmap.
    /// </summary>
    public class TestCanvas : Canvas
    {
        public TestCanvas(int width = 200, int height = 200)
        {
            BackColor = Color.White;
            Size = new Size(width, height);
            var form = new Form { ClientSize = Size };
            form.Controls.Add(this);
        }

        /// <summary>
        /// The area the last Invalidate asked to repaint.
        /// </summary>
        public Rectangle Invalidated { get; private set; }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            Invalidated = e.InvalidRect;
            base.OnInvalidated(e);
        }

        public void MouseDownAt(int x, int y)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        public void MouseMoveTo(int x, int y)
        {
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
        }

        public void MouseUpAt(int x, int y)
        {
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Paints the clip rectangle, the whole client area by default, as a repaint would.
        /// </summary>
        public Bitmap PaintToBitmap(Rectangle? clip = null)
        {
            var bitmap = new Bitmap(Width, Height);
            using (var graphics = Graphics.FromImage(bitmap))
                OnPaint(new PaintEventArgs(graphics, clip ?? ClientRectangle));
            return bitmap;
        }

        /// <summary>
        /// Runs the message loop, so that timers tick, until the condition holds or time is up.
        /// </summary>
        public static void PumpUntil(Func<bool> done, int milliseconds = 3000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// True when each channel is within the tolerance of the expected colour.
        /// </summary>
        public static bool Near(Color actual, Color expected, int tolerance = 12)
        {
            return Math.Abs(actual.R - expected.R) <= tolerance
                && Math.Abs(actual.G - expected.G) <= tolerance
                && Math.Abs(actual.B - expected.B) <= tolerance;
        }
    }
}

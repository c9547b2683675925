/*
 * Drives a TestCanvas through view changes and mouse input. SwitchFromLeft, SwitchFromRight and
 * Fade return after their duration with the new view in place, and transitions drawn straight onto
 * a bitmap must end on the new view and refuse to start without both views. Taps made of a press
 * and a release pick the topmost hit-testable element through turns, scales and nested panels. A
 * ButtonBar clicks once on release, and DragBehavior moves along its axis and slides on only after
 * a quick release.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Rennevio.Mobile.UI.Behaviors;
using Rennevio.Mobile.UI.Commanding;
using Rennevio.Mobile.UI.Controls;
using Rennevio.Mobile.UI.Easings;
using Rennevio.Mobile.UI.Primitives;
using Rennevio.Mobile.UI.Transforms;
using Rennevio.Mobile.UI.Transitions;
using Xunit;

namespace Rennevio.Mobile.UI.Tests
{
    /// <summary>
    /// Switching and fading views, transitions, and taps driven through the Canvas's own mouse
    /// handlers.
    /// </summary>
    public class CanvasInteractionTests
    {
        /// <summary>
        /// Builds a view as large as the Canvas with one 100 by 100 square covering x and y 50 to
        /// 149, so (100, 100) tests the square and (20, 20) the view around it.
        /// </summary>
        private static DrawingPanel ViewWithSquare(Canvas canvas, Brush background)
        {
            var view = new DrawingPanel(canvas) { Size = canvas.Size };
            view.Children.Add(new RectangleElement
            {
                Position = new Point(50, 50), Size = new Size(100, 100), Background = background
            });
            return view;
        }

        [Theory]
        [InlineData(true, true, true)]
        [InlineData(false, false, false)]
        public void SwitchSlidesTheNewViewInOverTheDuration(bool fromLeft, bool eased, bool painted)
        {
            // The two cases cover both slide directions, with easing and without, and a Canvas
            // painted before the switch or not.
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new RectangleElement { Size = new Size(200, 200), Background = new SolidBrush(Color.Green) });
            if (painted) canvas.PaintToBitmap().Dispose();
            var newView = ViewWithSquare(canvas, new SolidBrush(Color.Blue));

            var watch = Stopwatch.StartNew();
            if (fromLeft) canvas.SwitchFromLeft(newView, TimeSpan.FromMilliseconds(150), eased ? new CubicEasing() : null);
            else canvas.SwitchFromRight(newView, TimeSpan.FromMilliseconds(150), eased ? new CubicEasing() : null);

            // The switch returns only after its 150 ms; 140 gives 10 ms of slack for the clock.
            Assert.True(watch.ElapsedMilliseconds >= 140, watch.ElapsedMilliseconds.ToString());
            Assert.Same(newView, canvas.View);
            using (var bitmap = canvas.PaintToBitmap())
            {
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
                // The old view's green filled all 200 by 200 pixels, so white here shows none of
                // it is left.
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
            }
        }

        [Fact]
        public void FadeShowsTheNewViewAndDefaultBackgroundsStillDraw()
        {
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new RectangleElement { Size = new Size(200, 200), Background = new SolidBrush(Color.Green) });
            var newView = ViewWithSquare(canvas, DrawingElement.DefaultBackground);

            canvas.Fade(newView, TimeSpan.FromMilliseconds(100), new SineWaveEasing());

            Assert.Same(newView, canvas.View);
            using (var bitmap = canvas.PaintToBitmap())
            {
                // The square uses DrawingElement.DefaultBackground, which the assertion expects to
                // draw red.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
            }
        }

        [Theory]
        [InlineData(typeof(SlideTransition))]
        [InlineData(typeof(FadeTransition))]
        [InlineData(typeof(AnimateTransition))]
        public void TransitionDrawsFramesAndEndsOnTheNewView(Type type)
        {
            var canvas = new TestCanvas();
            // Each transition type is made with its parameterless constructor and configured only
            // through Transition's properties, apart from the slide's Offset.
            var transition = (Transition)Activator.CreateInstance(type);
            transition.OldView = ViewWithSquare(canvas, new SolidBrush(Color.Green));
            transition.NewView = ViewWithSquare(canvas, new SolidBrush(Color.Blue));
            transition.OldView.Background = null;
            transition.Duration = TimeSpan.FromMilliseconds(100);
            // An Offset of -200 equals the bitmap's full 200 pixel width.
            if (transition is SlideTransition) ((SlideTransition)transition).Offset = new Point(-200, 0);

            using (var bitmap = new Bitmap(200, 200))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // Start returns with the final frame already drawn, so the bitmap can be checked
                // straight away.
                transition.Start(new GraphicsContext(graphics));
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
                // A transition missing NewView or OldView must refuse to start.
                Assert.Throws<InvalidOperationException>(() => new FadeTransition { NewView = transition.NewView }.Start(new GraphicsContext(graphics)));
                Assert.Throws<InvalidOperationException>(() => new FadeTransition { OldView = transition.OldView }.Start(new GraphicsContext(graphics)));
            }
        }

        [Fact]
        public void TapSelectsTheTopmostElementHit()
        {
            var canvas = new TestCanvas(400, 400);
            var rectangle = new RectangleElement { Position = new Point(10, 10), Size = new Size(60, 20), Angle = 90 };
            var ellipse = new EllipseElement { Position = new Point(100, 10), Size = new Size(80, 40) };
            var star = new Star { Position = new Point(200, 10), Size = new Size(60, 60) };
            var polygon = new RegularPolygonElement { Position = new Point(300, 10), Size = new Size(60, 60) };
            var scaled = new RectangleElement { Position = new Point(10, 100), Size = new Size(20, 20) };
            scaled.Transforms.Add(new ScaleTransform(3, 3));
            var hidden = new RectangleElement { Position = new Point(100, 100), Size = new Size(40, 40) };
            var under = new RectangleElement { Position = new Point(100, 100), Size = new Size(40, 40) };
            var container = new DrawingPanel(canvas) { Position = new Point(200, 200), Size = new Size(100, 100) };
            var nested = new DrawingPanel(canvas) { Position = new Point(20, 20), Size = new Size(60, 60) };
            var child = new RectangleElement { Position = new Point(10, 10), Size = new Size(20, 20) };
            nested.Children.Add(child);
            container.Children.Add(nested);
            foreach (var element in new DrawingElement[] { rectangle, ellipse, star, polygon, scaled, under, hidden, container })
                canvas.View.Children.Add(element);
            hidden.IsHitTestVisible = false;
            DrawingElement selected = null;
            canvas.ElementSelected += (sender, e) => selected = e.SelectedElement;

            Func<int, int, DrawingElement> tap = (x, y) =>
            {
                // Cleared before each tap so a tap that raises no ElementSelected reads as null.
                selected = null;
                canvas.MouseDownAt(x, y);
                canvas.MouseUpAt(x, y);
                return selected;
            };

            // Turned by 90 degrees about its centre, the 60 by 20 rectangle stands upright.
            Assert.Same(rectangle, tap(40, 45));
            // (65, 20) lies in the unturned span x 10 to 69 but outside the upright one, x 30 to
            // 49 and y -10 to 49, which holds (40, 45).
            Assert.Null(tap(65, 20));
            Assert.Same(ellipse, tap(140, 30));
            // (102, 12) is inside the ellipse's 80 by 40 bounds but in a corner outside the curve;
            // (140, 30) is its centre.
            Assert.Null(tap(102, 12));
            Assert.Same(star, tap(230, 40));
            // Likewise (202, 12) is a corner of the star's bounds that its points don't reach;
            // (230, 40) is its centre.
            Assert.Null(tap(202, 12));
            Assert.Same(polygon, tap(330, 40));
            // Scaled three times about its centre, it reaches from 0 to 50.
            Assert.Same(scaled, tap(45, 135));
            // hidden was added after under and covers the same square, yet with IsHitTestVisible
            // off the tap reaches under.
            Assert.Same(under, tap(120, 120));
            // Offsets add up: 200 + 20 + 10 puts child at 230 to 249 on both axes.
            Assert.Same(child, tap(235, 235));
            // (205, 205) is inside the container but before nested starts at 220, and neither
            // panel is selected there.
            Assert.Null(tap(205, 205));
            // (390, 390) lies beyond every element on the 400 by 400 Canvas.
            Assert.Null(tap(390, 390));
        }

        [Fact]
        public void ButtonBarPressesAndClicksOnceOnRelease()
        {
            var canvas = new TestCanvas();
            var bar = new ButtonBar(canvas) { Position = new Point(0, 20), Size = new Size(200, 60) };
            canvas.View.Children.Add(bar);
            var calls = "";
            bar.Command = new DelegateCommand(() => calls += "command ");
            bar.Click += (sender, e) => calls += "click ";

            // (100, 50) is inside the bar's area of x 0 to 199 and y 20 to 79; pressed, it paints
            // the dark green checked below.
            canvas.MouseDownAt(100, 50);
            Assert.True(bar.IsPressed);
            using (var bitmap = canvas.PaintToBitmap())
                Assert.True(TestCanvas.Near(bitmap.GetPixel(100, 50), Color.FromArgb(40, 111, 3)));
            // Released off the bar, it still clicks.
            canvas.MouseUpAt(100, 150);
            // The command runs before the Click handlers.
            Assert.Equal("command click ", calls);
            Assert.False(bar.IsPressed);

            // A release that follows a press elsewhere is no click.
            canvas.MouseDownAt(100, 150);
            canvas.MouseUpAt(100, 50);
            Assert.Equal("command click ", calls);
        }

        [Fact]
        public void DragMovesAlongDragAxisOnlyUntilReleased()
        {
            var canvas = new TestCanvas();
            var element = new RectangleElement { Position = new Point(10, 10), Size = new Size(40, 40) };
            element.Behaviors.Add(new DragBehavior { DragAxis = ScrollBars.Horizontal });
            canvas.View.Children.Add(element);

            // Moves count from the press: +10 and then +20 on X give 10 + 30 = 40, while the 100
            // pixel move on Y is dropped by the horizontal DragAxis.
            canvas.MouseDownAt(20, 20);
            canvas.MouseMoveTo(30, 20);
            Thread.Sleep(50);
            canvas.MouseMoveTo(50, 120);
            Assert.Equal(new Point(40, 10), element.Position);
            // Released off the element after a quick diagonal move, it slides on along X alone.
            canvas.MouseUpAt(50, 120);
            TestCanvas.PumpUntil(() => false, 1200);
            var slid = element.Position;
            Assert.True(slid.X > 40 && slid.Y == 10, slid.ToString());
            // The drag ends there: later moves leave it.
            canvas.MouseMoveTo(150, 20);
            Assert.Equal(slid, element.Position);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void QuickReleaseSlidesOnAndSlowReleaseDoesNot(bool quick)
        {
            var canvas = new TestCanvas(400, 400);
            var element = new RectangleElement { Position = new Point(10, 10), Size = new Size(40, 40) };
            element.Behaviors.Add(new DragBehavior());
            canvas.View.Children.Add(element);

            // The drag totals (45 - 20, 25 - 20) = (25, 5), taking the element from (10, 10) to
            // (35, 15).
            canvas.MouseDownAt(20, 20);
            canvas.MouseMoveTo(25, 21);
            Thread.Sleep(30);
            canvas.MouseMoveTo(45, 25);
            // The slow case waits over a second between the last move and the release, after which
            // no slide is expected.
            if (!quick) Thread.Sleep(1100);
            canvas.MouseUpAt(45, 25);
            // A tap straight after the release starts no slide of its own.
            canvas.MouseDownAt(45, 25);
            canvas.MouseUpAt(45, 25);
            TestCanvas.PumpUntil(() => false, 1200);

            // The drag itself moved it by (25, 5); a slide carries it on in that direction.
            if (quick)
            {
                Assert.True(element.Position.X > 45, element.Position.ToString());
                // Y may not fall below 15 and may rise at most half as far as X moved on from 35,
                // though the (25, 5) direction alone would give a fifth.
                Assert.InRange(element.Position.Y, 15, 15 + (element.Position.X - 35) / 2);
            }
            else
                Assert.Equal(new Point(35, 15), element.Position);
        }
    }
}

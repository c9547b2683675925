/*
 * Tests animations against real time. A Canvas's AnimationManager must run float, point, colour
 * and brush animations to their final values and repaint, replace an earlier animation of the same
 * target property, and stop stepping after ClearAllAnimations. Standalone animations are driven by
 * hand with Start and Step, easings are checked at 0, 0.5 and 1, and a retained element must paint
 * the same pixels twice. Timing assertions use wide ranges because they measure wall-clock sleeps
 * and pumping.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using Rennevio.Mobile.UI.Animations;
using Rennevio.Mobile.UI.Easings;
using Rennevio.Mobile.UI.Primitives;
using Xunit;

namespace Rennevio.Mobile.UI.Tests
{
    /// <summary>
    /// Animations on a Canvas's AnimationManager, their progress, the easings and retained bits.
    /// </summary>
    public class AnimationTests
    {
        [Fact]
        public void AnimationManagerRunsAnimationsOverTheirDurationAndRepaints()
        {
            var canvas = new TestCanvas();
            var rectangle = new RectangleElement { Size = new Size(50, 50), Background = new SolidBrush(Color.Black) };
            var gradient = new GradientRectangleElement { Position = new Point(100, 100), Size = new Size(50, 50), EndColor = Color.Black };
            canvas.View.Children.Add(rectangle);
            canvas.View.Children.Add(gradient);
            var duration = TimeSpan.FromMilliseconds(300);
            // All four share one 300 ms duration, so the wait below can't end much sooner than
            // that; the upper bound of 2000 only catches a stalled pump.
            var animations = new Animation[]
            {
                new FloatAnimation(rectangle, "Angle", duration) { FinalValue = 90, EasingFunction = new CubicEasing() },
                new PointAnimation(rectangle, "Position", duration) { FinalValue = new Point(20, 30), EasingFunction = new ElasticEasing() },
                new ColorAnimation(gradient, "StartColor", duration) { FinalValue = Color.FromArgb(0, 0, 200), EasingFunction = new SineWaveEasing() },
                new BrushAnimation(rectangle, "Background", duration) { FinalValue = new SolidBrush(Color.FromArgb(0, 200, 0)) }
            };
            canvas.PaintToBitmap().Dispose();

            var watch = Stopwatch.StartNew();
            foreach (var animation in animations)
                canvas.AnimationManager.AddAnimation(animation);
            // Both flags are checked so the wait ends only after each animation has begun and then
            // finished.
            TestCanvas.PumpUntil(() => Array.TrueForAll(animations, a => a.IsStarted && !a.InProgress));

            Assert.InRange(watch.ElapsedMilliseconds, 290, 2000);
            // Turned by 90 degrees, the 50 by 50 square covers the same area, so the pixel check
            // below depends on Position and Background alone.
            Assert.Equal(90f, rectangle.Angle);
            Assert.Equal(new Point(20, 30), rectangle.Position);
            Assert.Equal(Color.FromArgb(0, 0, 200).ToArgb(), gradient.StartColor.ToArgb());
            // The manager invalidated what it moved, so painting shows the new colours.
            TestCanvas.PumpUntil(() => false, 100);
            using (var bitmap = canvas.PaintToBitmap())
            {
                // Moved to (20, 30), the square covers x 20 to 69 and y 30 to 79, so (45, 55)
                // shows its new green brush.
                Assert.Equal(Color.FromArgb(0, 200, 0).ToArgb(), bitmap.GetPixel(45, 55).ToArgb());
                // (125, 101) sits one row inside the gradient's top edge at (100, 100), so it is
                // expected near StartColor; the tolerance of 8 allows for the gradient already
                // leaning toward its black EndColor there.
                Assert.True(TestCanvas.Near(bitmap.GetPixel(125, 101), Color.FromArgb(0, 0, 200), 8), bitmap.GetPixel(125, 101).ToString());
            }
        }

        [Fact]
        public void AnimationManagerReplacesAnimationsOfOneTargetAndClearsThemAll()
        {
            var canvas = new TestCanvas();
            var rectangle = new RectangleElement { Size = new Size(50, 50) };
            canvas.View.Children.Add(rectangle);
            var first = new FloatAnimation(rectangle, "Angle", TimeSpan.FromMilliseconds(100)) { FinalValue = 90 };
            var second = new FloatAnimation(rectangle, "Angle", TimeSpan.FromMilliseconds(100)) { FinalValue = 45 };

            // Both target the rectangle's Angle; adding the second replaces the first, which never
            // starts, so Angle ends on 45.
            canvas.AnimationManager.AddAnimation(first);
            canvas.AnimationManager.AddAnimation(second);
            TestCanvas.PumpUntil(() => second.IsStarted && !second.InProgress);
            Assert.False(first.IsStarted);
            Assert.Equal(45f, rectangle.Angle);

            var cleared = new FloatAnimation(rectangle, "Angle", TimeSpan.FromMilliseconds(200)) { FinalValue = 0 };
            canvas.AnimationManager.AddAnimation(cleared, true);
            canvas.AnimationManager.ClearAllAnimations();
            // A 200 ms animation would be over after 400 ms of stepping, so staying in progress
            // with Angle within 5 degrees of 45 shows ClearAllAnimations stopped it.
            TestCanvas.PumpUntil(() => false, 400);
            Assert.True(cleared.InProgress);
            Assert.InRange(rectangle.Angle, 40f, 45f);
        }

        [Fact]
        public void AnimationRefusesUnknownAndReadOnlyProperties()
        {
            var rectangle = new RectangleElement();
            // Both constructors must throw at once, before any Start or Step.
            Assert.Throws<ArgumentException>(() => new FloatAnimation(rectangle, "Opacity", TimeSpan.FromSeconds(1)));
            Assert.Throws<ArgumentException>(() => new PointAnimation(rectangle, "RelativeCenter", TimeSpan.FromSeconds(1)));
        }

        [Fact]
        public void AnimationProgressesWithTimeAndStopsOnItsFinalValue()
        {
            var rectangle = new RectangleElement();
            var animation = new FloatAnimation(rectangle, "Angle", TimeSpan.FromMilliseconds(300)) { FinalValue = 100 };
            // Stepping an animation that was never started must throw.
            Assert.Throws<InvalidOperationException>(() => animation.Step());

            animation.Start();
            Thread.Sleep(150);
            // About half of 300 ms has passed with no easing; the range 30 to 90 of the final 100
            // leaves room for sleep inaccuracy.
            animation.Step();
            Assert.True(animation.InProgress);
            Assert.InRange(rectangle.Angle, 30f, 90f);

            Thread.Sleep(200);
            // About 350 ms have passed, more than the 300 ms duration, yet the step must land
            // exactly on 100 and report completion as 1.
            animation.Step();
            Assert.False(animation.InProgress);
            Assert.Equal(1f, animation.PercentageComplete);
            Assert.Equal(100f, rectangle.Angle);
        }

        [Theory]
        [InlineData(typeof(CubicEasing), 0.875f)]
        [InlineData(typeof(SineWaveEasing), 0.5f)]
        [InlineData(typeof(ElasticEasing), 0.976f)]
        public void EasingsRunFromZeroToOne(Type type, float middle)
        {
            // Ends must be exact for every easing; the middles are worked values, for example
            // 0.875 equals 1 - (1 - 0.5)^3, compared to three decimal places.
            var easing = (IEasingFunction)Activator.CreateInstance(type);
            Assert.Equal(0f, easing.EasedValue(0f));
            Assert.Equal(middle, easing.EasedValue(0.5f), 3);
            Assert.Equal(1f, easing.EasedValue(1f));
        }

        [Fact]
        public void RetainedElementDrawsTheSameFromItsKeptBits()
        {
            var canvas = new TestCanvas();
            var panel = new DrawingPanel(canvas) { Position = new Point(100, 40), Size = new Size(80, 80) };
            canvas.View.Children.Add(panel);
            panel.Children.Add(new RectangleElement
            {
                Position = new Point(10, 10), Size = new Size(40, 40), Background = new SolidBrush(Color.Blue), IsRetained = true
            });

            // The test expects the first paint to draw the element live and the second to draw it
            // from its kept bits.
            using (var live = canvas.PaintToBitmap())
            using (var retained = canvas.PaintToBitmap())
            {
                // The child spans x 110 to 149 and y 50 to 89 in Canvas coordinates, so (130, 70)
                // lies inside it.
                Assert.Equal(Color.Blue.ToArgb(), live.GetPixel(130, 70).ToArgb());
                // Every pixel of the 200 by 200 paint must match, not just the element's own.
                for (int x = 0; x < 200; x++)
                    for (int y = 0; y < 200; y++)
                        Assert.True(live.GetPixel(x, y) == retained.GetPixel(x, y), x + "," + y);
            }
        }
    }
}

/*
 * Paints single elements on a TestCanvas, or draws straight onto bitmaps, and checks chosen pixels
 * against expected colours, mostly within the tolerance that TestCanvas.Near takes. It covers
 * gradient direction, alpha blending through DrawAlpha, the glass button's shading, borders and
 * centred text, and the button bar's glass, text lines, dashed edges, pressed gradient and
 * colour-keyed image. It also covers the navigation bar's optional arrow and where a text element
 * places its text. Bounds finds where text landed, and AssertDashed checks that an edge is broken
 * rather than solid or missing.
 */
using System.Drawing;
using System.Linq;
using Microsoft.Drawing;
using Rennevio.Mobile.UI.Controls;
using Rennevio.Mobile.UI.Primitives;
using Xunit;

namespace Rennevio.Mobile.UI.Tests
{
    /// <summary>
    /// Gradients, glass, button bars and text, painted on a Canvas and read back as pixels.
    /// </summary>
    public class DrawingTests
    {
        [Theory]
        [InlineData(FillDirection.TopToBottom)]
        [InlineData(FillDirection.LeftToRight)]
        public void GradientRectangleFillsFromStartToEndColor(FillDirection direction)
        {
            // Narrow across the fill direction, so the gradient must not depend on that side.
            bool vertical = direction == FillDirection.TopToBottom;
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new GradientRectangleElement
            {
                Position = new Point(0, 0), Size = vertical ? new Size(8, 100) : new Size(100, 8),
                StartColor = Color.Red, EndColor = Color.Blue, FillDirection = direction
            });

            using (var bitmap = canvas.PaintToBitmap())
            {
                // Start, middle and end are sampled along the fill direction at 0, 50 and 99 of
                // the 100 pixels, on the centre line of the narrow side.
                Color start = bitmap.GetPixel(vertical ? 4 : 0, vertical ? 0 : 4);
                Color middle = bitmap.GetPixel(vertical ? 4 : 50, vertical ? 50 : 4);
                Color end = bitmap.GetPixel(vertical ? 4 : 99, vertical ? 99 : 4);
                // Across the gradient the colour changes; along it, it stays.
                Color across = bitmap.GetPixel(vertical ? 0 : 50, vertical ? 50 : 0);

                Assert.True(TestCanvas.Near(start, Color.Red), start.ToString());
                // Half way from red (255, 0, 0) to blue (0, 0, 255) gives about 127 red and 128
                // blue.
                Assert.True(TestCanvas.Near(middle, Color.FromArgb(127, 0, 128)), middle.ToString());
                Assert.True(TestCanvas.Near(end, Color.Blue), end.ToString());
                // The edge pixel at 0 across the 8 pixel side must match the middle within 3.
                Assert.True(TestCanvas.Near(across, middle, 3), across.ToString());
            }
        }

        [Theory]
        [InlineData(0, 255, 255, 255)]
        [InlineData(128, 255, 127, 127)]
        [InlineData(255, 255, 0, 0)]
        public void DrawAlphaBlendsWithItsOpacity(int opacity, int r, int g, int b)
        {
            using (var target = new Bitmap(20, 20))
            using (var red = new Bitmap(10, 10))
            {
                using (var graphics = Graphics.FromImage(red))
                    graphics.Clear(Color.Red);
                using (var graphics = Graphics.FromImage(target))
                {
                    graphics.Clear(Color.White);
                    // The 10 by 10 red image lands at 5 to 14 on both axes; (9, 9) is inside it,
                    // while (2, 2) and (16, 16) stay white.
                    graphics.DrawAlpha(red, (byte)opacity, 5, 5);
                }

                // Over white, red at opacity a keeps red at 255 and lowers green and blue to about
                // 255 - a: 128 gives 127, 0 leaves white and 255 gives pure red.
                Assert.True(TestCanvas.Near(target.GetPixel(9, 9), Color.FromArgb(r, g, b), 3), target.GetPixel(9, 9).ToString());
                Assert.Equal(Color.White.ToArgb(), target.GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.White.ToArgb(), target.GetPixel(16, 16).ToArgb());
            }
        }

        [Fact]
        public void GlassButtonDrawsDarkGlassCentredTextHighlightAndBorder()
        {
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new GlassButton { Position = new Point(10, 10), Size = new Size(180, 60), Text = "OK" });

            using (var bitmap = canvas.PaintToBitmap())
            {
                // Dark glass: the top third lighter than the rest, both blended over white.
                Assert.True(TestCanvas.Near(bitmap.GetPixel(30, 20), Color.FromArgb(80, 80, 80)), bitmap.GetPixel(30, 20).ToString());
                Assert.True(TestCanvas.Near(bitmap.GetPixel(30, 55), Color.FromArgb(44, 44, 44)), bitmap.GetPixel(30, 55).ToString());
                // Black border with the grey inner border and highlight inside it.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(10, 40).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(100, 10).ToArgb());
                // (100, 11) is the first row inside the black top edge at y 10, and (11, 40) the
                // first column inside the left edge.
                Assert.True(TestCanvas.Near(bitmap.GetPixel(100, 11), Color.FromArgb(133, 133, 133)));
                Assert.True(TestCanvas.Near(bitmap.GetPixel(11, 40), Color.Gray));
                // The white text is centred in the button.
                Rectangle text = Bounds(bitmap, new Rectangle(12, 12, 176, 56), c => c.R > 200);
                // The button's centre is (10 + 180 / 2, 10 + 60 / 2) = (100, 40); the text's
                // centre must lie within 3 and 4 pixels of it.
                Assert.InRange(text.X + text.Width / 2, 97, 103);
                Assert.InRange(text.Y + text.Height / 2, 36, 44);
            }
        }

        [Fact]
        public void ButtonBarDrawsBackgroundGlassTextAndDashedEdges()
        {
            var canvas = new TestCanvas();
            var bar = new ButtonBar(canvas)
            {
                Position = new Point(0, 20), Size = new Size(200, 60),
                Background = new SolidBrush(Color.Blue), Text = "Main", SecondaryText = "Second"
            };
            canvas.View.Children.Add(bar);

            using (var bitmap = canvas.PaintToBitmap())
            {
                // Light glass at opacity 150 over the blue background.
                Color glass = bitmap.GetPixel(180, 30);
                // The expected colour is white at 150 of 255 over blue: red and green 150, blue
                // 255.
                Assert.True(TestCanvas.Near(glass, Color.FromArgb(150, 150, 255)), glass.ToString());
                // Text and secondary text right of the frame, on their two lines.
                Assert.False(Bounds(bitmap, new Rectangle(40, 24, 150, 22), c => c.R < 60 && c.B < 60).IsEmpty);
                Assert.False(Bounds(bitmap, new Rectangle(40, 52, 150, 26), c => c.R < 60 && c.B < 60).IsEmpty);
                // Dashed grey top and bottom edges.
                AssertDashed(bitmap, 20);
                AssertDashed(bitmap, 80);
            }

            // Setting IsPressed alone changes the next paint.
            bar.IsPressed = true;
            using (var bitmap = canvas.PaintToBitmap())
            {
                // The green gradient: light at the top, dark in the middle, bright green below.
                Assert.True(TestCanvas.Near(bitmap.GetPixel(100, 22), Color.FromArgb(212, 225, 145), 20), bitmap.GetPixel(100, 22).ToString());
                Assert.True(TestCanvas.Near(bitmap.GetPixel(100, 50), Color.FromArgb(40, 111, 3)), bitmap.GetPixel(100, 50).ToString());
                Assert.True(TestCanvas.Near(bitmap.GetPixel(100, 78), Color.FromArgb(119, 201, 25), 20), bitmap.GetPixel(100, 78).ToString());
                // The pressed foregrounds are white and light grey.
                Assert.False(Bounds(bitmap, new Rectangle(40, 40, 150, 12), c => c.R > 200 && c.B > 200).IsEmpty);
            }
        }

        [Fact]
        public void ButtonBarDrawsItsImageWithTheTopLeftColourKeyedOut()
        {
            var image = new Bitmap(16, 16);
            using (var graphics = Graphics.FromImage(image))
            {
                // Magenta fills the top-left pixel, making it the key colour, so only the 8 by 8
                // blue square should show.
                graphics.Clear(Color.Magenta);
                graphics.FillRectangle(Brushes.Blue, 4, 4, 8, 8);
            }
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new ButtonBar(canvas)
            {
                Position = new Point(0, 20), Size = new Size(200, 60), Background = new SolidBrush(Color.White), Image = image
            });

            using (var bitmap = canvas.PaintToBitmap())
            {
                // The frame's centre is 8 + 32 / 2 pixels from the left; the image is 24 pixels.
                Assert.True(TestCanvas.Near(bitmap.GetPixel(24, 50), Color.Blue), bitmap.GetPixel(24, 50).ToString());
                // The 24 by 24 image drawn around (24, 50) spans 12 to 35 by 38 to 61, and no
                // magenta may show there.
                Assert.True(Bounds(bitmap, new Rectangle(12, 38, 24, 24), c => c.R > 200 && c.G < 60 && c.B > 200).IsEmpty);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void NavigationButtonBarDrawsItsRightArrowWhenShown(bool showRightArrow)
        {
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new NavigationButtonBar(canvas)
            {
                Position = new Point(0, 20), Size = new Size(200, 60),
                Background = new SolidBrush(Color.Blue), ShowRightArrow = showRightArrow
            });

            using (var bitmap = canvas.PaintToBitmap())
            {
                // Inside the arrow, which spans x 176 to 188 at 96 dpi.
                Assert.Equal(showRightArrow, TestCanvas.Near(bitmap.GetPixel(179, 50), Color.LightGray, 3));
            }
        }

        [Fact]
        public void TextElementDrawsItsTextCentredInItsForeground()
        {
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new TextElement
            {
                Position = new Point(20, 20), Size = new Size(160, 40), Text = "Hello", Foreground = new SolidBrush(Color.Red)
            });

            using (var bitmap = canvas.PaintToBitmap())
            {
                // The whole bitmap is searched, since nothing else painted is red.
                Rectangle text = Bounds(bitmap, new Rectangle(0, 0, 200, 200), c => c.R > 200 && c.G < 100);
                Assert.False(text.IsEmpty);
                // The element's centre on x is 20 + 160 / 2 = 100, and the text's top must fall
                // inside its rows 20 to 59, at 24 to 40.
                Assert.InRange(text.X + text.Width / 2, 96, 104);
                Assert.InRange(text.Y, 24, 40);
                // The 11 point font is 15 pixels high: its capitals are about 11 pixels tall.
                Assert.InRange(text.Height, 9, 14);
            }
        }

        /// <summary>
        /// The smallest rectangle holding every pixel of the area that matches.
        /// </summary>
        private static Rectangle Bounds(Bitmap bitmap, Rectangle area, System.Func<Color, bool> match)
        {
            // Tests every pixel of the area with match, column by column, and keeps the points
            // that match.
            var points = (from x in Enumerable.Range(area.Left, area.Width)
                          from y in Enumerable.Range(area.Top, area.Height)
                          where match(bitmap.GetPixel(x, y))
                          select new Point(x, y)).ToList();
            // No match gives Rectangle.Empty, which callers check with IsEmpty.
            if (points.Count == 0) return Rectangle.Empty;
            int left = points.Min(p => p.X), top = points.Min(p => p.Y);
            // Width and height add 1 because both extremes are included: matches at x 5 and 7 give
            // a width of 3.
            return new Rectangle(left, top, points.Max(p => p.X) - left + 1, points.Max(p => p.Y) - top + 1);
        }

        private static void AssertDashed(Bitmap bitmap, int y)
        {
            // Counts the gray pixels, within 3 per channel, across the first 200 columns of the
            // row.
            var grey = Enumerable.Range(0, 200).Count(x => TestCanvas.Near(bitmap.GetPixel(x, y), Color.Gray, 3));
            // A dashed edge is neither missing nor solid: 60 to 180 of the 200 pixels, 30 to 90
            // percent, must be grey.
            Assert.InRange(grey, 60, 180);
        }
    }
}

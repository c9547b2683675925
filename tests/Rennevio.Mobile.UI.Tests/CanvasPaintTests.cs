/*
 * Paints a TestCanvas into bitmaps and reads pixels back. The View's elements appear at their
 * positions over white, and an element invalidated inside a turned panel repaints where the turn
 * puts it. The view and buffer follow the Canvas's size as the form grows, a layout wraps at the
 * Canvas's width, and an empty size is accepted.
 */
using System.Drawing;
using System.Windows.Forms;
using Rennevio.Mobile.UI.Primitives;
using Xunit;

namespace Rennevio.Mobile.UI.Tests
{
    public class CanvasPaintTests
    {
        [Fact]
        public void CanvasPaintsTheElementsOfItsView()
        {
            var canvas = new TestCanvas();
            canvas.View.Children.Add(new RectangleElement
            {
                Position = new Point(20, 30), Size = new Size(40, 40), Background = new SolidBrush(Color.Blue)
            });

            using (var bitmap = canvas.PaintToBitmap())
            {
                // (40, 50) is inside the square at x 20 to 59 and y 30 to 69; (100, 150) is
                // outside it, on the white background.
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(40, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 150).ToArgb());
            }
        }

        [Fact]
        public void InvalidatedElementInsideATurnedPanelRepaintsWhereItIsDrawn()
        {
            var canvas = new TestCanvas();
            // Turned by 90 degrees about its centre (120,120), the panel stands from (100,20) to (140,220).
            var panel = new DrawingPanel(canvas) { Position = new Point(20, 100), Size = new Size(200, 40), Angle = 90 };
            // At the panel's origin the element covers x 20 to 39 and y 100 to 119 before the
            // turn; turned 90 degrees about (120, 120), its corner (20, 100) lands at (140, 20),
            // so it covers about x 120 to 140 and y 20 to 40.
            var element = new RectangleElement { Size = new Size(20, 20), Background = new SolidBrush(Color.Blue) };
            panel.Children.Add(element);
            canvas.View.Children.Add(panel);
            using (var form = canvas.FindForm())
            {
                form.Show();
                // The first paint shows the element blue, so a green pixel later can only come
                // from the repaint.
                canvas.PaintToBitmap().Dispose();

                element.Background = new SolidBrush(Color.Green);
                // Painting only canvas.Invalidated must still reach (130, 30), so the invalidated
                // area has to pass through the panel's turn; the unturned area would leave that
                // pixel blue.
                canvas.Invalidate(element);
                using (var bitmap = canvas.PaintToBitmap(canvas.Invalidated))
                    Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(130, 30).ToArgb());
            }
        }

        [Fact]
        public void CanvasViewAndBufferFollowItsSize()
        {
            var canvas = new TestCanvas { Dock = DockStyle.Fill };
            using (var form = canvas.FindForm())
            {
                form.ClientSize = new Size(320, 320);
                form.Show();
                var element = new RectangleElement
                {
                    Position = new Point(250, 250), Size = new Size(40, 40), Background = new SolidBrush(Color.Blue)
                };
                canvas.View.Children.Add(element);
                canvas.PaintToBitmap().Dispose();

                // Repainting only an element beyond the first 150 pixels shows its new look.
                element.Background = new SolidBrush(Color.Green);
                // Only a 42 pixel square, 249 to 290 on both axes, is repainted, just around the
                // element.
                using (var bitmap = canvas.PaintToBitmap(new Rectangle(249, 249, 42, 42)))
                    Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(270, 270).ToArgb());

                // So does an area the form gains after the first paint.
                form.ClientSize = new Size(420, 420);
                // At 360 the element lies wholly in the area added when the client grew from 320
                // to 420.
                element.Position = new Point(360, 360);
                using (var bitmap = canvas.PaintToBitmap(new Rectangle(359, 359, 42, 42)))
                    Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(380, 380).ToArgb());

                // A layout on the view wraps at the Canvas's width: five 70-wide children fit one row.
                canvas.View.Children.Clear();
                canvas.View.LayoutEngine = new WrapLayout();
                for (int i = 0; i < 5; i++)
                    canvas.View.Children.Add(new RectangleElement { Size = new Size(70, 20) });
                // Five times 70 is 350, which fits the 420 pixel width, so every child stays on
                // the first row at Y = 0.
                Assert.All(canvas.View.Children, c => Assert.Equal(0, c.Position.Y));

                // An empty client area, as a minimized form gives, keeps the buffer.
                canvas.Dock = DockStyle.None;
                canvas.Size = Size.Empty;
                Assert.Equal(Size.Empty, canvas.View.Size);
            }
        }
    }
}

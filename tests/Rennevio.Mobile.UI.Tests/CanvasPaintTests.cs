using System.Drawing;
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
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(40, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 150).ToArgb());
            }
        }
    }
}

/*
 * Checks that layout engines place a panel's children and report the space they used, that
 * animated layouts reach their targets as the test canvas is pumped, and that a list control keeps
 * one element per item. Each test adds a panel or list to a TestCanvas view and reads child
 * positions back, without calling layout itself.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using Rennevio.Mobile.UI.Controls;
using Rennevio.Mobile.UI.Easings;
using Rennevio.Mobile.UI.Primitives;
using Rennevio.Mobile.UI.Templating;
using Xunit;

namespace Rennevio.Mobile.UI.Tests
{
    /// <summary>
    /// Stack, wrap and radial layouts, animated moves, and item lists.
    /// </summary>
    public class LayoutTests
    {
        private static DrawingPanel Panel(Canvas canvas, LayoutEngine layout, params Size[] sizes)
        {
            // The panel joins the canvas view before any child is added, and the tests read
            // positions right after adding children.
            var panel = new DrawingPanel(canvas) { LayoutEngine = layout };
            canvas.View.Children.Add(panel);
            foreach (var size in sizes)
                panel.Children.Add(new RectangleElement { Size = size });
            return panel;
        }

        private static Point[] Positions(DrawingContainer container)
        {
            return container.Children.Select(c => c.Position).ToArray();
        }

        [Fact]
        public void StackLayoutStacksChildrenTopToBottom()
        {
            var layout = new StackLayout();
            var panel = Panel(new TestCanvas(), layout, new Size(30, 20), new Size(50, 30), new Size(10, 10));

            // Each y is the sum of the heights above it: 0, 20, then 20 + 30 = 50. The measured
            // size is the widest child (50) by the total height (60), whatever size is passed in.
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 20), new Point(0, 50) }, Positions(panel));
            Assert.Equal(new Size(50, 60), layout.MeasureChildren(panel.Children, new Size(5, 5)));
        }

        [Fact]
        public void WrapLayoutPlacesRowsInsideMarginAndPadding()
        {
            var layout = new WrapLayout { Margin = new Padding(5), Padding = new Padding(2) };
            var panel = Panel(new TestCanvas(), layout, new Size(30, 20), new Size(30, 20), new Size(30, 20), new Size(30, 10));
            panel.Size = new Size(100, 100);

            // Each child takes its size plus 4; a third child would pass 100 - 5, so it wraps.
            Assert.Equal(new[] { new Point(7, 7), new Point(41, 7), new Point(7, 31), new Point(41, 31) }, Positions(panel));
            // The width is 41 + 30 + 2 + 5 = 78 and the height is 31 + 20 + 2 + 5 = 58, so the
            // trailing padding and margin are counted once.
            Assert.Equal(new Size(78, 58), layout.LayoutChildren(panel.Children, panel.Size));

            // After the first child is moved by hand, MeasureChildren still returns the same size
            // but leaves that child where it was, unlike LayoutChildren.
            panel.Children[0].Position = new Point(-1, -1);
            Assert.Equal(new Size(78, 58), layout.MeasureChildren(panel.Children, panel.Size));
            Assert.Equal(new Point(-1, -1), panel.Children[0].Position);
        }

        [Fact]
        public void RadialLayoutSpreadsChildrenAroundTheCentre()
        {
            var panel = Panel(new TestCanvas(), new RadialLayout(), new Size(20, 20), new Size(20, 20), new Size(20, 20), new Size(20, 20));
            panel.Size = new Size(200, 200);

            // Each centre is 90 from (100, 100), at quarter turns in order from the right. Because
            // y grows downward, the second child sits below the centre.
            var expected = new[] { new Point(190, 100), new Point(100, 190), new Point(10, 100), new Point(100, 10) };
            for (int i = 0; i < 4; i++)
            {
                // Each axis may fall up to one pixel short of the exact point.
                Assert.InRange(panel.Children[i].Center.X, expected[i].X - 1, expected[i].X);
                Assert.InRange(panel.Children[i].Center.Y, expected[i].Y - 1, expected[i].Y);
            }
        }

        [Theory]
        [InlineData(typeof(StackLayout))]
        [InlineData(typeof(WrapLayout))]
        public void AnimatedLayoutMovesChildrenThroughTheAnimationManager(Type type)
        {
            var layout = (LayoutEngine)Activator.CreateInstance(type);
            layout.AnimateMovements = true;
            layout.AnimationEasing = new CubicEasing();
            // In a panel of no width, WrapLayout puts each child on a row of its own, as a stack.
            var panel = Panel(new TestCanvas(), layout, new Size(30, 20), new Size(30, 20));

            // The second child starts at the origin because its move is animated. It reaches (0,
            // 20) only as the canvas is pumped.
            Assert.Equal(new Point(0, 0), panel.Children[1].Position);
            TestCanvas.PumpUntil(() => panel.Children[1].Position == new Point(0, 20));
            Assert.Equal(new Point(0, 20), panel.Children[1].Position);
        }

        /// <summary>
        /// Turns an integer item into an ellipse 10 wide and as tall as the item. Any item that is
        /// not a boxed int makes the cast throw.
        /// </summary>
        private class EllipseTemplate : IDataTemplate
        {
            public DrawingElement ApplyTemplate(object dataItem, Dpi dpi)
            {
                return new EllipseElement { Size = new Size(10, (int)dataItem) };
            }
        }

        [Fact]
        public void ListControlShowsOneElementPerItemAndFollowsItsItems()
        {
            var canvas = new TestCanvas();
            var list = new ListControl(canvas);
            canvas.View.Children.Add(list);
            IList items = list.Items;
            items.Add("one");
            items.Add("two");
            items.Add("three");

            Assert.Equal(new[] { "one", "two", "three" }, list.Children.Cast<TextElement>().Select(t => t.Text));
            // Without an item template, each string becomes a text element, and the elements are
            // stacked 30 apart.
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 30), new Point(0, 60) }, Positions(list));

            items.RemoveAt(1);
            Assert.Equal(new[] { "one", "three" }, list.Children.Cast<TextElement>().Select(t => t.Text));
            // Removing the middle item moves "three" up into the freed slot.
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 30) }, Positions(list));

            items[1] = "four";
            Assert.Equal(new[] { "one", "four" }, list.Children.Cast<TextElement>().Select(t => t.Text));
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 30) }, Positions(list));

            items.Clear();
            Assert.Empty(list.Children);

            list.ItemTemplate = new EllipseTemplate();
            list.Items = new ObservableList(new object[] { 15, 25 });
            Assert.All(list.Children, c => Assert.IsType<EllipseElement>(c));
            // The second ellipse starts at 15, the height of the first ellipse.
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 15) }, Positions(list));

            // The replaced list no longer reaches the control.
            items.Add("stale");
            Assert.Equal(2, list.Children.Count);
        }
    }
}

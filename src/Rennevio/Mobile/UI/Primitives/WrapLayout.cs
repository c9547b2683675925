using System.Collections.Generic;
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    public class WrapLayout : LayoutEngine
    {
        public Padding Margin { get; set; }

        public Padding Padding { get; set; }

        /// <summary>
        /// Places children left to right and starts a new row when the next child would pass the
        /// right margin, after subtracting the right margin from the available width.
        /// </summary>
        public override Size LayoutChildren(IList<DrawingElement> children, Size availableSize)
        {
            return ArrangeChildren(children, availableSize, true);
        }

        /// <summary>
        /// The size that LayoutChildren's rows take, without moving any child.
        /// </summary>
        public override Size MeasureChildren(IList<DrawingElement> children, Size availableSize)
        {
            return ArrangeChildren(children, availableSize, false);
        }

        private Size ArrangeChildren(IList<DrawingElement> children, Size availableSize, bool moveChildren)
        {
            int x = this.Margin.Left;
            int y = this.Margin.Top;
            int maxHeight = 0;
            int maxWidth = 0;

            foreach (DrawingElement e in children)
            {
                // Determine whether we need to wrap
                if (x > this.Margin.Left && 
                    x + e.Size.Width + this.Padding.Width > availableSize.Width - Margin.Right)
                {
                    x = this.Margin.Left;
                    // The row height already includes Padding.Height, so rows are spaced by the
                    // tallest child plus the vertical padding once.
                    y += maxHeight;
                    maxHeight = 0;
                }

                if (moveChildren)
                    PositionChild(e, new Point(x + this.Padding.Left, y + this.Padding.Top), e.Size);
                x += e.Size.Width + this.Padding.Width;
                if (e.Size.Height + this.Padding.Height > maxHeight) maxHeight = e.Size.Height + this.Padding.Height;
                if (x > maxWidth) maxWidth = x;
            }
            
            return new Size(maxWidth + Margin.Right, y + maxHeight + Margin.Bottom);
        }
    }
}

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
                    // The row height already includes Padding.Height from line 92, so rows are
                    // spaced by the tallest child plus twice the vertical padding.
                    y += maxHeight + this.Padding.Height;
                    maxHeight = 0;
                }

                e.Position = new Point(x + this.Padding.Left, y + this.Padding.Top);
                x += e.Size.Width + this.Padding.Width;
                if (e.Size.Height + this.Padding.Height > maxHeight) maxHeight = e.Size.Height + this.Padding.Height;
                if (x + e.Size.Width + this.Padding.Width > maxWidth) maxWidth = x + e.Size.Width + this.Padding.Width;
            }
            
            return new Size(maxWidth + Margin.Right, y + this.Padding.Bottom + Margin.Bottom);
        }
    }
}

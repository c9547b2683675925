/*
 * Stacks children top to bottom at x = 0, each at its own size; the reported size is the widest
 * child by the sum of heights, and the available size is unused.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    public class StackLayout : LayoutEngine
    {
        public override Size MeasureChildren(IList<DrawingElement> children, Size availableSize)
        {
            var stackSize = new Size();

            foreach (var child in children)
            {
                stackSize.Width = System.Math.Max(stackSize.Width, child.Size.Width);
                stackSize.Height +=  child.Size.Height; 
            }

            return stackSize;
        }

        public override Size LayoutChildren(IList<DrawingElement> children, Size availableSize)
        {
           var stackSize = new Size();

            foreach (var child in children)
            {
                // Heights 30, 20 and 40 place children at y = 0, 30 and 50, and give a total
                // height of 90.
                PositionChild(child, new Point(0, stackSize.Height), child.Size);
                stackSize.Width = System.Math.Max(stackSize.Width, child.Size.Width);
                stackSize.Height +=  child.Size.Height; 
            }
            return stackSize;
        }
    }
}

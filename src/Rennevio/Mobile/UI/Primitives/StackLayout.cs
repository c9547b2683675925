using System.Collections.Generic;
using System.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    /// <summary>
    /// Stacks children from top to bottom at x = 0. The size is the widest child wide and the
    /// summed heights tall; availableSize is ignored. Heights 20 and 30 give height 50.
    /// </summary>
    public class StackLayout : LayoutEngine
    {
        public override Size MeasureChildren(IList<DrawingElement> children, Size availableSize)
        {
            var availableSizeMutated = new Size();

            foreach (var child in children)
            {
                availableSizeMutated.Width = System.Math.Max(availableSizeMutated.Width, child.Size.Width);
                availableSizeMutated.Height +=  child.Size.Height; 
            }

            return availableSizeMutated;
        }

        public override Size LayoutChildren(IList<DrawingElement> children, Size availableSize)
        {
           var availableSizeMutated = new Size();

            foreach (var child in children)
            {
                // The running height before adding this child is its top. With animated moves the
                // child reaches that place later.
                PositionChild(child, new Point(0, availableSizeMutated.Height), child.Size);
                availableSizeMutated.Width = System.Math.Max(availableSizeMutated.Width, child.Size.Width);
                availableSizeMutated.Height +=  child.Size.Height; 
            }
            return availableSizeMutated;
        }
    }
}

/*
 * Sequential struct naming one GradientFill rectangle by two indexes into the vertex array: its
 * upper-left and lower-right corners.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Drawing
{
    [StructLayout(LayoutKind.Sequential)]
    public struct GRADIENT_RECT
    {
        public uint UpperLeft;
        public uint LowerRight;

        public GRADIENT_RECT(uint ul, uint lr)
        {
            this.UpperLeft = ul;
            this.LowerRight = lr;
        }
    }
}

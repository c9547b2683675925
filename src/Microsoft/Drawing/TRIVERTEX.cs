/*
 * Sequential struct for one GradientFill vertex: a position plus 16-bit color channels, built from
 * 8-bit values or from a Color.
 */
using System.Runtime.InteropServices;
using System.Drawing;

namespace Microsoft.Drawing
{
    [StructLayout(LayoutKind.Sequential)]
    public struct TRIVERTEX
    {
        public int x;
        public int y;
        public ushort Red;
        public ushort Green;
        public ushort Blue;
        public ushort Alpha;

        public TRIVERTEX(int x, int y, Color color) :
            this(x, y, color.R, color.G, color.B, color.A)
        {
        }

        public TRIVERTEX(int x, int y, ushort red, ushort green, ushort blue, ushort alpha)
        {
            this.x = x;
            this.y = y;
            // GradientFill reads 16-bit channels, so shifting left by 8 moves an 8-bit value into
            // the high byte. For example, 255 becomes 0xFF00 and 128 becomes 0x8000.
            this.Red = (ushort)(red << 8);
            this.Green = (ushort)(green << 8);
            this.Blue = (ushort)(blue << 8);
            this.Alpha = (ushort)(alpha << 8);
        }
    }
}

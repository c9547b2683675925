/*
 * Declares the Windows CE GradientFill export from coredll.dll, with the mode constants for
 * horizontal and vertical rectangle fills.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Drawing
{
    public sealed class Win32Helper
    {
       [DllImport("coredll.dll", CharSet = CharSet.None, ExactSpelling = false, SetLastError = true)]
       public static extern bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex, GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);

       /// <summary>
       /// Values for dwMode: H shades rectangles left to right, V shades them top to bottom.
       /// </summary>
       public const int GRADIENT_FILL_RECT_H = 0x00000000;
       public const int GRADIENT_FILL_RECT_V = 0x00000001;
    }
}

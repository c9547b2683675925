/*
 * Fills a rectangle with a two-color gradient by passing a native gradient call its top-left and
 * bottom-right corners, each with a color, plus one rectangle mesh joining them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Microsoft.Drawing
{
    public sealed class GradientFill
    {
        public static bool Fill(Graphics gr, Rectangle rc, Color startColor, Color endColor, FillDirection fillDir)
        {
            
            TRIVERTEX[] tva = new TRIVERTEX[2];
            tva[0] = new TRIVERTEX(rc.X, rc.Y, startColor);
            tva[1] = new TRIVERTEX(rc.Right, rc.Bottom, endColor);
            GRADIENT_RECT[] gra = new GRADIENT_RECT[] {new GRADIENT_RECT(0, 1)};

            // While the device context is held, the Graphics can't be drawn on, so it is released
            // right after the call.
            IntPtr hdc = gr.GetHdc();
            bool success = Win32Helper.GradientFill(
                hdc,
                tva, (uint)tva.Length,
                gra, (uint)gra.Length,
                (uint)fillDir);
            Debug.Assert(success, string.Format("GradientFill failed: {0}",
                                           Marshal.GetLastWin32Error()));
            gr.ReleaseHdc(hdc);
            
            return success;
        }
    }
}

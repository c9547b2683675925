/*
 * Builds a 320 by 320 window whose only control is a white Canvas filling it, then places a
 * gradient bar, an ellipse, a turned star, a text label, a glass button and a navigation button
 * bar on the Canvas's View before running the message loop. Every element is added to
 * View.Children before Application.Run, so the first paint already holds all six.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rennevio.Mobile.UI;
using Rennevio.Mobile.UI.Controls;
using Rennevio.Mobile.UI.Primitives;

namespace Rennevio.Mobile.UI.Example
{
    /// <summary>
    /// Opens a Form holding a Canvas with a few elements and controls on its View.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that runs its message
        /// loop.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var form = new Form { Text = "Rennevio.Mobile.UI", ClientSize = new Size(320, 320) };
            var canvas = new Canvas { Dock = DockStyle.Fill, BackColor = Color.White };
            form.Controls.Add(canvas);

            canvas.View.Children.Add(new GradientRectangleElement
            {
                Position = new Point(10, 10), Size = new Size(300, 40),
                StartColor = Color.Navy, EndColor = Color.LightSkyBlue
            });
            canvas.View.Children.Add(new EllipseElement
            {
                Position = new Point(10, 60), Size = new Size(90, 60), Background = new SolidBrush(Color.Orange)
            });
            canvas.View.Children.Add(new Star
            {
                Position = new Point(115, 55), Size = new Size(70, 70), Background = new SolidBrush(Color.Gold), Angle = 15
            });
            canvas.View.Children.Add(new TextElement { Position = new Point(200, 75), Size = new Size(110, 30), Text = "Hello" });
            canvas.View.Children.Add(new GlassButton { Position = new Point(10, 140), Size = new Size(300, 50), Text = "Glass" });
            // Unlike the other elements, the button bar takes the Canvas in its constructor.
            canvas.View.Children.Add(new NavigationButtonBar(canvas)
            {
                Position = new Point(10, 210), Size = new Size(300, 60),
                Text = "Button bar", SecondaryText = "Tap me", Background = new SolidBrush(Color.WhiteSmoke)
            });

            // Blocks until the form is closed.
            Application.Run(form);
        }
    }
}

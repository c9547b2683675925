/*
 * Draws a tappable bar-shaped button that has a framed icon, a main text line and a secondary text
 * line. It renders as a solid or glassy background, then children, then a DPI-scaled frame image,
 * the optional image, dashed top and bottom rules and the two texts. Corner points are mapped
 * through the GraphicsContext transforms, and text uses rotated fonts when the element is rotated.
 * Mouse down sets IsPressed, which repaints in the green selection style. Mouse up runs the
 * Command, raises Click and then clears IsPressed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Drawing;
using Rennevio.Mobile.UI.Commanding;
using Rennevio.Mobile.UI.Primitives;
using Rennevio.Mobile.UI.Properties;
using Rennevio.Mobile.UI.Transforms;

namespace Rennevio.Mobile.UI.Controls
{
    public class ButtonBar : DrawingPanel
    {
        public ButtonBar(IDrawingHost host) : base(host)
        {
            ComposeElements();

            // Setup defaults
            this.Font = DefaultFont;
            // The defaults are the shared static instances declared at the end of the class, so
            // every bar left on its defaults uses the same Font and Brush objects; disposing one
            // affects all of them.
            this.SecondaryFont = DefaultSecondaryFont;
            this.Foreground = DefaultForeground;
            this.SecondaryForeground = DefaultSecondaryForeground;
            this.PressedForeground = DefaultPressedForeground;
            this.SecondaryPressedForeground = DefaultSecondaryPressedForeground;
        }

        private void ComposeElements()
        {
        }

        protected override void LayoutChildren()
        {
            base.LayoutChildren();
            ComposeElements();
        }

        #region Fields / Static fields

        private bool _isPressed;

        #endregion

        /// <summary>
        /// The pressed look blends from the top colour into the middle colour and from the middle
        /// colour into the bottom colour, with the middle colour also used as the solid fill and
        /// the outline.
        /// </summary>
        private static readonly Color SelectionGradientTop = Color.FromArgb(212, 225, 145);
        private static readonly Color SelectionGradientMiddle = Color.FromArgb(40, 111, 3);
        private static readonly Color SelectionGradientBottom = Color.FromArgb(119, 201, 25);
        private static readonly Brush SelectionBrush = new SolidBrush(SelectionGradientMiddle);

        #region Public Properties

        public string Text { get; set; }

        public string SecondaryText { get; set; }

        public Font Font { get; set; }

        public Brush Foreground { get; set; }

        public Font SecondaryFont { get; set; }

        public Brush SecondaryForeground { get; set; }

        public Brush PressedForeground { get; set; }

        public Brush SecondaryPressedForeground { get; set; }

        public Image Image { get; set; }

        public ICommand Command { get; set; }

        /// <summary>
        /// Setting the value asks the host to repaint this element, so the pressed or unpressed
        /// look shows on the next render.
        /// </summary>
        public bool IsPressed
        {
            get { return _isPressed; }
            set { this._isPressed = value;
                  this.Host.Invalidate(this); }
        }

        #endregion

        #region Public Methods

        protected override void OnRender(GraphicsContext context)
        {
            // The local corners run clockwise from top-left: 0 top-left, 1 top-right, 2
            // bottom-right, 3 bottom-left. Later code indexes them by these positions.
            Point[] points = new[]
                                 {
                                     new Point(0, 0),
                                     new Point(Size.Width, 0),
                                     new Point(Size.Width, Size.Height),
                                     new Point(0, Size.Height)
                                 };
            Point[] transformedPoints = context.TransformedPoints(points);

            // The frame margin is 8 by 16 units at 96 DPI and scales with the device DPI; at 192
            // DPI it becomes 16 by 32 pixels.
            Size frameSize = new Size((int)(8 * context.Graphics.DpiX / 96), (int)(16 * context.Graphics.DpiY / 96));

            if (IsPressed)
            {
                // The rectangle spans from transformed corner 0 to transformed corner 2, so its
                // width and height come only from those two corners.
                Rectangle fillRectangle = new Rectangle(
                    transformedPoints[0].X,
                    transformedPoints[0].Y,
                    transformedPoints[2].X - transformedPoints[0].X,
                    transformedPoints[2].Y - transformedPoints[0].Y);

                context.Graphics.FillRectangle(SelectionBrush, fillRectangle);

                // Draw gradients over the top
                Rectangle topGradientRectangle = new Rectangle(
                    transformedPoints[0].X,
                    transformedPoints[0].Y,
                    transformedPoints[2].X - transformedPoints[0].X,
                    (int)((transformedPoints[2].Y - transformedPoints[0].Y) / 8.0f * 3.0f));

                // The top band covers the first 3/8 of the height and the bottom band starts at
                // 5/8, so the middle quarter keeps the solid fill. With a height of 80, the top
                // band is 0–30, the bottom band is 50–80 and 30–50 stays solid.
                Rectangle bottomGradientRectangle = new Rectangle(
                    transformedPoints[0].X,
                    transformedPoints[0].Y + (int)((transformedPoints[2].Y - transformedPoints[0].Y) / 8.0f * 5.0f),
                    transformedPoints[2].X - transformedPoints[0].X,
                    (int)((transformedPoints[2].Y - transformedPoints[0].Y) / 8.0f * 3.0f));

                context.Graphics.FillGradientRectangle(topGradientRectangle, SelectionGradientTop, SelectionGradientMiddle,
                                                       FillDirection.TopToBottom);
                context.Graphics.FillGradientRectangle(bottomGradientRectangle, SelectionGradientMiddle, SelectionGradientBottom,
                                                       FillDirection.TopToBottom);

                using (Pen selectionPen = new Pen(SelectionGradientMiddle))
                    context.Graphics.DrawRectangle(selectionPen, fillRectangle);
            }
            else
            {
                // A transparent SolidBrush background is not filled at all, so whatever lies
                // beneath shows through the glass layer.
                if (this.Background is SolidBrush && (Background as SolidBrush).Color == Color.Transparent)
                {

                }
                else
                {
                    context.Graphics.FillPolygon(Background, transformedPoints);
                }

                // The unpressed state draws the glass effect over the polygon.
                GlassButton.DrawGlass(context, transformedPoints, 150, GlassTheme.LightGlass);
            }

            // Children render after the background but before the frame, image, rules and text, so
            // those are drawn on top of any children.
            base.OnRender(context);

            // The frame resource is scaled by DPI/192, so it is drawn at half its pixel size on a
            // 96 DPI screen. For example, a 64-pixel-wide frame becomes 32 pixels.
            Size frameImageSize = new Size((int)(Resources.ButtonFrame.Width * context.Graphics.DpiX / 192),
                                           (int)(Resources.ButtonFrame.Height * context.Graphics.DpiY / 192));

            // The frame centre sits one frame margin in from the left edge plus half the frame
            // width, at mid-height in local coordinates. It is transformed so the frame follows
            // any move or rotation.
            Point[] framePoints = new[]
            {
                new Point(frameSize.Width + frameImageSize.Width / 2, Size.Height / 2)
            };
            Point[] frameCenter = context.TransformedPoints(framePoints);

            context.Graphics.DrawImage(Resources.ButtonFrame,
                                       new Rectangle(frameCenter[0].X - frameImageSize.Width / 2,
                                                     frameCenter[0].Y - frameImageSize.Height / 2,
                                                     frameImageSize.Width,
                                                     frameImageSize.Height),
                                       new Rectangle(0, 0, Resources.ButtonFrame.Width, Resources.ButtonFrame.Height),
                                       GraphicsUnit.Pixel);

            if (Image != null)
            {
                // The image is sized at three quarters of the scaled frame and centred on the same
                // point. Both dimensions scale by DpiX.
                Size imageSize = new Size(
                    (int)(Resources.ButtonFrame.Width * 0.75 * context.Graphics.DpiX / 192.0),
                    (int)(Resources.ButtonFrame.Height * 0.75 * context.Graphics.DpiX / 192.0));
                context.Graphics.DrawImageTransparent(Image,
                                                      new Rectangle(frameCenter[0].X - imageSize.Width / 2,
                                                                    frameCenter[0].Y - imageSize.Height / 2,
                                                                    imageSize.Width,
                                                                    imageSize.Height));
            }

            using (Pen dashPen = new Pen(Color.Gray))
            {
                dashPen.DashStyle = DashStyle.Dash;

                // The dashed rules run along the top edge (corner 0 to 1) and the bottom edge
                // (corner 3 to 2).
                context.Graphics.DrawLine(dashPen, transformedPoints[0].X, transformedPoints[0].Y, transformedPoints[1].X,
                                          transformedPoints[1].Y);
                context.Graphics.DrawLine(dashPen, transformedPoints[3].X, transformedPoints[3].Y, transformedPoints[2].X,
                                          transformedPoints[2].Y);
            }

            // Get any rotate transform of this element and render text with it
            RotateTransform rotateTransform = this.Transforms.OfType<RotateTransform>().FirstOrDefault(t => !(t.Angle == 0));

            if (rotateTransform != null || Angle != 0)
            {
                // The font angle is the element's Angle when there is no rotate transform.
                // Otherwise it is 360 minus the transform's angle; a transform of 90 gives a
                // 270-degree font.
                using (Font font = DrawingSupport.CreateRotatedFont(context.Graphics, Font.Name, Font.Size, (int)(rotateTransform == null ? Angle : (360 - rotateTransform.Angle))))
                using (Font secondaryFont = DrawingSupport.CreateRotatedFont(context.Graphics, SecondaryFont.Name, SecondaryFont.Size, (int)(rotateTransform == null ? Angle : (360 - rotateTransform.Angle))))
                {
                    // The text anchors are set in local coordinates, left of them two frame
                    // margins plus the frame width. The main line is at 12.5% of the height and
                    // the secondary line at 55%. They are then transformed so the text follows the
                    // rotation.
                    points = new[]
                         {
                             new Point(points[0].X + frameSize.Width * 2 + frameImageSize.Width, points[0].Y + (int)(Size.Height * 0.125f)),
                             new Point(points[0].X + frameSize.Width * 2 + frameImageSize.Width, points[0].Y + (int)(Size.Height * 0.55f))
                         };
                    Point[] transformedTextPoints = context.TransformedPoints(points);

                    context.Graphics.DrawString(Text, font, IsPressed ? PressedForeground : Foreground, transformedTextPoints[0].X, transformedTextPoints[0].Y, new StringFormat(StringFormatFlags.NoClip));
                    context.Graphics.DrawString(SecondaryText, secondaryFont, IsPressed ? SecondaryPressedForeground : SecondaryForeground, transformedTextPoints[1].X, transformedTextPoints[1].Y, new StringFormat(StringFormatFlags.NoClip));
                }
            }
            else
            {
                // Without rotation, the text offsets are added after the transform, directly in
                // device pixels. The secondary line takes its Y from transformed corner 1, the
                // top-right.
                using (Font font = DrawingSupport.CreateRotatedFont(context.Graphics, Font.Name, Font.Size, 0))
                using (Font secondaryFont = 
                        DrawingSupport.CreateRotatedFont(context.Graphics, SecondaryFont.Name, SecondaryFont.Size, 0))
                {
                    context.Graphics.DrawString(Text, font, IsPressed ? PressedForeground : Foreground,
                                                transformedPoints[0].X + frameSize.Width * 2 + frameImageSize.Width, transformedPoints[0].Y + Size.Height * 0.125f);
                    context.Graphics.DrawString(SecondaryText, secondaryFont,
                                                IsPressed ? SecondaryPressedForeground : SecondaryForeground,
                                                transformedPoints[0].X + frameSize.Width * 2 + frameImageSize.Width,
                                                transformedPoints[1].Y + Size.Height * 0.55f);
                }
            }
        }

        /// <summary>
        /// These are the same untransformed local corners that OnRender builds, in the same order.
        /// </summary>
        protected virtual Point[] GeneratePoints()
        {
            return new[]
                       {
                           new Point(0, 0), 
                           new Point(Size.Width, 0),
                           new Point(Size.Width, Size.Height), 
                           new Point(0, Size.Height)
                       };
        }

        public override bool HitTest(Point hitPoint, GraphicsContext context)
        {
            // The hit point is tested against the local, untransformed corners; the context's
            // transforms are not applied here.
            return DrawingSupport.PolygonContains(GeneratePoints(), hitPoint);
        }

        protected internal override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            IsPressed = true;
        }

        /// <summary>
        /// The Command and Click run while IsPressed is still true, and only then is the pressed
        /// look cleared. Click is raised on every mouse up that reaches this element, wherever the
        /// pointer ends.
        /// </summary>
        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            OnClick();
            IsPressed = false;
        }

        #region Events

        public event EventHandler Click;

        protected virtual void OnClick()
        {
            // The Command executes before Click subscribers are notified.
            if (Command != null) Command.Execute();
            if (Click != null) Click(this, EventArgs.Empty);
        }

        #endregion

        #region Tag Property

        public object Tag { get; set; }

        #endregion

        #endregion

        public static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular);
        public static readonly Font DefaultSecondaryFont = new Font(FontFamily.GenericSerif, 8, FontStyle.Regular);
        public static readonly Brush DefaultForeground = new SolidBrush(Color.Black);
        public static readonly Brush DefaultSecondaryForeground = new SolidBrush(Color.FromArgb(40, 40, 40));
        public static readonly Brush DefaultPressedForeground = new SolidBrush(Color.White);
        public static readonly Brush DefaultSecondaryPressedForeground = new SolidBrush(Color.LightGray);
    }
}

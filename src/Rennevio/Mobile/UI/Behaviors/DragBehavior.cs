using System;
using System.Windows.Forms;
using System.Drawing;
using Rennevio.Mobile.UI.Animations;
using Rennevio.Mobile.UI.Easings;

namespace Rennevio.Mobile.UI.Behaviors
{
    /// <summary>
    /// Drag behaviour
    /// </summary>
    public class DragBehavior : Behavior<DrawingElement>
    {
        /// <summary>
        /// Currently selected element
        /// </summary>
        private DrawingElement _selectedElement;

        /// <summary>
        /// Offset of cursor and element
        /// </summary>
        private Point _dragOffset;

        /// <summary>
        /// Mouse down state
        /// </summary>
        private bool _isMouseDown;

        /// <summary>
        /// Last move position
        /// </summary>
        private Point _lastMove;

        /// <summary>
        /// Second-last move position
        /// </summary>
        private Point _secondLastMove;

        /// <summary>
        /// Last move update tick time, used in slide calculation
        /// </summary>
        private long _lastMoveTick;

        /// <summary>
        /// Second-last move update tick time, used in slide calculation
        /// </summary>
        private long _secondLastMoveTick;

        public DragBehavior()
        {
            this.DragAxis = ScrollBars.Both;
            this.AllowSlide = true;
        }

        public ScrollBars DragAxis { get; set; }

        public bool AllowSlide { get; set; }

        /// <summary>
        /// Attach behaviour to drawing element
        /// </summary>
        /// <param name="target"></param>
        protected override void OnAttached(DrawingElement target)
        {
            base.OnAttached(target);

            target.MouseDown += target_MouseDown;
            target.MouseUp += target_MouseUp;
            target.MouseMove += target_MouseMove;
        }

        /// <summary>
        /// Detach behaviour from drawing element
        /// </summary>
        /// <param name="target"></param>
        protected override void OnDettached(DrawingElement target)
        {
            base.OnDettached(target);

            // Each handler is unsubscribed from the same target it was attached to, so events stop
            // reaching this behaviour.
            target.MouseDown -= target_MouseDown;
            target.MouseUp -= target_MouseUp;
            target.MouseMove -= target_MouseMove;
        }

        /// <summary>
        /// Mouse down event processor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void target_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button == MouseButtons.Left)
            {
                _selectedElement = sender as DrawingElement;
                if (_selectedElement != null)
                    _dragOffset = new Point(e.X - _selectedElement.Position.X, e.Y - _selectedElement.Position.Y);

                _isMouseDown = true;
            }
        }

        /// <summary>
        /// Mouse move event processor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void target_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are only handled for the element that received the mouse down, while the
            // button is held.
            if (_selectedElement == sender && _isMouseDown == true)
            {
                // The old bounds are invalidated before the move and the new bounds after it, so
                // both areas repaint.
                _selectedElement.Host.Invalidate(_selectedElement);

                // The advance is the movement needed to keep the grab offset, in host coordinates.
                Point advance = new Point(e.X - _dragOffset.X - _selectedElement.Position.X, e.Y - _dragOffset.Y - _selectedElement.Position.Y);

                // Axes not allowed by DragAxis are held at their current value.
                _selectedElement.Position = new Point(_selectedElement.Position.X + (this.DragAxis == ScrollBars.Both || this.DragAxis == ScrollBars.Horizontal ? advance.X : 0),
                                                      _selectedElement.Position.Y + (this.DragAxis == ScrollBars.Both || this.DragAxis == ScrollBars.Vertical ? advance.Y : 0));

                _selectedElement.Host.Invalidate(_selectedElement);

                int currentTick = Environment.TickCount;
                Point currentMove = new Point(e.X, e.Y);

                // Samples are recorded only when both tick and position change. This keeps the two
                // samples used for slide speed distinct and avoids a zero time difference.
                if (currentTick != _lastMoveTick && currentMove != _lastMove)
                {
                    _secondLastMove = _lastMove;
                    _secondLastMoveTick = _lastMoveTick;
                    _lastMoveTick = currentTick;
                    _lastMove = currentMove;
                }
            }
        }

        /// <summary>
        /// Mouse up event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void target_MouseUp(object sender, MouseEventArgs e)
        {
            if (_selectedElement != null && _isMouseDown == true)
            {
                // Release time replaces the last-move tick, so the slide speed covers the time
                // from the second-last move up to the release.
                _lastMoveTick = Environment.TickCount;

                // A slide needs a second-last sample within the last second. A zero tick means no
                // sample was recorded.
                if (this.AllowSlide == true && (_lastMoveTick - _secondLastMoveTick < 1000) && _lastMoveTick != 0 && _secondLastMoveTick != 0)
                {
                    float timeDiff = _lastMoveTick - _secondLastMoveTick;
                    float distance = DrawingSupport.DistanceBetweenPoints(_secondLastMove, _lastMove);

                    if (timeDiff > 0 && distance > 0)
                    {
                        // Speed in pixel/ms
                        float speed = distance / timeDiff;
                        // The slide continues in the direction between the last two samples.
                        float angle = DrawingSupport.AngleBetweenPoints(_secondLastMove, _lastMove);
                        PointAnimation slideAnimation = new PointAnimation(sender, @"Position", new TimeSpan(0, 0, 0, 0, 1000));

                        // Travel distance grows with the square of speed: at 0.5 px/ms the element
                        // slides 1000 * 0.25 = 250 pixels. Axes not allowed by DragAxis are held,
                        // as in the move.
                        slideAnimation.FinalValue = new Point(
                                (int)(_selectedElement.Position.X + (this.DragAxis == ScrollBars.Both || this.DragAxis == ScrollBars.Horizontal ? Math.Cos(DrawingSupport.DegToRad(angle)) * 1000.0 * speed * speed : 0)),
                                (int)(_selectedElement.Position.Y + (this.DragAxis == ScrollBars.Both || this.DragAxis == ScrollBars.Vertical ? Math.Sin(DrawingSupport.DegToRad(angle)) * 1000.0 * speed * speed : 0)));

                        slideAnimation.EasingFunction = new CubicEasing();
                        // The slide runs for 1 second with cubic ease-out, so it decelerates
                        // towards the final position.
                        _selectedElement.Host.AnimationManager.AddAnimation(slideAnimation, true);
                    }
                }
            }

            // State is always reset on mouse up, even when no slide is started.
            _selectedElement = null;
            _isMouseDown = false;
            _lastMoveTick = 0;
            _lastMove = Point.Empty;
            _secondLastMoveTick = 0;
        }
    }
}

/*
 * Runs a list of animations off a Windows Forms timer that ticks every 50 ms. On each tick it
 * starts any animation not yet started and steps it. Before and after each step it asks the
 * drawing host to repaint a DrawingElement target, so both the old and the new area are redrawn.
 * Finished animations are then removed. The timer switches itself off once the list is empty, and
 * adding an animation switches it back on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rennevio.Mobile.UI.Animations
{
    public class AnimationManager
    {
        private IList<Animation> _animations;
        private Timer _timer;
        private Control _surface;
        private object _lock = new object();

        public AnimationManager(Control surface)
        {
            _timer = new Timer();
            _timer.Interval = 50;
            _timer.Tick += _timer_Tick;

            _surface = surface;

            this._animations = new List<Animation>();
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            StepAnimations();
        }

        private void StepAnimations()
        {
            var animationsToRemove = new List<Animation>();

            lock (_lock)
            {
                for (int i = 0; i < _animations.Count; i++)
                {
                    var animation = _animations[i];
                    // An animation starts on the first tick after it is added, so its original
                    // value is read then, not when it was queued.
                    if (!animation.IsStarted) animation.Start();

                    // Invalidating before the step covers the area the element occupies before its
                    // property changes.
                    InvalidateTarget(animation);

                    if (animation.InProgress) animation.Step();

                    // Removal waits for the second loop so the indexes used in this loop stay
                    // valid.
                    if (animation.IsStarted && !animation.InProgress) animationsToRemove.Add(animation);

                    InvalidateTarget(animation);

                }

                foreach (var animation in animationsToRemove)
                {
                    _animations.Remove(animation);
                }
            }

            if (_animations.Count == 0) _timer.Enabled = false;
            else _timer.Enabled = true;
        }

        private static void InvalidateTarget(Animation animation)
        {
            if (animation.Target is DrawingElement)
            {
                var drawingElement = (DrawingElement) animation.Target;
                drawingElement.Host.Invalidate(drawingElement);
            }
        }

        public void AddAnimation(Animation newAnimation)
        {
            AddAnimation(newAnimation, false);
        }

        public void AddAnimation(Animation newAnimation, bool immediate)
        {
            // At most one animation per target and property is kept. A queued one for the same
            // pair is dropped, and the new one begins from whatever value the property holds when
            // it starts.
            var existingAnimation =
                _animations.Where(a => a.Target == newAnimation.Target && a.TargetProperty == newAnimation.TargetProperty).FirstOrDefault();
            if (existingAnimation != null) _animations.Remove(existingAnimation);
            _animations.Add(newAnimation);

            // An immediate add steps every animation at once, which also re-enables the timer if
            // any remain.
            if (immediate) StepAnimations();
            else _timer.Enabled = true;
        }

        public void ClearAllAnimations()
        {
            _timer.Enabled = false;
            lock (_lock)
            {
                _animations.Clear();
            }
        }
    }
}

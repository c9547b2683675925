/*
 * Drives one writable property of an object from the value it holds at start toward a final value
 * over a fixed duration. Start records the start tick from Environment.TickCount and reads the
 * original value. Each Step turns the elapsed milliseconds into a fraction of Duration, optionally
 * reshapes it with the easing function, and has the subclass compute and write the current value.
 * Animation<T> reads and writes the property through its TypeDescriptor descriptor, and
 * FloatAnimation interpolates linearly. Step throws until Start has run, and reaching the end
 * calls Stop, which ends InProgress.
 */
using System;
using System.ComponentModel;
using Rennevio.Mobile.UI.Easings;

namespace Rennevio.Mobile.UI.Animations
{
    public abstract class Animation
    {
        private IEasingFunction _easingFunction;
        private TimeSpan _duration;
        private object _target;
        private PropertyDescriptor _targetProperty;
        private float _percentageComplete;

        private long? _startTick;
        private long? _endTick;

        private float _adjustedPercentageComplete;

        protected abstract void GetOriginalValue();
        protected abstract void ApplyCurrent();

        public IEasingFunction EasingFunction
        {
            get { return _easingFunction; }
            set { _easingFunction = value; }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public object Target
        {
            get { return _target; }
            protected set { _target = value; }
        }

        public PropertyDescriptor TargetProperty
        {
            get { return _targetProperty; }
            protected set { _targetProperty = value; }
        }

        public float PercentageComplete
        {
            get { return _percentageComplete; }
            private set { _percentageComplete = value; }
        }

        protected long? StartTick
        {
            get { return _startTick; }
            private set { _startTick = value; }
        }

        protected long? EndTick
        {
            get { return _endTick; }
            private set { _endTick = value; }
        }

        protected float AdjustedPercentageComplete
        {
            get { return _adjustedPercentageComplete; }
            set { _adjustedPercentageComplete = value; }
        }

        public Animation(object target, string propertyName, TimeSpan duration)
        {
            Target = target;
            Duration = duration;

            // The name match is case-sensitive. An unknown or read-only property makes
            // construction fail, so every constructed animation has a writable TargetProperty.
            TargetProperty = TypeDescriptor.GetProperties(target).Find(propertyName, false);
            
            if (TargetProperty == null) throw new ArgumentException(
                string.Format("Property {0} not found on type {1}.", propertyName, target.GetType().Name),
                "propertyName");

            if (TargetProperty.IsReadOnly) throw new ArgumentException(
                string.Format("Property {0} on type {1} cannot be animated because it is read-only.", propertyName, target.GetType().Name),
                "propertyName");
        }

        public void Start()
        {
            // The tick is taken before the original value is read, so the first Step measures time
            // from this point.
            StartTick = Environment.TickCount;

            GetOriginalValue();
        }

        public void Stop()
        {
            EndTick = Environment.TickCount;
            // EndTick marks the animation finished for InProgress. Forcing the fraction to 1 makes
            // the value applied next the final one.
            PercentageComplete = 1;
        }

        public void Step()
        {
            if (!StartTick.HasValue) throw new InvalidOperationException("The animation must be started before a Step can be performed.");

            var currentTick = Environment.TickCount;

            // Both ticks are int TickCount values, so the difference is taken in int arithmetic.
            // Example: a Duration of 400 ms with 100 ms elapsed gives 0.25.
            var tickDelta = currentTick - (int)StartTick.Value;

            PercentageComplete = tickDelta / (float)Duration.TotalMilliseconds;

            // A zero Duration gives NaN at zero elapsed time or infinity after it, and both end
            // the animation here. Because Stop runs before easing, the eased value is computed
            // from exactly 1, and ApplyCurrent still runs once to write that last frame.
            if (PercentageComplete >= 1f || float.IsNaN(PercentageComplete)) Stop();
            if (EasingFunction != null) AdjustedPercentageComplete = EasingFunction.EasedValue(PercentageComplete);
            else AdjustedPercentageComplete = PercentageComplete;

            ApplyCurrent();
        }

        public bool InProgress
        {
            // Start does not clear EndTick, so a stopped animation stays out of progress even if
            // it is started again.
            get { return StartTick.HasValue && !EndTick.HasValue;}
        }

        public bool IsStarted
        {
            get { return StartTick.HasValue; }
        }
    }

    /// <summary>
    /// Adds the typed original and final values and implements the base class's read and write
    /// steps through TargetProperty, so subclasses only supply CurrentValue.
    /// </summary>
    public abstract class Animation<T> : Animation
    {
        private T _finalValue;
        private T _originalValue;

        public abstract T CurrentValue { get; }

        public Animation(object target, string propertyName, TimeSpan duration) : base(target, propertyName, duration)
        {
        }

        public Animation(object target, string propertyName, TimeSpan duration, T finalValue) : this(target, propertyName, duration)
        {
            FinalValue = finalValue;
        }

        public T FinalValue
        {
            get { return _finalValue; }
            set { _finalValue = value; }
        }

        protected T OriginalValue
        {
            get { return _originalValue; }
            set { _originalValue = value; }
        }

        protected override void ApplyCurrent()
        {
            TargetProperty.SetValue(Target, CurrentValue);
        }

        protected override void GetOriginalValue()
        {
            // The boxed value is unboxed straight to T, so the property's type must be exactly T
            // or this throws InvalidCastException.
            OriginalValue = (T) TargetProperty.GetValue(Target);
        }
    }

    public class FloatAnimation : Animation<float>
    {
        public FloatAnimation(object target, string propertyName, TimeSpan duration) : base(target, propertyName, duration)
        {
        }
		public override float CurrentValue
        {
            get
            {
                // Linear interpolation: an original of 10, a final of 30 and an adjusted fraction
                // of 0.25 give 15. Eased fractions outside 0..1 overshoot past either end.
                return OriginalValue + (FinalValue - OriginalValue) * AdjustedPercentageComplete;
            }            
        }       
    }
}

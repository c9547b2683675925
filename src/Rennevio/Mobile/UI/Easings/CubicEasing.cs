namespace Rennevio.Mobile.UI.Easings
{
    /// <summary>
    /// Basic cubic ease out function
    /// </summary>
    public class CubicEasing : IEasingFunction
    {
        /// <summary>
        /// Cubic ease-out: 0 maps to 0, 1 maps to 1, and 0.5 maps to 0.875.
        /// </summary>
        public float EasedValue(float actualValue)
        {
            float x = actualValue - 1.0F;
            return (x * x * x) + 1.0F;
        }
    }
}

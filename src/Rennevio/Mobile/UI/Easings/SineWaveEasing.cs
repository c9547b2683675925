/*
 * Eases along a cosine curve, 0.5 - 0.5*cos(pi*t): an input of 0 gives 0, 0.5 gives 0.5, and 1
 * gives 1.
 */
using System;

namespace Rennevio.Mobile.UI.Easings
{
    public class SineWaveEasing : IEasingFunction
    {
        public float EasedValue(float actualValue)
        {
            if (actualValue < 0.5f)
                return 0.5f - (float)Math.Cos(actualValue * Math.PI) * 0.5f;
            else
                return (float)Math.Cos(actualValue * Math.PI) * -0.5f + 0.5f;
        }
    }
}

using System;

namespace Rennevio.Mobile.UI.Easings
{
    /// <summary>
    /// Elastic effect animation, checkout Flash ease animation description for more details
    /// </summary>
    public class ElasticEasing : IEasingFunction
    {
        public ElasticEasing()
        {
            this.Amplitude = 1.0F;
            this.Period = 0.45F;
        }

        public float Amplitude { get; set; }

        public float Period { get; set; }

        /// <summary>
        /// Ease out variation
        /// </summary>
        /// <param name="actualValue"></param>
        /// <returns></returns>
        public float EasedValue(float actualValue)
        {
            // Ease-out is built by mirroring the core ease: input and output are both flipped
            // around 1.
            return 1.0f - this.Ease(1.0f - actualValue);
        }

        private float Ease(float actualValue)
        {
            // Edge case: the ends, and anything past them, stay as they are
            if (actualValue <= 0.0F || actualValue >= 1.0F)
            {
                return actualValue;
            }
            else
            {
                float s;

                // An amplitude below 1 is raised to 1 permanently, because Asin(1 / amplitude) is
                // undefined for amplitudes under 1.
                if (this.Amplitude < 1.0F)
                {
                    this.Amplitude = 1.0F;
                    s = this.Period / 4;
                }
                else
                {
                    s = (float)(this.Period / (2.0F * Math.PI) * Math.Asin(1.0F / this.Amplitude));
                }

                // actualValue is decremented in place, so the sine term uses the already shifted
                // value.
                return (float)-(this.Amplitude * Math.Pow(2.0F, 10.0F * (actualValue -= 1.0F)) * Math.Sin((actualValue - s) * (2.0 * Math.PI) / this.Period));
            }
        }
    }
}

using System;

namespace telmeren.Drawing
{
    /// <summary>
    /// The range of values a colour scale spans; a change of either bound raises Changed.
    /// </summary>
    public class ColorScale
    {
        private double minValue, maxValue;

        public event EventHandler Changed;

        public double MinValue
        {
            get => minValue;
            set { minValue = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public double MaxValue
        {
            get => maxValue;
            set { maxValue = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// A new scale for relative humidity, 0 to 100 %.
        /// </summary>
        public static ColorScale Humidity => new ColorScale { MinValue = 0, MaxValue = 100 };

        /// <summary>
        /// A new scale for the shape mat's gradients and indentations, -10 to 10.
        /// </summary>
        public static ColorScale IdoGrad => new ColorScale { MinValue = -10, MaxValue = 10 };
    }
}

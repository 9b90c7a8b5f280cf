/*
 * Smooths a stream of short readings with a moving average over WindowSize values, substituting
 * the current average for any reading outside min..max.
 */
using telmeren.Math;

namespace telmeren.SensorMat.Data
{
    public class Filter
    {
        /// <summary>
        /// Read only when each Filter is constructed, so a change affects only Filters created
        /// afterwards.
        /// </summary>
        public static int WindowSize = 2;

        public static short min = -17000;
        public static short max = 17000;

        private MovingAverageShort _movingAverage = new MovingAverageShort(WindowSize);

        public Filter()
        {

        }

        public short AddValue(short value)
        {
            short val = value;
            if (value < min || value > max)
            {
                val = this._movingAverage.Average;
                this._movingAverage.AddValue(val);
            }
            else
            {
                this._movingAverage.AddValue(value);
                val = this._movingAverage.Average;
            }
            return val;
        }

    }
}

/*
 * Keeps a running sum next to a queue, so each added value updates the mean in constant time.
 */
using System.Collections.Generic;

namespace telmeren.Math
{
    /// <summary>
    /// Mean of the last windowSize values added; 0 before any.
    /// </summary>
    public class MovingAverageShort
    {
        private readonly Queue<short> window = new Queue<short>();
        private readonly int windowSize;
        private int sum;

        public MovingAverageShort(int windowSize)
        {
            this.windowSize = windowSize;
        }

        public void AddValue(short value)
        {
            window.Enqueue(value);
            sum += value;
            if (window.Count > windowSize)
                sum -= window.Dequeue();
        }

        /// <summary>
        /// Integer division truncates toward zero, so the values 1 and 2 average to 1.
        /// </summary>
        public short Average => window.Count == 0 ? (short)0 : (short)(sum / window.Count);
    }
}

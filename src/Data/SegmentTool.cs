namespace telmeren.SensorMat.Data
{
    /// <summary>
    /// A tool for thresholding values.
    /// </summary>
    public class SegmentTool
    {
        public bool MakeBinary;

        private double m_Lower = System.Double.MinValue, m_Upper = System.Double.MaxValue;

        /// <summary>
        /// Segmentation over the full range of values.
        /// </summary>
        public SegmentTool()
        {
            this.m_Lower = System.Double.MinValue;
            this.m_Upper = System.Double.MaxValue;
        }

        /// <summary>
        /// Segmentation for specified lower and upper bound.
        /// </summary>
        /// <param name="lower">Lower threshold.</param>
        /// <param name="upper">Upper threshold.</param>
        public SegmentTool(double lower, double upper)
        {
            this.m_Lower = lower;
            this.m_Upper = upper;
        }

        /// <summary>
        /// Lower threshold.
        /// </summary>
        public double Lower
        {
            get { return this.m_Lower; }
            set { this.m_Lower = value; }
        }

        /// <summary>
        /// Upper threshold.
        /// </summary>
        public double Upper
        {
            get { return this.m_Upper; }
            set { this.m_Upper = value; }
        }

        /// <summary>
        /// Performs segmentation over whole image.
        /// </summary>
        /// <param name="values">2D values.</param>
        /// <returns>Binary image where 0's are values outside thresholed range, orther values are 1 (if MakeBinary
        /// is set) or equal to source value.</returns>
        public double[,] Apply(double[,] values)
        {
            // Cloning only fixes the output's size; every cell is overwritten below, and the input
            // is never changed.
            double[,] output = (double[,])values.Clone();
            int sizeX = values.GetLength(0);
            int sizeY = values.GetLength(1);

            for (int x = 0; x < sizeX; x++)
            {
                for (int y = 0; y < sizeY; y++)
                {
                    // Both bounds are inclusive: a value equal to Lower or Upper is kept. If Lower
                    // exceeds Upper, every cell becomes 0.
                    if (values[x, y] < this.m_Lower)
                    {
                        output[x, y] = 0;
                    }
                    else if (values[x, y] > this.m_Upper)
                    {
                        output[x, y] = 0;
                    }
                    else if (this.MakeBinary)
                    {
                        // With MakeBinary set, a kept value of 0 still becomes 1, so 0 always
                        // means outside the range.
                        output[x, y] = 1;
                    }
                    else
                    {
                        // Otherwise a kept value is copied unchanged, e.g. with bounds 2 and 5,
                        // input 3 stays 3 and input 6 becomes 0.
                        output[x, y] = values[x, y];
                    }
                }
            }
            return output;
        }
    }
}

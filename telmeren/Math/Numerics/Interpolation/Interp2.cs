namespace telmeren.Math.Numerics.Interpolation
{
    /// <summary>
    /// Bilinear interpolation of values v[row, col] given on the grid of columns x and rows y.
    /// </summary>
    public class Interp2
    {
        private readonly double[] x, y, xi, yi;

        /// <param name="x">Column positions of the values.</param>
        /// <param name="y">Row positions of the values.</param>
        /// <param name="xi">Column positions getValues interpolates at.</param>
        /// <param name="yi">Row positions getValues interpolates at.</param>
        public Interp2(double[] x, double[] y, double[] xi, double[] yi)
        {
            this.x = x;
            this.y = y;
            this.xi = xi;
            this.yi = yi;
        }

        /// <summary>
        /// The values interpolated onto the grid of xi and yi.
        /// </summary>
        public double[,] getValues(double[,] v)
        {
            var result = new double[yi.Length, xi.Length];
            for (int r = 0; r < yi.Length; r++)
                for (int c = 0; c < xi.Length; c++)
                    result[r, c] = getValue(v, xi[c], yi[r]);
            return result;
        }

        /// <summary>
        /// The value at one point; a point off the grid takes the value at the nearest border.
        /// </summary>
        public double getValue(double[,] v, double px, double py)
        {
            Locate(x, px, out int c0, out int c1, out double tx);
            Locate(y, py, out int r0, out int r1, out double ty);
            return (1 - ty) * ((1 - tx) * v[r0, c0] + tx * v[r0, c1])
                + ty * ((1 - tx) * v[r1, c0] + tx * v[r1, c1]);
        }

        private static void Locate(double[] axis, double p, out int i0, out int i1, out double t)
        {
            i0 = 0;
            while (i0 < axis.Length - 2 && p >= axis[i0 + 1])
                i0++;
            i1 = System.Math.Min(i0 + 1, axis.Length - 1);
            t = i1 == i0 ? 0 : System.Math.Max(0, System.Math.Min(1, (p - axis[i0]) / (axis[i1] - axis[i0])));
        }
    }
}

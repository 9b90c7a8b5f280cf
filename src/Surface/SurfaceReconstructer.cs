using telmeren.SensorMat.Data;

namespace telmeren.SensorMat.Surface
{
    /// <summary>
    /// Rebuilds heights in mm from the slopes on a grid. A FIXED surface has its border's mean at
    /// 0; a FREE one its overall mean.
    /// </summary>
    public class SurfaceReconstructer
    {
        private readonly DataGrid grid;
        private readonly SurfaceType type;
        private readonly PoissonNeumann solver = new PoissonNeumann();

        public SurfaceReconstructer(DataGrid grid, SurfaceType type)
        {
            this.grid = grid;
            this.type = type;
        }

        /// <param name="gx">Slopes along the columns, [row, col].</param>
        /// <param name="gy">Slopes along the rows, [row, col].</param>
        public double[,] getSurface(double[,] gx, double[,] gy)
        {
            int H = gx.GetLength(0), W = gx.GetLength(1);
            double dx = W > 1 ? grid.X[1] - grid.X[0] : 0;
            double dy = H > 1 ? grid.Y[1] - grid.Y[0] : 0;

            // The solver takes the height difference from each node to its next neighbour, row-major:
            // the mean of the two nodes' slopes times the step (none past the last column or row).
            var fx = new double[H * W];
            var fy = new double[H * W];
            for (int r = 0; r < H; r++)
                for (int c = 0; c < W; c++)
                {
                    fx[r * W + c] = c + 1 < W ? (gx[r, c] + gx[r, c + 1]) / 2 * dx : 0;
                    fy[r * W + c] = r + 1 < H ? (gy[r, c] + gy[r + 1, c]) / 2 * dy : 0;
                }
            var f = new double[H * W];
            solver.Solve(H, W, fx, fy, ref f);

            double shift = 0;
            if (type == SurfaceType.FIXED)
            {
                int n = 0;
                for (int r = 0; r < H; r++)
                    for (int c = 0; c < W; c++)
                        if (r == 0 || c == 0 || r == H - 1 || c == W - 1)
                        {
                            shift += f[r * W + c];
                            n++;
                        }
                shift /= n;
            }

            var surface = new double[H, W];
            for (int r = 0; r < H; r++)
                for (int c = 0; c < W; c++)
                    surface[r, c] = f[r * W + c] - shift;
            return surface;
        }
    }
}

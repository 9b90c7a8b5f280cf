/*
 * Rebuilds a surface f from its x and y gradients by solving a Poisson equation with Neumann
 * boundaries through FFTW cosine transforms. Solve takes the divergence of the gradient field with
 * backward differences and applies a 2-D DCT-II. It then divides each coefficient by the matching
 * discrete-Laplacian eigenvalue, inverts with a DCT-III and rescales. Every array is row-major,
 * with index y*W + x.
 */
using SharpFFTW;
using SharpFFTW.Double;
using System;
using System.Runtime.InteropServices;

namespace telmeren.SensorMat.Surface
{
    using Math = System.Math;

    public class PoissonNeumann
    {
        public PoissonNeumann()
        {

        }

        /// <summary>
        /// gx, gy and f must each hold at least W*H values. gx and gy are changed in place. f is
        /// overwritten with the result and is not reallocated.
        /// </summary>
        public void Solve(int H, int W, double[] gx, double[] gy, ref double[] f)
        {
            IntPtr inP = NativeMethods.fftw_malloc(W * H * sizeof(double));
            IntPtr outP = NativeMethods.fftw_malloc(W * H * sizeof(double));
            double[] c = new double[W * H];
            double[] X = new double[W * H];
            double[] Y = new double[W * H];
            for (int i = 0; i < W * H; i++)
            {
                f[i] = 0;
                X[i] = 0;
            }
            int index;

            // Zeroing the last column of gx and the last row of gy means no flux crosses the right
            // and bottom edges, which is the Neumann condition.
            for (int y = 0; y < H; y++)
            {
                index = y * W + (W - 1);
                gx[index] = 0;
            }
            for (int x = 0; x < W; x++)
            {
                index = (H - 1) * W + x;
                gy[index] = 0;
            }


            // Row 0 uses gy directly, as if the row above were zero. Each later row subtracts the
            // gy of the row above it.
            for (int x = 0; x < W; x++)
            {
                f[x] = f[x] + gy[x];
            }
            for (int y = 1; y < H; y++)
            {
                for (int x = 0; x < W; x++)
                {
                    index = (y * W) + x;
                    f[index] = f[index] + gy[index] - gy[index - W];
                }
            }

            // The gx term follows the same pattern along x: column 0 is taken as is, and later
            // columns subtract their left neighbour.
            for (int y = 0; y < H; y++)
            {
                index = (y * W);
                f[index] = f[index] + gx[index];
            }
            for (int y = 0; y < H; y++)
            {
                for (int x = 1; x < W; x++)
                {
                    index = (y * W) + x;
                    f[index] = f[index] + gx[index] - gx[index - 1];
                }
            }

            for (int y = 0; y < H; y++)
            {
                for (int x = 0; x < W; x++)
                {
                    index = (y * W) + x;
                    X[index] = f[index];
                }
            }

            var iH = GCHandle.Alloc(X, GCHandleType.Pinned);
            var oH = GCHandle.Alloc(Y, GCHandleType.Pinned);
            Marshal.Copy(X, 0, inP, W * H);
            Marshal.Copy(Y, 0, outP, W * H);

            // Forward DCT-II along both axes; FFTW does not normalize the output.
            IntPtr planIN = NativeMethods.fftw_plan_r2r_2d(H, W, inP, outP, Transform.REDFT10, Transform.REDFT10, Options.Estimate);
            NativeMethods.fftw_execute(planIN);
            Marshal.Copy(outP, Y, 0, W * H);

            for (int y = 0; y < H; y++)
            {
                for (int x = 0; x < W; x++)
                {
                    index = (y * W) + x;
                    // This is the eigenvalue of the 5-point Laplacian for cosine mode (x, y). For
                    // example, with W=H=2 at x=1, y=0: 2cos(π/2)-2 + 2cos(0)-2 = -2.
                    c[index] = 2 * Math.Cos(Math.PI * x / (W)) - 2 + 2 * Math.Cos(Math.PI * y / (H)) - 2;
                }
            }

            // c[0] is zero, so the DC term is set to zero rather than divided. This fixes the free
            // constant and gives the result zero mean.
            Y[0] = 0;

            for (int i = 1; i < W * H; i++)
            {
                Y[i] = Y[i] / c[i];
            }

            Marshal.Copy(Y, 0, outP, W * H);

            IntPtr planOUT = NativeMethods.fftw_plan_r2r_2d(H, W, outP, inP, Transform.REDFT01, Transform.REDFT01, Options.Estimate);
            NativeMethods.fftw_execute(planOUT);
            Marshal.Copy(inP, X, 0, W * H);

            // Each 1-D REDFT10/REDFT01 pair scales by 2N, so the total factor is 2W*2H. For W=3
            // and H=2 that is 24.
            double nn = 4 * W * H;
            for (int i = 0; i < W * H; i++)
            {
                f[i] = X[i] / nn;
            }

            NativeMethods.fftw_free(inP);
            NativeMethods.fftw_free(outP);
            NativeMethods.fftw_destroy_plan(planIN);
            NativeMethods.fftw_destroy_plan(planOUT);

            iH.Free();
            oH.Free();
        }
    }
}

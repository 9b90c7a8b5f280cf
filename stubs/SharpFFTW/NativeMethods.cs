// Stand-in for the SharpFFTW wrapper, which no package registry here serves: the few FFTW calls
// that PoissonNeumann makes, bound to the system's FFTW library (Debian's libfftw3-double3).
using System;
using System.Runtime.InteropServices;

namespace SharpFFTW
{
    /// <summary>
    /// FFTW's real-to-real transform kinds, with FFTW's values.
    /// </summary>
    public enum Transform
    {
        REDFT01 = 4,
        REDFT10 = 5
    }

    /// <summary>
    /// FFTW's planner flags, with FFTW's values.
    /// </summary>
    [Flags]
    public enum Options : uint
    {
        Estimate = 64
    }
}

namespace SharpFFTW.Double
{
    public static class NativeMethods
    {
        private const string Library = "libfftw3.so.3";

        // size_t is 64-bit on this platform.
        [DllImport(Library)]
        public static extern IntPtr fftw_malloc(long size);

        [DllImport(Library)]
        public static extern void fftw_free(IntPtr mem);

        [DllImport(Library)]
        public static extern IntPtr fftw_plan_r2r_2d(int n0, int n1, IntPtr input, IntPtr output, Transform kind0, Transform kind1, Options flags);

        [DllImport(Library)]
        public static extern void fftw_execute(IntPtr plan);

        [DllImport(Library)]
        public static extern void fftw_destroy_plan(IntPtr plan);
    }
}
